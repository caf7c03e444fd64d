/*
 * Holds a single ushort Status, which is stored and returned unchanged.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_DOWNLOAD_RES_CON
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
