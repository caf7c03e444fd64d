using PapiWrapper.Dp;

namespace DpModule
{
    /// <summary>
    /// One slave of the master's table: its address, its parameter set and where its inputs and
    /// outputs lie in the DP slave I/O image.
    /// </summary>
    public class DpSlaveDesc
    {
        /// <summary>
        /// Fields, so DpSlaveDetection can pass them by ref to DpConvertCfgToLength.
        /// </summary>
        public byte nNumberInputs;
        public byte nNumberOutputs;

        private byte _slaveNumber;

        public DpSlaveDesc(byte slaveNumber)
        {
            _slaveNumber = slaveNumber;
        }

        public byte SlaveNumber
        {
            get { return _slaveNumber; }
        }

        /// <summary>
        /// null while the address holds no slave
        /// </summary>
        public C_DP_SLAVE_PARA_SET SlaveParaSet { get; set; }

        public ushort OffsetInputs { get; set; }
        public ushort OffsetOutputs { get; set; }
    }
}
