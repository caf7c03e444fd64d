/*
 * Holds a byte Identifier and a Data byte buffer with a byte DataLen.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SET_MASTER_PARAM_REQ
	{
		byte _identifier;
		byte _dataLen;
		byte[] _data;

		public C_DP_SET_MASTER_PARAM_REQ()
		{
			_data = new byte[0];
		}

		#region [Getter & Setter]
		public byte Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>
		/// DataLen is a byte, so it can describe at most 255 bytes, and it is not tied to
		/// Data.Length.
		/// </summary>
		public byte DataLen
		{
			get { return _dataLen; }
			set { _dataLen = value; }
		}

		public byte[] Data
		{
			get { return _data; }
			set { _data = value; }
		}
		#endregion
	}
}
