using System;

namespace PapiWrapper
{
    /// <summary>
    /// Status of Controller or Application
    /// </summary>
    public enum InterfaceErrorCode
    {
        /// <summary>
        /// The flag sets the top three bits of a 32-bit value, so it cannot collide with the small
        /// codes below; unchecked is needed because 0xE0000000 exceeds int.MaxValue and becomes
        /// negative.
        /// </summary>
        ErrorFlag           =unchecked((int)0xE0000000),        // API internal error flag  
        // ERROR
        OsError             =0xFF,        //ff     	Os-Error (s. ERRNO)

        //DP
        SlaveDiagData       =0xF0,        //f0		Slave Diag-Date while write IO/ PRM-Data (diag_slave_adr)
        /// <summary>
        /// Distinct from SlaveDiagData by one; callers comparing against these must use equality,
        /// since 0xF1 shares bits with 0xF0.
        /// </summary>
        SlaveError          =0xF1,        //f1		Slave Error (master_state)
        InvalidDpState      =0xF2,        //f2		
        ReadingRegistry     =0xF3,        //f3        

        /// <summary>
        /// Device and initialization codes count down from 0x22; new codes should take unused
        /// values in this range to avoid duplicates.
        /// </summary>
        NoDeviceConnection  =0x22,        //22     	No Device connected

        PapiNotInitialized  =0x21,        //21     	PAPI Connection not initialized 
        ExitFailed          =0x20,        //20     	PAPI Exit failed
        InitFailed          =0x1F,        //1F     	PAPI Init failed
        InvalidParameter    =0x1E,        //1E     	Init Erroneous Parameter
        NoCntrlPresent      =0x1C,        //1C     	No Controller present
        StateConflict       =0x1B,        //1B     	State-Conflict
        InvalidVersion      =0x1A,        //1A     	Invalid Version Switch
        ServiceNotExecutable=0x19,        //19     	Service not executable
        ServiceNotSupported =0x18,        //18     	Service not supported
        ServiceConstraintConflict = 0x17,//17     	Service Condition check failed
        NoParallelServices  =0x16,        //16     	Service not parallel executable
        ResourceUnavailable =0x15,        //15     	Resource unavailable
        CmiError            =0x14,        //14     	CMI Error
        InvalidCmiCall      =0x13,        //13     	Invalid sl_send call
        InvalidCommRef      =0x10,        //10     	Illegal communication reference
      	InvalidDataSize     =0x0F,        //0F		invalid number of useful-data-bytes
        InvalidPrimitive    =0x0E,        //0E		Falsches Primitiv
        InvalidService      =0x0D,        //0D		Falscher Service
        InvalidLayer        =0x0C,        //0C		Falscher Layer
        InvalidControllerTypeVersion=0x0B,//0B		Außerhalb des Interpretationsbereichs
        NoControllerResponse=0x0A,        //0A     	Kein		Response des Controllers
        InitInvalidParameter=0x08,        //08     	Falscher		Init-Parameter
        FatalError          =0x07,        //07     	Fataler		Fehler

                /// <summary>
                /// Zero means success; an uninitialized InterfaceErrorCode therefore reads as OK.
                /// </summary>
                OK				=0x00
    }
}

namespace PapiWrapper.Common
{

    /// <summary>
    /// Layer Identifier of the PROFIBUS Layer identifier.
    /// </summary>
    public enum LayerIdentifier
    {
        /// <summary>
        /// General service primitives of all layers.
        /// </summary>
        Usr		= 0,
        /// <summary>
        /// FMS slave instance
        /// </summary>
        Fms		= 1,
        /// <summary>
        /// Lower layer interface.
        /// </summary>
        Lli		= 2,
        /// <summary>
        /// FDL protocol instance.
        /// </summary>
        Fdl		= 3,
        /// <summary>
        /// FMS master protocol instance on layer 7.
        /// </summary>
        Fm7		= 4,
        /// <summary>
        /// FMS master protocol instance on layer 2
        /// (FMB mode).
        /// </summary>
        Fmb		= 5,
        /// <summary>
        /// User interface of the FMS slave instance.
        /// </summary>
        FmsUsr	= 6,
        /// <summary>
        /// User interface of the FMS master instance on
        /// layer 7.
        /// </summary>
        Fm7Usr	= 7,
        /// <summary>
        /// User interface of the FMS master instance on
        /// layer 2 (FMB mode).
        /// </summary>
        FmbUsr	= 8,
        /// <summary>
        /// DPV0 slave protocol instance (DPS mode)
        /// </summary>
        Dps		= 9,
        /// <summary>
        /// User interface of the DPV0 slave instance
        /// (DPS mode)
        /// </summary>
        DpsUsr	= 10,
        /// <summary>
        /// DPV0 master protocol instance (DP mode).
        /// </summary>
        Dp		= 11,
        /// <summary>
        /// User interface of the DPV0 master instance
        /// (DP mode).
        /// </summary>
        DpUsr	= 12,
        /// <summary>
        /// FMS-independent FDL instance without DPM1
        /// extensions.
        /// </summary>
        FdlIf	= 13,
        /// <summary>
        /// User interface of the FMS-independent FDL
        /// instance without DPM1 extensions.
        /// </summary>
        FdlIfUsr= 14,
        /// <summary>
        /// Sits far above the protocol layers 0 to 14, so adding new layers below it will not
        /// collide.
        /// </summary>
        Papi=0xF0
    }

//---------------------------------------------------------------------------
//	G E N E R A L  P a p i    R e s t r i c t i o n s
//---------------------------------------------------------------------------
    /// <summary>
    /// Result of service execution.
    /// </summary>
    public enum ServiceResult 
    {
        /// <summary>
        /// Zero is the positive result, so a default ServiceResult reads as success.
        /// </summary>
        Pos=0,
        Neg=1
    }

    /// <summary>
    /// Possible service priority attributes
    /// </summary>
    public enum ServicePriority
    {
        Low=0,
        High=1
    }

    //-----------------------------------------------------------------------
    /// <summary>
    /// Paramter according to the primitive
    /// </summary>
    public enum ServicePrimitive : byte
    {
        /// <summary>
        /// Backed by byte so a value can be written directly into a single-byte primitive field.
        /// </summary>
        Req=0x00, // .request
        Con=0x01, // .confirm
        Ind=0x02, // .indication
        Res=0x03, // .response
        Ret=0x04  // .return
    }

    /// <summary>
    /// FM2 fault events
    /// </summary>
    public enum FM2Fault
    {
        /// <summary>
        /// Values 0x01 to 0x06 match FMBFm2EventError, so a fault code can be cast between the two
        /// enums.
        /// </summary>
        Address     =0x01,
        PHY         =0x02,
        TTO         =0x03,
        FaultSyn    =0x04,
        OutOfRing   =0x05,
        GapEvent    =0x06
    }

    /// <summary>
    /// Additional FM2 events
    /// </summary>
    public enum FM2AdditionalEvent
    {
        /// <summary>
        /// Continues the FM2 event numbering at 0x13 and 0x14, the same values FMBFm2EventError
        /// uses for MacError and HwError.
        /// </summary>
        MacError    =0x13,
        HwError     =0x14
    }

//======================================================================================
// F D L - S p e c i f i c    R e s t r i c t i o n s
//======================================================================================
    /// <summary>
    /// Identifier of user data image
    /// </summary>
    public enum DataImage
    {
        /// <summary>
        /// Image identifiers group by high nibble: 0x8x for DP master images, 0x9x for DP slave
        /// images, 0xFx for controller information.
        /// </summary>
        IdDPSlaveIo			=0x80,	// Dp Slave IO image
        IdDpStatus			=0x81,	// Dp status area
        IdDpSlaveIoConfig	=0x82,	// Dp redundant Io data area
        IdDpsSlaveInput		=0x90,	// Dps slave input IO data
        IdDpsSlaveOutput	=0x91,	// Dps slave output IO data
        IdException			=0xF0,	// Busparameter exception area
        IdFwVers			=0xF1,	// Version information
        IdSerialNumber		=0xF2	// Serialnumber information
    }
    /// <summary>
    /// Indicates whether a confirmation or indication was received.
    /// </summary>
    public enum ConIndFlag
    {
        /// <summary>
        /// Zero means nothing was received, so a default value never claims a confirmation or
        /// indication.
        /// </summary>
        NoConIndReceived=0,
        ConIndReceived=1
    }
                
}
