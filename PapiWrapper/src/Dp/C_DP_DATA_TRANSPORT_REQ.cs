/*
 * Request counterpart of C_DP_DATA_TRANSPORT_CON, field for field, without the status: remote
 * address, slot number, index, a length byte and the data bytes.
 */
namespace PapiWrapper.Dp{
    public class C_DP_DATA_TRANSPORT_REQ {
        private byte _remAdd;
        private byte _slotNumber;
        private byte _index;
        private byte _length;
        private byte[] _data;

        /// <summary>
        /// Data begins empty, not null. Length is a separate byte (0 to 255) that is never derived
        /// from Data.Length.
        /// </summary>
        public C_DP_DATA_TRANSPORT_REQ() {
            _data = new byte[0];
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
