/*
 * Holds a confirmation's status byte, length byte and data array, each stored exactly as given.
 */
namespace PapiWrapper.Fdlif
{
    public class C_FDLIF_SRD_CNF
    {
        private byte _status;
        private byte _length;
        private byte[] _cnfData;

        public C_FDLIF_SRD_CNF()
        {
            // Empty rather than null, so CnfData can be read before any data is assigned.
            _cnfData = new byte[0];
        }

        public byte Status { get { return _status; } set { _status = value; } }
        public byte Length { get { return _length; } set { _length = value; } }
        public byte[] CnfData { get { return _cnfData; } set { _cnfData = value; } }
    }
}
