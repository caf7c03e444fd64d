namespace PapiWrapper.Dp{

    //represents a DP.Error.con PAPI message
    public class C_DP_ERROR_CON {
        /// <summary>
        /// Error confirmation with a status, the remote address and three raw error bytes.
        /// </summary>
        private ushort _status;
        private byte _remAdd;
        /// <summary>
        /// ErrorDecode and the two error codes are plain bytes; no meaning is attached to them
        /// here.
        /// </summary>
        private byte _errorDecode;
        private byte _errorCode1;
        private byte _errorCode2;

        public ushort Status{
            get
            {
                ushort n = _status;
                return (n);
            }
            set{
                _status = value;
            }
        }

        public byte RemAdd{
            get
            {
                byte n = _remAdd;
                return (n);
            }
            set{
                _remAdd = value;
            }
        }

        public byte ErrorDecode{
            get
            {
                byte n = _errorDecode;
                return (n);
            }
            set{
                _errorDecode = value;
            }
        }

        public byte ErrorCode1{
            get
            {
                byte n = _errorCode1;
                return (n);
            }
            set{
                _errorCode1 = value;
            }
        }

        public byte ErrorCode2{
            get
            {
                byte n = _errorCode2;
                return (n);
            }
            set{
                _errorCode2 = value;
            }
        }
    }
}
