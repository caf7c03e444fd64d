/*
 * Groups station address limits, service lengths, minimum block sizes and maximum data lengths as
 * compile-time constants in a sealed class. Because they are const, the values are copied into
 * calling code when it is compiled, so changing one requires rebuilding its callers.
 */
namespace PapiWrapper.Dp
{
    public sealed class DPConstants
    {
        // Station Address constants
        public const byte MaxNumberStations = 127;
        public const byte MaxNumberSlaves = 125;
        /// <summary>
        /// GlobalStationAddress shares the value 127 with MaxNumberStations.
        /// </summary>
        public const byte GlobalStationAddress = 127;
        public const byte DefaultSlaveAddress = 126;
        public const byte NoMasterAddress = 255;
        public const byte MaxSlaveAddress = 125;

        // Services constants
        public const byte MaxTelegramLen = 244;
        public const byte StatusInfoLen = 128;
        public const byte MasterUserDataLen = 34;
        public const byte MasterClass2NameLen = 32;

        // Slave Types for SlaveType in C_DP_SLAVE_PARA_SET
        public const byte SlaveTypeDP = 0;
        public const byte MinSlaveDiagLen = 6;
        /// <summary>
        /// MinPrmDataLen 9 equals the fixed bytes C_DP_PRM_DATA writes, and MinCfgDataLen 3 is a
        /// length field plus one identifier, the smallest length DpConvertCfgToLength accepts.
        /// </summary>
        public const byte MinPrmDataLen = 9;
        public const byte MinCfgDataLen = 3;
        public const byte MinSlaveParaLen = 32;
        public const byte MinBusParaLen = 66;

        // UserData length constants
        public const byte MaxSlaveDiagDataLe = 244;
        public const byte MaxMasterDiagDataLe = 242;
        public const byte MaxExtDiagDataLen = 238;
        public const byte MaxOutputDataLen = 244;
        public const byte MaxInputDataLen = 244;
        public const byte MaxPrmDataLen = 244;
        public const byte MaxCfgDataLen = 244;
        /// <summary>
        /// Declared as int because 492 is beyond byte range; the two 65470 limits below use ushort
        /// for the same reason.
        /// </summary>
        public const int MaxAATDataLen = 492;
        public const byte MaxUserPrmDataLen = 234;
        public const byte MaxDownloaDataLen = 240;
        public const byte MaxUploadDataLen = 240;
        public const byte MaxRemSlaveDataLen = 238;
        public const ushort MaxSlaveUserDataLen = 65470;
        public const ushort MaxMasterUserDataLen = 65470;
        public const byte MaxSetBusparameterLen = 196;
        public const byte MaxMSAC2DataLen = 220;

        public const byte SetIdentNumber = 0;
    }
}
