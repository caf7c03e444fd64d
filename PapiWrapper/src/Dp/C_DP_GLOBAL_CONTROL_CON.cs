/*
 * Keeps the 16-bit status and remote address of a global control confirmation. The _dummy byte has
 * no property and stays zero.
 */
namespace PapiWrapper.Dp{
    public class C_DP_GLOBAL_CONTROL_CON {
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
