/*
 * Holds a ushort Status, the bytes RemAdd and DiagFlag, and an input byte buffer whose length is
 * stored separately.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_DATA_EXCHANGE_CON
	{
		ushort _status;
		byte _remAdd;
		byte _diagFlag;
		ushort _inpDataLen;
		byte[] _inpData;

		/// <summary>
		/// InputData starts as an empty array rather than null, so reading its Length does not
		/// throw before a caller assigns one.
		/// </summary>
		public C_DP_DATA_EXCHANGE_CON()
		{
			_inpData = new byte[0];
		}

		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set {	_status = value; }
		}

		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}

		public byte DiagFlag
		{
			get { return _diagFlag; }
			set { _diagFlag = value; }
		}

		/// <summary>
		/// InputDataLen is stored apart from InputData, and setting one never updates the other.
		/// </summary>
		public ushort InputDataLen
		{
			get { return _inpDataLen; }
			set { _inpDataLen = value; }
		}

		public byte[] InputData
		{
			get { return _inpData; }
			set { _inpData = value; }
		}
		#endregion
	}
}
