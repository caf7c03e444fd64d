/*
 * Holds a byte RemAdd and an output byte buffer whose ushort length is stored separately.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_DATA_EXCHANGE_REQ
	{
		byte _remAdd;
		byte _dummy;
		ushort _outpDataLen;
		byte[] _outpData;

		/// <summary>
		/// OutpData starts as an empty array, so it is non-null until a caller assigns null.
		/// </summary>
		public C_DP_DATA_EXCHANGE_REQ()
		{
			_outpData = new byte[0];
		}

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}

		public ushort OutpDataLen
		{
			get { return _outpDataLen; }
			set { _outpDataLen = value; }
		}

		/// <summary>
		/// The setter keeps the caller's array reference, and OutpDataLen is not updated from it.
		/// </summary>
		public byte[] OutpData
		{
			get { return _outpData; }
            set { _outpData = value; }
		}
		#endregion
	}
}
