/*
 * Drives CPapi against boards 1 and 9 and checks its failure cases. These are: the error codes the
 * driver reports, the no-con/ind timeout, a negative DPS confirmation decoded with its positive
 * record, and a negative FMB confirmation decoded as C_ERROR.
 */
using System.Diagnostics;
using PapiWrapper;
using PapiWrapper.Common;
using PapiWrapper.Dps;
using PapiWrapper.Fmb;
using Xunit;

namespace PapiTests
{
    /// <summary>
    /// CPapi's error paths, called as DpsDemo and ConsoleApplication2 call it: a DP slave at address 5.
    /// </summary>
    public class CPapiTests
    {
        private readonly CPapi _papi = new CPapi();

        private static C_PROFI_SERVICE_DESCR Request(LayerIdentifier layer, byte service)
        {
            // Result is left at its default; only the header fields a request needs are set.
            return new C_PROFI_SERVICE_DESCR { Layer = (byte)layer, Service = service, Primitive = (byte)ServicePrimitive.Req };
        }

        /// <summary>
        /// DpsDemo's InitSlave with the given cfg bytes; returns its confirmation.
        /// </summary>
        private C_PROFI_SERVICE_DESCR InitSlave(byte board, byte[] cfg, byte maxDataLen)
        {
            C_DPS_INIT_SLAVE_REQ initSlave = new C_DPS_INIT_SLAVE_REQ
            {
                SlaveAdd = 5, MinTsdr = 11, MaxInputDataLen = maxDataLen, MaxOutputDataLen = maxDataLen, MaxCfgDataLen = 32,
                MaxUsrPrmDataLen = 3, MaxExtDiagDataLen = 32, MaxAddressDataLen = 28, IdentNumber = 0xB35,
                CfgDataLen = (byte)cfg.Length, CfgData = cfg
            };
            // A 2000 read timeout lets the receive below wait for the InitSlave confirmation
            // instead of returning no con/ind.
            _papi.Init(board, 2000, 0);
            _papi.SendServiceRequestResponse(board, Request(LayerIdentifier.Dps, (byte)DPSService.InitSlave), initSlave);
            return _papi.ReceiveServiceConfirmIndication(board).ServiceDescriptor;
        }

        [Fact]
        public void BoardErrorsAreThrownWithWhatTheDriverReported()
        {
            byte state = 0;
            // No device answers on board 9, so Init itself fails.
            Assert.Equal(InterfaceErrorCode.NoDeviceConnection, Assert.Throws<CPapiException>(() => _papi.Init(9, 100, 0)).Error);
            _papi.Init(1, 100, 0);
            _papi.End(1);
            // End closes the board, so a receive before the next Init is refused.
            Assert.Equal(InterfaceErrorCode.PapiNotInitialized, Assert.Throws<CPapiException>(() => _papi.ReceiveServiceConfirmIndication(1)).Error);
            _papi.Init(1, 100, 0);
            // the slave's data before its InitSlave
            Assert.Equal(InterfaceErrorCode.StateConflict, Assert.Throws<CPapiException>(() => _papi.SetDpsInputData(1, new byte[1], 1, ref state)).Error);
        }

        [Fact]
        public void ReceiveWithNothingPendingReportsNoConIndAfterTheReadTimeout()
        {
            // A 300 read timeout with nothing sent, so nothing can be pending.
            _papi.Init(1, 300, 0);
            Stopwatch watch = Stopwatch.StartNew();

            Assert.False(_papi.ReceiveServiceConfirmIndication(1).IsConInd);
            // The lower bound shows that the receive waited; the upper bound leaves room for
            // scheduling delay.
            Assert.InRange(watch.ElapsedMilliseconds, 250, 2000);
        }

        [Fact]
        public void InitSlaveWithBuffersLargerThanTheFrameMemoryIsConfirmedNegatively()
        {
            // 244 bytes each way for input and output is more than the board has room for.
            C_PROFI_SERVICE_DESCR con = InitSlave(1, new byte[] { 0x10 }, 244);

            // Even though the result is negative, Data is the InitSlave confirmation record,
            // because no separate negative record exists for this service.
            Assert.Equal((short)ServiceResult.Neg, con.Result);
            Assert.Equal((ushort)DPSErrorExtention.NotEnoughFrameMemory, ((C_DPS_INIT_SLAVE_CON)con.Data).Status);
            // The remaining memory comes back below zero, which shows the shortfall.
            Assert.True(((C_DPS_INIT_SLAVE_CON)con.Data).RemainingFrameMemory < 0);
        }

        [Fact]
        public void NegativeFmbConfirmationCarriesItsError()
        {
            // The request is sent with the FMB layer not yet configured, so the driver refuses it.
            _papi.Init(1, 2000, 0);
            // bus parameters before FMB_Set_Configuration
            _papi.SendServiceRequestResponse(1, Request(LayerIdentifier.Fmb, (byte)FMBService.SetBusParameter), new C_FMB_SET_BUSPARAMETER_REQ());
            C_PROFI_SERVICE_DESCR con = _papi.ReceiveServiceConfirmIndication(1).ServiceDescriptor;

            Assert.Equal((short)ServiceResult.Neg, con.Result);
            // The negative FMB path decodes Data as C_ERROR, whose class code is checked here.
            Assert.Equal(Constants.EFmbOther, ((C_ERROR)con.Data).ClassCode);
        }
    }
}
