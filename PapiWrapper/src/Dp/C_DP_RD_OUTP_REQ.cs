/*
 * Carries a single byte RemAdd, read and written through a plain property.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_RD_OUTP_REQ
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
