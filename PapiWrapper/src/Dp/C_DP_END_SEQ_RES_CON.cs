/*
 * Holds one ushort Status, which is set and read with no range checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_END_SEQ_RES_CON
	{
		ushort _status;
		
		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set { _status = value; }
		}
		#endregion
	}
}
