/*
 * Carries a ushort Status, and the public _status field and the Status property hold one shared
 * value.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SET_BUSPARAMETER_CON
	{
        public ushort _status;

        #region [Getter & Setter]
        public ushort Status
		{
			get { return _status; }
			set { _status = value; }
		}
		#endregion
	}
}
