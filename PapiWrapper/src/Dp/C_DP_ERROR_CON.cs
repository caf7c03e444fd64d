/*
 * Represents a DP.Error.con message: a 16-bit status, the remote address and three error bytes
 * (ErrorDecode, ErrorCode1, ErrorCode2). Each is stored as given.
 */
namespace PapiWrapper.Dp{

    //represents a DP.Error.con PAPI message
    public class C_DP_ERROR_CON {
        /// <summary>
        /// There is no constructor, so every field is zero until a caller sets it; the class gives
        /// no meaning to any error value.
        /// </summary>
        private ushort _status;
        private byte _remAdd;
        private byte _errorDecode;
        private byte _errorCode1;
        private byte _errorCode2;

        public ushort Status{
            get
            {
                return _status;
            }
            set{
                _status = value;
            }
        }

        public byte RemAdd{
            get
            {
                return _remAdd;
            }
            set{
                _remAdd = value;
            }
        }

        public byte ErrorDecode{
            get
            {
                return _errorDecode;
            }
            set{
                _errorDecode = value;
            }
        }

        public byte ErrorCode1{
            get
            {
                return _errorCode1;
            }
            set{
                _errorCode1 = value;
            }
        }

        public byte ErrorCode2{
            get
            {
                return _errorCode2;
            }
            set{
                _errorCode2 = value;
            }
        }
    }
}
