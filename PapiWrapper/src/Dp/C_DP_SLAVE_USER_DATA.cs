/*
 * Holds the slave user data block: a length value and a byte array that starts empty.
 * C_DP_SLAVE_PARA_SET.ObjectToArray writes the length as stored but copies the whole array,
 * whatever that length says.
 */
using System;

namespace PapiWrapper.Dp
{
    public class C_DP_SLAVE_USER_DATA
    {
        private UInt16 _slaveUserDataLen;
        private byte[] _slaveUserData;

        public C_DP_SLAVE_USER_DATA()
        {
            _slaveUserData = new byte[0];
        }

        public UInt16 SlaveUserDataLen
        {
            get { return _slaveUserDataLen; }
            set { _slaveUserDataLen = value; }
        }

        public byte[] SlaveUserData
        {
            get { return _slaveUserData; }
            set { _slaveUserData = value; }
        }
    } // END C_DP_SLAVE_USER_DATA
} // END PapiWrapper.Dp
