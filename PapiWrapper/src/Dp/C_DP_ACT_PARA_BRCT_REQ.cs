/*
 * The two bytes of a DP.ActParaBrct.req message, RemAdd and AreaCode, default to zero and are
 * stored without range checks.
 */
namespace PapiWrapper.Dp{

    //represents a request to a DP.ActParaBrct.req PAPI message.
    public class C_DP_ACT_PARA_BRCT_REQ {
        private byte _remAdd;
        private byte _areaCode;

        public byte RemAdd{
            get
            {
                return _remAdd;
            }
            set{
                _remAdd = value;
            }
        }

        public byte AreaCode{
            get
            {
                return _areaCode;
            }
            set{
                _areaCode = value;
            }
        }
    }
}
