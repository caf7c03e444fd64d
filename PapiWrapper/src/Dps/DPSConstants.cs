namespace PapiWrapper.Dps{

    /// <summary>
    /// Sealed holder of constants; its public constructor creates an instance with no members of
    /// its own.
    /// </summary>
    public sealed class DPSConstants{
        public DPSConstants(){}

        //Minimum length of IF used in DPS.
        public const ushort MinServiceIFLen = 512;

        //Default MinTsdr time in bits (defined by IEC61158 standard)
        public const byte DefaultMinTsdr = 11;

        //Default ident number used in DPS.Init.req
        public const ushort DefaultIdentNumber = 0x0000;

        //Default slave add used in DPS.Init.req
        public const byte NonVolatileSlaveAdd = 0xFF;
        /// <summary>
        /// The address used when none is given, distinct from the 0xFF NonVolatileSlaveAdd marker.
        /// </summary>
        public const byte DefaultSlaveAdd = 126;

        //Constants for Slave Diag message used in DPS.SlaveDiag.req
        public const byte MinSlaveDiagLen = 6;
        /// <summary>
        /// The extended diagnostic buffer in C_DPS_SLAVE_DIAG_REQ is sized from this: 244 - 6 = 238
        /// bytes.
        /// </summary>
        public const byte MaxSlaveDiagLen = 244;


        //Constants for SetPrm message.
        public const byte MinPrmDataLen = 7;
        /// <summary>
        /// Parameter data spans 7 to 244 bytes; nothing in this class enforces the range.
        /// </summary>
        public const byte MaxPrmDataLen = 244;

        //Cfg data constants.
        public const byte MinCfgDataLen = 1;
        /// <summary>
        /// This upper bound also sizes the config and enhanced init buffers for slave init, 244
        /// bytes each.
        /// </summary>
        public const byte MaxCfgDataLen = 244;

        //Constants for a SetSlaveAdd message.
        public const byte MinSSADataLen = 4;

        public const byte MaxOutputDataLen = 244;
        /// <summary>
        /// Input and output data have the same 244 byte ceiling as config, parameter and diagnostic
        /// data.
        /// </summary>
        public const byte MaxInputDataLen = 244;

        //Sets UserWatchdog to disabled.
        public const byte UserWatchdogDisabled = 0;

    }
}
