/*
 * Represents a DP.GetCfg.con message: a status, the remote address and the real Cfg data held as
 * one C_DP_CFG_DATA object.
 */
namespace PapiWrapper.Dp{

    //represents a response to a DP.GetCfg.con PAPI request.
    public class C_DP_GET_CFG_CON {
        private ushort _status;
        private byte _remAdd;
        private byte _dummy;
        private C_DP_CFG_DATA _realCfgData;

        /// <summary>
        /// Creates an empty C_DP_CFG_DATA so RealCfgData is not null right after construction. The
        /// setter can still replace it with any instance, or with null.
        /// </summary>
        public C_DP_GET_CFG_CON() {
            _realCfgData = new C_DP_CFG_DATA();
        }

        public ushort Status{
            get
            {
                return _status;
            }
            set{
                _status = value;
            }
        }

        public byte RemAdd{
            get
            {
                return _remAdd;
            }
            set{
                _remAdd = value;
            }
        }

        public C_DP_CFG_DATA RealCfgData{
            get
            {
                return _realCfgData;
            }
			set{
                _realCfgData = value;
            }
        }
    }
}
