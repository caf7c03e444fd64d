/*
 * Runs a PROFIBUS DP master as a lazily created singleton: it builds a 127-entry slave table and
 * example parameter sets, optionally scans the bus for unconfigured slaves, then drives the master
 * through init, bus-parameter, per-slave download and mode-activation services. Every request goes
 * out through Global.WriteServiceInterface and is answered asynchronously: DPServiceConIndReceived
 * stores the arriving descriptor in _profiSdb and sets Global.EwhDpRead, DpReadServiceInterface
 * waits for that event, and then DpHandleEvent or the caller inspects _profiSdb. After each
 * slave's process-image offsets are fetched, two threads cyclically write outputs and read inputs
 * while the management thread keeps handling confirmations and indications. The static slave
 * table, the three operating-mode fields and the wait handles are shared by all of these, and
 * Global.EwhExit ends every wait loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;


// import Calrito namespaces

using PapiWrapper.Common;
using PapiWrapper.Dp;

// import global namespaces

using GlobalModule;
using HelperModule;


namespace DpModule
{
    /// <summary>
    /// contains demo application of a simple Profibus DP master<br></br>
    /// - supports up to 126 DP slaves<br></br>
    /// - PROFIBUS scan and automatic configuration of DP network<br></br>
    /// - offers a service queue for up to 5 services to user since version 5.40.0.0<br></br>
    /// </summary>
    public class DpLayer
    {
        /// <summary>
        /// The maximum iteration attempts when transmitting service requests and receiving responses.
        /// </summary>
        const uint DpMaxServiceRetry = 10;
        #region Constants

        /// <summary>
        /// see Profibus DP Specification PNO2.032
        /// </summary>
        const byte DpIdentifierConsistency = 0x80;
        const byte DpIdentifierLen = 0x40;
        const byte DpIdentifierIOSpecial = 0x00;
        const byte DpIdentifierIOInp = 0x10;
        const byte DpIdentifierIOOutp = 0x20;
        const byte DpIdentifierIOInpOutp = 0x30;
        const byte DpIdentifierIO = 0x30;
        const byte DpIdentifierDataLen = 0x0F;
        const byte DpIdentifierSpecLen = 0x3F;
        const byte DpIdentifierFreePlace = 0x00;
        const byte DpIdentifierInpLen = 0x40;
        const byte DpIdentifierOutpLen = 0x80;
        const byte DpIdentifierInpOutpLen = 0xC0;
        const byte DpIdentifierSpecial = 0xC0;
        #endregion

        #region Declarations

        /// <summary>
        /// Address and parameter-set pairs read by DpSetPreConfigSlaveParaSets; the table built in
        /// InitDpLayer ends with an entry at address 0xFF and a null set, which that method's range
        /// check skips.
        /// </summary>
        C_PRECONFIG_DP_SLAVE_DESCR[] _dpSlaveDescrTable;
        /// <summary>
        /// Scan template: during DpSlaveDetection each answering address gets a new parameter set
        /// whose scalar fields are copied from this one. The initializer here is replaced by the
        /// set built in InitDpLayer.
        /// </summary>
        C_DP_SLAVE_PARA_SET _dpSlaveParaSetTemplate = new C_DP_SLAVE_PARA_SET();
        C_DP_SLAVE_PARA_SET _dpSlaveSiemensET200B;
        C_DP_SLAVE_PARA_SET _dpSlaveCalritoB205;
        C_DP_SLAVE_PARA_SET _dpSlaveCalrito0B35;
        /// <summary>
        /// Parameter sets indexed by slave address, 0 to 126; whenever a set is accepted, imported
        /// or discovered, the entry here is also placed in the SlaveParaSet of the matching
        /// _slaveDescr element.
        /// </summary>
        C_DP_SLAVE_PARA_SET[] _slaveParaSets = new C_DP_SLAVE_PARA_SET[127];

        /// <summary>
        /// Holds only the most recent service descriptor delivered by DPServiceConIndReceived;
        /// every arrival replaces it, so callers read it right after DpReadServiceInterface returns
        /// true and before the next request can be answered.
        /// </summary>
        C_PROFI_SERVICE_DESCR _profiSdb = new C_PROFI_SERVICE_DESCR();

        /// <summary>
        /// Request body sent by DpSetBusparameterReq. It is created in InitDpLayer, so
        /// DpSetBusParaSet, which writes into it, works only after Instance has constructed the
        /// layer.
        /// </summary>
        static C_DP_SET_BUSPARAMETER_REQ _dpBusparameter = null;
        /// <summary>
        /// One descriptor per address 0 to 126, with the array index equal to the descriptor's
        /// slave number. A null SlaveParaSet marks an unconfigured address; the management and data
        /// threads select only entries where it is set.
        /// </summary>
        static DpSlaveDesc[] _slaveDescr = new DpSlaveDesc[127];
        /// <summary>
        /// Counts addresses whose SlaveParaSet went from null to non-null; assigning a new set to
        /// an already configured address leaves it unchanged. DpSlaveDetection repeats its bus scan
        /// while it is zero, and a negative Act_Param_Loc confirmation adds a hint when it is zero.
        /// </summary>
        static byte _nNumberOfSlaves = 0;

        /// <summary>
        /// Mode confirmed by the device, taken from a positive Act_Param_Loc confirmation or from a
        /// Set_Mode indication.
        /// </summary>
        static DPOPMode _nCurrentOpMode = DPOPMode.Offline;
        /// <summary>
        /// Mode carried by the last Act_Param_Loc request that was written successfully; a positive
        /// confirmation copies it into _nCurrentOpMode.
        /// </summary>
        static DPOPMode _nRequestedOpMode = DPOPMode.Offline;
        /// <summary>
        /// Target mode: while the confirmed mode is lower, each positive Act_Param_Loc confirmation
        /// requests the next step, so the master climbs toward it through a chain of requests
        /// rather than a single one.
        /// </summary>
        static DPOPMode _nDesiredOpMode = DPOPMode.Offline;

        /// <summary>
        /// Fixed part of a slave parameter set added to the PRM and CFG lengths. The example sets
        /// in InitDpLayer fit this sum: 16 + 14 PRM + 4 CFG + 2 AAT + 2 user data = 38, and 16 + 9
        /// + 5 + 2 + 2 = 34; DpSlaveDetection computes 16 + PRM + CFG + 4.
        /// </summary>
        const int SizeOfSlaveParaSet = 16;

        /// <summary>
        /// Created and started by DpManagementThread only after every configured slave's offsets
        /// have been read by DpGetSlaveParam.
        /// </summary>
        Thread _dpOutputDataThread;
        Thread _dpInputDataThread;

        static DpLayer _instance;  // DpLayer singleton. Use Instace to create or retrieve the singleton.

        /// <summary>
        /// Auto-reset events exposed through EwhDPInputData and EwhDPOutputData; the input thread
        /// reads slaves only when its event fires, while the output thread also writes on every 10
        /// ms timeout.
        /// </summary>
        static EventWaitHandle _ewhDpInputData;
        static EventWaitHandle _ewhDpOutputData;

        /// <summary>
        /// Case label that the data threads compare against the uint-converted WaitAny result; it
        /// cannot collide with the indices 0 and 1 or with WaitHandle.WaitTimeout.
        /// </summary>
        const int WaitFailed = int.MaxValue;
        /// <summary>
        /// Each array puts the data or read event at index 0 and Global.EwhExit at index 1. WaitAny
        /// returns the lowest signalled index, so when both are set the pending data or response is
        /// served before the exit is seen.
        /// </summary>
        static WaitHandle[] _waitDpReadServiceHandles;
        static WaitHandle[] _waitDpInputDataHandles;
        static WaitHandle[] _waitDpOutputDataHandles;

        /// <summary>
        /// True while a follow-up Get_Slave_Diag request sent by DpHandleEvent awaits its
        /// confirmation; a Get_Slave_Diag indication arriving in that time does not start a second
        /// request.
        /// </summary>
        static bool bGetSlaveDiagReqPending = false;

        #endregion

        #region Constructor

        /// <summary>
        /// constructs the PAPI interface with user-specific options<br></br>
        /// </summary>
        private DpLayer()
        {
            // initialize DP-Master application
            InitDpLayer();
            // Create the event wait handles
            _ewhDpInputData = new EventWaitHandle(false, EventResetMode.AutoReset);
            // Both process-data events are auto-reset, so each Set releases one wait and then
            // clears itself, giving one read pass per input signal.
            _ewhDpOutputData = new EventWaitHandle(false, EventResetMode.AutoReset);
            // Create an array of wait handles to be used with the new thread.
            _waitDpReadServiceHandles = new WaitHandle[2] { Global.EwhDpRead, Global.EwhExit };
            _waitDpInputDataHandles = new WaitHandle[2] { _ewhDpInputData, Global.EwhExit };
            _waitDpOutputDataHandles = new WaitHandle[2] { _ewhDpOutputData, Global.EwhExit };

            // Subscribed in the constructor, before any service request can be written, so every
            // confirmation or indication lands in _profiSdb and wakes DpReadServiceInterface.
            Global.DPServiceConIndReceived += DPServiceConIndReceived;

        }

        #region Properties

        /// <summary>
        /// Created on first access; the constructor runs InitDpLayer, creates the wait handles and
        /// subscribes to the service event, so the static tables are filled before any public
        /// method touches them.
        /// </summary>
        public static DpLayer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DpLayer();
                }
                return _instance;
            }
        }

        /// <summary>
        /// This wait handle is used to indicate the input thread that it can fetch a slave's input process image.
        /// </summary>
        public static EventWaitHandle EwhDPInputData
        {
            get { return _ewhDpInputData; }
        }

        /// <summary>
        /// This wait handle is used to indicate the output thread that it can update a slave's output process image.
        /// </summary>
        public static EventWaitHandle EwhDPOutputData
        {
            get { return _ewhDpOutputData; }
        }

        #endregion


        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the management activities as describe in the main comment.
        /// </summary>
        public void DpManagementThread()
        {
            // Fixed service order: optional slave scan, Init_Master, Set_Busparameter, then for
            // each configured slave Start_Sequence, Download and End_Sequence followed by
            // Get_Slave_Param, then mode activation, the two data threads and finally an endless
            // response loop. Any failed step logs and returns, leaving the data threads unstarted.
            DpSlaveDesc[] activeSlaves;

            // Output the consumed thread at startup
            Global.OutputSetThreadIdString("   DP");
            Global.OutputString("DpManagementThread started.");
            // Raises this thread one priority level above the level it started with; the data
            // threads are created later at the default level.
            Thread.CurrentThread.Priority += 1;

            // Are we working with an existing configuration file?
            if (!DpDemo.DPDemo.HasConfigFile)
            {
                // search for DP slaves
                // in DP network
                if (!DpSlaveDetection())
                {
                    // something serious happened
                    Global.OutputString(string.Format("DP slave detection failed"));
                    // DpSlaveDetection ends with Exit_Master, so when it succeeds the master is
                    // offline again and is initialised afresh below; with a configuration file the
                    // scan is skipped and only imported or preconfigured slaves are used.
                    return;
                }
            }

            // initiate services
            // 1. DP_Init_Master
            if (!DpInitMasterReq())
            {
                Global.DisplayLastError();
                return;
            }
            // After each request the thread blocks here until a confirmation or indication sets
            // Global.EwhDpRead, or gets false once Global.EwhExit fires.
            if (!DpReadServiceInterface())
            {
                // FW sign off?
                Global.DisplayLastError();
                return;
            }

            // Logs the confirmation left in _profiSdb; a positive Init_Master confirmation also
            // resets all three mode fields to Offline.
            DpHandleEvent();

            // 2. DP_Set_Busparameter
            byte UsedMasterAddr = Global.MasterAddr;
            // Sends _dpBusparameter, which holds the InitDpLayer defaults unless DpSetBusParaSet
            // imported replacement values.
            if (!DpSetBusparameterReq())
            {
                Global.DisplayLastError();
                return;
            }
            if (!DpReadServiceInterface())
            {
                // FW sign off?
                Global.DisplayLastError();
                return;
            }

            DpHandleEvent();

            // 3. DP_Start_Sequence / DP_Download / DP_End_Sequence
            byte nSlaveAdd = 0;

            // Snapshot of configured addresses, in address order because _slaveDescr is indexed by
            // address.
            activeSlaves = (from slaveActive in _slaveDescr
                            where slaveActive.SlaveParaSet != null
                            select slaveActive).ToArray<DpSlaveDesc>();
            foreach (DpSlaveDesc slave in activeSlaves)
            {
                if (slave.SlaveParaSet != null)
                {
                    nSlaveAdd = slave.SlaveNumber;
                    // Each of these three helpers writes its request and then waits for and logs
                    // its own confirmation, so one slave's sequence completes before the next
                    // begins; any failure stops configuration of the remaining slaves.
                    if (!DpStartSeqLoc(UsedMasterAddr, nSlaveAdd))
                    {
                        return;
                    }
                    if (!DpDownloadLoc(nSlaveAdd, slave.SlaveParaSet))
                    {
                        return;
                    }
                    if (!DpEndSeqLoc(UsedMasterAddr))
                    {
                        return;
                    }

                    // get processdata offsets for a slave configuration
                    if (!DpGetSlaveParam(nSlaveAdd))
                    {
                        // DpGetSlaveParam stores the slave's input and output lengths and
                        // process-image offsets in its descriptor; the data threads read and write
                        // only through those offsets, which is why they are started after this
                        // loop.
                        Global.DisplayLastError();
                        return;
                    }
                }
            }   // 3. complete

            // 4. DP_Act_Param_Loc (operate)
            _nDesiredOpMode = DPOPMode.Operate;
            // The desired mode is set to Operate before Stop is requested. The positive
            // Act_Param_Loc confirmation then makes DpHandleEvent send the next mode request
            // itself, and the confirmations of those later steps are handled by the response loop
            // at the end of this method.
            if (!DpActParamLocReq(DPOPMode.Stop))
            {
                Global.DisplayLastError();
                return;
            }
            if (!DpReadServiceInterface())
            {
                // FW sign off?
                Global.DisplayLastError();
                return;
            }

            // Handles only the Stop confirmation; if it was positive, DpHandleEvent has already
            // written the next Act_Param_Loc request.
            DpHandleEvent();

            // At last we create and start the threads for cyclic communication
            _dpOutputDataThread = new Thread(new ParameterizedThreadStart(DpOutputDataThread));
            // The threads are started without an argument, so objParam is null; each builds its
            // slave list once at start-up from the descriptors filled above.
            _dpOutputDataThread.Start();
            _dpInputDataThread = new Thread(new ParameterizedThreadStart(DpInputDataThread));
            _dpInputDataThread.Start();

             
            // done
            // we enter the handling of service responses and events (if there are any)
            while (this.DpReadServiceInterface())
            {
                this.DpHandleEvent();
            }

            // we reach this point on errors only
            Global.DisplayLastError();
            Global.OutputString("DpManagementThread terminated");
        }

        /// <summary>
        /// Sets the slave parameter set for the specified DP slave address.
        /// </summary>
        /// <param name="nSlaveAdd">address of the slave</param>
        /// <param name="slaveParaSet">object representing the slave parameter set</param>
        /// <returns>true, if the parameter set was accepted</returns>
        public bool DpSetSlaveParaSet(byte nSlaveAdd, C_DP_SLAVE_PARA_SET slaveParaSet)
        {
            // Global.DpSetSlaveParaSet must accept the set first; only then is the CFG data
            // converted to byte counts. If conversion fails the method returns false and the
            // descriptor keeps its previous values. nSlaveAdd indexes 127-entry arrays, so it must
            // lie between 0 and 126.
            if (Global.DpSetSlaveParaSet(nSlaveAdd, slaveParaSet))
            {
                byte nNumberInputs = 0;
                byte nNumberOutputs = 0;
                if (slaveParaSet.CfgData.DpConvertCfgToLength(ref nNumberInputs, ref nNumberOutputs))
                {
                    _slaveParaSets[nSlaveAdd] = slaveParaSet;

                    // Counting only null-to-set transitions keeps _nNumberOfSlaves equal to the
                    // number of configured addresses when the same address is set twice.
                    if (_slaveDescr[nSlaveAdd].SlaveParaSet == null)
                    {
                        _nNumberOfSlaves += 1;
                    }

                    _slaveDescr[nSlaveAdd].SlaveParaSet = _slaveParaSets[nSlaveAdd];
                    _slaveDescr[nSlaveAdd].nNumberInputs = nNumberInputs;
                    _slaveDescr[nSlaveAdd].nNumberOutputs = nNumberOutputs;
                }
                else
                {
                    Global.OutputString(string.Format("inconsistent CFG data: slave {0}", nSlaveAdd));
                    return false;
                }

                // The ident number is held byte-swapped, as are all 16-bit fields set in
                // InitDpLayer, so Swap16 turns it back for display.
                Global.OutputString(string.Format("- preconfigured DP slave [0x{0:X4}] address {1} with bytes: {2} in / {3} out", Global.Swap16(slaveParaSet.PrmData.IdentNumber), nSlaveAdd, _slaveDescr[nSlaveAdd].nNumberInputs, _slaveDescr[nSlaveAdd].nNumberOutputs));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Imports a batch of parameter sets keyed by address without calling
        /// Global.DpSetSlaveParaSet. Null sets and sets whose CFG data does not convert are skipped
        /// without a message, so fewer addresses may be taken than the dictionary holds; keys above
        /// 126 fall outside the 127-entry arrays.
        /// </summary>
        public void DpUpdateSetSlaveParaSet(Dictionary<byte, C_DP_SLAVE_PARA_SET> dpSlaveParaSets)
        {
            foreach (byte slaveNr in dpSlaveParaSets.Keys)
            {
                C_DP_SLAVE_PARA_SET pSlaveParaSet = dpSlaveParaSets[slaveNr];
                if (pSlaveParaSet != null)
                {
                    byte nNumberInputs = 0;
                    byte nNumberOutputs = 0;
                    if (pSlaveParaSet.CfgData.DpConvertCfgToLength(ref nNumberInputs, ref nNumberOutputs))
                    {
                        _slaveParaSets[slaveNr] = pSlaveParaSet;

                        if (_slaveDescr[slaveNr].SlaveParaSet == null)
                        {
                            _nNumberOfSlaves += 1;
                        }

                        _slaveDescr[slaveNr].SlaveParaSet = _slaveParaSets[slaveNr];
                        _slaveDescr[slaveNr].nNumberInputs = nNumberInputs;
                        _slaveDescr[slaveNr].nNumberOutputs = nNumberOutputs;

                        Global.OutputString(string.Format("- import DP slave [0x{0:X4}] address {1} with bytes: {2} in / {3} out", Global.Swap16(pSlaveParaSet.PrmData.IdentNumber), slaveNr, _slaveDescr[slaveNr].nNumberInputs, _slaveDescr[slaveNr].nNumberOutputs));
                    }
                }
            }
        }

        /// <summary>
        /// Sets the bus parameter set for the DP master address.
        /// </summary>
        /// <param name="dpBusParaSet">object representing the bus parameter set</param>
        /// <returns>true if the bus parameter set was accepted</returns>
        public bool DpSetBusParaSet(C_DP_BUS_PARA_SET dpBusParaSet)
        {
            // The imported set holds 16-bit fields byte-swapped, while the request object built in
            // InitDpLayer holds plain values (MinSlaveInterval 10, PollTimeout 10000,
            // DataControlTime 100), so each 16-bit field passes through Swap16 on the way in. A
            // length other than DPConstants.MasterUserDataLen rejects the whole set before
            // anything changes.
            ushort nMasterUserDatalen = Global.Swap16(dpBusParaSet.MasterUserDataLen);
            if (nMasterUserDatalen != DPConstants.MasterUserDataLen)
            {
                Global.OutputString(string.Format("invalid master_user_data_len in DP bus parameters"));
                return false;
            }

            Global.OutputString(string.Format("- import DP bus parameters"));

            // BpFlag is a single byte and is copied without swapping.
            _dpBusparameter.BPFlag = dpBusParaSet.BpFlag;
            _dpBusparameter.MinSlaveInterval = Global.Swap16(dpBusParaSet.MinSlaveInterval);
            _dpBusparameter.PollTimeout = Global.Swap16(dpBusParaSet.PollTimeout);
            _dpBusparameter.DataControlTime = Global.Swap16(dpBusParaSet.DataControlTime);
            _dpBusparameter.MasterUserDataLen = nMasterUserDatalen;
            // convert string to unsigned char
            Array.Copy(dpBusParaSet.MasterClass2Name, _dpBusparameter.MasterClass2Name, dpBusParaSet.MasterClass2Name.Length);
            return true;
        }

        public void DpSetPreConfigSlaveParaSets()
        {
            // Walks the preconfigured table built in InitDpLayer.
            for (int nSlaveIndex = 0; nSlaveIndex < _dpSlaveDescrTable.Length; nSlaveIndex++)
            {
                byte nSlaveAdd = _dpSlaveDescrTable[nSlaveIndex].SlaveAdd;
                C_DP_SLAVE_PARA_SET dpSlaveParaSet = _dpSlaveDescrTable[nSlaveIndex].DPSlaveParaSetPtr;
                // nSlaveAdd is a byte, so only the upper bound filters anything: it rejects the
                // terminator entry 0xFF and any other address above 126. The result of
                // DpSetSlaveParaSet is not checked, so a rejected set only produces that method's
                // log message.
                if (nSlaveAdd >= 0 && nSlaveAdd <= 126)
                {
                    if (dpSlaveParaSet != null)
                    {
                        DpSetSlaveParaSet(nSlaveAdd, dpSlaveParaSet);
                    }
                }
            }
        }

        /// <summary>
        /// Terminates the DP master application.
        /// </summary>
        public void TerminateDpLayer()
        {
        }
#endregion

        #region Helper Methods

        /// <summary>
        /// Maps error codes into <see cref="StringBuilder" /> object.
        /// </summary>
        /// <param name="status">the error code sent by the device</param>
        /// <returns>a <see cref="StringBuilder" /> object which filled with the description of the error</returns>
        public static StringBuilder GetDpErrorString(ushort status)
        {
            // The low byte carries the service result and the high byte the extension, and each
            // part adds text only when nonzero. For status 0x1203 the result is 0x03 and the
            // extension stays in the high byte as 0x1200, so it is matched against the enum
            // without shifting.
            ushort result = (ushort)(status & 0x00FF);
            ushort extension = (ushort)(status & 0xFF00);
            StringBuilder dpErrorString = new StringBuilder();

            // For status 0 neither part is appended and the builder holds only the trailing line
            // break.
            if (result > 0)
            {
                switch ((DPServiceResult)result)
                {
                    case DPServiceResult.UE:
                        dpErrorString.Append("remote user error ");
                        break;
                    case DPServiceResult.RR:
                        dpErrorString.Append("remote resource insufficient ");
                        break;
                    case DPServiceResult.RS:
                        dpErrorString.Append("remote service/SAP deactivated ");
                        break;
                    case DPServiceResult.RA:
                        dpErrorString.Append("access of remote SAP blocked ");
                        break;
                    case DPServiceResult.NA:
                        dpErrorString.Append("no reaction from remote station ");
                        break;
                    case DPServiceResult.DS:
                        dpErrorString.Append("local entity disconnected ");
                        break;
                    case DPServiceResult.NO:
                        dpErrorString.Append("not possible in this state ");
                        break;
                    case DPServiceResult.LR:
                        dpErrorString.Append("local resource not available ");
                        break;
                    case DPServiceResult.IV:
                        dpErrorString.Append("invalid parameter in request ");
                        break;
                    case DPServiceResult.TO:
                        dpErrorString.Append("timeout expired ");
                        break;
                    case DPServiceResult.FE:
                        dpErrorString.Append("format error in request frame ");
                        break;
                    case DPServiceResult.NI:
                        dpErrorString.Append("function not implemented ");
                        break;
                    case DPServiceResult.AD:
                        dpErrorString.Append("access denied ");
                        break;
                    case DPServiceResult.EA:
                        dpErrorString.Append("area too large ");
                        break;
                    case DPServiceResult.LE:
                        dpErrorString.Append("data block length exceeded ");
                        break;
                    case DPServiceResult.RE:
                        dpErrorString.Append("format error in response frame ");
                        break;
                    case DPServiceResult.IP:
                        dpErrorString.Append("invalid parameter ");
                        break;
                    case DPServiceResult.SC:
                        dpErrorString.Append("sequence conflict ");
                        break;
                    case DPServiceResult.SE:
                        dpErrorString.Append("sequence error ");
                        break;
                    case DPServiceResult.NE:
                        dpErrorString.Append("area non-existent ");
                        break;
                    case DPServiceResult.DI:
                        dpErrorString.Append("data incomplete ");
                        break;
                    case DPServiceResult.NC:
                        dpErrorString.Append("not connected ");
                        break;
                    default:
                        // Unknown result codes are appended in hex, for example "ErrorCode = 0x3F
                        // ".
                        dpErrorString.Append(string.Format("ErrorCode = 0x{0:X2} ", result));
                        break;
                }
            }

            if (extension > 0)
            {
                switch ((DPServiceResult)extension)
                {
                    case DPServiceResult.DataAlignment:
                        dpErrorString.Append("[DATA_ALIGNMENT] ");
                        break;
                    case DPServiceResult.TooManySlaves:
                        dpErrorString.Append("[TOO_MANY_SLAVES] ");
                        break;
                    case DPServiceResult.WrongSlaveAdd:
                        dpErrorString.Append("[WRONG_SLAVE_ADD] ");
                        break;
                    case DPServiceResult.AAMNotSupported:
                        dpErrorString.Append("[AAM_NOT_SUPPORTED] ");
                        break;
                    case DPServiceResult.TooFewDiagEntries:
                        dpErrorString.Append("[TOO_FEW_DIAG_ENTRIES] ");
                        break;
                    case DPServiceResult.WrongPrmDataLen:
                        dpErrorString.Append("[WRONG_PRM_DATA_LEN] ");
                        break;
                    case DPServiceResult.WrongCfgDataLen:
                        dpErrorString.Append("[WRONG_CFG_DATA_LEN] ");
                        break;
                    case DPServiceResult.WrongDiagLen:
                        dpErrorString.Append("[WRONG_DIAG_LEN] ");
                        break;
                    case DPServiceResult.WrongBusParaLen:
                        dpErrorString.Append("[WRONG_BUS_PARA_LEN] ");
                        break;
                    case DPServiceResult.WrongSlaveParaLen:
                        dpErrorString.Append("[WRONG_SLAVE_PARA_LEN] ");
                        break;
                    case DPServiceResult.WrongIODataLen:
                        dpErrorString.Append("[WRONG_IO_DATA_LEN] ");
                        break;
                    case DPServiceResult.NotEnoughMemory:
                        dpErrorString.Append("[NOT_ENOUGH_MEMORY] ");
                        break;
                    case DPServiceResult.WrongUsifState:
                        dpErrorString.Append("[WRONG_USIF_STATE] ");
                        break;
                    case DPServiceResult.SlaveAccessDenied:
                        dpErrorString.Append("[SLAVE_ACCESS_DENIED] ");
                        break;
                    case DPServiceResult.WrongAreaCode:
                        dpErrorString.Append("[WRONG_AREA_CODE] ");
                        break;
                    case DPServiceResult.NotSupported:
                        dpErrorString.Append("[NOT_SUPPORTED] ");
                        break;
                    case DPServiceResult.PrmDataFault:
                        dpErrorString.Append("[PRM_DATA_FAULT] ");
                        break;
                    case DPServiceResult.CfgDataFault:
                        dpErrorString.Append("[CFG_DATA_FAULT] ");
                        break;
                    case DPServiceResult.AATDataFault:
                        dpErrorString.Append("[AAT_DATA_FAULT] ");
                        break;
                    case DPServiceResult.UserDataFault:
                        dpErrorString.Append("[USER_DATA_FAULT] ");
                        break;
                    case DPServiceResult.SlaveParaFault:
                        dpErrorString.Append("[SLAVE_PARA_FAULT] ");
                        break;
                    case DPServiceResult.AreaNotAccessed:
                        dpErrorString.Append("[AREA_NOT_ACCESSED] ");
                        break;
                    case DPServiceResult.WrongBaudrate:
                        dpErrorString.Append("[WRONG_BAUDRATE] ");
                        break;
                    case DPServiceResult.WrongBPFlag:
                        dpErrorString.Append("[WRONG_BP_FLAG] ");
                        break;
                    case DPServiceResult.WrongFDLState:
                        dpErrorString.Append("[WRONG_FDL_STATE] ");
                        break;
                    case DPServiceResult.WrongActivation:
                        dpErrorString.Append("[WRONG_ACTIVATION] ");
                        break;
                    case DPServiceResult.WrongMasterAdd:
                        dpErrorString.Append("[WRONG_MASTER_ADD] ");
                        break;
                    case DPServiceResult.DPRAMInitError:
                        dpErrorString.Append("[DPRAM_INIT_ERROR] ");
                        break;
                    case DPServiceResult.WrongLen:
                        dpErrorString.Append("[WRONG_LEN] ");
                        break;
                    case DPServiceResult.WrongIdentifier:
                        dpErrorString.Append("[WRONG_IDENTIFIER] ");
                        break;
                    case DPServiceResult.LoadBusParameter:
                        dpErrorString.Append("[LOAD_BUS_PARAMETER] ");
                        break;
                    case DPServiceResult.ActivateSAP:
                        dpErrorString.Append("[ACTIVATE_SAP] ");
                        break;
                    case DPServiceResult.WrongRemoteService:
                        dpErrorString.Append("[WRONG_REMOTE_SERVICE] ");
                        break;
                    case DPServiceResult.IllegalIndex:
                        dpErrorString.Append("[E_DP_ILLEGAL_INDEX]");
                        break;
                    case DPServiceResult.IllegalSlot:
                        dpErrorString.Append("[E_DP_ILLEGAL_SLOT]");
                        break;
                    case DPServiceResult.IllegalLength:
                        dpErrorString.Append("[E_DP_ILLEGAL_LENGTH]");
                        break;
                    case DPServiceResult.IllegalExtention:
                        dpErrorString.Append("[E_DP_ILLEGAL_EXTENSION]");
                        break;
                    default:
                        // X2 sets only a minimum width, so an unknown extension of 0x1200 prints
                        // in full as "ErrorExtension = 0x1200 ".
                        dpErrorString.Append(string.Format("ErrorExtension = 0x{0:X2} ", extension));
                        break;
                }
            }

            // The line break is appended in every case, so callers can print the result directly
            // or join several of them.
            dpErrorString.Append("\r\n");
            return dpErrorString;
        }

        #endregion

        #region Thread Methods

        /// <summary>
        /// Performs the OutputSlaveData periodically updating all output bytes of all active slaves.<br></br>
        /// Current implementation writes an increasing loop counter into each slave output byte.<br></br>
        /// Current implementation uses a wait period of 10 ms.<br></br>
        /// </summary>
        /// <param name="objParam">Not being used.</param>
        private void DpOutputDataThread(object objParam)
        {
            // Last error code reported per slave address; a failure is printed only when its code
            // differs from the one stored, so a persisting error is logged once rather than every
            // 10 ms.
            int[] nLastWin32Error = new int[127];
            uint nBytesWritten;
            // Byte counter written into every output byte; it wraps from 255 to 0.
            byte cyclicLoopCount = 0;
            int spinnerIndex = 0;
            // Four characters cycled as a progress mark.
            byte[] spinner = { 0x2F, 0x2D, 0x5C, 0x7C };

            // Sized for the largest output area; each cycle replaces it with a new buffer of that
            // size.
            byte[] pData = new byte[DPConstants.MaxOutputDataLen];

            uint waitEvent = WaitHandle.WaitTimeout;

            DpSlaveDesc[] activeSlaves;

            Global.OutputSetThreadIdString("  OUT");
            Global.OutputString("DpOutputDataThread started");

            // Built once at thread start; slaves configured later, or with zero output bytes, are
            // never written.
            activeSlaves = (from slaveActive in _slaveDescr
                            where slaveActive.SlaveParaSet != null && slaveActive.nNumberOutputs > 0
                            select slaveActive).ToArray<DpSlaveDesc>();

            // Example app needs a synonym for received data from Dp slaves
            cyclicLoopCount = 0;
            spinnerIndex = 0;

            for (int loopCount = 0; loopCount <= 126; loopCount++)
            {
                // Clear pending WinSock error for the current slave
                nLastWin32Error[loopCount] = 0;
            }

            while (true)
            {
                // check if any thread calls for exit
                waitEvent = (uint)WaitHandle.WaitAny(_waitDpOutputDataHandles, 10);

                // are we to terminate?
                switch (waitEvent)
                {
                    case WaitHandle.WaitTimeout:  // Timeout
                        cyclicLoopCount++;
                        break;
                    // Index 0 is _ewhDpOutputData; a signal also prints the value about to be
                    // written.
                    case 0: // DP event collector thread set the event
                        cyclicLoopCount++;
                        Global.OutputString(OutputMode.OmScreen,
                            String.Format("DP Slaves output value: 0x{0:X2}", cyclicLoopCount));

                        break;
                    // Sets the exit event again before returning so other loops waiting on it can
                    // still observe the exit.
                    case 1: // our exit event fired
                        Global.OutputString(string.Format("DpOutputDataThread terminated"));
                        Global.EwhExit.Set();
                        return;
                    // Ends this thread after reporting, without setting the exit event, so the
                    // other threads keep running.
                    case WaitFailed:
                        Global.OutputString(OutputMode.OmScreen,
                            String.Format("DP Slaves output value: 0x{0:X2}", cyclicLoopCount));
                        Global.DisplayLastError();
                        Global.OutputString(string.Format("DpOutputDataThread terminated"));
                        return;
                    // Any other WaitAny result ends this thread the same way, leaving the others
                    // running.
                    default:
                        Global.OutputString(String.Format("Error reading OutputEvent = 0x{0:X8}", waitEvent));
                        Global.OutputString(string.Format("DpOutputDataThread terminated"));
                        return;
                }

                // scan all slaves in slave descriptor table
                foreach (DpSlaveDesc slave in activeSlaves)
                {
                    // Every byte of the buffer holds the counter; DpWriteDataInterface is given
                    // only this slave's OffsetOutputs and nNumberOutputs, so only that slave's
                    // area is written.
                    pData = Enumerable.Repeat<byte>(cyclicLoopCount, DPConstants.MaxOutputDataLen).ToArray();
                    // write it to DP slave
                    if (!DpWriteDataInterface(pData, slave.OffsetOutputs, slave.nNumberOutputs, out nBytesWritten))
                    {
                        // clear error if error code not changed
                        if (Marshal.GetLastWin32Error() != nLastWin32Error[slave.SlaveNumber])
                        {
                            // The new code is stored before printing, so the same code is reported
                            // only once until a successful write clears it.
                            nLastWin32Error[slave.SlaveNumber] = Marshal.GetLastWin32Error();

                            Global.OutputString(String.Format("Writing outputs to DP slave {0}:", slave.SlaveNumber));
                            Global.DisplayLastError();
                        }
                    }
                    else
                    {
                        // A nonzero stored code means the previous attempt failed; a message is
                        // printed and the code cleared so a later failure is reported again.
                        if (nLastWin32Error[slave.SlaveNumber] > 0)
                        {
                            Global.OutputString(String.Format("Writing outputs to DP slave {0}: failed", slave.SlaveNumber));
                            nLastWin32Error[slave.SlaveNumber] = 0;
                        }
                    }
                }
                // The progress mark advances when the counter is a multiple of 5, roughly every 50
                // ms. spinnerIndex wraps back to 0 after the last spinner entry.
                if ((cyclicLoopCount % 5) == 0)
                {
                    if (spinnerIndex >= spinner.Length)
                    {
                        spinnerIndex = 0;
                    }
                    // Convert.ToChar turns the table byte into a character, and the trailing
                    // carriage return keeps every mark on the same output line.
                    Global.OutputString(OutputMode.OmProgress, String.Format("{0}\r", Convert.ToChar(spinner[spinnerIndex++])));
                }
            } // exit thread if there is an error
        }

        /// <summary>
        /// Performs the InputSlaveData trigger is being fired when input data are available.<br></br>
        /// Current implementation prints all input bytes of all active slaves in hex code.<br></br>
        /// Errors occurring during the communication trigger will be printed up-to each 100 ms,<br></br>
        /// for every slave read/write cycle.<br></br>
        /// </summary>
        /// <param name="objParam">Not being used.</param>
        private void DpInputDataThread(object objParam)
        {
            // Same per-slave error record as in the output thread: a read failure is printed only
            // when its code differs from the last one stored for that slave.
            int[] nLastWin32Error = new int[127];
            uint nBytesRead;

            byte[] pData = null;


            uint waitEvent = WaitHandle.WaitTimeout;
            DpSlaveDesc[] activeSlaves;

            Global.OutputSetThreadIdString("   IN");
            Global.OutputString("DpInputDataThread started.");

            // Built once at start; only slaves with a parameter set and at least one input byte
            // are read.
            activeSlaves = (from slaveActive in _slaveDescr
                            where slaveActive.SlaveParaSet != null && slaveActive.nNumberInputs > 0
                            select slaveActive).ToArray<DpSlaveDesc>();

            for (int loopCount = 0; loopCount <= 126; loopCount += 1)
            {
                // Clear pending WinSock error for the current slave
                nLastWin32Error[loopCount] = 0;
            }

            while (true)
            {
                // check if any thread called for exit
                waitEvent = (uint)WaitHandle.WaitAny(_waitDpInputDataHandles, 10);

                // are we to terminate?
                switch (waitEvent)
                {
                    // Unlike the output thread, slaves are read only when _ewhDpInputData fires; a
                    // 10 ms timeout just repeats the wait so the exit event is still checked.
                    case 0:  // data available
                        foreach (DpSlaveDesc slave in activeSlaves)
                        {
                            // read data at the given offset
                            if (!DpReadDataInterface(out pData, slave.OffsetInputs, slave.nNumberInputs, out nBytesRead))
                            {
                                // clear error if error code not changed
                                if (Marshal.GetLastWin32Error() != nLastWin32Error[slave.SlaveNumber])
                                {
                                    nLastWin32Error[slave.SlaveNumber] = Marshal.GetLastWin32Error();

                                    Global.OutputString(String.Format("Reading inputs from DP slave {0}:", slave.SlaveNumber));
                                    Global.DisplayLastError();
                                }
                            }
                            else
                            {
                                // A successful read prints the slave number and then nNumberInputs
                                // bytes of the returned buffer in hex through ShowHexDump.
                                Global.OutputString(OutputMode.OmScreen, String.Format("Slave {0:D3}:", slave.SlaveNumber));
                                ShowHexDump(pData, slave.nNumberInputs);

                                // A stored nonzero code means the previous read failed, so
                                // recovery is reported once and the record cleared.
                                if (nLastWin32Error[slave.SlaveNumber] > 0)
                                {
                                    Global.OutputString(String.Format("Reading inputs from DP slave {0}: OK", slave.SlaveNumber));
                                    nLastWin32Error[slave.SlaveNumber] = 0;
                                }
                            }
                        }
                        break;
                    case 1: // our exit event fired
                        Global.OutputString(String.Format("DpInputDataThread terminated"));
                        Global.EwhExit.Set();
                        return;
                    case WaitHandle.WaitTimeout:
                        // Timeout, do nothing
                        break;
                    case WaitFailed:
                        Global.DisplayLastError();
                        Global.OutputString(String.Format("DpInputDataThread terminated"));
                        return;
                    default:
                        Global.OutputString(String.Format("Error reading InputEvent = 0x{0:X8}", waitEvent));
                        Global.OutputString(String.Format("DpInputDataThread terminated"));
                        return;
                }
            } // exit thread if there is an error
        }

        #endregion

        #region Initialization Methods

        /// <summary>
        /// Initializes the DP application with example values for all data structures.
        /// </summary>
        void InitDpLayer()
        {
            // Allocate memory for DP application, pre-initialize with 0. Set the station address as consecutive.
            byte i = 0;
            // The byte counter stops at 127, the array length, so it never wraps; each descriptor
            // gets its own index as slave number, the invariant that lets the rest of the class
            // index _slaveDescr by address. The parameter sets built below store every 16-bit
            // length and ident number through Swap16, so code that reads them back swaps them
            // again.
            for (; i < _slaveDescr.Length; i++)
                _slaveDescr[i] = new DpSlaveDesc(i);

            // initialize SIEMENS ET200B
            _dpSlaveSiemensET200B = new C_DP_SLAVE_PARA_SET
            {
                SlaveParaLen = Global.Swap16(38),
                SlFlag = 0x80,
                SlaveType = 0,
                PrmData = new C_DP_PRM_DATA
                {
                    PrmDataLen = Global.Swap16(14),
                    StationStatus = 0x08,
                    WdFact1 = 10,
                    WdFact2 = 10,
                    MinTsdr = 11,
                    IdentNumber = Global.Swap16(0xb),
                    GroupIdent = 0x0,
                    UserPrmData = new byte[5]
                },
                CfgData = new C_DP_CFG_DATA
                {
                    CfgDataLen = Global.Swap16(4),
                    CfgData = new byte[]
                    {
                 0x20,
                 0x10
                    }
                },
                AATData = new C_DP_AAT_DATA
                {
                    AATDataLen = Global.Swap16(2)
                },
                UserData = new C_DP_SLAVE_USER_DATA
                {
                    SlaveUserDataLen = Global.Swap16(2)
                }
            };

            // initialize CALRITO B20-D
            _dpSlaveCalritoB205 =
                 new C_DP_SLAVE_PARA_SET
                 {
                     SlaveParaLen = Global.Swap16(34),
                     SlFlag = 128,
                     SlaveType = 0,
                     PrmData = new C_DP_PRM_DATA
                     {
                         PrmDataLen = Global.Swap16(9),
                         StationStatus = 0x88,
                         WdFact1 = 100,
                         WdFact2 = 10,
                         MinTsdr = 11,
                         IdentNumber = Global.Swap16(0xb205),
                         GroupIdent = 0x0
                     },
                     CfgData = new C_DP_CFG_DATA
                     {
                         CfgDataLen = Global.Swap16(5),
                         CfgData = new byte[] { 0x10, 0xd1, 0x21 }
                     },
                     AATData = new C_DP_AAT_DATA
                     {
                         AATDataLen = Global.Swap16(2)
                     },
                     UserData = new C_DP_SLAVE_USER_DATA
                     {
                         SlaveUserDataLen = Global.Swap16(2)
                     }
                 };

            // initialize CALRITO B20-D
            _dpSlaveCalrito0B35 =
                 new C_DP_SLAVE_PARA_SET
                 {
                     SlaveParaLen = Global.Swap16(34),
                     SlFlag = 128,
                     SlaveType = 0,
                     PrmData = new C_DP_PRM_DATA
                     {
                         PrmDataLen = Global.Swap16(9),
                         StationStatus = 0x88,
                         WdFact1 = 100,
                         WdFact2 = 10,
                         MinTsdr = 11,
                         IdentNumber = Global.Swap16(0xB35),
                         GroupIdent = 0x0
                     },
                     CfgData = new C_DP_CFG_DATA
                     {
                         CfgDataLen = Global.Swap16(5),
                         CfgData = new byte[] { 0x10, 0xd1, 0x21 }
                     },
                     AATData = new C_DP_AAT_DATA
                     {
                         AATDataLen = Global.Swap16(2)
                     },
                     UserData = new C_DP_SLAVE_USER_DATA
                     {
                         SlaveUserDataLen = Global.Swap16(2)
                     }
                 };

            // the precofigured slaves
            _dpSlaveDescrTable = new C_PRECONFIG_DP_SLAVE_DESCR[]
            {
                new C_PRECONFIG_DP_SLAVE_DESCR { SlaveAdd = 2, 
                    DPSlaveParaSetPtr = _dpSlaveCalritoB205 },
                new C_PRECONFIG_DP_SLAVE_DESCR { SlaveAdd = 3, 
                    DPSlaveParaSetPtr = _dpSlaveCalrito0B35 },
                new C_PRECONFIG_DP_SLAVE_DESCR { SlaveAdd = 4, 
                    DPSlaveParaSetPtr = _dpSlaveSiemensET200B },
                new C_PRECONFIG_DP_SLAVE_DESCR { SlaveAdd = 0xFF, 
                    DPSlaveParaSetPtr = null }
            };

            // initialize slave for DP software scan
            _dpSlaveParaSetTemplate = new C_DP_SLAVE_PARA_SET
            {
                SlaveParaLen = Global.Swap16(36),
                SlFlag = 128,
                SlaveType = 0,
                PrmData = new C_DP_PRM_DATA
                {
                    PrmDataLen = Global.Swap16(14),
                    StationStatus = 0x08,
                    WdFact1 = 50,
                    WdFact2 = 10,
                    UserPrmData = new byte[5]
                },
                CfgData = new C_DP_CFG_DATA
                {
                    CfgDataLen = Global.Swap16(2)
                },
                AATData = new C_DP_AAT_DATA
                {
                    AATDataLen = Global.Swap16(2)
                },
                UserData = new C_DP_SLAVE_USER_DATA
                {
                    SlaveUserDataLen = Global.Swap16(2)
                }
            };

            // initialize DP-Master bus parameters
            _dpBusparameter = new C_DP_SET_BUSPARAMETER_REQ()
            {
                BPFlag = 0,
                MinSlaveInterval = 10,
                PollTimeout = 10000,
                DataControlTime = 100,
                MasterUserDataLen = DPConstants.MasterUserDataLen,
                MasterClass2Name = Helper.ConvertStringToSByte("Calrito DP-Master V5.45 ", DPConstants.MasterClass2NameLen),
            };
        }
        #endregion

        #region DP application services

        /// <summary>
        /// search the DP bus for available slaves<br></br>
        /// - installs all DP slave candidates found on the bus<br></br>
        /// - called when no external source for configuration neither file or host based available<br></br>
        /// </summary>
        /// <returns></returns>
        bool DpSlaveDetection()
        {
            // The scan sends Init_Master, Act_Param_Loc to Stop, then Slave_Diag address by
            // address and, for each answering slave, Get_Cfg, repeating the pass until at least
            // one slave is configured, and ends with Exit_Master. Scan responses are read straight
            // from _profiSdb rather than through DpHandleEvent, so they are not logged by it.
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_SLAVE_PARA_SET dpSlaveParaSet = new C_DP_SLAVE_PARA_SET();
            C_DP_PRM_DATA dpPrmData = new C_DP_PRM_DATA();
            C_DP_CFG_DATA dpCfgData = new C_DP_CFG_DATA();
            C_DP_AAT_DATA dpAATData = new C_DP_AAT_DATA();
            C_DP_SLAVE_USER_DATA dpSlaveUserData = new C_DP_SLAVE_USER_DATA();
            C_DP_SLAVE_DIAG_CON getSlaveDiagCon = new C_DP_SLAVE_DIAG_CON();
            C_DP_DIAG_DATA dpDiagData = new C_DP_DIAG_DATA();
            C_DP_GET_CFG_CON getCfgCon = new C_DP_GET_CFG_CON();
            ushort prmDataLen = 0;
            ushort nSlaveParaLen = 0;
            ushort cfgDataLen;
            int index;
            byte[] byteCfgData;
            int identifierOffset;
            string tempStr;
            StringBuilder strDumpCfgOut = new StringBuilder();


            // enter DP_Init_Master (OFFLINE)
            if (!DpInitMasterReq())
            {
                Global.DisplayLastError();
                return false;
            }
            if (!DpReadServiceInterface())
            {
                // >> hardware mal-function suspected
                // >> handle diagnostics
                Global.DisplayLastError();
                return false;
            }

            // Handles the Init_Master confirmation, which resets all three mode fields to Offline.
            DpHandleEvent();

            // enter DP_Act_Param_Loc (STOP)
            _nDesiredOpMode = DPOPMode.Stop;
            // With Stop as the desired mode, the positive confirmation triggers no further step,
            // so the master stays in Stop during the scan.
            if (!DpActParamLocReq(DPOPMode.Stop))
            {
                Global.DisplayLastError();
                return false;
            }
            if (!DpReadServiceInterface())
            {
                // >> hardware mal-function suspected
                // >> handle diagnostics
                Global.DisplayLastError();
                return false;
            }

            DpHandleEvent();

            // now start searching for DP slaves
            Global.OutputString(OutputMode.OmBoth, "Scanning PROFIBUS for not configured DP slave devices");
            // Waits two seconds before the first diagnostic request.
            Thread.Sleep(2000);

            // main loop
            // - scans all possible DP slave addresses and reads the slave diagnostics
            // - tries to find an adequate device description using the DP_Get_Cfg service
            // - repeats this scan until any DP slaves are found on the PB network
            do
            {
                // scan the whole address range
                for (byte slaveAdd = 0; slaveAdd <= 126; slaveAdd++)
                {
                    // tentative DP slave found ?
                    if (_slaveDescr[slaveAdd].SlaveParaSet == null)
                    {
                        // send DP_Slave_Diag request
                        if (!DpSlaveDiagReq(slaveAdd))
                        {
                            // >> hardware mal-function suspected
                            // >> handle diagnostics
                            Global.DisplayLastError();
                            return false;
                        }
                        if (!DpReadServiceInterface())
                        {
                            // >> hardware malfunction (e.g. timeout on service request)
                            // >> handle diagnostics
                            Global.DisplayLastError();
                            return false;
                        }

                        #region Event Handling
                        // Addresses that already have a parameter set never reach this block. An
                        // exception while interpreting one address's responses is reported and the
                        // scan continues with the next address; the explicit checks below instead
                        // return false and abandon the whole scan.
                        try
                        {
                            // get answer
                            profiSdb = _profiSdb;

                            // any useful response available ?
                            if ((getSlaveDiagCon = profiSdb.Data as C_DP_SLAVE_DIAG_CON) == null ||
                                getSlaveDiagCon.DiagData == null)
                            {
                                // The reply must carry a Slave_Diag confirmation with diagnostic
                                // data; otherwise the scan ends with false even if earlier
                                // addresses were found.
                                Global.OutputString(OutputMode.OmBoth, String.Format("invalid DP_Slave_Diag response at slave {0}", slaveAdd));
                                return false;
                            }
                            dpDiagData = getSlaveDiagCon.DiagData;

                            // we got a response
                            // check service identifiers
                            if (profiSdb.Service != (byte)DPService.SlaveDiag ||
                                profiSdb.Primitive != (byte)ServicePrimitive.Con)
                            {
                                Global.OutputString(OutputMode.OmBoth, String.Format("invalid service response at slave {0} on DP_Slave_Diag.req", slaveAdd));
                                return false;
                            }

                            // LS (local master) marks the address used by this master itself. Any
                            // status other than this or OK leaves the address without a para
                            // set, and the scan moves on to the next address.
                            if (getSlaveDiagCon.Status == (ushort)DPServiceResult.LS)
                            {
                                // DP-Master occupies this address
                                Global.OutputString(OutputMode.OmBoth, String.Format("local DP-Master at address {0}", slaveAdd));
                            }
                            else if (getSlaveDiagCon.Status == (ushort)DPServiceResult.OK)
                            {
                                // DP slave found
                                // create a DP slave paraset of its own from the template
                                _slaveParaSets[slaveAdd] = new C_DP_SLAVE_PARA_SET
                                {
                                    SlFlag = _dpSlaveParaSetTemplate.SlFlag,
                                    SlaveType = _dpSlaveParaSetTemplate.SlaveType,
                                    PrmData = new C_DP_PRM_DATA
                                    {
                                        PrmDataLen = _dpSlaveParaSetTemplate.PrmData.PrmDataLen,
                                        StationStatus = _dpSlaveParaSetTemplate.PrmData.StationStatus,
                                        WdFact1 = _dpSlaveParaSetTemplate.PrmData.WdFact1,
                                        WdFact2 = _dpSlaveParaSetTemplate.PrmData.WdFact2,
                                        MinTsdr = _dpSlaveParaSetTemplate.PrmData.MinTsdr,
                                        GroupIdent = _dpSlaveParaSetTemplate.PrmData.GroupIdent,
                                        UserPrmData = _dpSlaveParaSetTemplate.PrmData.UserPrmData
                                    },
                                    CfgData = new C_DP_CFG_DATA { CfgDataLen = _dpSlaveParaSetTemplate.CfgData.CfgDataLen },
                                    AATData = _dpSlaveParaSetTemplate.AATData,
                                    UserData = _dpSlaveParaSetTemplate.UserData
                                };

                                // The new set takes the template's scalars, lengths and user PRM
                                // data, and its ident number is then copied from the diagnostic
                                // response unchanged; both stay in byte-swapped form, which is why
                                // prmDataLen is swapped here before the length sum. With the
                                // template, prmDataLen is 14.
                                dpSlaveParaSet = _slaveParaSets[slaveAdd];
                                dpPrmData = dpSlaveParaSet.PrmData;
                                prmDataLen = Global.Swap16(dpPrmData.PrmDataLen);
                                dpCfgData = dpSlaveParaSet.CfgData;

                                // customize this DP slave paraset
                                // with the data retrieved using DP_Slave_Diag
                                // note: dpSlaveParaSet.PrmData -> copied
                                // dpSlaveParaSet.CfgData; -> to be updated
                                // all other datasets remain unaltered
                                dpPrmData.IdentNumber = dpDiagData.IdentNumber;
                                // do we have a device description?

                                if (!DpGetCfgReq(slaveAdd))
                                {
                                    // >> hardware malfunction (e.g. timeout on service request)
                                    // >> handle diagnostics
                                    Global.DisplayLastError();
                                    return false;
                                }
                                if (!DpReadServiceInterface())
                                {
                                    // >> hardware malfunction (e.g. timeout on service request)
                                    // >> handle diagnostics
                                    Global.DisplayLastError();
                                    return false;
                                }

                                // get answer
                                profiSdb = _profiSdb;

                                // any useful response available ?
                                if ((getCfgCon = profiSdb.Data as C_DP_GET_CFG_CON) == null ||
                                    getCfgCon.RealCfgData == null)
                                {
                                    // The reply must carry a Get_Cfg confirmation with real CFG
                                    // data, or the scan ends with false.
                                    Global.OutputString(OutputMode.OmBoth, String.Format("invalid DP_Get_Cfg response at slave {0}", slaveAdd));
                                    return false;
                                }

                                // check service identifiers
                                if (profiSdb.Service != (byte)DPService.GetCfg ||
                                    profiSdb.Primitive != (byte)ServicePrimitive.Con)
                                {
                                    Global.OutputString(OutputMode.OmBoth, String.Format("invalid service response at slave {0} on DP_Get_Cfg.req", slaveAdd));
                                    return false;
                                }

                                // try to convert the identifier bytes into I/O data lengths
                                if (getCfgCon.RealCfgData.DpConvertCfgToLength(
                                    ref _slaveDescr[slaveAdd].nNumberInputs,
                                    ref _slaveDescr[slaveAdd].nNumberOutputs))
                                {
                                    // Reached only when the identifiers convert to byte counts,
                                    // which go straight into the descriptor; otherwise the address
                                    // stays unconfigured. CfgDataLen counts its own two length
                                    // bytes plus the identifiers, so a real CFG length of 5 yields
                                    // 3 identifier bytes copied into the new set; at 2 or less
                                    // nothing is copied and the template's CFG length stays.
                                    cfgDataLen = Global.Swap16(getCfgCon.RealCfgData.CfgDataLen);
                                    if (cfgDataLen > 2)
                                    {
                                        dpCfgData.CfgData = new byte[cfgDataLen - 2];
                                        dpCfgData.CfgDataLen = getCfgCon.RealCfgData.CfgDataLen;
                                        Buffer.BlockCopy(getCfgCon.RealCfgData.CfgData, 0, dpCfgData.CfgData, 0, cfgDataLen - 2);
                                    }

                                    // customize other datasets of this DP slave paraset
                                    dpAATData = dpSlaveParaSet.AATData;
                                    // The AAT and user-data sections are reduced to their bare
                                    // 2-byte length fields, matching the 4 added in the sum below.
                                    dpAATData.AATDataLen = Global.Swap16(2);
                                    dpSlaveUserData.SlaveUserDataLen = Global.Swap16(2);

                                    // customized paraset length calculated
                                    nSlaveParaLen = (ushort)(SizeOfSlaveParaSet +
                                        prmDataLen +
                                        cfgDataLen + 4);
                                    // Example with the template's 14 PRM bytes and a real CFG
                                    // length of 5: 16 + 14 + 5 + 4 = 39, stored byte-swapped.
                                    dpSlaveParaSet.SlaveParaLen = Global.Swap16(nSlaveParaLen);

                                    // commit these modifications into the DP slave paraset
                                    dpSlaveParaSet.AATData = dpAATData;
                                    dpSlaveParaSet.CfgData = dpCfgData;
                                    dpSlaveParaSet.PrmData = dpPrmData;
                                    dpSlaveParaSet.UserData = dpSlaveUserData;

                                    // and update slaveParaSets[]
                                    _slaveDescr[slaveAdd].SlaveParaSet = dpSlaveParaSet;
                                    // Only this path both sets the descriptor and counts it, which
                                    // ends the outer do-while after the current pass.
                                    _nNumberOfSlaves += 1;

                                    Global.OutputString(OutputMode.Warning, string.Format("DP slave [0x{0:X4}] found at address {1} with bytes: {2} in / {3} out", Global.Swap16(dpPrmData.IdentNumber), slaveAdd, _slaveDescr[slaveAdd].nNumberInputs, _slaveDescr[slaveAdd].nNumberOutputs));
                                    // The builder is reused for every found slave, so it is
                                    // cleared first.
                                    strDumpCfgOut.Remove(0, strDumpCfgOut.Length);
                                    strDumpCfgOut.Append(string.Format("REAL_CFG [0x{0:X4}]: ", Global.Swap16(dpPrmData.IdentNumber)));
                                    byteCfgData = getCfgCon.RealCfgData.CfgData;
                                    index = 0;
                                    // Offsets 2 to cfgDataLen - 1 skip the two length bytes and
                                    // map to CfgData indexes 0 to cfgDataLen - 3; for cfgDataLen 5
                                    // that prints three bytes. The line goes to the file only.
                                    for (identifierOffset = 2; identifierOffset < cfgDataLen; identifierOffset++)
                                    {
                                        if (identifierOffset == cfgDataLen - 1)
                                        {
                                            tempStr = string.Format("0x{0:X2}", byteCfgData[index++]);
                                        }
                                        else
                                        {
                                            tempStr = string.Format("0x{0:X2}", byteCfgData[index++]);
                                        }

                                        strDumpCfgOut.Append(" ");
                                        strDumpCfgOut.Append(tempStr);
                                    }
                                    Global.OutputString(OutputMode.OmFile, strDumpCfgOut.ToString());
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Something bad happened. Output the message.
                            Global.DisplayError(e);
                        }
                        #endregion
                    }
                    // slaveParaSets[slaveAdd] != null -> use preconfiguration
                    else
                    {
                        // Preconfigured or imported addresses are not probed, only reported with
                        // their stored byte counts; since they were already counted, one such
                        // slave is enough to end the scan after a single pass.
                        dpSlaveParaSet = _slaveDescr[slaveAdd].SlaveParaSet;
                        dpPrmData = dpSlaveParaSet.PrmData;
                        Global.OutputString(OutputMode.Warning, string.Format("DP slave [0x{0:X4}] preconfigured at address {1} with bytes: {2} in / {3} out", Global.Swap16(dpSlaveParaSet.PrmData.IdentNumber), slaveAdd, _slaveDescr[slaveAdd].nNumberInputs, _slaveDescr[slaveAdd].nNumberOutputs));
                    }
                } // no more DP slaves in _slaveParaSets array

                if (_nNumberOfSlaves == 0)
                {
                    // With nothing found the scan waits 10 seconds and probes all 127 addresses
                    // again; this repeats without limit while the bus stays empty, and exit is
                    // noticed only inside DpReadServiceInterface.
                    Thread.Sleep(10000);
                    Global.OutputString(OutputMode.Warning, "No DP slave found.");
                    Global.OutputString(OutputMode.Warning, "Scanning PROFIBUS again for not configured DP slave devices");
                }
            }
            while (_nNumberOfSlaves == 0);

            Global.OutputString(OutputMode.Warning, "DP slave scan done successfully");

            // Exit_Master returns the master to Offline, and its positive confirmation resets all
            // mode fields, so DpManagementThread can start over with Init_Master.
            if (!DpExitMasterReq())
            {
                // handle diagnostics
                Global.DisplayLastError();
                return false;
            }
            if (!DpReadServiceInterface())
            {
                // no more service confirmations?
                // >> handle diagnostics
                Global.DisplayLastError();
                return false;
            }

            DpHandleEvent();

            return true;
        }

        /// <summary>
        /// send a service request DP_Init_Master to the PAPI device
        /// </summary>
        /// <returns></returns>
        bool DpInitMasterReq()
        {
            // Fills the Init_Master request with the master address from Global.MasterAddr; the
            // mode fields are set only after the write succeeds, and a positive confirmation sets
            // them again in DpHandleEvent.
            Global.OutputString("DP_Init_Master.req");

            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_INIT_MASTER_REQ initMasterReq = new C_DP_INIT_MASTER_REQ();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.InitMaster;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            // default DP address Master
            initMasterReq.MasterDefaultAddress = Global.MasterAddr;
            // DP Master2 does not exist
            initMasterReq.MasterClass2 = 0;
            // to be set in: DP_Set_Busparameter
            initMasterReq.MasterClass2Name = Helper.ConvertStringToSByte("Calrito DP-Master V5.45 ", DPConstants.MasterClass2NameLen);
            // support only slaves with address bigger or equal CAN_DP_lowest_slaveaddress
            initMasterReq.LowestSlaveAddress = 0;
            // set Slave IO address assignment mode. Need to use SetDpSlaveParaSet() 
            // for IOModes 0 and 1 or DpSetSlaveConfigurationDescriptor <> DP_ADDRESS_MODE_SAA_OFF
            initMasterReq.SlaveIOAddressMode = (byte)DPDpramAAM.IOBlocks;
            // outputs are not being cleared
            initMasterReq.ClearOutputs = 0;
            // avoid SAP 55 and 56, see init comment
            initMasterReq.AutoRemoteServices = (byte)MasterDPAuto.RemoteServices;
            // cyclic data transfer enabled
            initMasterReq.CyclicDataTransfer = 255;

            // send Service request
            if (Global.WriteServiceInterface(profiSdb, initMasterReq))
            {
                // client expects to be in OFFLINE mode after requesting DP-Master start
                _nRequestedOpMode = DPOPMode.Offline;
                // client expects to be in OFFLINE mode after requesting DP-Master start
                _nDesiredOpMode = DPOPMode.Offline;
                return true;
            }
            return false;
        }

        /// <summary>
        /// send a service request DP_Act_Param_Loc to the PAPI device
        /// </summary>
        /// <param name="nOpMode">the mode to switch to</param>
        /// <returns>true if requested successfully</returns>
        bool DpActParamLocReq(DPOPMode nOpMode)
        {
            // A value outside the four modes is logged and nothing is sent; the caller gets false.
            switch (nOpMode)
            {
                case DPOPMode.Offline:
                    Global.OutputString("DP_Act_Param_Loc.req (OFFLINE)");
                    break;
                case DPOPMode.Stop:
                    Global.OutputString("DP_Act_Param_Loc.req (STOP)");
                    break;
                case DPOPMode.Clear:
                    Global.OutputString("DP_Act_Param_Loc.req (CLEAR)");
                    break;
                case DPOPMode.Operate:
                    Global.OutputString("DP_Act_Param_Loc.req (OPERATE)");
                    break;
                default:
                    Global.OutputString(String.Format("DP_Act_Param_Loc.req (invalid operation mode = 0x%{0:X2})", nOpMode));
                    return false;
            }

            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_ACT_PARAM_REQ dpActivateParamReq = new C_DP_ACT_PARAM_REQ();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.ActParamLoc;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            // activate local DP (area code = 0x80)
            dpActivateParamReq.AreaCode = (byte)DPAreaCodes.SetMode;
            // the new operation mode
            dpActivateParamReq.Activate = (byte)nOpMode;

            // send Service request
            if (Global.WriteServiceInterface(profiSdb, dpActivateParamReq))
            {
                // save expected operation mode
                _nRequestedOpMode = nOpMode;
                // _nRequestedOpMode changes only after a successful write, and a positive
                // confirmation copies it into _nCurrentOpMode; DpHandleEvent calls this method
                // again to step toward the desired mode.
                return true;
            }
            return false;
        }

        /// <summary>
        /// sends a service request DP_Slave_Diag to the PAPI device
        /// </summary>
        /// <param name="nSlaveAdd"></param>
        /// <returns></returns>
        bool DpSlaveDiagReq(byte nSlaveAdd)
        {
            // Writes Slave_Diag for one address without waiting; DpSlaveDetection waits for and
            // reads the confirmation itself.
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_SLAVE_DIAG_REQ dpSlaveDiagReq = new C_DP_SLAVE_DIAG_REQ();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.SlaveDiag;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            dpSlaveDiagReq.RemAdd = nSlaveAdd;

            // send Service request
            return (Global.WriteServiceInterface(profiSdb, dpSlaveDiagReq));
        }

        /// <summary>
        /// sends a service request DP_Get_Cfg to the PAPI device
        /// </summary>
        /// <param name="nSlaveAdd"></param>
        /// <returns></returns>
        bool DpGetCfgReq(byte nSlaveAdd)
        {
            // Same pattern for Get_Cfg: the request carries only the remote address, and the
            // caller reads the confirmation from _profiSdb.
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_CHK_CFG_REQ getCfgReq = new C_DP_CHK_CFG_REQ();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.GetCfg;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            getCfgReq.RemAdd = nSlaveAdd;

            // send Service request
            return (Global.WriteServiceInterface(profiSdb, getCfgReq));
        }

        /// <summary>
        /// send a service request DP_Exit_Master to the PAPI device
        /// </summary>
        /// <returns></returns>
        bool DpExitMasterReq()
        {
            Global.OutputString(("DP_Exit_Master.req"));

            // Exit_Master carries no request body, so null is passed as payload.
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.ExitMaster;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            // send Service request
            if (Global.WriteServiceInterface(profiSdb, null))
            {
                // client expects to be OFFLINE after requesting master shutdown
                _nRequestedOpMode = DPOPMode.Offline;
                // client expects to be OFFLINE after requesting master shutdown
                _nDesiredOpMode = DPOPMode.Offline;
                return true;
            }
            return false;
        }

        /// <summary>
        /// send a service request DP_Set_Busparameter to the PAPI device
        /// </summary>
        /// <returns></returns>
        bool DpSetBusparameterReq()
        {
            // Builds only the descriptor; the body is _dpBusparameter exactly as it stands.
            Global.OutputString("DP_Set_Busparameter.req");

            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.SetBusParameter;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            // send Service request
            return (Global.WriteServiceInterface(profiSdb, _dpBusparameter));
        }

        /// <summary>
        /// send a service request DP_StartSequence_Loc to the PAPI device
        /// </summary>
        /// <param name="nMasterAdd"></param>
        /// <param name="nSlaveAdd"></param>
        /// <returns></returns>
        bool DpStartSeqLoc(byte nMasterAdd, byte nSlaveAdd)
        {
            Global.OutputString(String.Format("DP_StartSequence_Loc.req Master: ({0}) Slave: ({1})",
                nMasterAdd, nSlaveAdd));

            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_START_SEQ_REQ startSeqReq = new C_DP_START_SEQ_REQ();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.StartSeqLoc;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            // As filled here, RemAdd carries the master address and AreaCode the slave address;
            // the timeout value is passed unchanged.
            startSeqReq.RemAdd = nMasterAdd;
            startSeqReq.AreaCode = nSlaveAdd;
            startSeqReq.Timeout = 65000;

            // send Service request
            if (!Global.WriteServiceInterface(profiSdb, startSeqReq))
            {
                Global.DisplayLastError();
                return false;
            }

            // Unlike the request helpers used during scanning, this method waits for and logs its
            // own confirmation, so completion is known on return.
            if (!DpReadServiceInterface())
            {
                // no more service confirmations?
                Global.DisplayLastError();
                return false;
            }

            DpHandleEvent();
            return true;
        }

        /// <summary>
        /// send a service request DP_Download_Loc to the PAPI device
        /// </summary>
        /// <param name="nSlaveAdd"></param>
        /// <param name="slaveParaSet"></param>
        /// <returns></returns>
        bool DpDownloadLoc(byte nSlaveAdd, C_DP_SLAVE_PARA_SET slaveParaSet)
        {
            // Serialises the parameter set and sends it in fragments of at most
            // DPConstants.MaxDownloaDataLen bytes, each at AddOffset nLoop times that maximum,
            // waiting for each confirmation before the next write. If the maximum were 240, a
            // 300-byte set would go as 240 bytes at offset 0 and 60 at offset 240. An empty array
            // still sends one zero-length fragment because the test sits at the loop's end.
            ushort nLoop = 0;
            ushort nBytesLeft;

            byte[] downloadDataBytes = slaveParaSet.ObjectToArray();
            nBytesLeft = (ushort)downloadDataBytes.Length;

            // first fragment
            do
            {
                Global.OutputString(String.Format("DP_Download_Loc.req ({0} {1})", nLoop, nSlaveAdd));

                C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
                C_DP_DOWNLOAD_REQ downloadReq = new C_DP_DOWNLOAD_REQ();

                // DP-Master
                profiSdb.Layer = (byte)LayerIdentifier.Dp;
                profiSdb.Service = (byte)DPService.DownloadLoc;
                profiSdb.Primitive = (byte)ServicePrimitive.Req;

                downloadReq.AreaCode = nSlaveAdd;

                // nLoop is read before it is incremented, so the first fragment starts at offset
                // 0.
                downloadReq.AddOffset = (ushort)(nLoop++ * DPConstants.MaxDownloaDataLen);
                if (nBytesLeft > DPConstants.MaxDownloaDataLen)
                {
                    downloadReq.DataLen = DPConstants.MaxDownloaDataLen;
                    nBytesLeft -= DPConstants.MaxDownloaDataLen;
                }
                else
                {
                    downloadReq.DataLen = nBytesLeft;
                    nBytesLeft = 0;
                }

                downloadReq.Data = new byte[downloadReq.DataLen];
                // copy slave data fragment into buffer
                Buffer.BlockCopy(downloadDataBytes, downloadReq.AddOffset, downloadReq.Data, 0, downloadReq.DataLen);

                // send request
                // Important note: There is a PAPI(F/W V5.40) restriction with the 
                // DP_DOWNLOAD_REQ/CON service combination and this useage example.
                // Applications *can not* use the event(EP_FW_PROFI_CON_IND) to signal the DP_DOWNLOAD_CON service.
                if (!Global.WriteServiceInterface(profiSdb, downloadReq))
                {
                    Global.DisplayLastError();
                    return false;
                }

                // Each fragment's confirmation is awaited and handled before the next fragment is
                // written.
                if (!DpReadServiceInterface())
                {
                    // no more service confirmations?
                    Global.DisplayLastError();
                    return false;
                }

                DpHandleEvent();

            } while (nBytesLeft > 0);

            return true;
        }

        /// <summary>
        /// send a service request DP_EndSequence_Loc to the PAPI device
        /// </summary>
        /// <param name="nMasterAdd"></param>
        /// <returns></returns>
        bool DpEndSeqLoc(byte nMasterAdd)
        {
            // End_Sequence carries only the master address; like Start_Sequence, it waits for and
            // logs its own confirmation.
            Global.OutputString(String.Format("DP_EndSequence_Loc.req Master: ({0})", nMasterAdd));

            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_END_SEQ_REQ endSeqReq = new C_DP_END_SEQ_REQ();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.EndSeqLoc;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            endSeqReq.RemAdd = nMasterAdd;

            // send Service request
            if (!Global.WriteServiceInterface(profiSdb, endSeqReq))
            {
                Global.DisplayLastError();
                return false;
            }

            if (!DpReadServiceInterface())
            {
                // no more service confirmations?
                Global.DisplayLastError();
                return false;
            }

            DpHandleEvent();

            return true;
        }

        /// <summary>
        /// Requests slave info for one address, waits for the reply and reads it straight from
        /// _profiSdb. On success it overwrites the descriptor's input and output counts with the
        /// device's values and stores the process-image offsets the data threads use.
        /// </summary>
        bool DpGetSlaveParam(byte nSlaveAdd)
        {
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();
            C_DP_GET_SLAVE_PARAM_REQ getSlaveParamReq = new C_DP_GET_SLAVE_PARAM_REQ();
            C_DP_GET_SLAVE_PARAM_CON getSlaveParamCon = new C_DP_GET_SLAVE_PARAM_CON();
            C_DP_SLAVE_PARAM_SLAVE_INFO slaveInfo = new C_DP_SLAVE_PARAM_SLAVE_INFO();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.GetSlaveParam;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;

            // we want to address the input/output process image
            getSlaveParamReq.Identifier = (byte)DPSlaveParam.SlaveInfo;
            // the slave we are asking for
            getSlaveParamReq.RemAdd = nSlaveAdd;

            // send Service request
            if (!Global.WriteServiceInterface(profiSdb, getSlaveParamReq))
            {
                // >> hardware mal-function suspected
                // >> handle diagnostics
                Global.DisplayLastError();
                return false;
            }

            if (!DpReadServiceInterface())
            {
                // no more service confirmations?
                // >> handle diagnostics
                Global.DisplayLastError();
                return false;
            }

            try
            {
                // get answer
                profiSdb = _profiSdb;

                // check service identifiers
                if (profiSdb.Service != (byte)DPService.GetSlaveParam ||
                    profiSdb.Primitive != (byte)ServicePrimitive.Con)
                {
                    // A reply for another service or primitive returns false, and
                    // DpManagementThread then stops configuring.
                    Global.OutputString(OutputMode.Warning, String.Format("invalid service response at slave {0} on DP_Get_Slave_Param.req", nSlaveAdd));
                    return false;
                }

                // get response data
                getSlaveParamCon = profiSdb.Data as C_DP_GET_SLAVE_PARAM_CON;
                if (getSlaveParamCon != null)
                {
                    slaveInfo = getSlaveParamCon.slaveParamSlaveInfo;
                    if (slaveInfo != null)
                    {
                        _slaveDescr[nSlaveAdd].nNumberInputs = slaveInfo.NumberInputs;
                        _slaveDescr[nSlaveAdd].nNumberOutputs = slaveInfo.NumberOutputs;
                        _slaveDescr[nSlaveAdd].OffsetInputs = slaveInfo.OffsetInputs;
                        _slaveDescr[nSlaveAdd].OffsetOutputs = slaveInfo.OffsetOutputs;
                        // true only when the confirmation has the expected type and carries slave
                        // info; any other outcome, including an exception, returns false.
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Something bad happened. Output the message.
                Global.DisplayError(e);
            }
            return false;
        }

        /// <summary>
        /// Prints one diagnostic result and returns whether the device reports more entries, which
        /// decides whether DpHandleEvent sends another Get_Slave_Diag request. A negative result
        /// returns false at once, ending that chain.
        /// </summary>
        bool DpGetSlaveDiagConInd(C_PROFI_SERVICE_DESCR profiSdb, C_DP_GET_SLAVE_DIAG_CON getSlaveDiagConInd)
        {
            C_DP_DIAG_DATA dpDiagData = new C_DP_DIAG_DATA();
            byte[] extDiagData = new byte[0];
            StringBuilder strSlaveDiagInds = new StringBuilder();

            // note: return from this function with a false value to stop the Get_Slave_Diag loop assigned to the appropriate slave
            if (profiSdb.Result != (byte)ServiceResult.Pos)
            {
                // we read some indication on slave diagnostics
                // wich wanted to soon; so exit the loop
                return false;
            }

            // Ext_Diag_Len in the header is DiagDataLen minus DPConstants.MinSlaveDiagLen, the
            // length of the standard part.
            dpDiagData = getSlaveDiagConInd.DiagData;

            // first we'll output the standard status bytes
            strSlaveDiagInds.Append(string.Format("Slave [{0}] [{1:X4}]: Master = {2}, Ext_Diag_Len = {3}, Remaining diags = {4}\r\n",
                getSlaveDiagConInd.RemAdd,
                Global.Swap16(dpDiagData.IdentNumber),
                dpDiagData.MasterAdd,
                getSlaveDiagConInd.DiagDataLen - DPConstants.MinSlaveDiagLen,
                getSlaveDiagConInd.DiagEntries));

            // Each set bit of the three station status bytes tested below adds one tab-indented
            // line; bits not tested are not reported.
            if ((dpDiagData.StationStatus1 & 0x80) == 0x80)
            {
                strSlaveDiagInds.Append("\tSlave locked by another DP master\r\n");
            }
            if ((dpDiagData.StationStatus1 & 0x40) == 0x40)
            {
                strSlaveDiagInds.Append("\tPRM fault detected (i.e. slave requires special PRM data from GSD file)\r\n");
            }
            if ((dpDiagData.StationStatus1 & 0x20) == 0x20)
            {
                strSlaveDiagInds.Append("\tInvalid slave response (e.g. slave in wrong state)\r\n");
            }
            if ((dpDiagData.StationStatus1 & 0x10) == 0x10)
            {
                strSlaveDiagInds.Append("\tRequested feature not supported (e.g. SYNC, FREEZE)\r\n");
            }
            if ((dpDiagData.StationStatus1 & 0x8) == 0x8)
            {
                strSlaveDiagInds.Append("\tEXT diag bit set (usually an alarm indication, else a status message)\r\n");
            }
            if ((dpDiagData.StationStatus1 & 0x4) == 0x4)
            {
                strSlaveDiagInds.Append("\tCFG fault detected (check CFG bytes again -> use service DP_Get_Cfg)\r\n");
            }
            if ((dpDiagData.StationStatus1 & 0x2) == 0x2)
            {
                strSlaveDiagInds.Append("\tSlave not ready for data exchange (e.g. no input data available yet)\r\n");
            }
            if ((dpDiagData.StationStatus1 & 0x1) == 0x1)
            {
                strSlaveDiagInds.Append("\tSlave does not exist at this address (e.g. communication failure)\r\n");
            }
            if ((dpDiagData.StationStatus2 & 0x80) == 0x80)
            {
                strSlaveDiagInds.Append("\tSlave deactivated and released\r\n");
            }
            if ((dpDiagData.StationStatus2 & 0x20) == 0x20)
            {
                strSlaveDiagInds.Append("\tSync mode enabled\r\n");
            }
            if ((dpDiagData.StationStatus2 & 0x10) == 0x10)
            {
                strSlaveDiagInds.Append("\tFreeze mode enabled\r\n");
            }
            if ((dpDiagData.StationStatus2 & 0x8) == 0x8)
            {
                strSlaveDiagInds.Append("\tWatchdog enabled\r\n");
            }
            if ((dpDiagData.StationStatus2 & 0x2) == 0x2)
            {
                strSlaveDiagInds.Append("\tStatic diag reported by DP slave (i.e. no data exchange from now on)\r\n");
            }
            if ((dpDiagData.StationStatus2 & 0x1) == 0x1)
            {
                strSlaveDiagInds.Append("\tSlave requires new parameter data\r\n");
            }
            if ((dpDiagData.StationStatus3 & 0x80) == 0x80)
            {
                strSlaveDiagInds.Append("\tDiagnostic buffer overflow (e.g. diag buffer too small)\r\n");
            }

            // Every appended part ends in "\r\n", so removing the last two characters drops only
            // the final line break before output.
            strSlaveDiagInds.Remove(strSlaveDiagInds.Length - 2, 2);
            Global.OutputString(strSlaveDiagInds.ToString());

            // Bytes past the standard part are extended diagnostics: the loop index minus
            // MinSlaveDiagLen indexes ExtDiagData, and the last byte has no trailing comma. With
            // three extra bytes the line reads "EXT_DIAG [n]: 0x..,0x..,0x.." and goes to the file
            // only.
            if (getSlaveDiagConInd.DiagDataLen > DPConstants.MinSlaveDiagLen)
            {
                extDiagData = dpDiagData.ExtDiagData;
                strSlaveDiagInds.Remove(0, strSlaveDiagInds.Length);
                strSlaveDiagInds.Append(string.Format("EXT_DIAG [{0}]: ", getSlaveDiagConInd.RemAdd));
                int identifierOffset = DPConstants.MinSlaveDiagLen;
                for (int loopCount = identifierOffset; loopCount < getSlaveDiagConInd.DiagDataLen; loopCount++)
                {
                    if (loopCount == getSlaveDiagConInd.DiagDataLen - 1)
                    {
                        strSlaveDiagInds.Append(string.Format("0x{0:X2}", extDiagData[loopCount - identifierOffset]));
                    }
                    else
                    {
                        strSlaveDiagInds.Append(string.Format("0x{0:X2},", extDiagData[loopCount - identifierOffset]));
                    }
                }
                strSlaveDiagInds.Append("\r\n");
                Global.OutputString(OutputMode.OmFile, strSlaveDiagInds.ToString());
            }

            // A DiagEntries count above zero means more entries remain to be fetched.
            if (getSlaveDiagConInd.DiagEntries > 0)
            {
                return true;
            }

            // this slave's diagnostics has been read out
            return false;
        }

        bool DpGetSlaveDiagReq()
        {
            // Get_Slave_Diag needs no body, so null is sent; DpHandleEvent issues it and tracks it
            // with bGetSlaveDiagReqPending.
            Global.OutputString("DP_Get_Slave_Diag.req");
            C_PROFI_SERVICE_DESCR profiSdb = new C_PROFI_SERVICE_DESCR();

            // DP-Master
            profiSdb.Layer = (byte)LayerIdentifier.Dp;
            profiSdb.Service = (byte)DPService.GetSlaveDiag;
            profiSdb.Primitive = (byte)ServicePrimitive.Req;
            return Global.WriteServiceInterface(profiSdb, null);
        }

        #endregion

        #region Process data interface services

        /// <summary>
        /// write the output process image for a DP slave<br></br>
        /// - used by OutputSlaveData thread to overwrite a slave's output data area
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset">offset in the output area</param>
        /// <param name="dataSize">bytes to overwrite</param>
        /// <param name="pBytesWritten">bytes actually written to the PAPI device</param>
        /// <returns></returns>
        bool DpWriteDataInterface(byte[] data, uint offset, uint dataSize, out uint pBytesWritten)
        {
            // Retries a failed write: writeAttempt is tested before its decrement, so values 10
            // down to 1 each allow one more call and at 0 the loop stops, giving at most 11 calls.
            // The last call's result and byte count are returned.
            bool result = true;
            uint writeAttempt = DpMaxServiceRetry;
            do
            {
                result = Global.SetData(data, offset, dataSize, out pBytesWritten);
            }
            while (!result &&  writeAttempt-- != 0);
            return result;
        }

        /// <summary>
        /// read the input process image of a DP slave<br></br>
        /// - used by InputSlaveData thread to read a slave's input data area
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset">offset in the input area</param>
        /// <param name="dataSize">bytes to read</param>
        /// <param name="pBytesRead">bytes actually read from the PAPI device</param>
        /// <returns></returns>
        bool DpReadDataInterface(out byte[] data, uint offset, uint dataSize, out uint pBytesRead)
        {
            // Reads once without retry, unlike the write path.
            return Global.GetData(out data, offset, dataSize, out pBytesRead);
        }

        #endregion

        /// <summary>
        /// Runs on whatever thread raises Global.DPServiceConIndReceived. The descriptor is stored
        /// before the event is set, so a reader woken by EwhDpRead finds it in _profiSdb; a second
        /// arrival before the reader looks replaces the first.
        /// </summary>
        private void DPServiceConIndReceived(object sender, GlobalModule.EventArgs<C_PROFI_SERVICE_DESCR> e)
        {
            _profiSdb = e.Object;
            Global.EwhDpRead.Set();
        }

        #region Event handling method

        /// <summary>
        /// guarded access to DP indication handler
        /// </summary>
        void DpHandleEvent()
        {
            // Copies the field first so the lock and the handler use one object even if a new
            // arrival replaces _profiSdb meanwhile.
            C_PROFI_SERVICE_DESCR profiSdb = _profiSdb;
            lock (profiSdb)
            {
                DpHandleEvent(profiSdb);
            }
        }

        /// <summary>
        /// handling primitive service responses and service indications
        /// </summary>
        /// <param name="profiSdb"></param>
        private void DpHandleEvent(C_PROFI_SERVICE_DESCR profiSdb)
        {
            // Decodes the descriptor by primitive and service, logs it and performs follow-ups:
            // mode updates, the next Act_Param_Loc step and further Get_Slave_Diag requests. A
            // negative result reads the Status of the expected confirmation type; if Data has
            // another type, the resulting NullReferenceException is caught and reported by the
            // catch at the end.
            C_DP_GET_SLAVE_DIAG_CON getSlaveDiagCon = new C_DP_GET_SLAVE_DIAG_CON();
            C_DP_ACT_PARAM_IND dpActParamInd = new C_DP_ACT_PARAM_IND();
            string tempStr;
            StringBuilder serviceResult = new StringBuilder();

            // protect against NULL pointers
            try
            {
                if (profiSdb != null)
                {
                    // fillup the result string
                    if ((ServiceResult)profiSdb.Result == ServiceResult.Pos)
                    {
                        // The result suffix is built first and later prefixed with the service
                        // name.
                        serviceResult.Append(".con [+]");
                    }
                    else
                    {
                        serviceResult.Append(".con [-]");
                    }

                    switch ((ServicePrimitive)profiSdb.Primitive)
                    {
                        case ServicePrimitive.Con:
                            switch (profiSdb.Service)
                            {
                                case (byte)DPService.InitMaster:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_Init_Master{0}", serviceResult.ToString());
                                        // A positive Init_Master resets all three mode fields to
                                        // Offline, dropping any earlier desired mode.
                                        _nCurrentOpMode = DPOPMode.Offline;
                                        _nRequestedOpMode = DPOPMode.Offline;
                                        _nDesiredOpMode = DPOPMode.Offline;
                                    }
                                    else
                                    {
                                        C_DP_INIT_MASTER_CON initMasterCon = profiSdb.Data as C_DP_INIT_MASTER_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", initMasterCon.Status));
                                        tempStr = string.Format("DP_Init_Master{0}", serviceResult.ToString());
                                    }
                                    Global.OutputString(tempStr);
                                    break;
                                case (byte)DPService.ExitMaster:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_Exit_Master{0}", serviceResult.ToString());
                                        _nCurrentOpMode = DPOPMode.Offline;
                                        _nRequestedOpMode = DPOPMode.Offline;
                                        _nDesiredOpMode = DPOPMode.Offline;
                                    }
                                    else
                                    {
                                        C_DP_EXIT_MASTER_CON exitMasterCon = profiSdb.Data as C_DP_EXIT_MASTER_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", exitMasterCon.Status));
                                        tempStr = string.Format("DP_Exit_Master{0}", serviceResult.ToString());
                                    }
                                    Global.OutputString(tempStr);
                                    break;
                                case (byte)DPService.SetBusParameter:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_Set_Busparameter{0}", serviceResult.ToString());
                                    }
                                    else
                                    {
                                        C_DP_SET_BUSPARAMETER_CON setBusparameterCon = profiSdb.Data as C_DP_SET_BUSPARAMETER_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", setBusparameterCon.Status));
                                        tempStr = string.Format("DP_Set_Busparameter{0}", serviceResult.ToString());
                                        Global.OutputString(tempStr);
                                    }
                                    break;
                                case (byte)DPService.StartSeqLoc:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_StartSequence_Loc{0}", serviceResult.ToString());
                                    }
                                    else
                                    {
                                        C_DP_START_SEQ_RES_CON startSeqResCon = profiSdb.Data as C_DP_START_SEQ_RES_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", startSeqResCon.Status));
                                        tempStr = string.Format("DP_StartSequence_Loc{0}", serviceResult.ToString());
                                    }
                                    Global.OutputString(tempStr);
                                    break;
                                case (byte)DPService.EndSeqLoc:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_EndSequence_Loc{0}", serviceResult.ToString());
                                    }
                                    else
                                    {
                                        C_DP_END_SEQ_RES_CON endSeqResCon = profiSdb.Data as C_DP_END_SEQ_RES_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", endSeqResCon.Status));
                                        tempStr = string.Format("DP_EndSequence_Loc{0}", serviceResult.ToString());
                                    }
                                    Global.OutputString(tempStr);
                                    break;
                                case (byte)DPService.DownloadLoc:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_Download_Loc{0}", serviceResult.ToString());
                                    }
                                    else
                                    {
                                        C_DP_DOWNLOAD_RES_CON downloadResCon = profiSdb.Data as C_DP_DOWNLOAD_RES_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", downloadResCon.Status));
                                        tempStr = string.Format("DP_Download_Loc{0}", serviceResult.ToString());
                                    }
                                    Global.OutputString(tempStr);
                                    break;
                                case (byte)DPService.ActParamLoc:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_Act_Param_Loc{0}", serviceResult.ToString());
                                        Global.OutputString(tempStr);

                                        // After a positive confirmation the requested mode becomes
                                        // current; if it is still below the desired one, the next
                                        // request goes out at once for the current mode plus the
                                        // numeric value of Stop. Its confirmation returns through
                                        // a later DpReadServiceInterface and DpHandleEvent pass,
                                        // repeating until the desired mode is reached. A failed
                                        // write is only logged.
                                        _nCurrentOpMode = _nRequestedOpMode;

                                        if (_nCurrentOpMode < _nDesiredOpMode)
                                        {
                                            if (!DpActParamLocReq(_nCurrentOpMode + (int)DPOPMode.Stop))
                                            {
                                                // well handle diagnostics later
                                                Global.DisplayLastError();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        C_DP_ACT_PARAM_RES_CON actParamResCon = profiSdb.Data as C_DP_ACT_PARAM_RES_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", actParamResCon.Status));
                                        // When no slave is configured, a negative confirmation
                                        // gets an extra hint.
                                        if (_nNumberOfSlaves == 0)
                                        {
                                            tempStr = string.Format("DP_Act_Param_Loc{0}\tNo slaves found or defined", serviceResult.ToString());
                                        }
                                        else
                                        {
                                            tempStr = string.Format("DP_Act_Param_Loc{0}", serviceResult.ToString());
                                        }
                                        Global.OutputString(tempStr);
                                    }
                                    break;
                                case (byte)DPService.GetSlaveDiag:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_Get_Slave_Diag{0}", serviceResult.ToString());
                                        Global.OutputString(tempStr);

                                        // If the device reports further entries, another request
                                        // goes out and the pending flag stays set; otherwise the
                                        // flag is cleared, ending the chain.
                                        getSlaveDiagCon = profiSdb.Data as C_DP_GET_SLAVE_DIAG_CON;
                                        if (getSlaveDiagCon != null)
                                        {
                                            if (DpGetSlaveDiagConInd(profiSdb, getSlaveDiagCon))
                                            {
                                                bGetSlaveDiagReqPending = true;
                                                // The flag is cleared again when the write fails, so
                                                // a later indication can start a new chain.
                                                if (!DpGetSlaveDiagReq())
                                                {
                                                    Global.DisplayLastError();
                                                    bGetSlaveDiagReqPending = false;
                                                }
                                            }
                                            else
                                            {
                                                bGetSlaveDiagReqPending = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        C_DP_GET_SLAVE_DIAG_CON GetSlaveDiagCon = profiSdb.Data as C_DP_GET_SLAVE_DIAG_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", GetSlaveDiagCon.Status));
                                        tempStr = string.Format("DP_Get_Slave_Diag{0}", serviceResult.ToString());
                                        Global.OutputString(tempStr);
                                    }
                                    break;
                                case (byte)DPService.GlobalControl:
                                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                                    {
                                        tempStr = string.Format("DP_Global_Control{0}", serviceResult.ToString());
                                    }
                                    else
                                    {
                                        C_DP_GLOBAL_CONTROL_CON globalControlCon = profiSdb.Data as C_DP_GLOBAL_CONTROL_CON;
                                        serviceResult.Append(string.Format(" 0x{0:X4} ", globalControlCon.Status));
                                        tempStr = string.Format("DP_Global_Control{0}", serviceResult.ToString());
                                    }
                                    Global.OutputString(tempStr);
                                    break;
                                default:
                                    tempStr = string.Format("DP: invalid service confirmation = 0x{0:X2}", profiSdb.Service);
                                    Global.OutputString(tempStr);
                                    break;
                            }
                            break;
                        case ServicePrimitive.Ind:
                            switch (profiSdb.Service)
                            {
                                // Only a Set_Mode indication changes the confirmed mode; other
                                // area codes are just logged. An unknown mode value is logged in
                                // hex but still stored.
                                case (byte)DPService.ActParamLoc:
                                    if ((dpActParamInd = profiSdb.Data as C_DP_ACT_PARAM_IND) != null)
                                    {
                                        if (dpActParamInd.AreaCode == (byte)DPAreaCodes.SetMode)
                                        {
                                            switch ((DPOPMode)dpActParamInd.Activate)
                                            {
                                                case DPOPMode.Offline:
                                                    Global.OutputString("DP_Act_Param_Loc.ind [OFFLINE]");
                                                    break;
                                                case DPOPMode.Stop:
                                                    Global.OutputString("DP_Act_Param_Loc.ind [STOP]");
                                                    break;
                                                case DPOPMode.Clear:
                                                    Global.OutputString("DP_Act_Param_Loc.ind [CLEAR]");
                                                    break;
                                                case DPOPMode.Operate:
                                                    Global.OutputString("DP_Act_Param_Loc.ind [OPERATE]");
                                                    break;
                                                default:
                                                    tempStr = string.Format("DP_Act_Param_Loc.ind [op_mode = 0x{0:X2}]", dpActParamInd.Activate);
                                                    Global.OutputString(tempStr);
                                                    break;
                                            }
                                            _nCurrentOpMode = (DPOPMode)dpActParamInd.Activate;
                                        }
                                        else
                                        {
                                            tempStr = string.Format("DP_Act_Param_Loc.ind [area_code = 0x{0:X2}] [op_mode = 0x{1:X2}]", dpActParamInd.AreaCode, dpActParamInd.Activate);
                                            Global.OutputString(tempStr);
                                        }
                                    }
                                    break;
                                case (byte)DPService.GetSlaveDiag:
                                    Global.OutputString("DP_Get_Slave_Diag.ind");
                                    getSlaveDiagCon = profiSdb.Data as C_DP_GET_SLAVE_DIAG_CON;
                                    if (getSlaveDiagCon != null)
                                    {
                                        // An indication starts a chain only if entries remain and
                                        // no request is outstanding; later steps follow through
                                        // the confirmation branch above.
                                        if (DpGetSlaveDiagConInd(profiSdb, getSlaveDiagCon) && !bGetSlaveDiagReqPending)
                                        {
                                            bGetSlaveDiagReqPending = true;
                                            if (!DpGetSlaveDiagReq())
                                            {
                                                Global.DisplayLastError();
                                                bGetSlaveDiagReqPending = false;
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    Global.OutputString(string.Format("DP: invalid service indication = 0x{0:X2}", profiSdb.Service));
                                    break;
                            }
                            break;
                        default:
                            tempStr = string.Format("DP: invalid primitive = 0x{0:X2}", profiSdb.Primitive);
                            Global.OutputString(tempStr);
                            break;
                    }
                }
                else
                {
                    // A null descriptor is only reported.
                    Global.OutputString("DP: service event with zero length received");
                }
            }
            catch (Exception e)
            {
                // Something bad happened. Output the message.
                Global.DisplayError(e);
            }
        }

        /// <summary>
        /// Waits in 10 ms slices until the read or exit event fires. The read event sets
        /// Global.CanReadServiceInterface and returns true; the exit event is set again for other
        /// waiters and false is returned.
        /// </summary>
        bool DpReadServiceInterface()
        {
            bool ret = true;
            int n = -1;

            do
            {
                n = WaitHandle.WaitAny(_waitDpReadServiceHandles, 10);
                if (0 == n)
                {
                    // received either an indication or confirmation
                    Global.CanReadServiceInterface = true;
                    return true;
                }
                else if (1 == n)
                {
                    // Exit called, so bail out
                    Global.EwhExit.Set();
                    return false;
                }
            } while (n == WaitHandle.WaitTimeout);
            return ret;
        }

        /// <summary>
        /// Prints nLength bytes of dump in hex on screen; nLength must not exceed the buffer
        /// length. A line is emitted after the byte at each nonzero counter that is a multiple of
        /// 16, and the rest at the end: for 40 bytes the lines hold bytes 0 to 16, 17 to 32 and 33
        /// to 39, each new line starting with its running line number.
        /// </summary>
        void ShowHexDump(byte[] dump, byte nLength)
        {
            int counter;
            int identifierOffset;
            StringBuilder strOutPut = new StringBuilder();

            identifierOffset = 0;
            strOutPut.Append(string.Format("[{0:D2}]: ", identifierOffset));
            for (counter = 0; counter < nLength; counter++)
            {
                strOutPut.Append(string.Format("0x{0:X2} ",  dump[counter]));
                if (((counter % 16) == 0) && (counter > 0))
                {
                     
                    Global.OutputString(OutputMode.OmScreen, strOutPut.ToString());
                    identifierOffset += 1;
                    strOutPut.Remove(0, strOutPut.Length);
                    strOutPut.Append(string.Format("{0:D2}: ", identifierOffset));
                }
            }

            Global.OutputString(OutputMode.OmScreen, strOutPut.ToString());
            return;
        }
        #endregion
    }
}
