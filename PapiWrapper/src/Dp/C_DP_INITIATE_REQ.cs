/*
 * Represents an initiate request: remote address, three reserved bytes, a 16-bit send timeout, two
 * two-byte feature arrays, a profile ident number and a nested C_ADD_ADDR. It mirrors
 * C_DP_INITIATE_CON, with Reserved and SendTimeout in place of the status and the maximum data
 * unit length.
 */
namespace PapiWrapper.Dp{

    public class C_DP_INITIATE_REQ {
        private byte _remAdd;
        private byte[] _reserved; //3
        private ushort _sendTimeout;
        private byte[] _featuresSupported; //2
        private byte[] _profileFeaturesSupported; //2
        private ushort _profileIdentNumber;
        private C_ADD_ADDR _addAddrParam;

        /// <summary>
        /// Allocates every array at its commented size (3, 2 and 2 zero bytes) plus a default
        /// C_ADD_ADDR, so nothing is null after construction. No setter checks length, so replacing
        /// an array through its property drops that size.
        /// </summary>
        public C_DP_INITIATE_REQ() {
            _reserved = new byte[3];
            _featuresSupported = new byte[2];
            _profileFeaturesSupported = new byte[2];
            _addAddrParam = new C_ADD_ADDR();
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

        public byte[] Reserved{
            get
            {
                return _reserved;
            }
            set{
                _reserved = value;
            }
        }

        public ushort SendTimeout{
            get
            {
                return _sendTimeout;
            }
            set{
                _sendTimeout = value;
            }
        }

        public byte[] FeaturesSupported{
            get
            {
                return _featuresSupported;
            }
            set{
                _featuresSupported = value;
            }
        }

        public byte[] ProfileFeaturesSupported{
            get
            {
                return _profileFeaturesSupported;
            }
            set{
                _profileFeaturesSupported = value;
            }
        }

        public ushort ProfileIdentNumber{
            get
            {
                return _profileIdentNumber;
            }
            set{
                _profileIdentNumber = value;
            }
        }

        public C_ADD_ADDR AddAddrParam{
            get
            {
                return _addAddrParam;
            }
            set{
                _addAddrParam = value;
            }
        }
    }
}
