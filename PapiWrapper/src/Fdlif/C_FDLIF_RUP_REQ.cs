/*
 * Holds a request's SapNr, priority, length byte and data array, and stores each value exactly as
 * given.
 */
namespace PapiWrapper.Fdlif
{
    public class C_FDLIF_RUP_REQ
    {
        private byte _sapNr;
        private byte _priority;
        private byte _dummy;
        private byte _length;
        private byte[] _reqData;

        public C_FDLIF_RUP_REQ()
        {
            // Starts with an empty array, so ReqData is not null on a new instance. Length is a
            // separate byte that setting ReqData does not change.
            _reqData = new byte[0];
        }

        public byte SapNr { get { return _sapNr; } set { _sapNr = value; } }
        public byte Priority { get { return _priority; } set { _priority = value; } }
        public byte Length { get { return _length; } set { _length = value; } }
        public byte[] ReqData { get { return _reqData; } set { _reqData = value; } }
    }
}
