/*
 * Holds a ushort Status plus diagnostic bytes with a separately stored ushort DataLen.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_GET_MASTER_DIAG_RES_CON
	{
		ushort _status;
		ushort _dataLen;
		byte[] _diagnosticData;

		/// <summary>
		/// DiagnosticData starts as an empty array and DataLen stays 0 until set, and neither value
		/// tracks the other.
		/// </summary>
		public C_DP_GET_MASTER_DIAG_RES_CON()
		{
            _diagnosticData = new byte[0];
		}

		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set {	_status = value; }
		}
		
		public ushort DataLen
		{
			get { return _dataLen; }
			set { _dataLen = value; }
		}
			
		public byte[] DiagnosticData
		{
			get { return _diagnosticData; }
			set { _diagnosticData = value; }
		}
		#endregion
	}
}
