/*
 * Holds a ushort Status and a Data byte buffer with its own ushort DataLen.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_UPLOAD_RES_CON
	{
		ushort _status;
		ushort _dataLen;
		byte[] _data;

		/// <summary>
		/// Data starts as an empty array and DataLen at 0, and setting one does not change the
		/// other.
		/// </summary>
		public C_DP_UPLOAD_RES_CON()
		{
			_data = new byte[0];
		}

		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public ushort DataLen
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
