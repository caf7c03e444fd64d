/*
 * Keeps the 16-bit status of a DP.ActParaBrct.con message, exposed both as a public field and as a
 * property.
 */
namespace PapiWrapper.Dp{
    public class C_DP_ACT_PARA_BRCT_CON {
        public ushort _status;

        public ushort Status{
            get
            {
                return _status;
            }
            set{
                _status = value;
            }
        }
    }
}
