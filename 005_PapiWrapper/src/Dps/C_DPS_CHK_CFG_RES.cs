namespace PapiWrapper.Dps{

    //represents a DPS.ChkCfg.res PAPI message
    public class C_DPS_CHK_CFG_RES {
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
