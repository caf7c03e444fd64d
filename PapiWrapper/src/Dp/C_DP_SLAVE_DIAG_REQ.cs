/*
 * Carries a single byte RemAdd through a plain property with no checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SLAVE_DIAG_REQ
	{
		byte _remAdd;
		byte _dummy;

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}
		#endregion
	}
}
