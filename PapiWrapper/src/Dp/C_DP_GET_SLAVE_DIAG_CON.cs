/*
 * Holds Status, RemAdd, a signed DiagEntries value, and a C_DP_DIAG_DATA object with its own
 * ushort length.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_GET_SLAVE_DIAG_CON
	{
		ushort _status;
		byte _remAdd;
		byte _dummy;
		short _diagEntries;
		ushort _diagDataLen;
		C_DP_DIAG_DATA _diagData;

		/// <summary>
		/// Sets DiagDataLen to 0 and creates a new C_DP_DIAG_DATA, so DiagData is non-null from
		/// construction.
		/// </summary>
		public C_DP_GET_SLAVE_DIAG_CON()
		{
			_diagDataLen = 0;
			_diagData = new C_DP_DIAG_DATA();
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

		public short DiagEntries
		{
			get { return _diagEntries; }
			set { _diagEntries = value; }
		}

		/// <summary>
		/// DiagDataLen is kept apart from DiagData and is not recomputed when DiagData is replaced.
		/// </summary>
		public ushort DiagDataLen
		{
			get { return _diagDataLen; }
			set { _diagDataLen = value; }
		}

		public C_DP_DIAG_DATA DiagData
		{
			get { return _diagData; }
			set { _diagData = value; }
		}
		#endregion
	}
}
