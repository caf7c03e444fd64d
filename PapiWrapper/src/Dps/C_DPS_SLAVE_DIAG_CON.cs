/*
 * Holds just a 16-bit status, which defaults to 0, with no range check in the property.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.SlaveDiag.con PAPI message.
    public class C_DPS_SLAVE_DIAG_CON {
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
