/*
 * The single 16-bit Reason of a DP.FM2Event.ind message, reachable as a public field or as a
 * property.
 */
namespace PapiWrapper.Dp{

    //represents a DP.FM2Event.ind PAPI message
    public class C_DP_FM2_EVENT_IND {

        public ushort _reason;
        public ushort Reason{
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
