namespace PapiWrapper.Dp{

    //represents a response to a DP.Initiate.con PAPI request.
    public class C_DP_INITIATE_CON {
        /// <summary>
        /// Confirmation of an initiate request, mirroring the request's feature fields and adding
        /// MaxLenDataUnit.
        /// </summary>
        private ushort _status;
        private byte _remAdd;
        /// <summary>
        /// A single byte, so the largest data unit length that can be reported is 255.
        /// </summary>
        private byte _maxLenDataUnit;
        /// <summary>
        /// Both feature arrays are two bytes when constructed; setters accept other lengths
        /// unchanged.
        /// </summary>
        private byte[] _featuresSupported; //2
        private byte[] _profileFeaturesSupported; //2
        private ushort _profileIdentNumber;
        /// <summary>
        /// Created by default, so it is not null unless a caller sets it to null.
        /// </summary>
        private C_ADD_ADDR _addAddrParam;

        public C_DP_INITIATE_CON() {
            _featuresSupported = new byte[2];
            _profileFeaturesSupported = new byte[2];

            _addAddrParam = new C_ADD_ADDR();
        }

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

        public byte MaxLenDataUnit{
            get
            {
                byte n = _maxLenDataUnit;
                return (n);
            }
            set{
                _maxLenDataUnit = value;
            }
        }

        /// <summary>
        /// The array is returned by reference, so changing its elements changes this object.
        /// </summary>
        public byte[] FeaturesSupported{
            get
            {
                byte[] n = _featuresSupported;
                return (n);
            }
            set{
                _featuresSupported = value;
            }
        }

        public byte[] ProfileFeaturesSupported{
            get
            {
                byte[] n = _profileFeaturesSupported;
                return (n);
            }
            set{
                _profileFeaturesSupported = value;
            }
        }

        public ushort ProfileIdentNumber{
            get
            {
                ushort n = _profileIdentNumber;
                return (n);
            }
            set{
                _profileIdentNumber = value;
            }
        }

        public C_ADD_ADDR AddAddrParam{
            get
            {
                C_ADD_ADDR n = _addAddrParam;
                return (n);
            }
            set{
                _addAddrParam = value;
            }
        }
    }
}
