namespace PapiWrapper.Dps{
    //represents a DPS.SetPrm.ind PAPI message.
    public class C_DPS_SET_PRM_IND {
        /// <summary>
        /// Parameter indication; the fixed fields come first, followed by the user parameter bytes.
        /// </summary>
        private ushort _status;
        private byte _userPrmDataLen;
        private byte _prmAwaitResponse;
        private byte _stationStatus;
        /// <summary>
        /// The two watchdog factors are kept as separate raw bytes.
        /// </summary>
        private byte _wdFact1;
        private byte _wdFact2;
        private byte _minTsdr;
        /// <summary>
        /// Stored as one 16-bit value, unlike the high and low split in C_DP_SET_SLAVE_ADD_REQ.
        /// </summary>
        private ushort _identNumber;
        private byte _groupIdent;
        /// <summary>
        /// 234 bytes, which is 244 minus the ten byte parameter header.
        /// </summary>
        private byte[] _userPrmData; //234 bytes

        public C_DPS_SET_PRM_IND() {
            // A fixed 234 byte buffer; UserPrmDataLen says how many of these bytes are valid.
            _userPrmData = new byte[234];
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

        /// <summary>
        /// Needs to stay at or below UserPrmData.Length; nothing here enforces that.
        /// </summary>
        public byte UserPrmDataLen{
            get
            {
                byte n = _userPrmDataLen;
                return (n);
            }
            set{
                _userPrmDataLen = value;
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

        public byte StationStatus{
            get
            {
                byte n = _stationStatus;
                return (n);
            }
            set{
                _stationStatus = value;
            }
        }

        public byte WdFact1{
            get
            {
                byte n = _wdFact1;
                return (n);
            }
            set{
                _wdFact1 = value;
            }
        }

        public byte WdFact2{
            get
            {
                byte n = _wdFact2;
                return (n);
            }
            set{
                _wdFact2 = value;
            }
        }

        public byte MinTsdr{
            get
            {
                byte n = _minTsdr;
                return (n);
            }
            set{
                _minTsdr = value;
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

        public byte GroupIdent{
            get
            {
                byte n = _groupIdent;
                return (n);
            }
            set{
                _groupIdent = value;
            }
        }

        public byte[] UserPrmData{
            get
            {
                byte[] n = _userPrmData;
                return (n);
            }
            set{
                _userPrmData = value;
            }
        }
    }
}
