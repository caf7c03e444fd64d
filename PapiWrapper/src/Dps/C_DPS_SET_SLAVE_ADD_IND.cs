/*
 * Holds one set-slave-address indication as a plain mutable record: a status word, a new slave
 * address, an ident number, a change flag, and a block of remote slave data with its own length
 * byte. Every accessor only reads or writes its field.
 */
namespace PapiWrapper.Dps
{
    /// <summary>
    /// Class C_DPS_SET_SLAVE_ADD_IND
    /// </summary>
    public class C_DPS_SET_SLAVE_ADD_IND
    {
        #region attributes
        private ushort _status;
        private byte _remSlaveDataLen;
        private byte _newSlaveAdd;
        private ushort _identNumber;
        private byte _noAddChg;
        private byte[] _remSlaveData;
        #endregion

        #region constructor
        /// <summary>
        /// Constructor C_DPS_SET_SLAVE_ADD_IND
        /// </summary>
        public C_DPS_SET_SLAVE_ADD_IND()
        {
            // Each instance starts with its own 238 zero bytes. Nothing here keeps RemSlaveDataLen
            // in step with the array, and the RemSlaveData setter can swap in an array of any size
            // or null, so whoever fills the record sets both.
            _remSlaveData = new byte[238];
        }

        #endregion


        #region properties
        public ushort Status
    {
        get
        {
          return _status;
        }
        set
        {
          _status = value;
        }
    }
    public byte RemSlaveDataLen
    {
        get
        {
          return _remSlaveDataLen;
        }
        set
        {
          _remSlaveDataLen = value;
        }
    }
    public byte NewSlaveAdd
    {
        get
        {
          return _newSlaveAdd;
        }
        set
        {
          _newSlaveAdd = value;
        }
    }
    public ushort IdentNumber
    {
        get
        {
          return _identNumber;
        }
        set
        {
          _identNumber = value;
        }
    }
    public byte NoAddChg
    {
        get
        {
          return _noAddChg;
        }
        set
        {
          _noAddChg = value;
        }
    }
    public byte[] RemSlaveData
    {
        get
        {
          return _remSlaveData;
        }
        set
        {
          _remSlaveData = value;
        }
    }

        #endregion
    }

}
