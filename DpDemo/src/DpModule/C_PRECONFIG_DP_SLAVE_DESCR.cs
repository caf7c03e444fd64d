using PapiWrapper.Dp;

namespace DpModule
{
    /// <summary>
    /// One preconfigured slave: its address and its parameter set.
    /// </summary>
    public class C_PRECONFIG_DP_SLAVE_DESCR
    {
        public byte SlaveAdd { get; set; }
        public C_DP_SLAVE_PARA_SET DPSlaveParaSetPtr { get; set; }
    }
}
