/*
 * Represents a DP.Initiate.con message: status, remote address, maximum data unit length, two
 * two-byte feature arrays, a 16-bit profile ident number and a nested C_ADD_ADDR for the source
 * and destination addresses. Every setter stores its value without checks.
 */
namespace PapiWrapper.Dp{

    //represents a response to a DP.Initiate.con PAPI request.
    public class C_DP_INITIATE_CON {
        private ushort _status;
        private byte _remAdd;
        private byte _maxLenDataUnit;
        private byte[] _featuresSupported; //2
        private byte[] _profileFeaturesSupported; //2
        private ushort _profileIdentNumber;
        private C_ADD_ADDR _addAddrParam;

        /// <summary>
        /// Sizes both feature arrays to two zero bytes and creates a fresh C_ADD_ADDR, so a new
        /// instance has no null members. Its address block carries the C_ADD_ADDR defaults: lengths
        /// of 2 and empty arrays. The setters accept arrays of any length, so the two-byte size
        /// holds only until a caller replaces them.
        /// </summary>
        public C_DP_INITIATE_CON() {
            _featuresSupported = new byte[2];
            _profileFeaturesSupported = new byte[2];

            _addAddrParam = new C_ADD_ADDR();
        }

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

        public byte MaxLenDataUnit{
            get
            {
                return _maxLenDataUnit;
            }
            set{
                _maxLenDataUnit = value;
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
