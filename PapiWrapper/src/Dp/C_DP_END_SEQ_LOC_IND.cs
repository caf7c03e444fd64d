/*
 * Carries one ushort Status value through a plain getter and setter.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_END_SEQ_LOC_IND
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
