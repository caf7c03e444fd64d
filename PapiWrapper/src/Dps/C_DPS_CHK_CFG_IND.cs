/*
 * Represents a DPS.ChkCfg.ind message: a status, CfgDataLen, a CfgAwaitResponse byte and a
 * fixed-size CfgData buffer.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.ChkCfg.ind PAPI message.
    public class C_DPS_CHK_CFG_IND {
        private ushort _status;
        private byte _cfgDataLen;
        private byte _cfgAwaitResponse;
        private byte[] _cfgData; //244 bytes

        /// <summary>
        /// Allocates CfgData at DPSConstants.MaxCfgDataLen, which is 244 bytes. CfgDataLen is a
        /// byte that can reach 255, above that buffer size, and the class does not clamp it or
        /// update it when CfgData is replaced.
        /// </summary>
        public C_DPS_CHK_CFG_IND() {
            _cfgData = new byte[DPSConstants.MaxCfgDataLen];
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

        public byte CfgDataLen{
            get
            {
                return _cfgDataLen;
            }
            set{
                _cfgDataLen = value;
            }
        }

        public byte CfgAwaitResponse{
            get
            {
                return _cfgAwaitResponse;
            }
            set{
                _cfgAwaitResponse = value;
            }
        }

        public byte[] CfgData{
            get
            {
                return _cfgData;
            }
            set{
                _cfgData = value;
            }
        }
    }
}
