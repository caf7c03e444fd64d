/*
 * Wraps one ushort status with no payload, and the setter keeps any value as given.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.SetPrm.res PAPI message
    public class C_DPS_SET_PRM_RES {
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
