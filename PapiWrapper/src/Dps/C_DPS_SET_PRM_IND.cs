/*
 * Represents a DPS.SetPrm.ind message: status, UserPrmDataLen, PrmAwaitResponse, StationStatus,
 * WdFact1, WdFact2, MinTsdr, a 16-bit IdentNumber, GroupIdent and a fixed UserPrmData buffer. Each
 * is stored as given, with no range checks.
 */
namespace PapiWrapper.Dps{
    //represents a DPS.SetPrm.ind PAPI message.
    public class C_DPS_SET_PRM_IND {
        /// <summary>
        /// Apart from UserPrmData, every field starts at zero because the constructor sets nothing
        /// else.
        /// </summary>
        private ushort _status;
        private byte _userPrmDataLen;
        private byte _prmAwaitResponse;
        private byte _stationStatus;
        private byte _wdFact1;
        private byte _wdFact2;
        private byte _minTsdr;
        /// <summary>
        /// Status and IdentNumber are the only 16-bit values. WdFact1 and WdFact2 are kept as two
        /// separate bytes, and the class does not combine them.
        /// </summary>
        private ushort _identNumber;
        private byte _groupIdent;
        private byte[] _userPrmData; //234 bytes

        /// <summary>
        /// UserPrmData is sized with a literal 234, not from DPSConstants. UserPrmDataLen is a byte
        /// up to 255; it is not checked against that size, and it is not updated when the array is
        /// replaced.
        /// </summary>
        public C_DPS_SET_PRM_IND() {
            _userPrmData = new byte[234];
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

        public byte UserPrmDataLen{
            get
            {
                return _userPrmDataLen;
            }
            set{
                _userPrmDataLen = value;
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

        public byte StationStatus{
            get
            {
                return _stationStatus;
            }
            set{
                _stationStatus = value;
            }
        }

        public byte WdFact1{
            get
            {
                return _wdFact1;
            }
            set{
                _wdFact1 = value;
            }
        }

        public byte WdFact2{
            get
            {
                return _wdFact2;
            }
            set{
                _wdFact2 = value;
            }
        }

        public byte MinTsdr{
            get
            {
                return _minTsdr;
            }
            set{
                _minTsdr = value;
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

        public byte GroupIdent{
            get
            {
                return _groupIdent;
            }
            set{
                _groupIdent = value;
            }
        }

        public byte[] UserPrmData{
            get
            {
                return _userPrmData;
            }
            set{
                _userPrmData = value;
            }
        }
    }
}
