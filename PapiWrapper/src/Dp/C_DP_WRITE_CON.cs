/*
 * Represents a DP.Write.con message: a status plus remote address, slot number, index and length.
 * Unlike C_DP_READ_CON, it carries no data bytes.
 */
namespace PapiWrapper.Dp{

    //represents a DP.Write.con PAPI message
    public class C_DP_WRITE_CON {
        /// <summary>
        /// There is no constructor, so all five values are zero until set.
        /// </summary>
        private ushort _status;
        private byte _remAdd;
        private byte _slotNumber;
        private byte _index;
        private byte _length;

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
    }
}
