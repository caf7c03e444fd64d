namespace PapiWrapper.Dp{

    //represents a DP.DataTransport.con PAPI message
    public class C_DP_DATA_TRANSPORT_CON {
        /// <summary>
        /// Confirmation of a data transport request, carrying the status and the returned payload.
        /// </summary>
        private ushort _status;
        private byte _remAdd;
        private byte _slotNumber;
        private byte _index;
        /// <summary>
        /// Reported length, kept separate from the payload and not checked against Data.Length.
        /// </summary>
        private byte _length;
        /// <summary>
        /// Empty, never null, after construction, so a response with no data reads as zero length.
        /// </summary>
        private byte[] _data;

        public C_DP_DATA_TRANSPORT_CON() {
            _data = new byte[0];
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

        public byte SlotNumber{
            get
            {
                byte n = _slotNumber;
                return (n);
            }
            set{
                _slotNumber = value;
            }
        }

        public byte Index{
            get
            {
                byte n = _index;
                return (n);
            }
            set{
                _index = value;
            }
        }

        public byte Length{
            get
            {
                byte n = _length;
                return (n);
            }
            set{
                _length = value;
            }
        }

        public byte[] Data{
            get
            {
                byte[] n = _data;
                return (n);
            }
            set{
                _data = value;
            }
        }
    }
}
