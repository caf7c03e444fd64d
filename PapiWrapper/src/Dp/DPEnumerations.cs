using System;

namespace PapiWrapper.Dp
{
    // service codes sended/ confirmed bei/von DP_initiate
	public enum DPService
	{
        //service codes
        SetPrm			=0x00,
        /// <summary>
        /// Cyclic slave services use 0x00 to 0x07, remote master services 0x68 to 0x6F, local
        /// services 0xC1 to 0xEA and DPV1 services 0x40 to 0x44.
        /// </summary>
        ChkCfg			=0x01,
        GetCfg			=0x02,
        SlaveDiag		=0x03,
        RdInp			=0x04,
        RdOutp			=0x05,
        DataExchange    =0x06,
        SetSlaveAdd		=0x07,
        /// <summary>
        /// Remote master services keep the 0x6x prefix; their local counterparts in the 0xEx range
        /// follow the same order from Download onward.
        /// </summary>
        Download		=0x68,
        Upload			=0x69,
        StartSeq		=0x6A,
        EndSeq			=0x6B,
        ActParam		=0x6C,
        GetMasterDiag	=0x6D,
        ActParaBrct		=0x6F,
        GlobalControl	=0x6E,
        DataTransfer	=0xC3,
        // master states
        InitMaster		=0xC1,
        ExitMaster		=0xC4,
        Configuration   =0xC5,
        Termination     =0xC6,
        ActParamLoc     =0xC2,
        DownloadLoc		=0xE1,
        UploadLoc		=0xE2,
        StartSeqLoc		=0xE3,
        EndSeqLoc		=0xE4,
        GetSlaveDiag	=0xE5,
        SetPrmLoc		=0xE6,
        GetMasterDiagLoc=0xE7,
        GetSlaveParam	=0xE8,
        SetBusParameter	=0xE9,
        SetMasterParam	=0xEA,

        /// <summary>
        /// DPV1 services occupy 0x40 to 0x44, clear of both the cyclic and the local ranges.
        /// </summary>
        DpInitiate		=0x40,
        DpAbort        	=0x41,
        DpRead         	=0x42,
        DpWrite        	=0x43,
        DpDataTransport	=0x44

	}

    //set_prm MOD_ref Parameters 
    // set pparameter TPDU Area codes 
	public enum DPAreaCodes
	{
		/// <summary>
		/// Codes 128 to 255 select master areas and 0 to 126 slave addresses, so 127 marks the bus
		/// parameter area between them.
		/// </summary>
		NoProtection    =255, //(dp_master_001: 1xxxx 1001)
		StatCount       =129, //(dp_master_001: 100xx xxx1)
		SetMode         =128, //(dp_master_001: 100x xxxx)
		BusParam        =127, //(dp_master_001: 0111 1111)
		SlaveParam      =0	  //(dp_master_001: 0xxxx xxxx)
	}

    // diagnostic area identifiers
	public enum DPDiagIdentifiers
	{
		DiagSlaveData			=0,
		DiagSystemDiagnostic	=126,
		DiagMasterStatus		=127,
		DiagDataTransferList	=128
	}

    // set_prm activation codes
	public enum DPActivationCodes
	{
		/// <summary>
		/// 255 activates the bus parameters; for slaves, bit 7 alone (128) activates and 0
		/// deactivates.
		/// </summary>
		BusParActivate	=255, // 1111 1111 (dp_master_001: 1xxxx xxxx)
		SlaveDeactivate	=0,   // 0        (dp_master_001: 0xxxx xxxx)
		SlaveActivate	=128  //10        (dp_master_001: 10xx xxx)
	}
   
    // operation modes of the master
	public enum DPOPMode
	{
		/// <summary>
		/// Bit 7 marks Clear and bits 7 plus 6 mark Operate; bit 0 adds the redundant variant, for
		/// example Operate 192 plus 1 gives RedOperate 193.
		/// </summary>
		Clear			=128,
		Operate			=192,
		RedClear		=129,
		RedOperate		=193,
		Stop			=64,
		Offline			=0 
	}

    //set_prm code for baudrate it is contained as low nibble in port_dat_vec
	public enum DPBaudrate
	{
		/// <summary>
		/// Codes fit the low nibble of port_dat_vec; KBAUD_45_45 is 11 and so still fits in four
		/// bits.
		/// </summary>
		KBAUD_9_6		=0,
        MBAUD_12		=9,
        MBAUD_6			=8,
        MBAUD_3			=7,
        MBAUD_1_5		=6,
        KBAUD_750		=5,
        KBAUD_500		=4,
        KBAUD_187_5		=3,
        KBAUD_93_75		=2,
        KBAUD_45_45		=11,
        KBAUD_19_2		=1,
        /// <summary>
        /// These aliases share values with the MBAUD names, for example KBAUD_12000 and MBAUD_12
        /// are both 9, so converting a value to text may give either name.
        /// </summary>
        KBAUD_12000		=9,
        KBAUD_6000		=8,
        KBAUD_3000		=7,
        KBAUD_1500		=6
	}

    //dp_master_01: tDef_SYS_CATQ  - first reserved byte 
	public enum DPDpramAAM
	{
		/// <summary>
		/// Char literals convert implicitly to the int values 0 to 3.
		/// </summary>
		Array = '\x00', //(dp_master_001: 0x0x xxxx)
		Defined = '\x01', //(dp_master_001: 0x01 xxxx)
		Compact = '\x02', //(dp_master_001: 0x10 xxxx)
		IOBlocks = '\x03'//(dp_master_001: 0x11 xxxx)
		// Array is value 0 and won't be activated
	}

    // CtrlFlags in Para_CD
	public enum DPBusParameterFlags
	{
		/// <summary>
		/// Both names share bit 7, so BPFlags works as the mask for BPErrorAction.
		/// </summary>
		BPErrorAction	=128,
		BPFlags			=128
	}

    // CtrlFlags in PrmDat[1]
	public enum DPSlaveFlags
	{
		/// <summary>
		/// Flags equals Active plus NewPRM plus FailSafe (128 + 64 + 32 = 224) and masks the three
		/// control bits in PrmDat[1].
		/// </summary>
		Active			=128,
		NewPRM			=64,
		FailSafe		=32,
		Flags			=224
	}                

    // slave parameter areas
	public enum DPSlaveParam
	{
		Header			=1,
		PrmData			=2,
		CfgData			=3,
		AATData			=4,
		UserData		=5,
		SlaveInfo		=6,
		SysInfo			=7,
		FlushDiag		=8
	}

    // global control commands
	public enum DPSlaveGlobalControl
	{
		/// <summary>
		/// Each command is one bit; Command 62 is the OR of all five (2 + 4 + 8 + 16 + 32), usable
		/// as a mask.
		/// </summary>
		ClearData		=2,
		Unfreeze		=4,
		Freeze			=8,
		Unsync			=16,
		Sync			=32,
		Command			=62
	}

    // Diagnostic bits in master_stat
	public enum DPStationStatus
	{
		/// <summary>
		/// StateStationType shares value 128 with StateMasterStation, so testing that bit separates
		/// master from slave stations, whose value is 0.
		/// </summary>
		StateMasterStation	=128, //dp_master_001: 1xxx xxxx
        StateSlaveStation	=0,   //dp_master_001: 0xxx xxxx
        StateStationType	=128, //dp_master_001: 1xxx xxxx
        StateMasterDiagData	=2,   //dp_master_001: x0xx xxx1
        StateMAsterUpDownLoad=1,  //dp_master_001: x0xx xxx1    
        StateSlaveDiagData	=2,   //dp_master_001: x0xx xxxx
        StateSlaveError		=1    //dp_master_001: x0xx xxx1     
	}

    // Diagnostic bits in diag_slave_status byte 1
	public enum DPSlaveDiagBits
	{
		/// <summary>
		/// These two bits are tested in a 16-bit word, while the Diag1 to Diag3 values below test
		/// single bytes.
		/// </summary>
		InvalidSlaveResponse=0x2000,	//dp_master_001: xxxx xxx1
		StationNonExistent	=0x0100,	//dp_master_001: xxxx xxx1
		SlaveDiagOverflow	=-1,

		/// <summary>
		/// Diag1Status 255 masks the whole first byte, each listed bit being one flag.
		/// </summary>
		Diag1Status			=255,                        //dp_master_001: xxxx xxx1
		Diag1StationNonExistent =1,	//dp_master_001: xxxx xxx1
		Diag1StationNotReady	=2,		//dp_master_001: xxxx xxx1
		Diag1CfgFault		=4,			//dp_master_001: xxxx xxx1
		Diag1ExtDiag		=8,			//dp_master_001: xxxx xxx1
		Diag1NotSupported	=16,		//dp_master_001: xxxx xxx1
		Diag1InvalidSlaveRes=32,		//dp_master_001: xxxx xxx1
		Diag1PrmFault		=64,		//dp_master_001: x0xx xxx1
		Diag1MasterLock		=128,		//dp_master_001: xxxx xxx1

        /// <summary>
        /// Diag2Status 185 is 1 + 8 + 16 + 32 + 128; StatDiag (2) and Default (4) lie outside this
        /// mask.
        /// </summary>
        Diag2Status			=185,    //dp_master_001: x0xx xxx1
		Diag2PrmReq			=1,		//dp_master_001: x0xx xxx1
		Diag2StatDiag		=2,     //dp_master_001: x0xx xxxx
		Diag2Default		=4,     //dp_master_001: x0xx xxxx
		Diag2WDOn			=8,     //dp_master_001: xxxx x0xx
		Diag2FreezeMode		=16,    //dp_master_001: xxx0 xxxx
		Diag2SyncMode		=32,    //dp_master_001: xx0x xxxx
		Diag2Deactivated	=128,   //dp_master_001: x0xx xxxx
        
        /// <summary>
        /// Only bit 7 is defined in the third byte, so the status mask and the overflow flag are
        /// the same value.
        /// </summary>
        Diag3Status			=128,                       //dp_master_001: 0xxx xxxx
		Diag3ExtDiagOverflow=128   //dp_master_001: 0xxx xxxx
		
	}

    // master state
	public enum DPSlaveParamStatus
	{
		/// <summary>
		/// StationStatus 248 is the sum of the five request bits 8 to 128, leaving the low three
		/// bits outside the mask.
		/// </summary>
		StationStatus	= 248, //(dp_master_001: 1111 1xxx)
		WDOn			= 8,   //(dp_master_001: 1xxxx 1xxx)
		FreezeReq		= 16,  // (dp_master_001: 1xxx 1xxx)
		SyncReq			= 32,  // (dp_master_001: 1xxx 1xxx)
		UnlockReq		= 64,  // (dp_master_001: 1xxx 1xxx)
		LockReq			= 128  // (dp_master_001: x1xx xxxx)
	}

    // MasterDPAuto
	public enum MasterDPAuto
	{
		/// <summary>
		/// RemoteServices 224 masks the three enabling bits 32, 64 and 128; 0 means none of them
		/// are set.
		/// </summary>
		UseRemoteServices	=0,   //(dp_master_001: xxxx xxx1)
		GetMasterDiag		=128, //(dp_master_001: 1xxx 1xx1)
		ActParam			=32,  //(dp_master_001: 1xxx 1xx1)
		UploadDownloadSeq	=64,  //(dp_master_001: xx1x 1xx1)
		RemoteServices		=224  //(dp_master_001: 1111 1xxx)
	}
    
    // DPAbort
	public enum DPAbortReason
	{
		/// <summary>
		/// An abort byte splits into a reason in bits 0 to 5 (Mask 63) and an instance in bits 6
		/// and 7 (InstanceMask 192), matching DPAbortInstance values 0, 64 and 128.
		/// </summary>
		Mask			=63,
		InstanceMask	=192
	}

	public enum DPAbortInstance
	{
		Fdl				=0,
		User			=128,
		Ddlm			=64
	}

    // DPAbortFDLResonCalritoStarter
	public enum DPAbortFDLReasonCalrito
	{
		/// <summary>
		/// Reasons 16 to 21 follow the same numbering as the DPServiceResult and FDLStatusConfInd
		/// codes of the same name.
		/// </summary>
		LS				=16,
		NA				=17,
		DS				=18,
		IV				=21,
		LR				=20,
		NO				=19
	}

	public enum DPAbortFDLReason
	{
		UE				=1,
		RR				=2,
		RS				=3,
		RDH				=13,
		RDL				=12,
		DH				=10,
		NR				=9
	}

	public enum DPAbortDDLMReason
	{
		/// <summary>
		/// DDLM reasons run from 65 to 72, above the FDL reasons, so the reason bits alone identify
		/// the source.
		/// </summary>
		SE				=65,
		FE				=66,
		TO				=67,
		RE				=68,
		OC				=72,
		IA				=71,
		STO				=70,
		IV				=69
	}

	public enum DPAbortSubnet
	{
		No				=0,
		Local			=1,
		Remote			=2
	}

	public enum DPErrorDecode
	{
		Dpv1			=0x80,
		DecodeHART		=0xff,
		Fms				=0xfe
	}

	public enum DPErrorClass
	{
		/// <summary>
		/// Access and InvalidIndex share 0xB0, so the class alone cannot tell them apart.
		/// </summary>
		Access			=0xB0,
		InvalidSlot		=0xB2,//(dp_master_001: xxxx xxxx)
		InvalidLength	=0xB1,//(dp_master_001: xxxx xxxx)
		InvalidIndex	=0xB0,//dp_master_001: xxxx xxxx)
		TypeConflict	=0xB3,  //dp_master_001: xxxx xxxx)
		InvalidArea		=0xB4,  //dp_master_001: xxxx xxxx)
		StateConflict	=0xB5,      //dp_master_001: xxxx xxxx)
		DeniedAccess	=0xB6,     //dp_master_001: xxxx xxxx)
		InvalidRange	=0xB7,     //dp_master_001: xxxx xxxx)
		InvalidParam	=0xB8,     //dp_master_001: xxxx xxxx)
		InvalidType		=0xB9,     //dp_master_001: xxxx xxxx)
		Application		=0xA0,    //dp_master_001: xxxx xxxx)
		Resource		=0xC0     //dp_master_001: xxxx xxxx)
	}

	public enum DPErrorApp
	{
		Read			=0xA0,//dp_master_001: xxxx xxxx)
		Write   		=0xA1,//(dp_master_001: xxxx xxxx)
		ModulFailure	=0xA2,//(dp_master_001: xxxx xxxx)
		AppVersionConflict	=0xA8,//(dp_master_001: xxxx xxxx)
		Feature			=0xA9//(dp_master_001: xxxx xxxx)
	}

	public enum DPErrorRes
	{
		ReadConflict	=0xC0,         //(dp_master_001: xxxx xxxx)
		WriteConflict	=0xC1,         //(dp_master_001: xxxx xxxx)
		Busy			=0xC2,     //(dp_master_001: xxxx xxxx)
		Unavailable		=0xC3          //(dp_master_001: xxxx xxxx)
	}

	// service results
	public enum DPServiceResult
	{
        /// <summary>
        /// Codes under 0x100 are one-byte results; the 0x0100 to 0x2600 values hold the error in
        /// the high byte and never overlap them.
        /// </summary>
        NI				=0xC2,             //(dp_master_001: 1100 001x)
		FE				=0xC1,             //(dp_master_001: 1100 001x)
		TO				=0x16,             //(dp_master_001: x001 0110)
		IV				=0x15,              //(dp_master_001: x001 0101)
		DS				=0x12,  //(dp_master_001: x001 0010)
		LR				=0x14,           //(dp_master_001: x001 0100)
		NO				=0x13,           //(dp_master_001: x001 0011)
		NA				=0x11,          //(dp_master_001: x001 0001)
		LS				=0x10,          // local master: what DP_Slave_Diag answers at the master's own address
		RA				=0x04,         //(dp_master_001: xxxx 0100)
		NC				=0xCC,         //(dp_master_001: 1100 1100)
		DI				=0xCB,         //(dp_master_001: 1100 1011)
		NE				=0xCA,         //(dp_master_001: 1100 1010)
		SE				=0xC9,         //(dp_master_001: 1100 1001)
		IP				=0xC7,         //(dp_master_001: 1100 0111)
		RE				=0xC6,         //(dp_master_001: 1100 0110)
		SC				=0xC8,         //(dp_master_001: 1100 1000)
		LE				=0xC5,         //(dp_master_001: 1100 0101)
		EA				=0xC4,     //(dp_master_001: 1100 0100)
		AD				=0xC3,     //(dp_master_001: 1100 0011)
		UE				=0x01,     //(dp_master_001: 0001 xxx1)
		RR				=0x02,     //(dp_master_001: 0001 xx1x)
		RS				=0x03,     //(dp_master_001: 0001 xx1x)
		OK				=0x00,     //(dp_master_001: 0000)
		/// <summary>
		/// The high byte numbers the error, for example 0x2600 is error 0x26, and the low byte is
		/// zero.
		/// </summary>
		IllegalExtention	=0x2600, //(dp_master_001: 0010)
		IllegalLength		=0x2500, //(dp_master_001: 0010)
		IllegalSlot			=0x2400, //(dp_master_001: 000 0010 0100)
		IllegalIndex		=0x2300, //(dp_master_001: 0010)
		WrongRemoteService	=0x2200, //(dp_master_001: 0010)
		ActivateSAP			=0x2100, //(dp_master_001: 0010)
		LoadBusParameter	=0x2000, //(dp_master_001: 0010)
		WrongIdentifier		=0x1F00, //(dp_master_001: 0001)
		WrongLen			=0x1D00, //(dp_master_001: 0001)
		DPRAMInitError		=0x1C00, //(dp_master_001: 0001 1100)
		WrongMasterAdd		=0x1B00, //(dp_master_001: 0001)
		WrongActivation		=0x1A00, //(dp_master_001: 0001)
		WrongFDLState		=0x1900, //(dp_master_001: 0001)
		WrongBPFlag			=0x1800, //(dp_master_001: 0001)
		WrongBaudrate		=0x1700, //(dp_master_001: 0001)
		AreaNotAccessed		=0x1600, //(dp_master_001: 0001)
		SlaveParaFault		=0x1500, //(dp_master_001: 0001)
		UserDataFault		=0x1400, //(dp_master_001: 0001)
		AATDataFault		=0x1300, //(dp_master_001: 0001)
		CfgDataFault		=0x1200, //(dp_master_001: 0001)
		PrmDataFault		=0x1100, //(dp_master_001: 0001)
		NotSupported		=0x1000, //(dp_master_001: x101)
		WrongAreaCode		=0x0F00, //(dp_master_001: 0000)
		SlaveAccessDenied	=0x0E00, //(dp_master_001: 0000)
		WrongUsifState		=0x0D00, //(dp_master_001: x001)
		NotEnoughMemory		=0x0C00, //(dp_master_001: 0101)
		WrongIODataLen		=0x0B00, //(dp_master_001: x001)
		WrongSlaveParaLen	=0x0A00, //(dp_master_001: x001)
		WrongBusParaLen		=0x0900, //(dp_master_001: x001)
		WrongDiagLen		=0x0800, //(dp_master_001: x1x1)
		WrongCfgDataLen		=0x0700, //(dp_master_001: 01xx)
		WrongPrmDataLen		=0x0600, //(dp_master_001: 01xx)
		TooFewDiagEntries	=0x0500, //(dp_master_001: 1x01)
		AAMNotSupported		=0x0400, //(dp_master_001: x101)
		WrongSlaveAdd		=0x0300, //(dp_master_001: xx01)
		TooManySlaves		=0x0200, //(dp_master_001: x101)
		DataAlignment		=0x0100  //(dp_master_001: 0001)
	}

}
