/*
 * Represents a DPS.InitSlave.con message: a 16-bit status and RemainingFrameMemory.
 * RemainingFrameMemory is signed, unlike the unsigned fields elsewhere, so it can hold values from
 * -32768 to 32767.
 */
namespace PapiWrapper.Dps{

    //represents a DPS.InitSlave.con PAPI message
    public class C_DPS_INIT_SLAVE_CON {
        private ushort _status;
        private short _remainingFrameMemory;

        public ushort Status{
            get
            {
                return _status;
            }
            set{
                _status = value;
            }
        }

        public short RemainingFrameMemory{
            get
            {
                return _remainingFrameMemory;
            }
            set{
                _remainingFrameMemory = value;
            }
        }
    }
}
