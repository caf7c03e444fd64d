/*
 * Carries a single byte ReqAdd, and the second private byte has no property.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_END_SEQ_IND
	{
		byte _reqAdd;
		byte _dummy;

		#region [Getter & Setter]
		public byte ReqAdd
		{
			get { return _reqAdd; }
			set { _reqAdd = value; }
		}
		#endregion
	}
}
