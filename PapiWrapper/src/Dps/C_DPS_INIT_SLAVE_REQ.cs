/*
 * Represents the setup a DPS.InitSlave.req message carries. It holds the slave address, MinTsdr,
 * the Auto*Response and AutoStartupInputs bytes, the *Supported bytes, one maximum length per data
 * area, the ident number, the user watchdog timeout, four reserved bytes, and CfgData and
 * EnhancedInitData with their lengths. The matching limits and defaults are defined in
 * DPSConstants, but nothing in this class applies them, and every byte starts at zero.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.InitSlave.req PAPI message
    public class C_DPS_INIT_SLAVE_REQ {
        /// <summary>
        /// SlaveAdd starts at 0, not at DPSConstants.DefaultSlaveAdd (126), and MinTsdr starts at
        /// 0, not at DefaultMinTsdr (11). Callers wanting those defaults must assign them.
        /// </summary>
        private byte _slaveAdd;
        private byte _minTsdr;
        private byte _autoCfgResponse;
        private byte _autoPrmResponse;
        private byte _autoStartupInputs;
        private byte _syncModeSupported;
        private byte _freezeModeSupported;
        private byte _setSlaveAddSupported;
        /// <summary>
        /// The six Max*DataLen fields are bytes from 0 to 255. DPSConstants gives 244 as the
        /// maximum for input, output and Cfg data, and that limit is not checked here.
        /// </summary>
        private byte _maxInputDataLen;
        private byte _maxOutputDataLen;
        private byte _maxCfgDataLen;
        private byte _maxUsrPrmDataLen;
        private byte _maxExtDiagDataLen;
        private byte _maxAddressDataLen;
        /// <summary>
        /// IdentNumber defaults to 0, the same as DPSConstants.DefaultIdentNumber, and
        /// UserWatchdogTimeout defaults to 0, the same as UserWatchdogDisabled.
        /// </summary>
        private ushort _identNumber;
        private ushort _userWatchdogTimeout;
        private byte[] _reserved;
        /// <summary>
        /// CfgDataLen and EnhancedInitDataLen are bytes that can reach 255, above the 244-byte
        /// buffers; the class does not clamp them.
        /// </summary>
        private byte _cfgDataLen;
        private byte _enhancedInitDataLen;
        private byte[] _cfgData;
        private byte[] _enhancedInitData;

        /// <summary>
        /// Allocates Reserved as four zero bytes, and CfgData and EnhancedInitData each at
        /// DPSConstants.MaxCfgDataLen (244). The two length fields stay 0 and are never derived
        /// from these arrays. A caller copying 12 Cfg bytes into CfgData must therefore also set
        /// CfgDataLen to 12.
        /// </summary>
        public C_DPS_INIT_SLAVE_REQ() {
            _reserved = new byte[4] ; //Should always be {0, 0, 0, 0}
            _cfgData = new byte[DPSConstants.MaxCfgDataLen];
            // EnhancedInitData is also sized by the Cfg maximum, not by a constant of its own.
            _enhancedInitData = new byte[DPSConstants.MaxCfgDataLen];
        }


        public byte SlaveAdd {
            get
            {
                return _slaveAdd;
            }
            set{
                _slaveAdd = value;
            }
        }

        public byte MinTsdr{
            get
            {
                return _minTsdr;
            }
            set{
                _minTsdr = value;
            }
        }

        public byte AutoCfgResponse{
            get
            {
                return _autoCfgResponse;
            }
            set{
                _autoCfgResponse = value;
            }
        }

        public byte AutoPrmResponse{
            get
            {
                return _autoPrmResponse;
            }
            set{
                _autoPrmResponse = value;
            }
        }

        public byte AutoStartupInputs{
            get
            {
                return _autoStartupInputs;
            }
            set{
                _autoStartupInputs = value;
            }
        }

        public byte SyncModeSupported{
            get
            {
                return _syncModeSupported;
            }
            set{
                _syncModeSupported = value;
            }
        }

        public byte FreezeModeSupported{
            get
            {
                return _freezeModeSupported;
            }
            set{
                _freezeModeSupported = value;
            }
        }

        public byte SetSlaveAddSupported{
            get
            {
                return _setSlaveAddSupported;
            }
            set{
                _setSlaveAddSupported = value;
            }
        }

        public byte MaxInputDataLen{
            get
            {
                return _maxInputDataLen;
            }
            set{
                _maxInputDataLen = value;
            }
        }

        public byte MaxOutputDataLen{
            get
            {
                return _maxOutputDataLen;
            }
            set{
                _maxOutputDataLen = value;
            }
        }

        public byte MaxCfgDataLen{
            get
            {
                return _maxCfgDataLen;
            }
            set{
                _maxCfgDataLen = value;
            }
        }

        public byte MaxUsrPrmDataLen{
            get
            {
                return _maxUsrPrmDataLen;
            }
            set{
                _maxUsrPrmDataLen = value;
            }
        }

        public byte MaxExtDiagDataLen{
            get
            {
                return _maxExtDiagDataLen;
            }
            set{
                _maxExtDiagDataLen = value;
            }
        }

        public byte MaxAddressDataLen{
            get
            {
                return _maxAddressDataLen;
            }
            set{
                _maxAddressDataLen = value;
            }
        }

        public ushort IdentNumber{
            get
            {
                return _identNumber;
            }
            set{
                _identNumber = value;
            }
        }

        public ushort UserWatchdogTimeout{
            get
            {
                return _userWatchdogTimeout;
            }
            set{
                _userWatchdogTimeout = value;
            }
        }

        public byte[] Reserved{
            get
            {
                return _reserved;
            }
            set{
                _reserved = value;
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

        public byte EnhancedInitDataLen{
            get
            {
                return _enhancedInitDataLen;
            }
            set{
                _enhancedInitDataLen = value;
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

        public byte[] EnhancedInitData{
            get
            {
                return _enhancedInitData;
            }
            set{
                _enhancedInitData = value;
            }
        }
    }
}
