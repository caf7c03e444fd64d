/*
 * Holds BPFlag, four ushort values, a 32-entry sbyte MasterClass2Name and a MasterUserData byte
 * buffer, all as plain mutable properties.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SET_BUSPARAMETER_REQ
	{
		byte _bpFlag;
		byte _dummy;
		ushort _minSlaveInterval;
		ushort _pollTimeout;
		ushort _dataControlTime;
		ushort _masterUserDataLen;
		sbyte[] _masterClass2Name;
		byte[] _masterUserData;

		/// <summary>
		/// The name starts as 32 zero sbytes and the user data as an empty array, so neither is
		/// null after construction.
		/// </summary>
		public C_DP_SET_BUSPARAMETER_REQ()
		{
			_masterClass2Name = new sbyte[32];
			_masterUserData = new byte[0];
		}

		#region [Getter & Setter]
		public byte BPFlag
		{
			get { return _bpFlag; }
			set { _bpFlag = value; }
		}

		public ushort MinSlaveInterval
		{
			get { return _minSlaveInterval; }
			set { _minSlaveInterval = value; }
		}

		public ushort PollTimeout
		{
			get { return _pollTimeout; }
			set { _pollTimeout = value; }
		}

		public ushort DataControlTime
		{
			get { return _dataControlTime; }
			set { _dataControlTime = value; }
		}

		/// <summary>
		/// MasterUserDataLen is separate from MasterUserData.Length, so assigning a 10-byte array
		/// leaves it unchanged until it is set to 10.
		/// </summary>
		public ushort MasterUserDataLen
		{
			get { return _masterUserDataLen; }
			set { _masterUserDataLen = value; }
		}

		public sbyte[] MasterClass2Name
		{
			get { return _masterClass2Name; }
			set { _masterClass2Name = value; }
		}

		public byte[] MasterUserData
		{
			get { return _masterUserData; }
			set { _masterUserData = value; }
		}
		#endregion
	}
}
