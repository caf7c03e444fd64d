/*
 * Holds a single unsigned 16-bit status, 0 to 65535, which starts at 0 and is stored unchecked.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.ChkCfg.res PAPI message
    public class C_DPS_CHK_CFG_RES {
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
