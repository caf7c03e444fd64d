/*
 * Represents a DP.DataTransport.con message: a 16-bit status, remote address, slot number, index,
 * a length byte and the data bytes. Every setter stores its value as given.
 */
namespace PapiWrapper.Dp{

    //represents a DP.DataTransport.con PAPI message
    public class C_DP_DATA_TRANSPORT_CON {
        private ushort _status;
        private byte _remAdd;
        private byte _slotNumber;
        private byte _index;
        private byte _length;
        private byte[] _data;

        /// <summary>
        /// Data starts as an empty array rather than null, so Data.Length can be read at once.
        /// Length stays zero and is not updated when Data is replaced, so keeping the two equal is
        /// up to the caller.
        /// </summary>
        public C_DP_DATA_TRANSPORT_CON() {
            _data = new byte[0];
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

        public byte SlotNumber{
            get
            {
                return _slotNumber;
            }
            set{
                _slotNumber = value;
            }
        }

        public byte Index{
            get
            {
                return _index;
            }
            set{
                _index = value;
            }
        }

        public byte Length{
            get
            {
                return _length;
            }
            set{
                _length = value;
            }
        }

        public byte[] Data{
            get
            {
                return _data;
            }
            set{
                _data = value;
            }
        }
    }
}
