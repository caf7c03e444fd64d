/*
 * Subnet and Reason are the only two values of a DP.Abort.req message; both default to zero and
 * are stored without checks.
 */
namespace PapiWrapper.Dp{

    //represents a DP.Abort.req PAPI message.
    public class C_DP_ABORT_REQ {
        private byte _subnet;
        private byte _reason;

        public byte Subnet{
            get
            {
                return _subnet;
            }
            set{
                _subnet = value;
            }
        }

        public byte Reason{
            get
            {
                return _reason;
            }
            set{
                _reason = value;
            }
        }
    }
}
