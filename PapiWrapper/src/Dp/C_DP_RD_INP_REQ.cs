/*
 * Carries one byte RemAdd, and the public _remAdd field and the RemAdd property share storage.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_RD_INP_REQ
	{
		public byte _remAdd;
		public byte _dummy;

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd;	}
			set { _remAdd = value; }
		}
		#endregion
	}
}
