/*
 * Carries one ushort Status, stored and returned without any validation.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_INIT_MASTER_CON
	{
		ushort _status;

		#region [Getter & Setter]
		public ushort Status
		{
			get {	return _status; }
			set { _status = value; }
		}
		#endregion
	}
}
