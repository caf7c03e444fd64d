/*
 * Holds a slave's diagnosis data: three station status bytes, a master address, an ident number
 * and an extended area. The six fixed bytes equal DPConstants.MinSlaveDiagLen.
 */
using System;

namespace PapiWrapper.Dp
{
    public class C_DP_DIAG_DATA
    {
        private byte _stationStatus1;
        private byte _stationStatus2;
        private byte _stationStatus3;
        private byte _masterAdd;
        private UInt16 _identNumber;
        private byte[] _extDiagData;

        public C_DP_DIAG_DATA()
        {
            // The array starts at 238 bytes, DPConstants.MaxExtDiagDataLen, so the six fixed bytes
            // plus this area reach MaxSlaveDiagDataLe, 244; the setter accepts an array of any
            // length.
            _extDiagData = new byte[238];
        }

        public byte StationStatus1
        {
            get { return _stationStatus1; }
            set { _stationStatus1 = value; }
        }
        public byte StationStatus2
        {
            get { return _stationStatus2; }
            set { _stationStatus2 = value; }
        }
        public byte StationStatus3
        {
            get { return _stationStatus3; }
            set { _stationStatus3 = value; }
        }
        public byte MasterAdd
        {
            get { return _masterAdd; }
            set { _masterAdd = value; }
        }
        public UInt16 IdentNumber
        {
            get { return _identNumber; }
            set { _identNumber = value; }
        }
        public byte[] ExtDiagData
        {
            get { return _extDiagData; }
            set { _extDiagData = value; }
        }
    } // END C_DP_DIAG_DATA
} // END PapiWrapper.Dp
