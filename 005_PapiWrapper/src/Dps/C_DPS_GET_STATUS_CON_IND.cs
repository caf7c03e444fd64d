namespace PapiWrapper.Dps{

    //represents a DPS.GetStatus.con/ind PAPI message
    public class C_DPS_GET_STATUS_CON_IND {
        /// <summary>
        /// Status snapshot of the slave; the same layout serves both confirmation and indication.
        /// </summary>
        private ushort _status;
        private byte _slaveState;
        private byte _diagState;
        private ushort _identNumber;
        private byte _numberInputs;
        private byte _numberOutputs;
        private byte _slaveAdd;
        /// <summary>
        /// Compare with DPSConstants.NonVolatileSlaveAdd (0xFF) rather than guessing what the raw
        /// byte means.
        /// </summary>
        private byte _nonVolatileSlaveAdd;
        private byte _masterAdd;
        /// <summary>
        /// The baud rate is a raw byte code, not a bit rate.
        /// </summary>
        private byte _baudRate;
        /// <summary>
        /// The mode and await flags below are bytes rather than bools, and are passed through
        /// unchanged.
        /// </summary>
        private byte _syncEnabled;
        private byte _freezeEnabled;
        private byte _clearData;
        private byte _prmAwaitResponse;
        private byte _cfgAwaitResponse;
        private byte _awaitStartupInputs;
        /// <summary>
        /// Sixteen reserved bytes at the end, zero filled on construction.
        /// </summary>
        private byte[] _reserved; //16 bytes

        public C_DPS_GET_STATUS_CON_IND() {
            _reserved = new byte[16];
        }

        public ushort Status{
            get
            {
                ushort n = _status;
                return (n);
            }
            set{
                _status = value;
            }
        }

        public byte SlaveState{
            get
            {
                byte n = _slaveState;
                return (n);
            }
            set{
                _slaveState = value;
            }
        }

        public byte DiagState{
            get
            {
                byte n = _diagState;
                return (n);
            }
            set{
                _diagState = value;
            }
        }

        public ushort IdentNumber{
            get
            {
                ushort n = _identNumber;
                return (n);
            }
            set{
                _identNumber = value;
            }
        }

        public byte NumberInputs{
            get
            {
                byte n = _numberInputs;
                return (n);
            }
            set{
                _numberInputs = value;
            }
        }

        public byte NumberOutputs{
            get
            {
                byte n = _numberOutputs;
                return (n);
            }
            set{
                _numberOutputs = value;
            }
        }

        public byte SlaveAdd{
            get
            {
                byte n = _slaveAdd;
                return (n);
            }
            set{
                _slaveAdd = value;
            }
        }

        public byte NonVolatileSlaveAdd{
            get
            {
                byte n = _nonVolatileSlaveAdd;
                return (n);
            }
            set{
                _nonVolatileSlaveAdd = value;
            }
        }

        public byte MasterAdd{
            get
            {
                byte n = _masterAdd;
                return (n);
            }
            set{
                _masterAdd = value;
            }
        }

        public byte BaudRate{
            get
            {
                byte n = _baudRate;
                return (n);
            }
            set{
                _baudRate = value;
            }
        }

        public byte SyncEnabled{
            get
            {
                byte n = _syncEnabled;
                return (n);
            }
            set{
                _syncEnabled = value;
            }
        }

        public byte FreezeEnabled{
            get
            {
                byte n = _freezeEnabled;
                return (n);
            }
            set{
                _freezeEnabled = value;
            }
        }

        public byte ClearData{
            get
            {
                byte n = _clearData;
                return (n);
            }
            set{
                _clearData = value;
            }
        }

        public byte PrmAwaitResponse{
            get
            {
                byte n = _prmAwaitResponse;
                return (n);
            }
            set{
                _prmAwaitResponse = value;
            }
        }

        public byte CfgAwaitResponse{
            get
            {
                byte n = _cfgAwaitResponse;
                return (n);
            }
            set{
                _cfgAwaitResponse = value;
            }
        }

        public byte AwaitStartupInputs{
            get
            {
                byte n = _awaitStartupInputs;
                return (n);
            }
            set{
                _awaitStartupInputs = value;
            }
        }

        /// <summary>
        /// The setter accepts arrays of any length, which can break the 16 byte size.
        /// </summary>
        public byte[] Reserved{
            get
            {
                byte[] n = _reserved;
                return (n);
            }
            set{
                _reserved = value;
            }
        }
    }
}
