/*
 * Holds the bytes RemAdd and AreaCode, a ushort AddOffset, and a Data byte buffer with its own
 * ushort DataLen.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_DOWNLOAD_REQ
	{
		ushort _dataLen;
		byte _remAdd;
		byte _areaCode;
		ushort _addOffset;
		byte[] _data;

		/// <summary>
		/// Data begins as an empty array rather than null.
		/// </summary>
		public C_DP_DOWNLOAD_REQ()
		{
			_data = new byte[0];
		}

		#region [Getter & Setter]
		/// <summary>
		/// DataLen is stored apart from Data, so assigning a 4-byte Data leaves DataLen at whatever
		/// value it had before.
		/// </summary>
		public ushort DataLen
		{
			get { return _dataLen; }
			set { _dataLen = value; }
		}

		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}

		public byte AreaCode
		{
			get { return _areaCode; }
			set { _areaCode = value; }
		}

		public ushort AddOffset
		{
			get { return _addOffset; }
			set { _addOffset = value; }
		}

		public byte[] Data
		{
			get { return _data; }
			set { _data = value; }
		}
		#endregion
	}
}
