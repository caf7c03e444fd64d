/*
 * Carries a ushort Status and a signed short DiagEntries, so DiagEntries can hold values from
 * -32768 to 32767.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_DATA_TRANSFER_CON
	{
		ushort _status;
		short _diagEntries;

		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		public short DiagEntries
		{
			get { return _diagEntries; }
			set { _diagEntries = value; }
		}
		#endregion
	}
}
