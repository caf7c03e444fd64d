/*
 * Holds the bus parameter block as one field per entry, in declaration order, with arrays for the
 * reserved area, MasterClass2Name and the master user data. There are only plain getters and
 * setters: nothing checks values or ties BusParaLen and MasterUserDataLen to the arrays, and the
 * array setters store the caller's reference.
 */
using System;

namespace PapiWrapper.Dp
{
    public class C_DP_BUS_PARA_SET
    {
        private UInt16 _busParaLen;
        private byte _fdlAdd;
        private byte _baudRate;
        private UInt16 _tsl;
        private UInt16 _minTsdr;
        private UInt16 _maxTsdr;
        private byte _tqui;
        private byte _tset;
        private UInt32 _ttr;
        private byte _g;
        private byte _hsa;
        private byte _maxRetryLimit;
        private byte _bpFlag;
        private UInt16 _minSlaveInterval;
        private UInt16 _pollTimeout;
        private UInt16 _dataControlTime;
        private byte[] _reserved;
        private UInt16 _masterUserDataLen;
        private sbyte[] _masterClass2Name;
        private byte[] _masterUserData;

        /// <summary>
        /// Summed by declared type size, the fixed fields come to 34 bytes before MasterClass2Name
        /// and to 66 with its 32 entries, equal to DPConstants.MasterUserDataLen and MinBusParaLen;
        /// MasterUserData starts empty, so only the fixed part exists until it is set.
        /// </summary>
        public C_DP_BUS_PARA_SET()
        {
            // Six reserved bytes, zero until set.
            _reserved = new byte[6];
            _masterClass2Name = new sbyte[32];
            _masterUserData = new byte[0];
        }

        public UInt16 BusParaLen
        {
            get { return _busParaLen; }
            set { _busParaLen = value;}
        }
        public byte FdlAdd
        {
            get { return _fdlAdd; }
            set { _fdlAdd = value;}
        }
        public byte BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }
        public UInt16 Tsl
        {
            get { return _tsl; }
            set { _tsl = value; }
        }
        public UInt16 MinTsdr
        {
            get { return _minTsdr; }
            set { _minTsdr = value; }
        }
        public UInt16 MaxTsdr
        {
            get { return _maxTsdr; }
            set { _maxTsdr = value; }
        }
        public byte Tqui
        {
            get { return _tqui; }
            set { _tqui = value;}
        }
        public byte Tset
        {
            get { return _tset; }
            set { _tset = value;}
        }
        /// <summary>
        /// Ttr is the only 32-bit field, four bytes of the fixed part.
        /// </summary>
        public UInt32 Ttr
        {
            get { return _ttr; }
            set { _ttr = value; }
        }
        public byte G
        {
            get { return _g; }
            set { _g = value; }
        }
        public byte Hsa
        {
            get { return _hsa; }
            set { _hsa = value; }
        }
        public byte MaxRetryLimit
        {
            get { return _maxRetryLimit; }
            set { _maxRetryLimit = value; }
        }
        public byte BpFlag
        {
            get { return _bpFlag; }
            set { _bpFlag = value; }
        }
        public UInt16 MinSlaveInterval
        {
            get { return _minSlaveInterval; }
            set { _minSlaveInterval = value; }
        }
        public UInt16 PollTimeout
        {
            get { return _pollTimeout; }
            set { _pollTimeout = value; }
        }
        public UInt16 DataControlTime
        {
            get { return _dataControlTime; }
            set { _dataControlTime = value; }
        }
        public byte[] Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
        /// <summary>
        /// Keeps whatever value is set; it is not updated when MasterUserData changes.
        /// </summary>
        public UInt16 MasterUserDataLen
        {
            get { return _masterUserDataLen; }
            set { _masterUserDataLen = value; }
        }
        /// <summary>
        /// Entries are sbyte, not byte; a replacement array of another length changes the 66-byte
        /// fixed size.
        /// </summary>
        public sbyte[] MasterClass2Name
        {
            get { return _masterClass2Name; }
            set { _masterClass2Name = value; }
        }
        public byte[] MasterUserData
        {
            get { return _masterUserData; }
            set { _masterUserData = value; }
        }
    } // END C_DP_BUS_PARA_SET
} // END PapiWrapper.Dp
