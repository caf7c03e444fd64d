/*
 * Defines a set of byte constants and many plain data records whose members only store and return
 * values, with no checks or conversions. C_FMB_SET_CONFIGURATION_REQ nests other records: its
 * constructor creates one object of each of the five C_FMB_CONFIG_* classes, and its getters hand
 * those objects out by reference, so nested limits are filled in place. Several records pair a
 * length or count byte with an array that starts empty or at a fixed size. No code here keeps the
 * two in step, so whoever fills the record sets both.
 */
using System;

namespace PapiWrapper.Fmb
{
    /// <summary>
    /// Class FMBConstants
    /// </summary>
    public sealed class FMBConstants
    {
        #region constants 
        // InRingDesired
        public const Byte InRingDesired = 0xff; 
        /// <summary>
        /// InRingDesired is 0xff, with every bit set, and NotInRingDesired is 0x00, so any other
        /// byte value matches neither constant by equality.
        /// </summary>
        public const Byte NotInRingDesired = 0x00;

        // id-constants
        public const Byte IdTS = 0x01;	
        /// <summary>
        /// All Id values are distinct, so they can serve as switch labels without clashes. From
        /// IdBaudrate onward, the ids follow the field order of C_FMB_SET_BUSPARAMETER_REQ after
        /// LocAdd and LocSegm, with IdHWRelease and IdSWRelease inserted after IdMediumRed.
        /// </summary>
        public const Byte IdBaudrate = 0x02; 
        public const Byte IdMediumRed = 0x03; 
        public const Byte IdHWRelease = 0x04; 
        public const Byte IdSWRelease = 0x05; 
        public const Byte IdTSL = 0x06; 	
        public const Byte IdMinTSDR = 0x07; 
        public const Byte IdMaxTSDR = 0x08; 
        public const Byte IdTQUI = 0x09; 	
        public const Byte IdTSET = 0x0a; 	
        public const Byte IdTTR = 0x0b; 		
        public const Byte IdG = 0x0c; 		
        public const Byte IdInRingDesired = 0x0d; 
        public const Byte IdHSA = 0x0e; 		
        public const Byte IdMaxRetryLimit = 0x0f; 

        /// <summary>
        /// These continue at 0x10 through 0x12, directly after IdMaxRetryLimit (0x0f), so the ids
        /// 0x01 to 0x12 have no gap.
        /// </summary>
        public const Byte IdTRR = 0x10; 		
        public const Byte IdLAS = 0x11; 		
        public const Byte IdGAPL = 0x12; 		

        /// <summary>
        /// No constant takes 0x13. The counter ids resume at 0x14 and run to 0x17, so a range test
        /// such as id &gt;= 0x14 &amp;&amp; id &lt;= 0x17 covers all four of them.
        /// </summary>
        public const Byte IdFrameSentCount = 0x14; 
        public const Byte IdRetryCount = 0x15; 
        public const Byte IdSDCount = 0x16; 	
        public const Byte IdSDErrorCount = 0x17; 
        #endregion
    }

        // SEQUENCE C_VFD_CONFIG_VFD
        public class C_FMB_CONFIG_VFD
        {
	        #region C_FMB_CONFIG_VFD
        /// <summary>
        /// The two counts are ushort (0 to 65535). MaxObjNameLength and MaxObjExtLength are bytes,
        /// so limits above 255 cannot be expressed in them.
        /// </summary>
        private ushort _maxNoVfds;
        private ushort _maxNoObjDescr;
        private byte _maxObjNameLength;
        private byte _maxObjExtLength;
	        #endregion

        /// <summary>
        /// Sets every field to 0, the value the runtime would assign anyway, so a new instance
        /// describes an all-zero VFD configuration until its properties are set.
        /// </summary>
        public C_FMB_CONFIG_VFD()
        {
            _maxNoVfds = 0;
            _maxNoObjDescr = 0;
            _maxObjNameLength = 0;
            _maxObjExtLength = 0;
        }

        public ushort MaxNoVfds
    {
        get
        {
          return _maxNoVfds;
        }
        set
        {
          _maxNoVfds = value;
        }
    }
    public ushort MaxNoObjDescr
    {
        get
        {
          return _maxNoObjDescr;
        }
        set
        {
          _maxNoObjDescr = value;
        }
    }
    public byte MaxObjNameLength
    {
        get
        {
          return _maxObjNameLength;
        }
        set
        {
          _maxObjNameLength = value;
        }
    }
    public byte MaxObjExtLength
    {
        get
        {
          return _maxObjExtLength;
        }
        set
        {
          _maxObjExtLength = value;
        }
    }
        };

        // SEQUENCE C_VFD_CONFIG_CRL
        public class C_FMB_CONFIG_CRL
        {
	        #region C_FMB_CONFIG_CRL
	        /// <summary>
	        /// The six maximum counts are 16-bit and accept up to 65535 each; the four fields after
	        /// them are single bytes.
	        /// </summary>
	        private ushort _maxNoFalSdbs;
        private ushort _maxNoFdlSdbs;
        private ushort _maxNoDataBuffer;
        private ushort _maxNoApiBuffer;
        private ushort _maxNoPollEntries;
        private ushort _maxNoSubscrEntries;
        /// <summary>
        /// A raw byte; nothing in this class limits it to 0 or 1.
        /// </summary>
        private byte _resrcCheck;
        private byte _maxNoParallelReq;
        private byte _maxNoParallelInd;
        private byte _dDummy;
	        #endregion

        /// <summary>
        /// Zeroes all ten fields explicitly, so the result matches a default-initialised instance.
        /// </summary>
        public C_FMB_CONFIG_CRL()
        {
            _maxNoFalSdbs = 0;
            _maxNoFdlSdbs = 0;
            _maxNoDataBuffer = 0;
            _maxNoApiBuffer = 0;
            _maxNoPollEntries = 0;
            _maxNoSubscrEntries = 0;
            _resrcCheck = 0;
            _maxNoParallelReq = 0;
            _maxNoParallelInd = 0;
            _dDummy = 0;
        }

        public ushort MaxNoFalSdbs
    {
        get
        {
          return _maxNoFalSdbs;
        }
        set
        {
          _maxNoFalSdbs = value;
        }
    }
    public ushort MaxNoFdlSdbs
    {
        get
        {
          return _maxNoFdlSdbs;
        }
        set
        {
          _maxNoFdlSdbs = value;
        }
    }
    public ushort MaxNoDataBuffer
    {
        get
        {
          return _maxNoDataBuffer;
        }
        set
        {
          _maxNoDataBuffer = value;
        }
    }
    public ushort MaxNoApiBuffer
    {
        get
        {
          return _maxNoApiBuffer;
        }
        set
        {
          _maxNoApiBuffer = value;
        }
    }
    public ushort MaxNoPollEntries
    {
        get
        {
          return _maxNoPollEntries;
        }
        set
        {
          _maxNoPollEntries = value;
        }
    }
    public ushort MaxNoSubscrEntries
    {
        get
        {
          return _maxNoSubscrEntries;
        }
        set
        {
          _maxNoSubscrEntries = value;
        }
    }
    public byte ResrcCheck
    {
        get
        {
          return _resrcCheck;
        }
        set
        {
          _resrcCheck = value;
        }
    }
    public byte MaxNoParallelReq
    {
        get
        {
          return _maxNoParallelReq;
        }
        set
        {
          _maxNoParallelReq = value;
        }
    }
    public byte MaxNoParallelInd
    {
        get
        {
          return _maxNoParallelInd;
        }
        set
        {
          _maxNoParallelInd = value;
        }
    }
        };

        // SEQUENCE C_VFD_CONFIG_DP
        public class C_FMB_CONFIG_DP
        {
	        #region C_FMB_CONFIG_DP
	        /// <summary>
	        /// The slave count and the per-slave output, input and diagnostic lengths are bytes
	        /// capped at 255. The diagnostic entry count and the two parameter lengths are ushort
	        /// and reach 65535.
	        /// </summary>
	        private byte _maxNumberSlaves;
        private byte _maxSlaveOutputLen;
        private byte _maxSlaveInputLen;
        private byte _maxSlaveDiagLen;
        private ushort _maxSlaveDiagEntries;
        private ushort _maxBusParaLen;
        private ushort _maxSlaveParaLen;
	        #endregion

        /// <summary>
        /// Every limit stays 0 until the caller assigns it.
        /// </summary>
        public C_FMB_CONFIG_DP()
        {
            _maxNumberSlaves = 0;
            _maxSlaveOutputLen = 0;
            _maxSlaveInputLen = 0;
            _maxSlaveDiagLen = 0;
            _maxSlaveDiagEntries = 0;
            _maxBusParaLen = 0;
            _maxSlaveParaLen = 0;
        }

        public byte MaxNumberSlaves
    {
        get
        {
          return _maxNumberSlaves;
        }
        set
        {
          _maxNumberSlaves = value;
        }
    }
    public byte MaxSlaveOutputLen
    {
        get
        {
          return _maxSlaveOutputLen;
        }
        set
        {
          _maxSlaveOutputLen = value;
        }
    }
    public byte MaxSlaveInputLen
    {
        get
        {
          return _maxSlaveInputLen;
        }
        set
        {
          _maxSlaveInputLen = value;
        }
    }
    public byte MaxSlaveDiagLen
    {
        get
        {
          return _maxSlaveDiagLen;
        }
        set
        {
          _maxSlaveDiagLen = value;
        }
    }
    public ushort MaxSlaveDiagEntries
    {
        get
        {
          return _maxSlaveDiagEntries;
        }
        set
        {
          _maxSlaveDiagEntries = value;
        }
    }
    public ushort MaxBusParaLen
    {
        get
        {
          return _maxBusParaLen;
        }
        set
        {
          _maxBusParaLen = value;
        }
    }
    public ushort MaxSlaveParaLen
    {
        get
        {
          return _maxSlaveParaLen;
        }
        set
        {
          _maxSlaveParaLen = value;
        }
    }
        };

        // SEQUENCE C_VFD_CONFIG_FDLIF
        public class C_FMB_CONFIG_FDLIF
        {
	    #region C_FMB_CONFIG_FDLIF	
	    /// <summary>
	    /// Three credit counts and a maximum number of responder SAPs, each a byte from 0 to 255.
	    /// </summary>
	    private byte _sendReqCredits;
        private byte _srdReqCredits;
        private byte _receiveCredits;
        private byte _maxNoRespSaps;
	    #endregion

	    /// <summary>
	    /// Zeroes all four counts; a new instance therefore reports no credits and no responder
	    /// SAPs.
	    /// </summary>
	    public C_FMB_CONFIG_FDLIF()
        {
            _sendReqCredits = 0;
            _srdReqCredits = 0;
            _receiveCredits = 0;
            _maxNoRespSaps = 0;
        }

        public byte SendReqCredits
    {
        get
        {
          return _sendReqCredits;
        }
        set
        {
          _sendReqCredits = value;
        }
    }
    public byte SrdReqCredits
    {
        get
        {
          return _srdReqCredits;
        }
        set
        {
          _srdReqCredits = value;
        }
    }
    public byte ReceiveCredits
    {
        get
        {
          return _receiveCredits;
        }
        set
        {
          _receiveCredits = value;
        }
    }
    public byte MaxNoRespSaps
    {
        get
        {
          return _maxNoRespSaps;
        }
        set
        {
          _maxNoRespSaps = value;
        }
    }
    };

        // SEQUENCE C_VFD_CONFIG_SM7
        public class C_FMB_CONFIG_SM7
        {
	    #region C_FMB_CONFIG_SM7	
	    /// <summary>
	    /// The only setting is a 16-bit value, which is 0 after construction.
	    /// </summary>
	    private ushort _reserved;
	    #endregion

	    public C_FMB_CONFIG_SM7()
        {
            _reserved = 0;
        }


        public ushort Reserved
        {
            get
            {
                return _reserved;
            }
            set
            {
                _reserved = value;
            }
        }
	    }

	    /// <summary>
	    /// A top-level configuration request: four activation bytes, an event receiver value, a
	    /// buffer length, and one object per sub-configuration. Since the getters return the stored
	    /// instances, a statement such as req.Dp.MaxNumberSlaves = 32 changes this request
	    /// directly, without calling the Dp setter.
	    /// </summary>
	    public class C_FMB_SET_CONFIGURATION_REQ
	    {
	        #region attributes
		    /// <summary>
		    /// The four activation flags are bytes and are all 0 after construction. Nothing here
		    /// limits them to 0 and 1, or links a flag to its matching sub-configuration object.
		    /// </summary>
		    private byte _fmsActive ;
            private byte _dpActive ;
            private byte _fdlifActive;
            private byte _sm7Active ;
            /// <summary>
            /// FdlEvtReceiver and DataBufferLength are the only fields in this class that the
            /// constructor gives non-zero defaults.
            /// </summary>
            private ushort _fdlEvtReceiver ;
            private ushort _dataBufferLength ;
            private C_FMB_CONFIG_VFD _vfd;
            private C_FMB_CONFIG_CRL _crl;
            private C_FMB_CONFIG_DP  _dp;
            private C_FMB_CONFIG_FDLIF _fdlif;
            private C_FMB_CONFIG_SM7 _sm7;
	        #endregion

	        #region constructor
	        public C_FMB_SET_CONFIGURATION_REQ()
	        {
            _fmsActive = 0;
            _dpActive = 0;
            _fdlifActive = 0;
            _sm7Active = 0;
            _fdlEvtReceiver = 8;
            // 256 is one past the largest byte value, so this default needs the ushort type of the
            // field.
            _dataBufferLength = 256;
            // Each sub-configuration is created here, so the Vfd, Crl, Dp, Fdlif and Sm7 getters
            // return non-null objects with all-zero limits until a setter replaces them.
            _vfd = new C_FMB_CONFIG_VFD();
            _crl = new C_FMB_CONFIG_CRL();
            _dp = new C_FMB_CONFIG_DP();
            _fdlif = new C_FMB_CONFIG_FDLIF();
            _sm7 = new C_FMB_CONFIG_SM7();
	        }
	        #endregion

	        #region properties
            /// <summary>
            /// Each activation setter stores the byte unchanged; assigning 2, for example, reads
            /// back as 2.
            /// </summary>
            public byte FmsActive
    {
        get
        {
          return _fmsActive;
        }
        set
        {
          _fmsActive = value;
        }
    }
    public byte DpActive
    {
        get
        {
          return _dpActive;
        }
        set
        {
          _dpActive = value;
        }
    }
    public byte FdlifActive
    {
        get
        {
          return _fdlifActive;
        }
        set
        {
          _fdlifActive = value;
        }
    }
    public byte Sm7Active
    {
        get
        {
          return _sm7Active;
        }
        set
        {
          _sm7Active = value;
        }
    }
    public ushort FdlEvtReceiver
    {
        get
        {
          return _fdlEvtReceiver;
        }
        set
        {
          _fdlEvtReceiver = value;
        }
    }
    /// <summary>
    /// Accepts 0 to 65535, and the constructor's 256 stays in place until this setter is called.
    /// </summary>
    public ushort DataBufferLength
    {
        get
        {
          return _dataBufferLength;
        }
        set
        {
          _dataBufferLength = value;
        }
    }
    /// <summary>
    /// The setter stores any reference, null included, in place of the instance the constructor
    /// created, and a later read returns exactly what was passed. The same holds for Crl, Dp, Fdlif
    /// and Sm7.
    /// </summary>
    public C_FMB_CONFIG_VFD Vfd
    {
        get
        {
          return _vfd;
        }
        set
        {
          _vfd = value;
        }
    }
    public C_FMB_CONFIG_CRL Crl
    {
        get
        {
          return _crl;
        }
        set
        {
          _crl = value;
        }
    }
    public C_FMB_CONFIG_DP Dp
    {
        get
        {
          return _dp;
        }
        set
        {
          _dp = value;
        }
    }
    public C_FMB_CONFIG_FDLIF Fdlif
    {
        get
        {
          return _fdlif;
        }
        set
        {
          _fdlif = value;
        }
    }
    public C_FMB_CONFIG_SM7 Sm7
    {
        get
        {
          return _sm7;
        }
        set
        {
          _sm7 = value;
        }
    }
	        #endregion
	    }


        /// <summary>
        /// Class C_FMB_SET_BUSPARAMETER_REQ
        /// </summary>
        public class C_FMB_SET_BUSPARAMETER_REQ
        {
	        #region attributes
	        // local address
            private byte _locAdd;
            // local segment no.
            private byte _locSegm;
            // baud rate (byte)
            private byte _baudrate;
            //  medium redundancy  (byte)
            private byte _mediumRed;
            // slot time, in bittimes
            private ushort _tsl;
            // min station delay respond (Tsdr) , in bittimes
            private ushort _minTsdr;
            //  max time to wait , in bittimes
            private ushort _maxTsdr;
            // quiete time , in bittimes
            private byte _tqui;
            // setup time (byte)
            private byte _tset;
            // token rotation time (default FFFFFF)
            private uint _ttr;
            // number of tokenrotations until gap maintainance
            private byte _g;
            // not in ring desired (byte)
            private byte _inRingDesired;
            // highest station address
            private byte _hsa;
            // number of retries
            private byte _maxRetryLimit;
	        #endregion

            /// <summary>
            /// Carries the same fourteen bus parameters as C_FDLIF_SET_BUSPARAMETER_REQ, in the
            /// same order and with the same widths, but without the reserved word and the
            /// identification array. The baud-rate property is spelled Baudrate here and BaudRate
            /// there, so code copying between the two types must use each spelling.
            /// </summary>
            public byte LocAdd
        {
            get
            {
                return _locAdd;
            }
            set
            {
                _locAdd = value;
            }
        }
        public byte LocSegm
        {
            get
            {
                return _locSegm;
            }
            set
            {
                _locSegm = value;
            }
        }
        public byte Baudrate
        {
            get
            {
                return _baudrate;
            }
            set
            {
                _baudrate = value;
            }
        }
        public byte MediumRed
        {
            get
            {
                return _mediumRed;
            }
            set
            {
                _mediumRed = value;
            }
        }
        /// <summary>
        /// Tsl, MinTsdr and MaxTsdr are ushort. An unchecked cast of a wider value keeps only the
        /// low 16 bits: (ushort)70000 gives 70000 − 65536 = 4464.
        /// </summary>
        public ushort Tsl
        {
            get
            {
                return _tsl;
            }
            set
            {
                _tsl = value;
            }
        }
        public ushort MinTsdr
        {
            get
            {
                return _minTsdr;
            }
            set
            {
                _minTsdr = value;
            }
        }
        public ushort MaxTsdr
        {
            get
            {
                return _maxTsdr;
            }
            set
            {
                _maxTsdr = value;
            }
        }
        public byte Tqui
        {
            get
            {
                return _tqui;
            }
            set
            {
                _tqui = value;
            }
        }
        public byte Tset
        {
            get
            {
                return _tset;
            }
            set
            {
                _tset = value;
            }
        }
        /// <summary>
        /// 32-bit, so any token rotation value up to 4294967295 is stored; the other timing fields
        /// are 16 or 8 bits wide.
        /// </summary>
        public uint Ttr
        {
            get
            {
                return _ttr;
            }
            set
            {
                _ttr = value;
            }
        }
        public byte G
        {
            get
            {
                return _g;
            }
            set
            {
                _g = value;
            }
        }
        /// <summary>
        /// FMBConstants defines InRingDesired = 0xff and NotInRingDesired = 0x00. This setter
        /// stores any byte without comparing it to either one.
        /// </summary>
        public byte InRingDesired
        {
            get
            {
                return _inRingDesired;
            }
            set
            {
                _inRingDesired = value;
            }
        }
        public byte Hsa
        {
            get
            {
                return _hsa;
            }
            set
            {
                _hsa = value;
            }
        }
        public byte MaxRetryLimit
        {
            get
            {
                return _maxRetryLimit;
            }
            set
            {
                _maxRetryLimit = value;
            }
        }
        } 

        /// <summary>
        /// Class C_FMB_READ_BUSPARAMETER_CNF
        /// </summary>
        public class C_FMB_READ_BUSPARAMETER_CNF
       {

            #region attributes
           // local address
           private byte _locAdd;
            // local segment no.
            private byte _locSegm;
            // baud rate (byte)
            private byte _baudRate;
            // medium redundancy (byte)
            private byte _mediumRed;
            // slot time, in bittimes
            private ushort _tsl;
            // min station delay respond , in bittimes		
            private ushort _minTsdr;
            // max time to wait , in bittimes
            private ushort _maxTsdr;
            // quiete time , in bittimes
            private byte _tqui;
            /// <summary>
            /// One byte, so the largest setup time this record can carry is 255.
            /// </summary>
            private byte _tset;
            // token rotation time (default FFFFFF)
            private uint _ttr;
            // number of tokenrotations until gap maintainance
            private byte _g;
            // not in ring desired (byte)
            private byte _inRingDesired;
            // highest station address
            private byte _hsa;
            // number of retries
            private byte _maxRetryLimit;
            /// <summary>
            /// Unlike in the FDLIF read confirmation, this word is readable and writable through
            /// the Reserved property.
            /// </summary>
            private ushort _reserved;
            // device identification
            // "FM2"
            private byte[] _ident;
	        #endregion

           /// <summary>
           /// Allocates a fresh, zeroed 202-byte identification buffer per instance, the same size
           /// as in the FDLIF bus parameter classes.
           /// </summary>
           public C_FMB_READ_BUSPARAMETER_CNF()
           {
               _ident = new byte[202]; 
           }

            /// <summary>
            /// Every property of this confirmation has both get and set, so the object can be
            /// filled field by field and later read back unchanged.
            /// </summary>
            public byte LocAdd
            {
                get
                {
                    return _locAdd;
                }
                set
                {
                    _locAdd = value;
                }
            }
            public byte LocSegm
            {
                get
                {
                    return _locSegm;
                }
                set
                {
                    _locSegm = value;
                }
            }
            public byte BaudRate
            {
                get
                {
                    return _baudRate;
                }
                set
                {
                    _baudRate = value;
                }
            }
            public byte MediumRed
            {
                get
                {
                    return _mediumRed;
                }
                set
                {
                    _mediumRed = value;
                }
            }
            public ushort Tsl
            {
                get
                {
                    return _tsl;
                }
                set
                {
                    _tsl = value;
                }
            }
            public ushort MinTsdr
            {
                get
                {
                    return _minTsdr;
                }
                set
                {
                    _minTsdr = value;
                }
            }
            public ushort MaxTsdr
            {
                get
                {
                    return _maxTsdr;
                }
                set
                {
                    _maxTsdr = value;
                }
            }
            /// <summary>
            /// One byte, so 255 bit times is the largest quiet time this record can hold.
            /// </summary>
            public byte Tqui
            {
                get
                {
                    return _tqui;
                }
                set
                {
                    _tqui = value;
                }
            }
            public byte Tset
            {
                get
                {
                    return _tset;
                }
                set
                {
                    _tset = value;
                }
            }
            public uint Ttr
            {
                get
                {
                    return _ttr;
                }
                set
                {
                    _ttr = value;
                }
            }
            public byte G
            {
                get
                {
                    return _g;
                }
                set
                {
                    _g = value;
                }
            }
            public byte InRingDesired
            {
                get
                {
                    return _inRingDesired;
                }
                set
                {
                    _inRingDesired = value;
                }
            }
            public byte Hsa
            {
                get
                {
                    return _hsa;
                }
                set
                {
                    _hsa = value;
                }
            }
            public byte MaxRetryLimit
            {
                get
                {
                    return _maxRetryLimit;
                }
                set
                {
                    _maxRetryLimit = value;
                }
            }
            public ushort Reserved
            {
                get
                {
                    return _reserved;
                }
                set
                {
                    _reserved = value;
                }
            }
            /// <summary>
            /// Returns the live array, not a copy. Assigning Ident swaps the whole reference, so
            /// 202 bytes is only the size the constructor starts with.
            /// </summary>
            public byte[] Ident
            {
                get
                {
                    return _ident;
                }
                set
                {
                    _ident = value;
                }
            }
        } 

        /// <summary>
        /// Class C_FMB_SET_VALUE_REQ
        /// </summary>
        public class C_FMB_SET_VALUE_REQ
        {
	        #region attributes
            /// <summary>
            /// These fields are public and also sit behind the properties below: _id and Id,
            /// _length and Length, _value and Value each share storage, so a write through one is
            /// seen through the other.
            /// </summary>
            public byte _id;
            public byte _length;
            public byte[] _value;

	        #endregion

            #region constructor
            /// <summary>
            /// Constructor C_FMB_SET_VALUE_REQ
            /// </summary>
            public C_FMB_SET_VALUE_REQ()
            {
                // Starts with an empty array rather than null, so Value.Length reads 0 on a new
                // request without any null check.
                _value = new byte[0];
            }

            #endregion

            #region properties
           /// <summary>
           /// A byte, like the FMBConstants Id* constants, so any of them can be assigned here
           /// without a cast.
           /// </summary>
           public byte Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// Length is never derived from Value. Setting Value to a 4-byte array leaves Length at its
        /// old value, 0 on a new request, until 4 is assigned as well. At most 255 can be
        /// expressed.
        /// </summary>
        public byte Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }
        public byte[] Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
	        #endregion
        }


        /// <summary>
        /// Class C_FMB_READ_VALUE_REQ
        /// </summary>
        public class C_FMB_READ_VALUE_REQ
        {
	        #region attributes
            /// <summary>
            /// Only Id is exposed. A new request carries id 0, a value that none of the
            /// FMBConstants Id* constants uses, since they start at 0x01.
            /// </summary>
            private byte _id ;
            private byte _dummy ;
	        #endregion

            #region properties
           public byte Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    _id = value;
                }
            }
		    #endregion
        }


        /// <summary>
        /// Class C_FMB_READ_VALUE_CNF
        /// </summary>
        public class C_FMB_READ_VALUE_CNF
        {
	        #region attributes
            private byte _id;
            private byte _length;
            private byte[] _value;
	        #endregion

            #region constructor
            /// <summary>
            /// Constructor C_FMB_READ_VALUE_CNF
            /// </summary>
            public C_FMB_READ_VALUE_CNF()
            {
                // Empty, non-null array by default, so a confirmation that was never filled
                // reports Length 0 and an empty Value.
                _value =new byte[0];
            }

            #endregion

            #region properties
              public byte Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    _id = value;
                }
            }
            public byte Length
            {
                get
                {
                    return _length;
                }
                set
                {
                    _length = value;
                }
            }
            /// <summary>
            /// The setter accepts an array of any size and does not touch Length. After Value = new
            /// byte[3], Length still reads whatever it held before.
            /// </summary>
            public byte[] Value
            {
                get
                {
                    return _value;
                }
                set
                {
                    _value = value;
                }
            }
	        #endregion
        }


        /// <summary>
        /// Class C_FMB_LSAP_STATUS_REQ
        /// </summary>
        public class C_FMB_LSAP_STATUS_REQ
        {
	        #region attributes
            /// <summary>
            /// Carries one LSAP number as a byte; it stays 0 until Lsap is assigned.
            /// </summary>
            private byte _lsap ;
            private byte _dummy;
	        #endregion

	    public byte Lsap
        {
            get
            {
                return _lsap;
            }
            set
            {
                _lsap = value;
            }
        }

        }


        /// <summary>
        /// Class C_FMB_LSAP_STATUS_CNF
        /// </summary>
        public class C_FMB_LSAP_STATUS_CNF
        {
		    /// <summary>
		    /// The properties come before the fields in this class, but each one still just reads
		    /// or writes its own byte with no decoding. Access is returned exactly as stored.
		    /// </summary>
		    public byte Access
            {
                get
                {
                    return _access;
                }
                set
                {
                    _access = value;
                }
            }
            public byte AddrExtension
            {
                get
                {
                    return _addrExtension;
                }
                set
                {
                    _addrExtension = value;
                }
            }
            public byte Sda
            {
                get
                {
                    return _sda;
                }
                set
                {
                    _sda = value;
                }
            }
            public byte Sdn
            {
                get
                {
                    return _sdn;
                }
                set
                {
                    _sdn = value;
                }
            }
            public byte Srd
            {
                get
                {
                    return _srd;
                }
                set
                {
                    _srd = value;
                }
            }
            public byte Csrd
            {
                get
                {
                    return _csrd;
                }
                set
                {
                    _csrd = value;
                }
            }

            #region attributes
            //  S = sda	Send Request with Acknowledgment (Peer to Peer) (byte)
            //	N = sdn	Send Request without Acknowledgment (byte)
            //	B = sdb	Buffer Request with Acknowledgment (Peer to Peer) (byte)
            //	R = srd	Send and Return Data with Reply (Peer to Peer) (byte)
            //	C = csrd	Consumer Send and Return Data with Reply (byte)
            private byte _access;
            /// <summary>
            /// AddrExtension and the four service bytes are independent, whole bytes; this class
            /// neither masks nor combines them.
            /// </summary>
            private byte _addrExtension;
            private byte _sda;
            private byte _sdn ;
            private byte _srd;
            private byte _csrd;
	        #endregion
}


        /// <summary>
        /// Class C_FMB_VALIDATE_MASTER_REQ
        /// </summary>
        public class C_FMB_VALIDATE_MASTER_REQ
        {
	        #region attributes
            /// <summary>
            /// Only the remote address is exposed. It is a byte, so any value from 0 to 255 is
            /// accepted without a range check.
            /// </summary>
            private byte _remAdd ;
            private byte _dummy ;
	        #endregion
            public byte RemAdd
        {
            get
            {
                return _remAdd;
            }
            set
            {
                _remAdd = value;
            }
        }
        }


        /// <summary>
        /// Class C_FMB_LIVE_LIST
        /// </summary>
        public class C_FMB_LIVE_LIST
        {
		    /// <summary>
		    /// One live-list element: a station byte and a status byte, each stored as given.
		    /// </summary>
		    public byte Station
            {
                get
                {
                    return _station;
                }
                set
                {
                    _station = value;
                }
            }
            public byte Status
            {
                get
                {
                    return _status;
                }
                set
                {
                    _status = value;
                }
            }

            #region attributes
            private byte _station ;
            private byte _status ;
	        #endregion
	    }


        /// <summary>
        /// Class C_FMB_GET_LIVE_LIST_CNF
        /// </summary>
        public class C_FMB_GET_LIVE_LIST_CNF
        {
	        #region attributes
            private byte _dummy ;
            /// <summary>
            /// The element count is a byte, so it can express at most 255 entries.
            /// </summary>
            private byte _noOfElements ;
            private C_FMB_LIVE_LIST[] _liveList;
	    #endregion

            #region constructor
            /// <summary>
            /// Constructor C_FMB_GET_LIVE_LIST_CNF
            /// </summary>
            public C_FMB_GET_LIVE_LIST_CNF()
            {
                // Starts with an empty array, so LiveList is non-null on a new confirmation and a
                // foreach over it runs zero times.
                _liveList = new C_FMB_LIVE_LIST[0];
            }
            #endregion

            #region properties
            /// <summary>
            /// Stored separately from LiveList and never compared with LiveList.Length. With
            /// NoOfElements = 3 and a 2-element array, indexing up to the count throws
            /// IndexOutOfRangeException at index 2.
            /// </summary>
            public byte NoOfElements
            {
                get
                {
                    return _noOfElements;
                }
                set
                {
                    _noOfElements = value;
                }
            }
            /// <summary>
            /// Array slots can be null as well: new C_FMB_LIVE_LIST[n] yields n null entries until
            /// each one is assigned an object.
            /// </summary>
            public C_FMB_LIVE_LIST[] LiveList
            {
                get
                {
                    return _liveList;
                }
                set
                {
                    _liveList = value;
                }
            }
            #endregion
        }


        /// <summary>
        /// Carries one 16-bit reason code, 0 after construction; the class adds no interpretation
        /// of the value.
        /// </summary>
        public class C_FMB_FM2_EVENT_IND
        {
	        #region attributes
            private ushort _reason ;
            #endregion

            public ushort Reason
            {
                get
                {
                    return _reason;
                }
                set
                {
                    _reason = value;
                }
            }
        }
}
