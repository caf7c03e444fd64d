/*
 * Carries a source and destination address pair, each as a type byte, a length byte and a byte
 * array. C_DP_INITIATE_REQ and C_DP_INITIATE_CON each create one in their constructors, and no
 * property here checks its input.
 */
namespace PapiWrapper.Dp{
    public class C_ADD_ADDR {
        private byte _sType;
        private byte _sLen;
        private byte _dType;
        private byte _dLen;

        private byte[] _sAddr;
        private byte[] _dAddr;

        /// <summary>
        /// Both length fields start at 2 while both arrays start empty, so SLen and DLen differ
        /// from SAddr.Length and DAddr.Length until a caller sets them. Nothing here ties a length
        /// to its array.
        /// </summary>
        public C_ADD_ADDR() {
            _sType = 0;
            _sLen = 2;
            _dType = 0;
            _dLen = 2;

            _sAddr = new byte[0];
            _dAddr = new byte[0];
        }

        public byte SType{
            get
            {
                return _sType;
            }
            set{
                _sType = value;
            }
        }

        public byte SLen{
            get
            {
                return _sLen;
            }
            set{
                _sLen = value;
            }
        }

        public byte DType{
            get
            {
                return _dType;
            }
            set{
                _dType = value;
            }
        }

        public byte DLen{
            get
            {
                return _dLen;
            }
            set{
                _dLen = value;
            }
        }

        public byte[] SAddr{
            get
            {
                return _sAddr;
            }
            set{
                _sAddr = value;
            }
        }

        public byte[] DAddr{
            get
            {
                return _dAddr;
            }
            set{
                _dAddr = value;
            }
        }
    }
}
