/*
 * Represents a DP.Read.con message: status, remote address, slot number, index, a length byte and
 * the returned data. Its fields match C_DP_DATA_TRANSPORT_CON one for one.
 */
namespace PapiWrapper.Dp{

    //represents a response to a DP.Read.con PAPI request.
    public class C_DP_READ_CON {
        private ushort _status;
        private byte _remAdd;
        private byte _slotNumber;
        private byte _index;
        private byte _length;
        private byte[] _data;

        /// <summary>
        /// Data starts empty rather than null, and Length and Data are set separately. For example,
        /// setting Data to a 10-byte array leaves Length at 0 until it too is set to 10.
        /// </summary>
        public C_DP_READ_CON() {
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
