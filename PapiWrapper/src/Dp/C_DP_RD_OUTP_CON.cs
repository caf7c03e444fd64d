/*
 * Holds Status, RemAdd, and an output byte buffer with its own ushort length, OutputDataLen.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_RD_OUTP_CON
	{
		ushort _status;
		byte _remAdd;
		byte _dummy;
		ushort _outpDataLen;
		byte[] _outpData;

		/// <summary>
		/// OutputData starts as an empty array and OutputDataLen at 0, and neither value is updated
		/// when the other changes.
		/// </summary>
		public C_DP_RD_OUTP_CON()
		{
			_outpData = new byte[0];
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

		public ushort OutputDataLen
		{
			get { return _outpDataLen; }
			set { _outpDataLen = value; }
		}

		public byte[] OutputData
		{
			get { return _outpData; }
			set { _outpData = value; }
		}
		#endregion
	}
}
