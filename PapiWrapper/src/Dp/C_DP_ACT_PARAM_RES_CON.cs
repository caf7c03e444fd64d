/*
 * Carries one ushort Status, from 0 to 65535, with no validation.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_ACT_PARAM_RES_CON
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
