/*
 * Carries one ushort Status, which is kept and returned without any checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SET_PRM_CON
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
