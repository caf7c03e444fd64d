/*
 * Pairs a length field with a byte array that starts empty; the setters do not keep the two in
 * step, so callers set both.
 */
using System;

namespace PapiWrapper.Dp
{
    public class C_DP_AAT_DATA
    {
        private UInt16 _aatDataLen;
        private byte[] _aatData;

        public C_DP_AAT_DATA()
        {
            _aatData = new byte[0];
        }

        public UInt16 AATDataLen
        {
            get { return _aatDataLen; }
            set { _aatDataLen = value; }
        }

        public byte[] AATData
        {
            get { return _aatData; }
            set { _aatData = value; }
        }
    }
}
