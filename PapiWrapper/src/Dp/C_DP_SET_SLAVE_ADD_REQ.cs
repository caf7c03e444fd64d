/*
 * Represents a DP.SetSlaveAdd.req message: remote address, new slave address, an ident number
 * split into IdentNumberHigh and IdentNumberLow, a NoAddChg byte, and a variable RemSlaveData
 * block with its own 16-bit length.
 */
namespace PapiWrapper.Dp{

    //represents a DP.SetSlaveAdd.req PAPI message
    public class C_DP_SET_SLAVE_ADD_REQ {
        private byte _remAdd;
        private byte _dummy;
        /// <summary>
        /// RemSlaveDataLen is a ushort (0 to 65535) kept apart from RemSlaveData; nothing here sets
        /// one from the other.
        /// </summary>
        private ushort _remSlaveDataLen;
        private byte _newSlaveAdd;
        /// <summary>
        /// Unlike the ushort IdentNumber in other classes, the ident number here is kept as two
        /// separate bytes, and combining them is left to callers.
        /// </summary>
        private byte _identNumberHigh;
        private byte _identNumberLow;
        private byte _noAddChg;

        private byte[] _remSlaveData;

        /// <summary>
        /// RemSlaveData starts as an empty array, not null, which agrees with the default
        /// RemSlaveDataLen of 0.
        /// </summary>
        public C_DP_SET_SLAVE_ADD_REQ() {
            _remSlaveData = new byte[0];
        }

        public byte RemAdd{
            get
            {
                return _remAdd;
            }
            set{
                _remAdd = value;
            }
        }

        public ushort RemSlaveDataLen{
            get
            {
                return _remSlaveDataLen;
            }
            set{
                _remSlaveDataLen = value;
            }
        }

        public byte NewSlaveAdd{
            get
            {
                return _newSlaveAdd;
            }
            set{
                _newSlaveAdd = value;
            }
        }

        public byte IdentNumberHigh{
            get
            {
                return _identNumberHigh;
            }
            set{
                _identNumberHigh = value;
            }
        }

        public byte IdentNumberLow{
            get
            {
                return _identNumberLow;
            }
            set{
                _identNumberLow = value;
            }
        }

        public byte NoAddChg{
            get
            {
                return _noAddChg;
            }
            set{
                _noAddChg = value;
            }
        }

        public byte[] RemSlaveData{
            get
            {
                return _remSlaveData;
            }
            set{
                _remSlaveData = value;
            }
        }
    }
}
