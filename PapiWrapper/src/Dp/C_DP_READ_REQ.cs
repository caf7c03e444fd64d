/*
 * Represents a DP.Read.req message with four byte values: remote address, slot number, index and
 * length, each 0 to 255. It has no data array, and each value is kept in a public field and also
 * behind a property.
 */
namespace PapiWrapper.Dp{

    //represents a DP.Read.req PAPI message.
    public class C_DP_READ_REQ {
        public byte _remAdd;
        public byte _slotNumber;
        public byte _index;
        public byte _length;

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
    }
}
