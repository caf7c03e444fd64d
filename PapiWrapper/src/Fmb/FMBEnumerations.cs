/*
 * Numeric codes for FMB primitives: service codes, baud-rate codes, error codes sorted by class,
 * FM2 event codes, medium redundancy bits and live-list station states. Only constants are
 * declared, and several enums list their members out of numeric order, so look a code up by value,
 * not by its position in the list.
 */
using System;

namespace PapiWrapper.Fmb
{

    //service codes for user fmb primitives
	public enum FMBService:byte
	{
        /// <summary>
        /// The enum is backed by byte, so every service code here must stay within 0 to 255.
        /// </summary>
        Reset				=20,	//PApi//MSL_RESET			=0x14
        Fm2Event			=0x13,
        LsapStatus			=0x11,
        ReadValue			=0x10,
        SetValue			=0x0F,
        SetConfiguration	=0x1B,
        GetLiveList			=0x1A,
        ValidateMaster		=0x19,
        ReadBusParameter	=0x18,
        SetBusParameter		=0x16,
        Exit				=0x15,
        Exception			=0x1c,
    }

    /// <summary>
    /// Codes 0 to 9 and 11 carry the same numbers as FDLBaudrate; 12 and 0xFF have no counterpart
    /// there.
    /// </summary>
    public enum FmbBaudrate
    {
        KBaud_9_6		=0,		   
        KBaud_19_2		=1,	
        KBaud_45_45		=11,	
        KBaud_93_75		=2,
        KBaud_93_75_PF  =12,
        KBaud_187_5		=3,	
        KBaud_500		=4,	
        KBaud_750		=5,
        MBaud_1_5		=6,
        MBaud_3			=7,
        MBaud_6			=8,
        MBaud_12		=9,
        AUTO_Baud       =0xFF
    }

    // -- free slap exception status code error type additional
    public enum FMBErrorService
    {
        /// <summary>
        /// Each error enum in this file keeps its codes in one 0x100 block whose low byte 0 is
        /// Other; this one spans 0x300 to 0x307.
        /// </summary>
        NoAcknowledge		=0x307,
        LocalDisconnect      =0x306,
        PermInternFault      =0x305,
        IllegalParam         =0x304,
        ParamInconst         =0x303,
        ObjConstrConflict    =0x302,
        ObjStateCOnflict     =0x301,
        Other                =0x300
    }

    // -- type additional for received reset
    public enum FMBFm2EventError
    {
        /// <summary>
        /// These carry the same numbers as FM2Fault and FM2AdditionalEvent in PapiWrapper.Common.
        /// </summary>
        FaultAddress         =0x01,
        FaultPHY             =0x02,
        FaultTTO             =0x03,
        FaultSyn             =0x04,
        FaultOutOfRing       =0x05,
        GapEvent             =0x06,
        MacError             =0x13,
        HwError				=0x14
    }

    public enum FMBErrorResource
    {
        MemUnavailable       =0x201,
        Other                =0x200
    }

    //-- error types according to service code
    //--- free-level-data-exchange(data_xchg)
    public enum FMBErrorAccess
    {
        Other                =0x500,
        ObjAccUnsupp         =0x501,
        ObjNonExist          =0x502,
        ObjAccessDenied      =0x503,
        /// <summary>
        /// TypeConflict is 0x505 and HardwareFault 0x504, the reverse of their listed order.
        /// </summary>
        TypeConflict         =0x505,
        HardwareFault        =0x504
    }

    // -- type additional for service set_configuration
    // -- type additional for service set_prm
    public enum FMBErrorConfigurationDP
    {
        Other                =0x900,
        TooManySlaves        =0x901,
        IOAlignmentError     =0x903,
        WrongIODataLen       =0x902,
        TooFewDiagEntries    =0x904,
        WrongDiagDataLen     =0x905,
        WrongBusParaLen      =0x906,
        DPRAMError           =0x908,
        WrongSlaveParaLen    =0x907
    }

    public enum MediumRedundancy
    {      //-- redundancy of medium
        /// <summary>
        /// There is one bit per bus, so Redundancy at 0x03 equals BusAHighPrior | BusBHighPrior.
        /// </summary>
        NoRedundancy        =0x00,       //bainry value: 00
        BusAHighPrior       =0x01,       //binary value: 01
        BusBHighPrior       =0x02,       //binary value: 10
        Redundancy          =0x03        //binary value: 11
    }

    public enum LiveListStatusStation
    {
        Passive          =0x00,
        ActiveNotReady   =0x01,
        ActiveReady      =0x02,
        ActiveInRing     =0x03
    }
}
