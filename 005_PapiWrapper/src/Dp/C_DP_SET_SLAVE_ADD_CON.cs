namespace PapiWrapper.Dp{

    //represents a response to a DP.SetSlaveAdd.con PAPI request.
    public class C_DP_SET_SLAVE_ADD_CON {
        /// <summary>
        /// Confirmation of a slave address change; _dummy has no property.
        /// </summary>
        private ushort _status;
        private byte _remAdd;
        private byte _dummy;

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
    }
}
