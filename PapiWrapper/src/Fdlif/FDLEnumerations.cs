namespace PapiWrapper.Fdlif
{
    // service codes used in fdlTypes for usr interface fdl_if
	public enum FDLService:byte
	{
        /// <summary>
        /// Backed by byte to fit the single-byte service field.
        /// </summary>
        SDA					=0x00,	
        SDN					=0x01,	
        SDR					=0x02,	
        ReplyUpdate			=0x03,	
        ReplyUpdateMultiple	=0x04,	
        SetBusParameter		=0x05,	
        ReadBusParameter	=0x06,	
        SAPActivate			=0x07,	
        RSAPActivate		=0x08,	
        SAPChangeAccess		=0x09,
        SAPDeactivate		=0x0A,
        Event				=0x13,	
        Exit				=0x15	
	}

	
	//---------------------------------------------------------------------
    // status codes for usr interface fdl_if
	// is used for busparemeter exception status
    public enum FDLBaudrate
	{
        /// <summary>
        /// Same numbering as DPBaudrate and FmbBaudrate, so a rate code can be cast between them.
        /// </summary>
        KBaud_9_6		=0,		   
        KBaud_19_2		=1,	
        KBaud_93_75		=2,	
        KBaud_187_5		=3,	
        KBaud_500		=4,	
        KBaud_750		=5,
        MBaud_1_5		=6,
        MBaud_3			=7,
        MBaud_6			=8,
        MBaud_12		=9,
        KBaud_45_45		=11
	}

	
	//---------------------------------------------------------------------
    // begin of the status codes for the user interface fms responses
    // and additional confirmation results
    // status codes of reponse and additional confirmation
    
    // concerning the confirmations for send data update services 
    // fms_sda, fms_sdn of type FMSsdStatusConfT
	// concerning the confirmations for send data reply services 
    // fms_sdr of type FDLsdStatusConfT
	public enum FDLStatusConfInd
	{
		// ltoken is a local status code for best local state of a 
        // fms_sdr.through parameter lcontrol
		LowData         = 0x20, 
		/// <summary>
		/// Local tokens 0x20 to 0x22 lie above the remote codes, which stop at 0x15.
		/// </summary>
		HighData        = 0x21, 
        NoData          = 0x22,
        RA				=0x04,
		RS				=0x03,
		RR				=0x02,	
		UE				=0x01,	
		DL              =0x08,
		DS				=0x12,	
        /// <summary>
        /// Decimal values equal 0x0D, 0x0C, 0x0A and 0x09, the same codes as in DPAbortFDLReason.
        /// </summary>
        RDH             =13,
        RDL             =12,
        DH              =10,
        NR              =9,
		IV				=0x15,	 
		LR				=0x14,	 
		NO				=0x13,	 
		NA				=0x11,	 
		LS				=0x10
	}
   
}
