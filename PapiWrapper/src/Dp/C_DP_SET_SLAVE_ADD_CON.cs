/*
 * Keeps the 16-bit status and remote address of a DP.SetSlaveAdd.con message. _dummy has no
 * accessor and stays zero.
 */
namespace PapiWrapper.Dp{

    //represents a response to a DP.SetSlaveAdd.con PAPI request.
    public class C_DP_SET_SLAVE_ADD_CON {
        private ushort _status;
        private byte _remAdd;
        private byte _dummy;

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
    }
}
