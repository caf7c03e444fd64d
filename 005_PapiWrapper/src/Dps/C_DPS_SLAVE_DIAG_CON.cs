namespace PapiWrapper.Dps{

    //represents a DPS.SlaveDiag.con PAPI message.
    public class C_DPS_SLAVE_DIAG_CON {
        private ushort _status;

        public ushort Status{
            get
            {
                ushort n = _status;
                return (n);
            }
            set{
                _status = value;
            }
        }
    }
}
