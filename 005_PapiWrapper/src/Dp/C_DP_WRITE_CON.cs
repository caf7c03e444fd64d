namespace PapiWrapper.Dp{

    //represents a DP.Write.con PAPI message
    public class C_DP_WRITE_CON {
        /// <summary>
        /// Confirmation of a write request, echoing slot, index and length with no payload.
        /// </summary>
        private ushort _status;
        private byte _remAdd;
        private byte _slotNumber;
        private byte _index;
        /// <summary>
        /// Length comes back as reported; nothing here compares it with what was written.
        /// </summary>
        private byte _length;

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
    }
}
