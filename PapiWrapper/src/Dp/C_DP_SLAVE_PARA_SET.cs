/*
 * Builds a slave parameter block from a fixed header and four sub-blocks (parameter,
 * configuration, AAT and slave user data) and flattens it into one byte array. The constructor
 * creates empty sub-blocks, so ObjectToArray can run on a new instance. Length fields are copied
 * raw while the buffer size comes from the byte-swapped SlaveParaLen, so the lengths are kept in
 * the opposite byte order to the host.
 */
using System;
using System.Text;


namespace PapiWrapper.Dp
{
    public class C_DP_SLAVE_PARA_SET
    {
        private UInt16 _slaveParaLen;
        private byte _slFlag;
        private byte _slaveType;
        private byte[] _reserved;
        private C_DP_PRM_DATA _prmData;
        private C_DP_CFG_DATA _cfgData;
        private C_DP_AAT_DATA _aatData;
        private C_DP_SLAVE_USER_DATA _userData;

        public C_DP_SLAVE_PARA_SET()
        {
            // The 12 reserved bytes bring the header to 16 bytes: two length bytes, the flag, the
            // type and the reserved area.
            _reserved = new byte[12];
            _prmData = new C_DP_PRM_DATA();
            _cfgData = new C_DP_CFG_DATA();
            _aatData = new C_DP_AAT_DATA();
            _userData = new C_DP_SLAVE_USER_DATA();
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

        public C_DP_PRM_DATA PrmData
        {
            get { return _prmData; }
            set { _prmData = value; }
        }
        
        public  C_DP_CFG_DATA CfgData
        {
            get { return _cfgData; }
            set { _cfgData = value; }
        }
        public C_DP_AAT_DATA AATData
        {
            get { return _aatData; }
            set { _aatData = value; }
        }
        public C_DP_SLAVE_USER_DATA UserData
        {
            get { return _userData; }
            set { _userData = value; }
        }

        /// <summary>
        /// Writes the header, then PrmData's nine fixed bytes and its user parameters, then
        /// CfgData, AATData and UserData, each as a two-byte length plus its array. With a
        /// three-byte CfgData (a length plus one identifier) and the other arrays empty, this
        /// totals 16 + 9 + 3 + 2 + 2 = 32 bytes, DPConstants.MinSlaveParaLen.
        /// </summary>
        public byte[] ObjectToArray()
        {
            Int16 Offset;
            byte[] Buffer = null;
           
            Offset = 0;
   
            // The buffer is sized only from SlaveParaLen: if the parts add up to more, BlockCopy
            // throws ArgumentException, and if they add up to less, the tail stays zero.
            Buffer = new byte[(ushort)((_slaveParaLen >> 8) | (_slaveParaLen << 8))];

            // BitConverter uses host byte order, so the length bytes are written exactly as they
            // are held in memory.
            System.Buffer.BlockCopy(BitConverter.GetBytes(this._slaveParaLen), 0, Buffer, Offset, 2);
            // The byte is widened to int and only the first of its four bytes is copied, which is
            // the value itself on a little-endian host.
            System.Buffer.BlockCopy(BitConverter.GetBytes((int)this._slFlag), 0, Buffer, Offset + 2, 1);
            System.Buffer.BlockCopy(BitConverter.GetBytes((int)this._slaveType), 0, Buffer, Offset + 3, 1);
            System.Buffer.BlockCopy(this._reserved, 0, Buffer, Offset + 4, this._reserved.Length);
            // Offset moves past the header, and each later step adds its fixed bytes plus its
            // array length.
            Offset = (Int16)(Offset + (this._reserved.Length + 4));
            System.Buffer.BlockCopy(BitConverter.GetBytes(this.PrmData.PrmDataLen), 0, Buffer, Offset, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes((int)this.PrmData.StationStatus), 0, Buffer, Offset + 2, 1);
            System.Buffer.BlockCopy(BitConverter.GetBytes((int)this.PrmData.WdFact1), 0, Buffer, Offset + 3, 1);
            System.Buffer.BlockCopy(BitConverter.GetBytes((int)this.PrmData.WdFact2), 0, Buffer, Offset + 4, 1);
            System.Buffer.BlockCopy(BitConverter.GetBytes((int)this.PrmData.MinTsdr), 0, Buffer, Offset + 5, 1);
            System.Buffer.BlockCopy(BitConverter.GetBytes(this.PrmData.IdentNumber), 0, Buffer, Offset + 6, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes((int)this.PrmData.GroupIdent), 0, Buffer, Offset + 8, 1);
            System.Buffer.BlockCopy(this.PrmData.UserPrmData, 0, Buffer, Offset + 9, this.PrmData.UserPrmData.Length);
            Offset = (Int16)(Offset + (this.PrmData.UserPrmData.Length + 9));
            System.Buffer.BlockCopy(BitConverter.GetBytes(this.CfgData.CfgDataLen), 0, Buffer, Offset, 2);
            System.Buffer.BlockCopy(this.CfgData.CfgData, 0, Buffer, Offset + 2, this.CfgData.CfgData.Length); 
            Offset = (Int16)(Offset + (this.CfgData.CfgData.Length + 2));
            System.Buffer.BlockCopy(BitConverter.GetBytes(this.AATData.AATDataLen), 0, Buffer, Offset, 2);
            System.Buffer.BlockCopy(this.AATData.AATData, 0, Buffer, Offset + 2, this.AATData.AATData.Length);
            Offset = (Int16)(Offset + (this.AATData.AATData.Length + 2));
            System.Buffer.BlockCopy(BitConverter.GetBytes(this.UserData.SlaveUserDataLen), 0, Buffer, Offset, 2);
            System.Buffer.BlockCopy(this.UserData.SlaveUserData, 0, Buffer, Offset + 2, this.UserData.SlaveUserData.Length);
            Offset = (Int16)(Offset + (this.UserData.SlaveUserData.Length + 2));


            return Buffer;
        }
    } // END C_DP_SLAVE_PARA_SET
} // END PapiWrapper.Dp
