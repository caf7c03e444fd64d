/*
 * Holds one event byte, which is read and set through Event.
 */
namespace PapiWrapper.Fdlif
{
    public class C_FDLIF_EVENT_IND
    {
        private byte _event;
        private byte _dummy;

        public byte Event { get { return _event; } set { _event = value; } }
    }
}
