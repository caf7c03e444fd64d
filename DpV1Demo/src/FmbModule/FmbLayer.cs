using System;
using System.Threading;
using PapiWrapper.Fmb;
using PapiWrapper.Common;
using PapiWrapper.Dp;
using GlobalModule;
using DpModule;


namespace FmbModule
{
    /// <summary>
    /// This class is implementing a singleton pattern
    /// A client object is able to get an instance of this class
    /// The instance uses lazy initialization of the singleton class.
    /// The instance is created and initialized when getting the first instance by public Instance property.
    /// </summary>

    // this class implements the FMB layer of the DP application
    //
    public class FmbLayer
    {
        #region variables / properties

        // FMB class attributes
        // bus configuration variables
        private C_FMB_SET_BUSPARAMETER_REQ
            _fmbSetBusparameterReqDataKbaud_9_6,
            _fmbSetBusparameterReqDataKbaud_19_2,
            _fmbSetBusparameterReqDataKbaud_93_75,
            _fmbSetBusparameterReqDataKbaud_187_5,
            _fmbSetBusparameterReqDataKbaud_500,
            _fmbSetBusparameterReqDataMbaud_1_5,
            _fmbSetBusparameterReqDataMbaud_3,
            _fmbSetBusparameterReqDataMbaud_6,
            _fmbSetBusparameterReqDataMbaud_12,
            _fmbSetBusparameterReqDataKbaud_45_45,
            _fmbSetBusparameterReqDataKbaud_93_75_PF,
            _fmbSetBusparameter;

        // FMB class variables
        // Service Descriptor Block
        private C_PROFI_SERVICE_DESCR _profiSdb = new C_PROFI_SERVICE_DESCR();

        // thread for DP management
        private Thread _dpManagementThread;

        // instance of this singleton class
        private static FmbLayer _instance;

        // array of events for syncronisation with the background service interface RX thread
        private static WaitHandle[] _waitFmbReadServiceHandles;

        // static variable referencing the previous event
        private static UInt16 nPrevFmbEvent = 0;

        #endregion variables / properties

        // private default constructor preventing that any external client is able to get an instance of this object
        private FmbLayer()
        {
            // initialize bus parameter telegram datas
            _fmbSetBusparameter = new C_FMB_SET_BUSPARAMETER_REQ();

            // kBaud parameter settings
            _fmbSetBusparameterReqDataKbaud_9_6 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 0,				// 9.6 kBaud
                MediumRed = 0,				// no redundancy
                Tsl = 100,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 60,				// max. response time
                Tqui = 0,				// quiet time
                Tset = 1,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 1,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 1				// retry count
            };

            // The 9.6, 19.2, 93.75 and 187.5 kBaud presets differ only in Baudrate (0 to 3); every
            // other value is the same, so a timing change meant for all of them must be made in
            // each block.
            _fmbSetBusparameterReqDataKbaud_19_2 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 1,				// 19.2 kBaud
                MediumRed = 0,				// no redundancy
                Tsl = 100,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 60,				// max. response time
                Tqui = 0,				// quiet time
                Tset = 1,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 1,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 1				// retry count
            };

            _fmbSetBusparameterReqDataKbaud_93_75 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 2,				// 93.75 kBaud
                MediumRed = 0,				// no redundancy
                Tsl = 100,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 60,				// max. response time
                Tqui = 0,				// quiet time
                Tset = 1,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 1,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 1				// retry count
            };

            _fmbSetBusparameterReqDataKbaud_187_5 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 3,				// 187.5 kBaud
                MediumRed = 0,				// no redundancy
                Tsl = 100,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 60,				// max. response time
                Tqui = 0,				// quiet time
                Tset = 1,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 1,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 1				// retry count
            };

            // At 500 kBaud MaxTsdr goes up from 60 to 100; the other values still match the slower
            // presets.
            _fmbSetBusparameterReqDataKbaud_500 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 4,				// 500 kBaud
                MediumRed = 0,				// no redundancy
                Tsl = 100,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 100,				// max. response time
                Tqui = 0,				// quiet time
                Tset = 1,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 1,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 1				// retry count
            };

            // mBaud parameter settings
            _fmbSetBusparameterReqDataMbaud_1_5 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 6,				// 1.5 MBaud
                MediumRed = 0,				// no redundancy
                Tsl = 300,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 150,				// max. response time
                Tqui = 0,				// quiet time
                Tset = 1,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 10,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 3				// retry count
            };


            // From 1.5 MBaud upward the timing values grow with the speed, e.g. Tsl 300, 400, 600
            // and 1000 and MaxTsdr 150, 250, 450 and 800. G is 10 and retries are 3 or 4 instead
            // of the 1 used at low speed.
            _fmbSetBusparameterReqDataMbaud_3 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 7,				// 3 MBaud
                MediumRed = 0,				// no redundancy
                Tsl = 400,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 250,				// max. response time
                Tqui = 3,				// quiet time
                Tset = 4,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 10,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 3				// retry count
            };

            _fmbSetBusparameterReqDataMbaud_6 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 8,				// 6 MBaud
                MediumRed = 0,				// no redundancy
                Tsl = 600,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 450,				// max. response time
                Tqui = 6,				// quiet time
                Tset = 8,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 10,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 3				// retry count
            };

            // 12 MBaud is the only standard-speed preset with MaxRetryLimit 4.
            _fmbSetBusparameterReqDataMbaud_12 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 9,				// 12 MBaud
                MediumRed = 0,				// no redundancy
                Tsl = 1000,				// min. TSL
                MinTsdr = 11,				// min. response time
                MaxTsdr = 800,				// max. response time
                Tqui = 9,				// quiet time
                Tset = 16,				// setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 10,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 4				// retry count
            };

            // special bus parameter for Profi-Safe devices
            _fmbSetBusparameterReqDataKbaud_45_45 = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 11,			        // 45.45 kBaud
                MediumRed = 0,				// no redundancy
                Tsl = 640,				// min. tsl
                MinTsdr = 11,				// min. response time
                MaxTsdr = 400,				// max. response time
                Tqui = 0,				// quiet time
                Tset = 95,			        // setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 10,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 1				// retry count
            };

            // special bus parameter for Profi-Safe devices
            _fmbSetBusparameterReqDataKbaud_93_75_PF = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = 0,				// loc. address
                LocSegm = 0,				// loc. seg. number
                Baudrate = 12,			        // 93.75 kBaud
                MediumRed = 0,				// no redundancy
                Tsl = 8000,				// min. tsl
                MinTsdr = 250,			        // min. response time
                MaxTsdr = 1000,			        // max. response time
                Tqui = 150,				// quiet time
                Tset = 200,			        // setup time
                Ttr = 300000u,			// max. ring rotation time
                G = 10,				// multiple GAPs
                InRingDesired = 255,			// auto update
                Hsa = 126,				// send Hsa
                MaxRetryLimit = 4				// retry count
            };

            // service interface data structures
            _waitFmbReadServiceHandles = new WaitHandle[] { Global.EwhFmbRead, Global.EwhExit };

            // event handlers for service interface events
            Global.FMBServiceConIndReceived += FMBServiceConIndReceived;
        }

        /// <summary>
        /// The Instance provides a property to get an instance of the FmbLayer object.
        /// It uses the concept of lazily initialized singleton class.
        /// When getting a instance the member is checked. 
        /// If the instance of the singleton class is not already instantiated ..
        /// .. the object is instantiated and initialized before return the instance.
        /// When getting a second instance only the instance is returned.
        /// 
        /// This prevents:
        /// - overhead when object creation is not used
        /// - no static constructor needed (some clients may get problems with static constructor because of exception capabilities)
        /// </summary>
        public static FmbLayer Instance
        {
            // The first access runs the private constructor. That builds the wait array from
            // Global.EwhFmbRead and Global.EwhExit and subscribes to
            // Global.FMBServiceConIndReceived, so both handles must exist before this property is
            // first read. Otherwise the array holds nulls and WaitAny throws
            // ArgumentNullException.
            get
            {
                if (_instance == null)
                {
                    _instance = new FmbLayer();
                }
                return _instance;
            }
        }


        /// <summary>
        /// FMB BasicManagementThread
        /// configures the FMB layer and sets the bus parameters
        /// starts the DP management thread after the slave baud rate detection time
        /// and then handles the FMB service interface events
        /// </summary>
        public void BasicManagementThread()
        {
            // tag thread with name
            Global.OutputSetThreadIdString("  FMB");
            Global.OutputString("BasicManagementThread started");

            // set thread priority
            System.Threading.Thread tc = System.Threading.Thread.CurrentThread;
            // Raises the priority one step relative to the current one, e.g. Normal becomes
            // AboveNormal.
            tc.Priority++;

            // initialization sequence of the FMB module; if one step fails the BasicManagementThread is exited
            if (!FmbSetConfigurationReq())
            {
                Global.OutputString("BasicManagementThread terminated");
                return;
            }

            // Blocks until the card answers the configuration request. It returns false only when
            // the exit event is signalled, which ends the thread before any bus parameters are
            // sent.
            if (!FmbReadServiceInterface())
            {
                Global.OutputString("BasicManagementThread terminated");
                return;
            }

            // A negative confirmation is only logged here, so the sequence goes on to the bus
            // parameters even if the configuration was rejected.
            FmbHandleEvent();

            // Bus parameters are sent only after the configuration confirmation has been read.
            // Their values come from the preset chosen by InitFmbLayer.
            if (!FmbSetBusparameterReq())
            {
                Global.OutputString("BasicManagementThread terminated");
                return;
            }

            if (!FmbReadServiceInterface())
            {
                Global.OutputString("BasicManagementThread terminated");
                return;
            }

            FmbHandleEvent();

            Global.OutputString("wait some time to allow baud rate detection of the DP slaves");
            // Counts 20 down to 0 inclusive, which is 21 steps of 100 ms, about 2.1 s. With i = 15
            // the line shows "1.5s".
            for (Int32 i = 20; i >= 0; i--)
            {
                // The trailing carriage return together with SameLine lets each step overwrite the
                // previous countdown text.
                String text = String.Format("time left for slave baud rate detection: {0}.{1}s\r", i / 10, i % 10);
                Global.OutputString(OutputMode.ForceNewLine | OutputMode.SameLine, text);
                Thread.Sleep(100);
            }
            Global.OutputString(OutputMode.SameLine, "");

            // The DP management thread starts only after configuration, bus parameters and the
            // detection wait, so it never runs on an unconfigured card.
            _dpManagementThread = new Thread(DpLayer.Instance.DpManagementThread);
            // From here this thread only drains service events. The loop ends when
            // FmbReadServiceInterface sees the exit event.
            _dpManagementThread.Start();

            while (FmbReadServiceInterface()) FmbHandleEvent();

            Global.DisplayLastError();
            Global.OutputString("BasicManagementThread terminated");
        }


        /// <summary>
        /// initialize FMB layer for the selected baud rate
        /// </summary>
        /// <param name="baudrate"></param>
        public void InitFmbLayer(Int32 baudrate)
        {
            // select bus parameter telegram data structure depending on the baud rate
            switch ((FmbBaudrate)baudrate)
            {
            // The integer is cast to FmbBaudrate without a range check; a value that matches no
            // case falls through to default.
            case FmbBaudrate.KBaud_9_6:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataKbaud_9_6;
                break;
            case FmbBaudrate.KBaud_19_2:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataKbaud_19_2;
                break;
            case FmbBaudrate.KBaud_93_75:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataKbaud_93_75;
                break;
            case FmbBaudrate.KBaud_187_5:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataKbaud_187_5;
                break;
            case FmbBaudrate.KBaud_500:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataKbaud_500;
                break;
            case FmbBaudrate.MBaud_1_5:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataMbaud_1_5;
                break;
            case FmbBaudrate.MBaud_3:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataMbaud_3;
                break;
            case FmbBaudrate.MBaud_6:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataMbaud_6;
                break;
            case FmbBaudrate.MBaud_12:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataMbaud_12;
                break;
            case FmbBaudrate.KBaud_45_45:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataKbaud_45_45;
                break;
            case FmbBaudrate.KBaud_93_75_PF:
                _fmbSetBusparameter = _fmbSetBusparameterReqDataKbaud_93_75_PF;
                break;
            // Any unknown value selects the 1.5 MBaud preset rather than failing.
            default:
                // if baudrate is not know use speed of 1.5MBaud
                _fmbSetBusparameter = _fmbSetBusparameterReqDataMbaud_1_5;
                break;
            }
        }

        /// <summary>
        /// take the bus parameters of an imported DP configuration as the FMB bus parameters;
        /// its baud rate and station address become the demo's (values stored big-endian)
        /// </summary>
        /// <param name="busParaSet"></param>
        public void FmbSetBusParaSet(C_DP_BUS_PARA_SET busParaSet)
        {
            _fmbSetBusparameter = new C_FMB_SET_BUSPARAMETER_REQ
            {
                LocAdd = busParaSet.FdlAdd,
                Baudrate = busParaSet.BaudRate,
                Tsl = Global.Swap16(busParaSet.Tsl),
                MinTsdr = Global.Swap16(busParaSet.MinTsdr),
                MaxTsdr = Global.Swap16(busParaSet.MaxTsdr),
                Tqui = busParaSet.Tqui,
                Tset = busParaSet.Tset,
                Ttr = ((uint)Global.Swap16((UInt16)busParaSet.Ttr) << 16) | Global.Swap16((UInt16)(busParaSet.Ttr >> 16)),
                G = busParaSet.G,
                InRingDesired = 255,
                Hsa = busParaSet.Hsa,
                MaxRetryLimit = busParaSet.MaxRetryLimit
            };
            Global.Baudrate = busParaSet.BaudRate;
            Global.MasterAddr = busParaSet.FdlAdd;
        }

        /// <summary>
        /// terminate FMB layer
        /// </summary>
        public void TerminateFmbLayer()
        {
            // Sends FMB_Exit.req. Its confirmation arrives like any other service event and is
            // logged under FMBService.Exit.
            FmbExitReq();
        }

        /// <summary>
        /// FMB_Set_Configuration.req
        /// configures the FMB layer of the DP master (sets the ressources needed for DP slaves)
        /// </summary>
        /// <returns>successful?</returns>
        private Boolean FmbSetConfigurationReq()
        {
            Global.OutputString("FMB_Set_Configuration.req");

            // construct a service descriptor
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_FMB_SET_CONFIGURATION_REQ fmbSetConfigurationReqData = new C_FMB_SET_CONFIGURATION_REQ();

            // fill service descriptor
            profiSdb.Layer = (Byte)LayerIdentifier.Fmb;
            // Layer, Service and Primitive together identify the request; FmbHandleEvent matches
            // the answer on the same Service value with Primitive con.
            profiSdb.Service = (Byte)PapiWrapper.Fmb.FMBService.SetConfiguration;
            profiSdb.Primitive = (Byte)ServicePrimitive.Req;

            // generate configuration request telegram
            // 0xFF is default value for automatic DP supervisor activation
            fmbSetConfigurationReqData.DpActive = 0xFF;
            // for exchange of alarm messages and diagnostic requests activate all 8 DP SAPs
            fmbSetConfigurationReqData.FdlEvtReceiver = 0x08;
            // define the maximum DP telegram length with a default value of 512 bytes
            fmbSetConfigurationReqData.DataBufferLength = 512;

            // DP particular setting
            fmbSetConfigurationReqData.Dp.MaxNumberSlaves = DPConstants.MaxNumberSlaves;
            // These resource limits are fixed here and do not depend on the selected baud rate.
            fmbSetConfigurationReqData.Dp.MaxSlaveOutputLen = 56;
            fmbSetConfigurationReqData.Dp.MaxSlaveInputLen = 56;
            fmbSetConfigurationReqData.Dp.MaxSlaveDiagLen = 244;
            fmbSetConfigurationReqData.Dp.MaxSlaveDiagEntries = 281;
            fmbSetConfigurationReqData.Dp.MaxBusParaLen = 66;
            fmbSetConfigurationReqData.Dp.MaxSlaveParaLen = 512;

            // write service request
            if (Global.WriteServiceInterface(profiSdb, fmbSetConfigurationReqData))
            {
                // True means only that the request was written. The card's result arrives later as
                // a confirmation and is handled by FmbHandleEvent.
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// FMB_Set_Busparameter.req
        /// send bus configuration
        /// </summary>
        /// <returns>successful?</returns>
        private Boolean FmbSetBusparameterReq()
        {
            Global.OutputString("FMB_Set_Busparameter.req");

            // construct a service descriptor
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();

            // fill service descriptor
            profiSdb.Layer = (Byte)LayerIdentifier.Fmb;
            profiSdb.Service = (Byte)PapiWrapper.Fmb.FMBService.SetBusParameter;
            profiSdb.Primitive = (Byte)ServicePrimitive.Req;

            // configure baudrate dependent parameters
            // set master address
            _fmbSetBusparameter.LocAdd = Global.MasterAddr;

            // The selected preset object is shared, not copied, so LocAdd is written into the
            // stored preset. The 0 given in the presets is always replaced by Global.MasterAddr
            // before sending.
            if (Global.WriteServiceInterface(profiSdb, _fmbSetBusparameter))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// FMB read service interface
        /// check service interface with a time out
        /// </summary>
        /// <returns>successful?</returns>
        private Boolean FmbReadServiceInterface()
        {
            Boolean valueRet = true;
            Int32 nRet = -1;            // user code: -1 == timeout/failed

            // Polls both handles in 10 ms slices. WaitAny returns 0x102, which is
            // WaitHandle.WaitTimeout (258), on timeout, and the loop then waits again. If both
            // handles are set, WaitAny returns the lowest index, so a pending service event is
            // handled before exit.
            do
            {
                // wait for events from background thread
                nRet = WaitHandle.WaitAny(_waitFmbReadServiceHandles, 10, false);

                // handle FMB service interface events
                if (nRet == 0)
                {
                    // 0: FMB service interface received service indication
                    return true;
                }
                else if (nRet == 1)
                {
                    // 1: "exit" event set
                    Global.EwhExit.Set();
                    // The exit handle is set again before returning. If it auto-resets, WaitAny
                    // has consumed its signal, and this keeps it signalled for other waiters.
                    // False ends both the setup steps and the event loop in BasicManagementThread.
                    return false;
                }
                else
                {
                    // wrong value
                    // do nothing
                }
            } while (nRet == WaitHandle.WaitTimeout);    // repeat if WaitAny returns WAIT_TIMEOUT

            return valueRet;
        }

        /// <summary>
        /// FMB_Exit.req
        /// terminates the FMB layer
        /// </summary>
        /// <returns>successful?</returns>
        private Boolean FmbExitReq()
        {
            Global.OutputString("FMB_Exit.req");
            // FMB_Exit.req carries no data block, so null is passed as the request data.
            return Global.WriteServiceInterface(new C_PROFI_SERVICE_DESCR
            {
                Layer = (Byte)LayerIdentifier.Fmb,
                Service = (Byte)PapiWrapper.Fmb.FMBService.Exit,
                Primitive = (Byte)ServicePrimitive.Req
            }, null);
        }

        /// <summary>
        /// handle FMB service interface events
        /// skip the received event (this method is thread safe)
        /// </summary>
        private void FmbHandleEvent()
        {
            C_PROFI_SERVICE_DESCR profiSdb = _profiSdb;
            // the read thread reads the next event only after this one is taken
            Global.CanReadServiceInterface = true;
            // Locks on the descriptor instance that is current on entry; the lock is released
            // even if handling throws.
            lock (profiSdb)
            {
                // get FMB service interface event
                FmbHandleEvent(profiSdb);
            }
        }

        /// <summary>
        /// handle FMB service interface event
        /// skip the received event
        /// </summary>
        /// <param name="profiSdb">service interface event to handle</param>
        private void FmbHandleEvent(C_PROFI_SERVICE_DESCR profiSdb)
        {
            // local variables
            C_ERROR pErr = new C_ERROR();
            C_FMB_FM2_EVENT_IND pFM2EventInd = new C_FMB_FM2_EVENT_IND();
            C_EXCEPTION pExceptionInd = new C_EXCEPTION();
            C_FMB_GET_LIVE_LIST_CNF pGetLiveListCnfData = new C_FMB_GET_LIVE_LIST_CNF();
            C_FMB_READ_BUSPARAMETER_CNF pReadBusparameter = new C_FMB_READ_BUSPARAMETER_CNF();

            // Any exception, e.g. from a direct cast of Data to an unexpected type, is reported
            // and swallowed, so the caller's read loop keeps running.
            try
            {
                // event received
                if (profiSdb != null)
                {
                    // primitive
                    switch ((ServicePrimitive)profiSdb.Primitive)
                    {
                    // confirmation
                    case ServicePrimitive.Con:
                        // service
                        switch ((PapiWrapper.Fmb.FMBService)profiSdb.Service)
                        {
                        // FMB_Set_Configuration.con
                        case PapiWrapper.Fmb.FMBService.SetConfiguration:
                            if (profiSdb.Result == (Byte)PapiWrapper.Common.ServiceResult.Pos)
                            {
                                Global.OutputString("FMB_Set_Configuration.con [+]");
                            }
                            else
                            {
                                // "as" yields null when Data is not a C_ERROR, and then nothing is
                                // printed for the negative result.
                                pErr = profiSdb.Data as C_ERROR;
                                if (pErr != null)
                                {
                                    Global.OutputString(String.Format("FMB_Set_Configuration.con [-] class_code = {0:X4}, add_detail = {1}",
                                                                      pErr.ClassCode, pErr.AddDetail));
                                }
                            }
                            break;
                        // FMB_Validate_Master.con
                        case PapiWrapper.Fmb.FMBService.ValidateMaster:
                            if (profiSdb.Result == (Byte)PapiWrapper.Common.ServiceResult.Pos)
                            {
                                Global.OutputString("FMB_Validate_Master.con [+]");
                            }
                            else
                            {
                                pErr = profiSdb.Data as C_ERROR;
                                if (pErr != null)
                                {
                                    Global.OutputString(String.Format("FMB_Validate_Master.con [-] class_code = {0:X4}, add_detail = {1}",
                                                                      pErr.ClassCode, pErr.AddDetail));
                                }
                            }
                            break;
                        // FMB_GetLiveList.con
                        case PapiWrapper.Fmb.FMBService.GetLiveList:
                            if (profiSdb.Result == (Byte)PapiWrapper.Common.ServiceResult.Pos)
                            {
                                // A direct cast throws InvalidCastException on a payload of
                                // another type; the catch below reports it.
                                pGetLiveListCnfData = (C_FMB_GET_LIVE_LIST_CNF)profiSdb.Data;
                                Global.OutputString("FMB_GetLiveList.con [+]");
                            }
                            else
                            {
                                pErr = profiSdb.Data as C_ERROR;
                                if (pErr != null)
                                {
                                    Global.OutputString(String.Format("FMB_GetLiveList.con [-] class_code = {0}, add_detail = {1}",
                                                                      pErr.ClassCode, pErr.AddDetail));
                                }
                            }
                            break;
                        // FMB_Exit.con
                        case PapiWrapper.Fmb.FMBService.Exit:
                            if (profiSdb.Result == (Byte)PapiWrapper.Common.ServiceResult.Pos)
                            {
                                Global.OutputString("FMB_Exit.con [+]");
                            }
                            else
                            {
                                // Unlike the other branches this is a direct cast, so a
                                // non-C_ERROR payload throws and is reported by the catch instead
                                // of being skipped.
                                pErr = (C_ERROR)profiSdb.Data;
                                if (pErr != null)
                                {
                                    Global.OutputString(String.Format("FMB_Exit.con [-] class_code = {0:X4}, add_detail = {1}",
                                                                      pErr.ClassCode, pErr.AddDetail));
                                }
                            }
                            break;
                        // FMB_Reset.con
                        case PapiWrapper.Fmb.FMBService.Reset:
                            if (profiSdb.Result == (Byte)PapiWrapper.Common.ServiceResult.Pos)
                            {
                                Global.OutputString("FMB_Reset.con [+]");
                            }
                            else
                            {
                                pErr = profiSdb.Data as C_ERROR;
                                if (pErr != null)
                                {
                                    Global.OutputString(String.Format("FMB_Reset.con [-] class_code = {0:X4}, add_detail = {1}",
                                                                      pErr.ClassCode, pErr.AddDetail));
                                }
                            }
                            break;
                        // FMB_Set_Busparameter.con
                        case PapiWrapper.Fmb.FMBService.SetBusParameter:
                            if (profiSdb.Result == (Byte)PapiWrapper.Common.ServiceResult.Pos)
                            {
                                Global.OutputString("FMB_Set_Busparameter.con [+]");
                            }
                            else
                            {
                                pErr = profiSdb.Data as C_ERROR;
                                if (pErr != null)
                                {
                                    Global.OutputString(String.Format("FMB_Set_Busparameter.con [-] class_code = {0:X4}, add_detail = {1}",
                                                                      pErr.ClassCode, pErr.AddDetail));
                                }
                            }
                            break;
                        // FMB_Read_Busparameter.con
                        case PapiWrapper.Fmb.FMBService.ReadBusParameter:
                            if (profiSdb.Result == (Byte)PapiWrapper.Common.ServiceResult.Pos)
                            {
                                pReadBusparameter = (C_FMB_READ_BUSPARAMETER_CNF)profiSdb.Data;
                                Global.OutputString("FMB_Read_Busparameter.con [+]");
                            }
                            else
                            {
                                pErr = profiSdb.Data as C_ERROR;
                                if (pErr != null)
                                {
                                    Global.OutputString(String.Format("FMB_Read_Busparameter.con [-] class_code = {0}, add_detail = {1}",
                                                                      pErr.ClassCode, pErr.AddDetail));
                                }
                            }
                            break;
                        // Unknown service codes for a confirmation are logged as two hex digits
                        // and otherwise ignored.
                        default:
                            Global.OutputString(String.Format("FMB: invalid service confirmation = {0:X2}", profiSdb.Service));
                            break;
                        }
                        break;
                    // indication
                    case ServicePrimitive.Ind:
                        // service
                        switch ((PapiWrapper.Fmb.FMBService)profiSdb.Service)
                        {
                        // FMB_Event.ind
                        case PapiWrapper.Fmb.FMBService.Fm2Event:
                            pFM2EventInd = (C_FMB_FM2_EVENT_IND)profiSdb.Data;
                            // do not display events which are posted more than once
                            if (pFM2EventInd != null)
                            {
                                // nPrevFmbEvent is static and keeps only the last printed reason,
                                // so only immediate repeats are suppressed. For the sequence A, A,
                                // B, A the output is A, B, A.
                                if (pFM2EventInd.Reason != nPrevFmbEvent)
                                {
                                    switch ((PapiWrapper.Common.FM2Fault)pFM2EventInd.Reason)
                                    {
                                    case PapiWrapper.Common.FM2Fault.Address:
                                        Global.OutputString("FMB_Event.ind: duplicate address detected (another station uses same bus address)");
                                        break;
                                    case PapiWrapper.Common.FM2Fault.PHY:
                                        Global.OutputString("FMB_Event.ind: fatal error in physical layer");
                                        break;
                                    case PapiWrapper.Common.FM2Fault.TTO:
                                        Global.OutputString("FMB_Event.ind: timeout on bus detected, master entered token ring");
                                        break;
                                    case PapiWrapper.Common.FM2Fault.FaultSyn:
                                        Global.OutputString("FMB_Event.ind: no receiver synchronization (e.g. disturbed bus)");
                                        break;
                                    case PapiWrapper.Common.FM2Fault.OutOfRing:
                                        Global.OutputString("FMB_Event.ind: station out of token ring (e.g. disturbed bus)");
                                        break;
                                    default:
                                        Global.OutputString(String.Format("FMB_Event.ind: {0:X4}", pFM2EventInd.Reason));
                                        break;
                                    }
                                    // Updated only when the reason differs, so it always holds the
                                    // last reason that was printed.
                                    nPrevFmbEvent = pFM2EventInd.Reason;
                                }
                            }
                            break;
                        // FMB_Exception.ind
                        case PapiWrapper.Fmb.FMBService.Exception:
                            pExceptionInd = (C_EXCEPTION)profiSdb.Data;
                            if (pExceptionInd != null)
                            {
                                // Each value is printed twice, first in hex and then in decimal.
                                // TaskId and Par1 use two hex digits and Par2 and Par3 use four,
                                // e.g. TaskId 26 prints as "1A, 26".
                                Global.OutputString(String.Format("FMB_Exception.ind: \r\ntask_id: {0:X2}, {1}\r\ntask_id: {2:X2}, {3}\r\ntask_id: {4:X4}, {5}\r\ntask_id: {6:X4}, {7}",
                                                                  pExceptionInd.TaskId, pExceptionInd.TaskId,
                                                                  pExceptionInd.Par1, pExceptionInd.Par1,
                                                                  pExceptionInd.Par2, pExceptionInd.Par2,
                                                                  pExceptionInd.Par3, pExceptionInd.Par3));
                                Global.OutputString("Please report this exception to Calrito PROFIBUS support (E-mail: support@fieldbus-vendor.example)");
                            }
                            break;
                        default:
                            Global.OutputString(String.Format("FMB: invalid service indication = {0:X2}", profiSdb.Service));
                            break;
                        }
                        break;
                    // wrong service primitive
                    default:
                        // Any primitive other than con or ind is logged as two hex digits and
                        // otherwise ignored.
                        Global.OutputString(String.Format("FMB: invalid primitive = 0x{0:X2}", profiSdb.Primitive));
                        break;
                    }
                }
                else
                {
                    // A null descriptor is only logged; no service is handled.
                    Global.OutputString("FMB: service event with zero length received");
                }
            }
            catch (Exception ex)
            {
                Global.DisplayError(ex);
            }
        }

        /// <summary>
        /// asynchronous FMB service confirmation received callback
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">event parameters</param>
        private void FMBServiceConIndReceived(object sender, EventArgs<C_PROFI_SERVICE_DESCR> e)
        {
            // Stores the descriptor before signalling, so the reading thread sees it when
            // EwhFmbRead wakes it. No further descriptor is read before FmbHandleEvent takes this
            // one.
            _profiSdb = e.Object;
            // signal event to main read thread
            Global.EwhFmbRead.Set();
        }

    }
}
