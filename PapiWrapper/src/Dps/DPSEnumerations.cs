using System;

namespace PapiWrapper.Dps
{
    //service codes sended/ confirmed bei/von DP_initiate
    public enum DPSService
    {
        //-- dprot_cs -----	
        InitSlave			=0x01,
        /// <summary>
        /// Protocol services use 0x01 to 0x29; the user interface uses 0x31 and 0x07.
        /// </summary>
        ExitSlave			=0x02,	
        ChkCfg				=0x21,	
        SetPrm				=0x22,	
        SetSlaveAdd			=0x23,	
        SlaveDiag			=0x29,	
        //-- usr_if -------	
        GetStatus			=0x31,
        Exception			=0x07

    }

    // errors reurned by service_result
    // from most significant word of additional in confirmation
    public enum DPSErrorExtention
    {
        /// <summary>
        /// Each extension holds its error in the high nibble of a 12-bit value, for example 0xE00
        /// is error 14.
        /// </summary>
        SSARequired			=0xE00,	// according DplusV_User			CST_U_00
        SSANotSupported		=0xF00,	// according DplusV_User			CST_U_00
        IllegalCfgData		=0x800,	// according DplusV_User			CST_U_00
        WrongCfgLen			=0x300,	// according DplusV_User			CST_U_00
        WrongPrmLen			=0x400,	// according DplusV_User			CST_U_00
        WrongDiagLen		=0x500,	// according DplusV_User			CST_U_00
        WrongInputLen		=0xA00,	// according DplusV_User			CST_U_00
        WrongOutputLen      =0xB00,	// according DplusV_User			CST_U_00
        WrongEnchancedInitLen=0x700,// according DplusV_User			CST_U_00
        WrongSSALen			=0x600,	// according DplusV_User			CST_U_00
        WrongSlaveAddress	=0x200,	// according DplusV_User			CST_U_00
        DuplicatedService	=0x100,	// according DplusV_User			CST_U_00
        NotEnoughFrameMemory=0x900,	// according DplusV_User			CST_U_00
        InvalidDiagState	=0xC00,	// according DplusV_User			CST_U_00
        InvalidExtDiagData	=0xD00	// according DplusV_User			CST_U_00
    }

    // service results
    public enum DPSServiceResult
    {
        /// <summary>
        /// Same values as DPServiceResult, so results can be compared across master and slave code.
        /// </summary>
        NO				=0x13,	//------|		 1 1 0 0 1  0 1 n n
        NC				=0xCC,	//
        DI				=0xCB,
        NE				=0xCA,	
        SE				=0xC9,	
        SC				=0xC8,	
        IP				=0xC7,
        RE				=0xC6,
        LE				=0xC5,
        EA				=0xC4,
        AD				=0xC3,
        NI				=0xC2,
        FE				=0xC1,	//------|		 1 1 0 0 1  0  0 0 n
        TO				=0x16,	//------|						 1 0 1 1	
        IV				=0x15,	//------|		 		 	 0 1 0 1 	
        DS				=0x12,	//------|						 0 0 1 0	
        LR				=0x14,	//------|						 0 1 0 0	
        NA				=0x11,	//------|						 0 0 0 1	
        RA				=0x04,	//------|						 n 1 0 0	
        RS				=0x03,	//------|						 0 1 n n
        RR				=0x02,	//------|						 0 1 0 n
        UE				=0x01,	//										0 1 0 0
        OK				=0x00,	//------|										0 0 0 0
    }

    // status identifications
    public enum DPSStatus
    {
        /// <summary>
        /// Ordered by the slave start-up sequence: parameters, configuration, then data exchange;
        /// 0xFF marks idle outside that order.
        /// </summary>
        StateWaitPrm		=0x00,	
        StateWaitCfg        =0x01,
        StateDataExchange	=0x02,	
        StateControllerError=0x03,	
        StateIdle			=0xFF,	
    }

    /// <summary>
    /// 0x05 is reserved here where other baud enums use it for 750 kbaud, and 0x0A adds 31.25
    /// kbaud.
    /// </summary>
    public enum DPSBaudrate
    {
        KBAUD_9_6			=0x00,	
        KBAUD_19_2			=0x01,	
        KBAUD_93_75			=0x02,	
        KBAUD_187_5			=0x03,
        KBAUD_500			=0x04,
        KBAUD_RESERVED		=0x05,
        MBAUD_1_5			=0x06,
        MBAUD_3				=0x07,
        MBAUD_6				=0x08,
        MBAUD_12			=0x09,
        /// <summary>
        /// KBAUD_1500 to KBAUD_12000 alias MBAUD_1_5 to MBAUD_12, so the same value maps to two
        /// names.
        /// </summary>
        KBAUD_1500			=0x06,
        KBAUD_3000			=0x07,
        KBAUD_6000			=0x08,
        KBAUD_12000			=0x09,
        KBAUD_45_45			=0x0B,	
        /// <summary>
        /// 0xFF means no traffic detected and lies outside the 4-bit rate codes.
        /// </summary>
        NO_BUS_TRAFFIC		=0xFF,	
        KBAUD_31_25			=0x0A	
    }

    public enum DPSInputState
    {
        /// <summary>
        /// Single-bit flags meant to be combined in an input state byte.
        /// </summary>
        FreezeEnabled		=0x01,
        FreezeCommand		=0x02
    }
                
    public enum DPSOutputState
    {
        /// <summary>
        /// Each state is one bit from 0x01 to 0x20 and may be combined.
        /// </summary>
        SyncEnabled			=0x01,
        SyncCommand			=0x02,
        ClearData			=0x04,
        ValidData			=0x08,
        NewData				=0x10,
        GlobalControl		=0x20
    }

    public enum DPSDiagnosticBits
    {
        /// <summary>
        /// BitMask 0x87 is the three status bits (BitStatusMask 0x07) plus BitWaitUntilFetched
        /// 0x80.
        /// </summary>
        BitExtDiag			=0x01,
        BitStatDiag			=0x02,
        BitStatusMask		=0x07,
        BitWaitUntilFetched	=0x80,
        ExtDiagOverflow		=0x04,
        BitMask				=0x87
    }

    public enum DPSSPC3UsrPrm
    {
        /// <summary>
        /// Mask 0x07 covers all three option bits.
        /// </summary>
        DisableStartBit		=0x01,
        DisableStopBit		=0x02,
        WDBase1Ms			=0x04,
        Mask				=0x07
    }
}
