/*
 * Holds a request's Ssap, Dsap and RemAdd bytes, its priority and status, a length byte and a data
 * array, and stores each value as given without checks.
 */
namespace PapiWrapper.Fdlif
{
    public class C_FDLIF_SDN_SDA_SRD_REQ
    {
        private byte _ssap;
        private byte _dsap;
        private byte _remAdd;
        private byte _priority;
        private byte _status;
        private byte _length;
        private byte[] _reqData;

        public C_FDLIF_SDN_SDA_SRD_REQ()
        {
            // An empty array means ReqData is not null on a new instance.
            _reqData = new byte[0];
        }

        public byte Ssap { get { return _ssap; } set { _ssap = value; } }
        public byte Dsap { get { return _dsap; } set { _dsap = value; } }
        public byte RemAdd { get { return _remAdd; } set { _remAdd = value; } }
        public byte Priority { get { return _priority; } set { _priority = value; } }
        public byte Status { get { return _status; } set { _status = value; } }
        /// <summary>
        /// Length is its own byte, so assigning ReqData leaves it unchanged and the two can
        /// disagree.
        /// </summary>
        public byte Length { get { return _length; } set { _length = value; } }
        public byte[] ReqData { get { return _reqData; } set { _reqData = value; } }
    }
}
