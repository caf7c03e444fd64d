/*
 * Carries one byte RemAdd, from 0 to 255, through a plain property.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_GET_CFG_REQ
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
