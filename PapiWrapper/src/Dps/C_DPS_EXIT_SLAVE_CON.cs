/*
 * Carries only a 16-bit status word; a new instance reports 0 until Status is set.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.ExitSlave.con PAPI message.
    public class C_DPS_EXIT_SLAVE_CON {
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
