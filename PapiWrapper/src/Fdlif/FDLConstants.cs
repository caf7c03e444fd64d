/*
 * Defines byte constants and a group of plain records whose accessors store and return fields with
 * no validation, no conversion and no calls between classes. Among the constants, several
 * different names share the value 0x00. The LsapStatus group puts its flags in bits that do not
 * overlap (bit 7, bit 6, and bits 4–5), so OR-ing one value from each part still lets each part be
 * masked apart. The bus parameter request and confirmation list the same fields in the same order,
 * and both allocate a fixed 202-byte array in their constructors.
 */
using System;

namespace PapiWrapper.Fdlif
{
    /// <summary>
    /// Class FDLConstants
    /// </summary>
    public sealed class FDLConstants
    {
        #region constants 
        /// <summary>
        /// These are const values, so each is copied into every caller at compile time, and a
        /// change here reaches other assemblies only once they are rebuilt. Broadcast (127) and All
        /// (255) are different numbers; 255 is the largest value a Byte holds.
        /// </summary>
        public const Byte Broadcast = 127; 
        /// <summary>
        /// 64 is 0x40, the same number as SegmentTyp below, so a raw 0x40 byte cannot be told apart
        /// without knowing which field it came from.
        /// </summary>
        public const Byte FDLDefaultSAP = 64;

        // SapRedundancy
        public const Byte NoRedundancy = 0x00; 

        // SapAccessMode
        public const Byte NormalMode = 0x00;
        /// <summary>
        /// DataMode sets only bit 3. NormalMode and NoRedundancy are both 0x00, so a zero byte
        /// compares equal to either name.
        /// </summary>
        public const Byte DataMode = 0x08; 

        // General
        public const Byte All = 255; 

        // LsapStatus
        public const Byte SegmentValid = 0x80; 
        /// <summary>
        /// SegmentInvalid is the zero counterpart of SegmentValid's bit 7 (0x80). The test (status
        /// &amp; SegmentValid) != 0 separates the two even when other bits are set, whereas status
        /// == 0x80 fails as soon as any other bit is present.
        /// </summary>
        public const Byte SegmentInvalid = 0x00;
        /// <summary>
        /// Bit 6 alone, so it overlaps neither 0x80 nor the role values that follow.
        /// </summary>
        public const Byte SegmentTyp = 0x40; 
        /// <summary>
        /// The four role values 0x00, 0x10, 0x20 and 0x30 use only bits 4 and 5 and are picked out
        /// with the mask 0x30. For example, 0x80 | 0x20 = 0xA0; then 0xA0 &amp; 0x30 = 0x20 gives
        /// BothRoles, while 0xA0 &amp; 0x80 still shows SegmentValid.
        /// </summary>
        public const Byte Initiator = 0x00;
        public const Byte Responder = 0x10; 
        public const Byte BothRoles = 0x20; 
        /// <summary>
        /// 0x30 has both role bits set and equals Responder | BothRoles. A bit test such as (x
        /// &amp; Responder) != 0 is therefore also true for ServiceNotActivated; an equality test
        /// on (x &amp; 0x30) is not.
        /// </summary>
        public const Byte ServiceNotActivated = 0x30; 
        #endregion
    }

        #region class C_FDLIF_ERROR
        /// <summary>
        /// Class C_FDLIF_ERROR
        /// </summary>
        public class C_FDLIF_ERROR
        {
            #region attributes
            /// <summary>
            /// Result and AddDetail expose these fields through getters only, so callers cannot
            /// assign them through the public members of this class. A freshly created instance
            /// reads 0 for both.
            /// </summary>
            private Byte _result;
            private Byte _dummy ;
            /// <summary>
            /// AddDetail is 16 bits wide, so it can carry values up to 65535, while Result stops at
            /// 255.
            /// </summary>
            private UInt16 _addDetail;
            #endregion

            #region properties
            public Byte Result
            {
                get
                {
                    return _result;
                }
            }

            public UInt16 AddDetail
            {
                get
                {
                    return _addDetail;
                }
            }
		    #endregion
        }

        #endregion
        #region class C_FDLIF_SET_BUSPARAMETER_REQ
        /// <summary>
        /// Class C_FDLIF_SET_BUSPARAMETER_REQ
        /// </summary>
        public class C_FDLIF_SET_BUSPARAMETER_REQ
        {
	        #region attributes
		    // local address
            private byte _locAdd;
            // local segment no.
            private byte _locSegm;
            // baud rate (byte)
            private byte _baudRate;
            //  medium redundancy  (byte)
            private byte _mediumRed;
            // slot time, in bittimes
            private ushort _tsl;
            // min station delay respond (Tsdr) , in bittimes
            private ushort _minTsdr;
            // max time to wait , in bittimes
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
            private ushort _reserved;
            private byte[] _ident;
	        #endregion

	        #region constructor
	        /// <summary>
            /// Constructor C_FDLIF_SET_BUSPARAMETER_REQ
	        /// </summary>
            public C_FDLIF_SET_BUSPARAMETER_REQ()
	        {
                _ident = new byte[202];
	        }
	        #endregion

	        #region properties
            /// <summary>
            /// Every setter in this request stores its value as given. There is no range check, and
            /// no cross-check between related fields such as MinTsdr and MaxTsdr or Hsa and LocAdd.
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
    /// <summary>
    /// Tsl, MinTsdr and MaxTsdr are ushort, so each holds 0 to 65535 bit times; Tqui and Tset are
    /// single bytes and stop at 255. Assigning a wider int needs an explicit cast, which in
    /// unchecked code keeps only the low bits: (byte)300 gives 44.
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
    /// The only 32-bit field in the request, so values above 0xFFFF fit here; 0xFFFFFF, for
    /// example, is 16777215.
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
    /// FMBConstants defines InRingDesired = 0xff and NotInRingDesired = 0x00. This setter stores
    /// any byte without comparing it to either one.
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
    /// <summary>
    /// A plain byte, so any value from 0 to 255 is kept without checking it against LocAdd or
    /// FDLConstants.Broadcast.
    /// </summary>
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
	        #endregion
        }

        #endregion
        #region C_FDLIF_READ_BUSPARAMETER_CNF
        /// <summary>
        /// Class C_FDLIF_READ_BUSPARAMETER_CNF
        /// </summary>
        public class C_FDLIF_READ_BUSPARAMETER_CNF
        {
	        #region attributes
		    // local address
            private byte _locAdd;
            // local segment no.
            private byte _locSegm;
            // baud rate (byte)
            private byte _baudRate;
            //  medium redundancy  (byte)
            private byte _mediumRed;
            // slot time, in bittimes
            private ushort _tsl;
            // min station delay respond (Tsdr) , in bittimes
            private ushort _minTsdr;
            // max time to wait , in bittimes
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
            /// <summary>
            /// Sits between the retry limit and the identification block. This class has no
            /// property for it, whereas C_FMB_READ_BUSPARAMETER_CNF exposes the same kind of word
            /// as Reserved.
            /// </summary>
            private ushort _reserved;
            // device identification
            // "FM2"
            private byte[] _ident;

	    #endregion

            #region constructor
            /// <summary>
            /// Constructor C_FDLIF_READ_BUSPARAMETER_CNF
            /// </summary>
          public C_FDLIF_READ_BUSPARAMETER_CNF()
          {
              // Each confirmation gets its own 202 zero bytes, so two instances never share one
              // array unless Ident is reassigned to the same object.
              _ident = new byte[202];
          }
          #endregion

            #region properties
        /// <summary>
        /// Carries the same fields as C_FDLIF_SET_BUSPARAMETER_REQ, with the same names, order and
        /// widths, plus the Ident accessor. Neither class converts to the other, so moving values
        /// across means assigning each property in turn.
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
    /// <summary>
    /// The getter hands out the stored array itself, so writing into the returned array changes
    /// this object. The setter replaces the reference with whatever is passed, including null or an
    /// array of another length, so the 202-byte size holds only until Ident is set.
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
            #endregion
        }

        #endregion

        #region class C_FDLIF_SAP_ACTIVATE_REQ
        /// <summary>
        /// Class C_FDLIF_SAP_ACTIVATE_REQ
        /// </summary>
        public class C_FDLIF_SAP_ACTIVATE_REQ
        {

            #region attributes
            /// <summary>
            /// A single byte, so any SAP number from 0 to 255 is accepted;
            /// FDLConstants.FDLDefaultSAP (64) is one such value.
            /// </summary>
            private byte _sapNr;
            /// <summary>
            /// The request maximum and the confirmation/indication maximum are kept in separate
            /// bytes, each at most 255. Neither is checked to be non-zero or compared with the
            /// other.
            /// </summary>
            private byte _maxLSduLengthReq;
            private byte _maxLSduLengthConInd;
            private byte _accessSap;
            private byte _accessStation;
            private byte _sda;
            private byte _sdn;
            private byte _srd;
            private byte _csrd;
            /// <summary>
            /// FDLConstants lists NormalMode (0x00) and DataMode (0x08) under its SapAccessMode
            /// heading. This byte keeps those values, or any other, unchanged.
            /// </summary>
            private byte _dataMode;
            private byte _credits;
            private byte _dummy;
	        #endregion
		
            #region properties
            public byte SapNr
    {
        get
        {
          return _sapNr;
        }
        set
        {
          _sapNr = value;
        }
    }
    public byte MaxLSduLengthReq
    {
        get
        {
          return _maxLSduLengthReq;
        }
        set
        {
          _maxLSduLengthReq = value;
        }
    }
    public byte MaxLSduLengthConInd
    {
        get
        {
          return _maxLSduLengthConInd;
        }
        set
        {
          _maxLSduLengthConInd = value;
        }
    }
    public byte AccessSap
    {
        get
        {
          return _accessSap;
        }
        set
        {
          _accessSap = value;
        }
    }
    public byte AccessStation
    {
        get
        {
          return _accessStation;
        }
        set
        {
          _accessStation = value;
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
    public byte DataMode
    {
        get
        {
          return _dataMode;
        }
        set
        {
          _dataMode = value;
        }
    }
    public byte Credits
    {
        get
        {
          return _credits;
        }
        set
        {
          _credits = value;
        }
    }
		    #endregion
        }
        #endregion

        #region class C_FDLIF_RSAP_ACTIVATE_REQ
        /// <summary>
        /// Class C_FDLIF_RSAP_ACTIVATE_REQ
        /// </summary>
        public class C_FDLIF_RSAP_ACTIVATE_REQ
        {
	        #region attributes
            /// <summary>
            /// Laid out like C_FDLIF_SAP_ACTIVATE_REQ, but without the four bytes Sda, Sdn, Srd and
            /// Csrd, and with one indication length, MaxLSduLengthInd, in place of
            /// MaxLSduLengthConInd.
            /// </summary>
            private byte _sapNr;
            private byte _maxLSduLengthReq;
            private byte _maxLSduLengthInd;
            private byte _accessSap;
            private byte _accessStation;
            private byte _dataMode;
            private byte _credits;
            private byte _dummy;
	        #endregion

            #region properties
            public byte SapNr
    {
        get
        {
          return _sapNr;
        }
        set
        {
          _sapNr = value;
        }
    }
    public byte MaxLSduLengthReq
    {
        get
        {
          return _maxLSduLengthReq;
        }
        set
        {
          _maxLSduLengthReq = value;
        }
    }
    public byte MaxLSduLengthInd
    {
        get
        {
          return _maxLSduLengthInd;
        }
        set
        {
          _maxLSduLengthInd = value;
        }
    }
    public byte AccessSap
    {
        get
        {
          return _accessSap;
        }
        set
        {
          _accessSap = value;
        }
    }
    public byte AccessStation
    {
        get
        {
          return _accessStation;
        }
        set
        {
          _accessStation = value;
        }
    }
    public byte DataMode
    {
        get
        {
          return _dataMode;
        }
        set
        {
          _dataMode = value;
        }
    }
    public byte Credits
    {
        get
        {
          return _credits;
        }
        set
        {
          _credits = value;
        }
    }
		    #endregion
        }
        #endregion

        #region class C_FDLIF_SAP_CHANGE_REQ
        /// <summary>
        /// Class C_FDLIF_SAP_CHANGE_REQ
        /// </summary>
        public class C_FDLIF_SAP_CHANGE_REQ
        {
	        #region attributes
            /// <summary>
            /// These fields are public and are also wrapped by the properties below. A write to
            /// _sapNr and a write to SapNr land in the same storage, so each is visible through the
            /// other.
            /// </summary>
            public byte _sapNr;
            public byte _accessSap;
            public byte _accessStation;
            public byte _dummy;
	        #endregion
            #region properties
            public byte SapNr
            {
                get
                {
                    return _sapNr;
                }
                set
                {
                    _sapNr = value;
                }
            }
            public byte AccessSap
        {
            get
            {
                return _accessSap;
            }
            set
            {
                _accessSap = value;
            }
        }
        public byte AccessStation
        {
            get
            {
                return _accessStation;
            }
            set
            {
                _accessStation = value;
            }
        }
		    #endregion
        }
        #endregion

        #region class C_FDLIF_SAP_DEACTIVATE_REQ
        /// <summary>
        /// Class C_FDLIF_SAP_DEACTIVATE_REQ
        /// </summary>
        public class C_FDLIF_SAP_DEACTIVATE_REQ
        {

	        #region attributes
            /// <summary>
            /// Carries only a SAP number, which stays 0 on a new request until SapNr is assigned.
            /// </summary>
            private byte _sapNr;
            private byte _dummy;

	        #endregion

            #region properties
              public byte SapNr
            {
                get
                {
                    return _sapNr;
                }
                set
                {
                    _sapNr = value;
                }
            }
	        #endregion
        }
        #endregion
}
