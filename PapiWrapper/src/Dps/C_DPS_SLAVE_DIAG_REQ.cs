/*
 * Represents a DPS.SlaveDiag.req message: a DiagState byte, ExtDiagDataLen and the ExtDiagData
 * bytes.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.SlaveDiag.req PAPI message
    public class C_DPS_SLAVE_DIAG_REQ {
        private byte _diagState;
        private byte _extDiagDataLen;
        private byte[] _extDiagData; //238 bytes

        /// <summary>
        /// ExtDiagData gets DPSConstants.MaxSlaveDiagLen - 6, that is 244 - 6 = 238 bytes; the 6
        /// equals MinSlaveDiagLen. ExtDiagDataLen is set separately and can exceed 238.
        /// </summary>
        public C_DPS_SLAVE_DIAG_REQ() {
            _extDiagData = new byte[DPSConstants.MaxSlaveDiagLen - 6];
        }

        public byte DiagState{
            get
            {
                return _diagState;
            }
            set{
                _diagState = value;
            }
        }

        public byte ExtDiagDataLen{
            get
            {
                return _extDiagDataLen;
            }
            set{
                _extDiagDataLen = value;
            }
        }

        public byte[] ExtDiagData{
            get
            {
                return _extDiagData;
            }
            set{
                _extDiagData = value;
            }
        }
    }
}
