/*
 * Holds a slave's parameter data: a length field, six fixed one- and two-byte entries and a
 * variable user parameter array. C_DP_SLAVE_PARA_SET.ObjectToArray writes them in declaration
 * order, with the fixed part as 9 bytes (DPConstants.MinPrmDataLen) followed by the whole of
 * UserPrmData.
 */
using System;

namespace PapiWrapper.Dp
{
    public class C_DP_PRM_DATA
    {
        private UInt16 _prmDataLen;
        private byte _stationStatus;
        private byte _wdFact1;
        private byte _wdFact2;
        private byte _minTsdr;
        private UInt16 _identNumber;
        private byte _groupIdent;
        private byte[] _userPrmData;

        public C_DP_PRM_DATA()
        {
            // Starts empty; PrmDataLen is not changed when UserPrmData is replaced, so callers set
            // both.
            _userPrmData = new byte[0];
        }

        public UInt16 PrmDataLen
        {
            get { return _prmDataLen; }
            set { _prmDataLen = value; }
        }

        public byte StationStatus
        {
            get { return _stationStatus; }
            set { _stationStatus = value; }
        }
        public byte WdFact1
        {
            get { return _wdFact1; }
            set { _wdFact1 = value; }
        }
        public byte WdFact2
        {
            get { return _wdFact2; }
            set { _wdFact2 = value; }
        }
        public byte MinTsdr
        {
            get { return _minTsdr; }
            set { _minTsdr = value; }
        }
        /// <summary>
        /// Written through BitConverter in host byte order, like PrmDataLen.
        /// </summary>
        public UInt16 IdentNumber
        {
            get { return _identNumber; }
            set { _identNumber = value; }
        }
        public byte GroupIdent
        {
            get { return _groupIdent; }
            set { _groupIdent = value; }
        }
        public byte[] UserPrmData
        {
            get { return _userPrmData; }
            set { _userPrmData = value; }
        }
    } // END C_DP_PRM_DATA
} // END PapiWrapper.Dp
