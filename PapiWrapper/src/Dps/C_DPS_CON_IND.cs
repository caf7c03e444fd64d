/*
 * Keeps only the 16-bit status of a C_DPS_CON_IND message, which is zero until set.
 */
namespace PapiWrapper.Dps{

    public class C_DPS_CON_IND {
        private ushort _status;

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
