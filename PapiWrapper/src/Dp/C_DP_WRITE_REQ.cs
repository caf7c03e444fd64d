/*
 * Represents a DP.Write.req message: remote address, slot number, index, a length byte and the
 * data to write.
 */
namespace PapiWrapper.Dp{

    //represents a DP.Write.req PAPI message
    public class C_DP_WRITE_REQ {
        private byte _remAdd;
        private byte _slotNumber;
        private byte _index;
        private byte _length;

        private byte[] _data;

        /// <summary>
        /// Data begins as an empty array, and Length is not derived from it. A caller sending 4
        /// bytes therefore sets Data to a 4-byte array and Length to 4 as two separate steps.
        /// </summary>
        public C_DP_WRITE_REQ() {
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
