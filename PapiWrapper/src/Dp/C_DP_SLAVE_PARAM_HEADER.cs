/*
 * Holds the same four leading fields as C_DP_SLAVE_PARA_SET without its sub-blocks: the length,
 * flag, type and a reserved area, 16 bytes by type size.
 */
using System;

namespace PapiWrapper.Dp
{
    public class C_DP_SLAVE_PARAM_HEADER
    {
        private UInt16 _slaveParaLen;
        private byte _slFlag;
        private byte _slaveType;
        private byte[] _reserved;

        public C_DP_SLAVE_PARAM_HEADER()
        {
            // Twelve zeroed bytes, matching the header size that C_DP_SLAVE_PARA_SET.ObjectToArray
            // writes before the parameter data.
            _reserved = new byte[12];
        }

        public UInt16 SlaveParaLen
        {
            get { return _slaveParaLen; }
            set { _slaveParaLen = value; }
        }
        public byte SlFlag
        {
            get { return _slFlag; }
            set { _slFlag = value; }
        }
        public byte SlaveType
        {
            get { return _slaveType; }
            set { _slaveType = value; }
        }
        public byte[] Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
    } // END C_DP_SLAVE_PARAM_HEADER
} // END PapiWrapper.Dp
