/*
 * Represents a DPS.GetStatus.con/ind message as one flat record. It holds a status, slave and
 * diagnosis state, ident number, input and output counts, current and non-volatile slave
 * addresses, master address, baud rate, a row of single-byte settings and 16 reserved bytes. Each
 * value is a plain field behind a property that stores whatever it is given.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.GetStatus.con/ind PAPI message
    public class C_DPS_GET_STATUS_CON_IND {
        /// <summary>
        /// Status and IdentNumber are the only 16-bit fields; every other single value is a byte,
        /// limited to 0 to 255.
        /// </summary>
        private ushort _status;
        private byte _slaveState;
        private byte _diagState;
        private ushort _identNumber;
        /// <summary>
        /// NumberInputs and NumberOutputs are bytes. DPSConstants gives 244 as the maximum input
        /// and output data length, but this class does not enforce it.
        /// </summary>
        private byte _numberInputs;
        private byte _numberOutputs;
        /// <summary>
        /// SlaveAdd and NonVolatileSlaveAdd are kept side by side and both start at zero. This
        /// class uses neither DPSConstants.DefaultSlaveAdd (126) nor
        /// DPSConstants.NonVolatileSlaveAdd (0xFF).
        /// </summary>
        private byte _slaveAdd;
        private byte _nonVolatileSlaveAdd;
        private byte _masterAdd;
        private byte _baudRate;
        /// <summary>
        /// SyncEnabled through AwaitStartupInputs are six byte-wide settings. The class gives no
        /// meaning to their values and stores any byte.
        /// </summary>
        private byte _syncEnabled;
        private byte _freezeEnabled;
        private byte _clearData;
        private byte _prmAwaitResponse;
        private byte _cfgAwaitResponse;
        private byte _awaitStartupInputs;
        private byte[] _reserved; //16 bytes

        /// <summary>
        /// Reserved is the only member that needs allocating, and it gets 16 zero bytes. Its setter
        /// can replace it with an array of another size, or with null.
        /// </summary>
        public C_DPS_GET_STATUS_CON_IND() {
            _reserved = new byte[16];
        }

        public ushort Status{
            get
            {
                return _status;
            }
            set{
                _status = value;
            }
        }

        public byte SlaveState{
            get
            {
                return _slaveState;
            }
            set{
                _slaveState = value;
            }
        }

        public byte DiagState{
            get
            {
                return _diagState;
            }
            set{
                _diagState = value;
            }
        }

        public ushort IdentNumber{
            get
            {
                return _identNumber;
            }
            set{
                _identNumber = value;
            }
        }

        public byte NumberInputs{
            get
            {
                return _numberInputs;
            }
            set{
                _numberInputs = value;
            }
        }

        public byte NumberOutputs{
            get
            {
                return _numberOutputs;
            }
            set{
                _numberOutputs = value;
            }
        }

        public byte SlaveAdd{
            get
            {
                return _slaveAdd;
            }
            set{
                _slaveAdd = value;
            }
        }

        public byte NonVolatileSlaveAdd{
            get
            {
                return _nonVolatileSlaveAdd;
            }
            set{
                _nonVolatileSlaveAdd = value;
            }
        }

        public byte MasterAdd{
            get
            {
                return _masterAdd;
            }
            set{
                _masterAdd = value;
            }
        }

        public byte BaudRate{
            get
            {
                return _baudRate;
            }
            set{
                _baudRate = value;
            }
        }

        public byte SyncEnabled{
            get
            {
                return _syncEnabled;
            }
            set{
                _syncEnabled = value;
            }
        }

        public byte FreezeEnabled{
            get
            {
                return _freezeEnabled;
            }
            set{
                _freezeEnabled = value;
            }
        }

        public byte ClearData{
            get
            {
                return _clearData;
            }
            set{
                _clearData = value;
            }
        }

        public byte PrmAwaitResponse{
            get
            {
                return _prmAwaitResponse;
            }
            set{
                _prmAwaitResponse = value;
            }
        }

        public byte CfgAwaitResponse{
            get
            {
                return _cfgAwaitResponse;
            }
            set{
                _cfgAwaitResponse = value;
            }
        }

        public byte AwaitStartupInputs{
            get
            {
                return _awaitStartupInputs;
            }
            set{
                _awaitStartupInputs = value;
            }
        }

        public byte[] Reserved{
            get
            {
                return _reserved;
            }
            set{
                _reserved = value;
            }
        }
    }
}
