/*
 * Represents a global control request: a remote address, a control command byte and a group select
 * byte, all zero until set. The _dummy byte between them has no accessor and is never written
 * here.
 */
namespace PapiWrapper.Dp{

    public class C_DP_GLOBAL_CONTROL_REQ {
        private byte _remAdd;
        private byte _dummy;
        private byte _controlCommand;
        private byte _groupSelect;

        public byte RemAdd{
            get
            {
                return _remAdd;
            }
            set{
                _remAdd = value;
            }
        }

        public byte ControlCommand{
            get
            {
                return _controlCommand;
            }
            set{
                _controlCommand = value;
            }
        }

        public byte GroupSelect{
            get
            {
                return _groupSelect;
            }
            set{
                _groupSelect = value;
            }
        }
    }
}
