/*
 * Holds Status, RemAdd, and an input byte buffer with its own ushort length, InputDataLen.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_RD_INP_CON
	{
		ushort _status;
		byte _remAdd;
		byte _dummy;
		ushort _inpDataLen;
		byte[] _inpData;

		/// <summary>
		/// InputData starts as an empty array and InputDataLen at 0, and neither value is updated
		/// when the other changes.
		/// </summary>
		public C_DP_RD_INP_CON()
		{
			_inpData = new byte[0];
		}

		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}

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
