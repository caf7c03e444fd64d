/*
 * Drives a PROFIBUS DP master through a service interface: each request method fills a
 * C_PROFI_SERVICE_DESCR (layer, service, primitive) plus a service-specific payload and passes
 * both to Global.WriteServiceInterface. Answers from the stack come back through the
 * Global.DPServiceConIndReceived event, whose handler stores the descriptor in _profiSdb and
 * signals Global.EwhDpRead. DpManagementThread waits on that signal through DpReadServiceInterface
 * and then decodes and prints the stored descriptor with DpHandleEvent. It does this once after
 * Init_Master, once after the switch to STOP, and then in a loop until the exit handle is
 * signalled. The requested operation mode is recorded when a request is written, and it becomes
 * the current mode only when a positive Act_Param confirmation arrives.
 */
using HelperModule;
using GlobalModule;

using PapiWrapper.Common;
using PapiWrapper.Dp;
using System.Threading;
using System.Text;
using System;


namespace DpModule
{
    /// <summary>
    /// Handles the DP master services of the stack.
    /// </summary>
    public class DpLayer
    {
        /// <summary>
        /// Create singleton instance of DpLayer class.
        /// </summary>
        public static DpLayer Instance
        {
            get
            {
                // The first read creates the instance, which runs the private constructor and so
                // subscribes to Global.DPServiceConIndReceived. Every later read returns that same
                // object.
                if (_instance == null)
                {
                    _instance = new DpLayer();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Initializes an instance of the DpLayer class 
        /// and adds EventHandlers.
        /// </summary>
        private DpLayer()
        {
            // Both modes start Offline. _nRequestedOpMode changes when a mode request is written
            // and _nCurrentOpMode changes only on a positive confirmation, so the two can differ
            // while a request is pending.
            _nCurrentOpMode = DPOPMode.Offline;
            _nRequestedOpMode = DPOPMode.Offline;

            // init _waitDpReadServiceHandles
            _waitDpReadServiceHandles = new WaitHandle[2] 
            {
                Global.EwhDpRead, 
                Global.EwhExit,
            };

            // add eventHandle for DPServiceConIndReceived
            Global.DPServiceConIndReceived += new EventHandler<EventArgs<C_PROFI_SERVICE_DESCR>>(DPServiceConIndReceived);

        }

        /// <summary>
        /// DpManagementThread
        /// </summary>
        public void DpManagementThread()
        {
            // set output line parameters
            Global.OutputSetThreadIdString("   DP");
            // Output lines written from here on carry the "   DP" thread id set just above.
            Global.OutputString("DpManagementThread started.");

            // increment thread priority
            Thread thisThread = Thread.CurrentThread;
            // Raises the thread by one ThreadPriority step relative to its current level, for
            // example Normal becomes AboveNormal.
            thisThread.Priority = thisThread.Priority + 1;

            // The startup order is request, wait, handle. Init_Master is written, its answer is
            // awaited and handled, and only then is the STOP mode requested. A failed write or an
            // exit signal during a wait ends the thread after showing the last error.
            if (false == DpInitMasterReq())
            {
                Global.DisplayLastError();
                return;
            }

            if (false == DpReadServiceInterface())
            {
                Global.DisplayLastError();
                return;
            }
            // Only prints the stored confirmation. The thread does not check the result, so a
            // negative Init_Master confirmation still lets the sequence continue to the STOP
            // request.
            DpHandleEvent();

            // Writes DP_Act_Param_Loc with STOP. On a successful write _nRequestedOpMode becomes
            // Stop, while _nCurrentOpMode stays Offline until DpHandleEvent sees a positive
            // confirmation.
            if (false == DpActParamLocReq(DPOPMode.Stop))
            {
                Global.DisplayLastError();
                return;
            }

            if (false == DpReadServiceInterface())
            {
                Global.DisplayLastError();
                return;
            }
            DpHandleEvent();

            // Loop for receiving confirmations from stack until exit is signalled
            bool bRead;
            // Each pass waits for one read signal and handles one descriptor. The loop ends only
            // when DpReadServiceInterface returns false, which happens when the exit handle is
            // signalled.
            do
            {
                bRead = DpReadServiceInterface();
                if ( false != bRead )
                {
                    DpHandleEvent();                    
                }
            }
            while ( false != bRead );
            // Reached only after the exit signal, so whatever last error is pending is shown
            // before the thread ends.
            Global.DisplayLastError();

            Global.OutputString("DpManagementThread terminated");
        }

        /// <summary>
        /// This element initiates DP_C2_Initiate.req
        /// </summary>
        /// <param name="remAdd"></param>
        /// <param name="sendTimeout"></param>
        public bool DpC2InitiateReq(byte remAdd, ushort sendTimeout)
        {
            // write debug text
            Global.OutputString(String.Format("DP_C2_Initiate.req Slave Address = {0}  Send Timeout = {1}", remAdd, sendTimeout));

            // create a new variable of C_PROFI_SERVICE_DESCR
            C_PROFI_SERVICE_DESCR profiServiceDescr = new C_PROFI_SERVICE_DESCR();

            // create a new variable of C_DP_INITIATE_REQ
            C_DP_INITIATE_REQ initiateReq = new C_DP_INITIATE_REQ();

            // configure profi service descriptor
            profiServiceDescr.Layer = LAYER_DP;
            // Every request method uses this same pattern of layer LAYER_DP, a service code and
            // primitive REQ. The bool returned by WriteServiceInterface only says whether the
            // request was handed over; the service's own result arrives later as a confirmation
            // handled in DpHandleEvent.
            profiServiceDescr.Service = SERVICE_DP_C2_INITIATE;
            profiServiceDescr.Primitive = SERVICE_PRIMITIVE_REQ;

            // configure C_DP_INITIATE_REQ
            initiateReq.RemAdd = remAdd;
            initiateReq.SendTimeout = sendTimeout;
            // Sends fixed feature values: only the first FeaturesSupported byte is non-zero, and
            // both profile feature bytes and the profile ident number are zero.
            initiateReq.FeaturesSupported[0] = 0x01;
            initiateReq.FeaturesSupported[1] = 0x00;
            initiateReq.ProfileFeaturesSupported[0] = 0x00;
            initiateReq.ProfileFeaturesSupported[1] = 0x00;
            initiateReq.ProfileIdentNumber = 0x00;

            // Returns without waiting. A positive DP_C2_Initiate confirmation is later printed
            // field by field through DpC2InitiateCon.
            return Global.WriteServiceInterface(profiServiceDescr, initiateReq);
        }

        /// <summary>
        /// This element initiates DP_C2_Read.req
        /// </summary>
        /// <param name="remAdd"></param>
        /// <param name="slotNumber"></param>
        /// <param name="index"></param>
        /// <param name="length"></param>
        public bool DpC2ReadReq(byte remAdd, byte slotNumber, byte index, byte length)
        {
            // write debug text
            Global.OutputString(String.Format("DP_C2_Read.req: Slave Address = {0}  Slotnumber = {1} Index = {2} Length = {3}",
                                                remAdd, slotNumber, index, length));

            // create a new variable of C_PROFI_SERVICE_DESCR
            C_PROFI_SERVICE_DESCR profiServiceDescr = new C_PROFI_SERVICE_DESCR();

            // create a new variable of C_DP_READ_REQ
            C_DP_READ_REQ readReq = new C_DP_READ_REQ();
            
            // configure profi service descriptor
            profiServiceDescr.Layer = LAYER_DP;
            // Slot, index and length select the data block to read from the slave at remAdd. The
            // returned bytes are printed later by DpC2ReadCon when the confirmation is positive.
            profiServiceDescr.Service = SERVICE_DP_C2_READ;
            profiServiceDescr.Primitive = SERVICE_PRIMITIVE_REQ;

            // configure C_DP_READ_REQ
            readReq.RemAdd = remAdd;
            readReq.SlotNumber = slotNumber;
            readReq.Index = index;
            readReq.Length = length;

            // The outcome of the read is not known here. The caller learns it only from the
            // DP_C2_Read confirmation handled by DpHandleEvent.
            return Global.WriteServiceInterface(profiServiceDescr, readReq);
        }

        /// <summary>
        /// This element initiates DP_C2_Write.req
        /// </summary>
        /// <param name="remAdd"></param>
        /// <param name="slotNumber"></param>
        /// <param name="index"></param>
        /// <param name="length"></param>
        public bool DpC2WriteReq(byte remAdd, byte slotNumber, byte index, byte length)
        {
            // write debug text
            Global.OutputString(String.Format("DP_C2_Write.req: Slave Address = {0}  Slotnumber = {1} Index = {2} Length = {3}",
                                                remAdd, slotNumber, index, length));

            // create a new variable of C_PROFI_SERVICE_DESCR
            C_PROFI_SERVICE_DESCR profiServiceDescr = new C_PROFI_SERVICE_DESCR();

            // create a new variable of C_DP_WRITE_REQ
            C_DP_WRITE_REQ writeReq = new C_DP_WRITE_REQ();
            // The buffer is sized to exactly length bytes. A length of 0 gives an empty array, the
            // fill loop below does not run, and an empty write is sent.
            writeReq.Data = new byte[length];

            // configure profi service descriptor
            profiServiceDescr.Layer = LAYER_DP;
            profiServiceDescr.Service = SERVICE_DP_C2_WRITE;
            profiServiceDescr.Primitive = SERVICE_PRIMITIVE_REQ;

            // configure C_DP_WRITE_REQ
            writeReq.RemAdd = remAdd;
            writeReq.SlotNumber = slotNumber;
            writeReq.Index = index;
            writeReq.Length = length;


            // set data bytes
            for (int i = 0; i < length; i++)
            {
                // Fills a counting test pattern in which byte i holds the value i; for example,
                // length 4 sends 00 01 02 03. Because length is a byte, i stays at most 254, so
                // the cast never wraps.
                writeReq.Data[i] = (byte)i;
            }

            // Success only means the request was written. The DP_C2_Write confirmation, printed
            // through DpC2WriteCon, carries the status of the write itself.
            return Global.WriteServiceInterface(profiServiceDescr, writeReq);
        }

        /// <summary>
        /// This element initiates DP_Abort.req
        /// </summary>
        public bool DpC2AbortReq()
        {
            // write debug text
            Global.OutputString("DP_C2_Abort.req");

            // create a new variable of C_PROFI_SERVICE_DESCR
            C_PROFI_SERVICE_DESCR profiServiceDescr = new C_PROFI_SERVICE_DESCR();

            // create a new variable of C_DP_ABORT_REQ
            C_DP_ABORT_REQ abortReq = new C_DP_ABORT_REQ();

            // configure profi service descriptor
            profiServiceDescr.Layer = LAYER_DP;
            // DpHandleEvent decodes SERVICE_DP_C2_ABORT only as an indication, through
            // DpC2AbortInd. A confirmation with this service code falls into its "invalid service
            // confirmation" branch.
            profiServiceDescr.Service = SERVICE_DP_C2_ABORT;
            profiServiceDescr.Primitive = SERVICE_PRIMITIVE_REQ;

            // configure C_DP_ABORT_REQ
            abortReq.Subnet = 0;
            // Both Subnet and Reason are sent as zero; the caller cannot choose them.
            abortReq.Reason = 0;

            return Global.WriteServiceInterface(profiServiceDescr, abortReq);
        }

        public void TerminateDpLayer()
        {

        }

        /// <summary>
        /// This element initiates DP_Init_Master.req
        /// </summary>
        bool DpInitMasterReq()
        {
            // write debug text
            Global.OutputString("DP_Init_Master.req");
            
            // create a new variable of C_PROFI_SERVICE_DESCR
            C_PROFI_SERVICE_DESCR profiServiceDescr = new C_PROFI_SERVICE_DESCR();
            
            // create a new variable of C_DP_INIT_MASTER_REQ
            C_DP_INIT_MASTER_REQ initMasterReq = new C_DP_INIT_MASTER_REQ();

            // configure profi service descriptor
            profiServiceDescr.Layer = LAYER_DP;
            // Init_Master must be the first request written; DpManagementThread sends it before
            // any mode change.
            profiServiceDescr.Service = SERVICE_DP_INIT_MASTER;
            profiServiceDescr.Primitive = SERVICE_PRIMITIVE_REQ;

            // configure C_DP_INIT_MASTER_REQ
            initMasterReq.MasterDefaultAddress = Global.MasterAddr;
            initMasterReq.MasterClass2 = 0xff;
            // The name string is handed to the helper together with the limit
            // C_PNIO_IODMC_MASTER_CLASS_NAME_MAX (32) for conversion to the payload's sbyte field.
            initMasterReq.MasterClass2Name = HelperModule.Helper.ConvertStringToSByte("Calrito DP-Master V5.45 ", C_PNIO_IODMC_MASTER_CLASS_NAME_MAX);
            initMasterReq.LowestSlaveAddress = 0;
            // The address mode and the automatic remote services are taken from the DPDpramAAM and
            // MasterDPAuto enums and cast to bytes, because the payload fields are bytes.
            initMasterReq.SlaveIOAddressMode = (byte)DPDpramAAM.IOBlocks;
            initMasterReq.ClearOutputs = 0x00;
            initMasterReq.AutoRemoteServices = (byte)MasterDPAuto.RemoteServices;
            initMasterReq.CyclicDataTransfer = 0xFF;

            // As with the other requests, the Init_Master confirmation is awaited separately by
            // the caller through DpReadServiceInterface.
            return Global.WriteServiceInterface(profiServiceDescr, initMasterReq);
        }

        /// <summary>
        /// This element initiates DP_Act_Param_Loc.req
        /// </summary>
        /// <param name="nOpMode"></param>
        bool DpActParamLocReq(DPOPMode nOpMode)
        {
            // The switch only logs which mode is requested. Any value outside the four defined
            // modes returns false before anything is written, so _nRequestedOpMode is left
            // unchanged.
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
                    // The default branch is taken for a DPOPMode value that matches none of the
                    // named cases.
                    Global.OutputString(String.Format("DP_Act_Param_Loc.req (invalid operation mode = 0x%{0:X2})", nOpMode));
                    return false;
            }

            // create a new variable of C_PROFI_SERVICE_DESCR
            C_PROFI_SERVICE_DESCR profiServiceDescr = new C_PROFI_SERVICE_DESCR();

            // create a new variable of C_DP_ACT_PARAM_REQ;
            C_DP_ACT_PARAM_REQ actParamReq = new C_DP_ACT_PARAM_REQ();

            // configure profi service descriptor
            profiServiceDescr.Layer = LAYER_DP;
            profiServiceDescr.Service = SERVICE_DP_ACT_PARAM;
            profiServiceDescr.Primitive = SERVICE_PRIMITIVE_REQ;

            // configure C_DP_ACT_PARAM_REQ
            actParamReq.AreaCode = C_PAPI_AREA_CODE_PROFIBUS;
            // The mode is sent as the enum's numeric value cast to a byte, so the DPOPMode values
            // must match what the stack expects for Activate.
            actParamReq.Activate = (byte)nOpMode;

            // The requested mode is recorded only if the write was accepted. For example, a STOP
            // request that is written sets _nRequestedOpMode to Stop, and the SERVICE_DP_ACT_PARAM
            // case in DpHandleEvent copies it to _nCurrentOpMode only when the result is positive.
            if (false != Global.WriteServiceInterface(profiServiceDescr, actParamReq))
            {
                _nRequestedOpMode = nOpMode;
                return (true);
            }

            return false;
        }

        /// <summary>
        /// This element initiates DP_Exit_Master.req
        /// </summary>
        bool DpExitMasterReq()
        {
            // write debug text
            Global.OutputString("DP_Exit_Master.req");

            // create a new variable of C_PROFI_SERVICE_DESCR
            C_PROFI_SERVICE_DESCR profiServiceDescr = new C_PROFI_SERVICE_DESCR();

            // configure profi service descriptor
            profiServiceDescr.Layer = LAYER_DP;
            // Exit_Master carries no payload, so null is passed as the data object.
            profiServiceDescr.Service = SERVICE_DP_DO_EXIT_MASTER;
            profiServiceDescr.Primitive = SERVICE_PRIMITIVE_REQ;

            if (false != Global.WriteServiceInterface(profiServiceDescr, null))
            {
                // Unlike DpActParamLocReq, this sets both the requested and the current mode to
                // Offline as soon as the write is accepted, without waiting for the DP_Exit_Master
                // confirmation.
                _nRequestedOpMode = _nCurrentOpMode = DPOPMode.Offline;
                return true;
            }
            return false;
        }

        /// <summary>
        /// This element shows DP_C2_Initiate.con
        /// </summary>
        /// <param name="initiateCon"></param>
        void DpC2InitiateCon(C_DP_INITIATE_CON initiateCon)
        {
            // write debug text
            Global.OutputString(String.Format(" slave address        =  {0}        ", initiateCon.RemAdd));
            // Prints both FeaturesSupported bytes of the confirmation, which correspond to the two
            // bytes that DpC2InitiateReq sends.
            Global.OutputString(String.Format(" features supported [0]={0} [1]={1} ", initiateCon.FeaturesSupported[0], initiateCon.FeaturesSupported[1]));
            Global.OutputString(String.Format(" max length data unit = {0}         ", initiateCon.MaxLenDataUnit));
        }

        /// <summary>
        /// This element shows DP_C2_Read.con
        /// </summary>
        /// <param name="readCon"></param>
        void DpC2ReadCon(C_DP_READ_CON readCon)
        {
            // write debug text
            Global.OutputString(String.Format(" Status         = {0}        ", readCon.Status));
            // The slot, index and length echoed back by the confirmation are printed, so they can
            // be compared with the values sent in DpC2ReadReq.
            Global.OutputString(String.Format(" Slave address  = {0}        ", readCon.RemAdd));
            Global.OutputString(String.Format(" Slot           = {0}        ", readCon.SlotNumber));
            Global.OutputString(String.Format(" Index          = {0}        ", readCon.Index));
            Global.OutputString(String.Format(" Length         = {0}        ", readCon.Length));
            Global.OutputString(String.Format(" Data           = {0} {1} {2} {3}  ", readCon.Data[0], readCon.Data[1], readCon.Data[2], readCon.Data[3]));
        }

        /// <summary>
        /// This element shows DP_C2_Write.con
        /// </summary>
        /// <param name="writeCon"></param>
        void DpC2WriteCon(C_DP_WRITE_CON writeCon)
        {
            // write debug text
            Global.OutputString(String.Format(" Status         = {0}        ", writeCon.Status));
            // Status is printed first, and then the addressing fields that identify which write
            // this confirmation answers.
            Global.OutputString(String.Format(" Slave address  = {0}        ", writeCon.RemAdd));
            Global.OutputString(String.Format(" Slot           = {0}        ", writeCon.SlotNumber));
            Global.OutputString(String.Format(" Index          = {0}        ", writeCon.Index));
            Global.OutputString(String.Format(" Length         = {0}        ", writeCon.Length));
        }

        /// <summary>
        /// This element shows DP_C2_Abort.ind
        /// </summary>
        /// <param name="abortInd"></param>
        void DpC2AbortInd(C_DP_ABORT_IND abortInd)
        {
		    // write debug text
		    Global.OutputString(String.Format(" locally generated = {0}  ", abortInd.LocallyGenerated));
		    // All four fields of the abort indication are printed as they arrive, without being
		    // interpreted.
		    Global.OutputString(String.Format(" reason            = {0}  ", abortInd.Reason));
		    Global.OutputString(String.Format(" subnet            = {0}  ", abortInd.Subnet));
		    Global.OutputString(String.Format(" additional detail = {0}  ", abortInd.AdditionalDetail));
        }

        /// <summary>
        /// Handles events from stack
        /// </summary>
        void DpHandleEvent()
        {
            // This handles the descriptor last stored by DPServiceConIndReceived, holding a lock
            // on that object while doing so. The read thread reads the next one only after it is
            // taken here.
            C_PROFI_SERVICE_DESCR profiSdb = _profiSdb;
            // The flag is set before the lock is taken. The local copy makes sure this call keeps
            // working on the same descriptor object even if the event handler assigns a new one to
            // _profiSdb in the meantime.
            Global.CanReadServiceInterface = true;
            lock (profiSdb)
            {
                // Decoding runs inside the lock, so anything else that locks the same descriptor
                // waits until the text has been printed.
                DpHandleEvent(profiSdb);
            }
        }
        /// <summary>
        /// Handles events from stack
        /// </summary>
        void DpHandleEvent(C_PROFI_SERVICE_DESCR profiSdb)
        {
            String strText;

            // create a new StringBuilder
            StringBuilder stb = new StringBuilder();
            // Pre-created so that Status can be filled in directly when the stack delivers the
            // error as a bare UInt16 instead of a C_DP_ERROR_CON object.
            C_DP_ERROR_CON errorCon = new C_DP_ERROR_CON();
            UInt16 us_ErrorCode, us_ErrorClass, us_ErrorExtension;
            try
            {
                if (null != profiSdb)
                {
                    // A positive result gives the suffix ".ind" or ".con [+]", which is appended
                    // later to the service name, for example "DP_Init_Master.con [+]".
                    if (profiSdb.Result == (byte)ServiceResult.Pos)
                    {
                        if (ServicePrimitive.Ind == (ServicePrimitive)profiSdb.Primitive)
                        {
                            stb.Append(".ind");
                        }
                        else
                        {
                            stb.Append(".con [+]");
                        }
                    }
                    else
                    {
                        #region show error code
                        // Error data comes in one of two forms, a raw UInt16 status or a
                        // C_DP_ERROR_CON object. Both paths end with the error code held in
                        // errorCon.Status.
                        if (profiSdb.Data is UInt16)
                        {
                            errorCon.Status = (UInt16)profiSdb.Data;
                        }
                        else
                        {
                            errorCon = profiSdb.Data as C_DP_ERROR_CON;
                        }
                        us_ErrorCode = errorCon.Status;
                        stb.Append(String.Format(".con [-] {0} ", us_ErrorCode));
                        // The low byte is the error class and the high byte is the extension. For
                        // example, 0x1203 gives class 0x0003 and extension 0x1200. The extension
                        // is not shifted, so it is matched against DPServiceResult as 0x1200, not
                        // as 0x12.
                        us_ErrorClass = (UInt16)(us_ErrorCode & ERROR_CLASS_MASK);
                        us_ErrorExtension = (UInt16)(us_ErrorCode & ERROR_EXTENSION_MASK);

                        // A class of 0 adds no class text, so only the extension, if any, is
                        // described.
                        if (us_ErrorClass > 0)
                        {
                            // error class
                            switch ((DPServiceResult)us_ErrorClass)
                            {
                                case DPServiceResult.UE:
                                    stb.Append("remote user error ");
                                    break;
                                case DPServiceResult.RR:
                                    stb.Append("remote resource insufficient ");
                                    break;
                                case DPServiceResult.RS:
                                    stb.Append("remote service/SAP deactivated ");
                                    break;
                                case DPServiceResult.RA:
                                    stb.Append("access of remote SAP blocked ");
                                    break;
                                case DPServiceResult.NA:
                                    stb.Append("no reaction from remote station ");
                                    break;
                                case DPServiceResult.DS:
                                    stb.Append("local entity disconnected ");
                                    break;
                                case DPServiceResult.NO:
                                    stb.Append("not possible in this state ");
                                    break;
                                case DPServiceResult.LR:
                                    stb.Append("local resource not available ");
                                    break;
                                case DPServiceResult.IV:
                                    stb.Append("invalid parameter in request ");
                                    break;
                                case DPServiceResult.TO:
                                    stb.Append("timeout expired ");
                                    break;
                                case DPServiceResult.FE:
                                    stb.Append("format error in request frame ");
                                    break;
                                case DPServiceResult.NI:
                                    stb.Append("function not implemented ");
                                    break;
                                case DPServiceResult.AD:
                                    stb.Append("access denied ");
                                    break;
                                case DPServiceResult.EA:
                                    stb.Append("area too large ");
                                    break;
                                case DPServiceResult.LE:
                                    stb.Append("data block length exceeded ");
                                    break;
                                case DPServiceResult.RE:
                                    stb.Append("format error in response frame ");
                                    break;
                                case DPServiceResult.IP:
                                    stb.Append("invalid parameter ");
                                    break;
                                case DPServiceResult.SC:
                                    stb.Append("sequence conflict ");
                                    break;
                                case DPServiceResult.SE:
                                    stb.Append("sequence error ");
                                    break;
                                case DPServiceResult.NE:
                                    stb.Append("area non-existent ");
                                    break;
                                case DPServiceResult.DI:
                                    stb.Append("data incomplete ");
                                    break;
                                case DPServiceResult.NC:
                                    stb.Append("not connected ");
                                    break;
                                default:
                                    // An unknown class is printed in hex, for example "ErrorCode =
                                    // 0x3F".
                                    stb.Append(String.Format("ErrorCode = 0x{0:X2} ", us_ErrorClass));
                                    break;
                            }
                        }
                        // The extension is decoded independently of the class, so one status can
                        // produce both a class text and a bracketed extension tag.
                        if (us_ErrorExtension > 0)
                        {
                            // error extension
                            switch ((DPServiceResult)us_ErrorExtension)
                            {
                                case DPServiceResult.DataAlignment:
                                    stb.Append("[DATA_ALIGNMENT] ");
                                    break;
                                case DPServiceResult.TooManySlaves:
                                    stb.Append("[TOO_MANY_SLAVES] ");
                                    break;
                                case DPServiceResult.WrongSlaveAdd:
                                    stb.Append("[WRONG_SLAVE_ADD] ");
                                    break;
                                case DPServiceResult.AAMNotSupported:
                                    stb.Append("[AAM_NOT_SUPPORTED] ");
                                    break;
                                case DPServiceResult.TooFewDiagEntries:
                                    stb.Append("[TOO_FEW_DIAG_ENTRIES] ");
                                    break;
                                case DPServiceResult.WrongPrmDataLen:
                                    stb.Append("[WRONG_PRM_DATA_LEN] ");
                                    break;
                                case DPServiceResult.WrongCfgDataLen:
                                    stb.Append("[WRONG_CFG_DATA_LEN] ");
                                    break;
                                case DPServiceResult.WrongDiagLen:
                                    stb.Append("[WRONG_DIAG_LEN] ");
                                    break;
                                case DPServiceResult.WrongBusParaLen:
                                    stb.Append("[WRONG_BUS_PARA_LEN] ");
                                    break;
                                case DPServiceResult.WrongSlaveParaLen:
                                    stb.Append("[WRONG_SLAVE_PARA_LEN] ");
                                    break;
                                case DPServiceResult.WrongIODataLen:
                                    stb.Append("[WRONG_IO_DATA_LEN] ");
                                    break;
                                case DPServiceResult.NotEnoughMemory:
                                    stb.Append("[NOT_ENOUGH_MEMORY] ");
                                    break;
                                case DPServiceResult.WrongUsifState:
                                    stb.Append("[WRONG_USIF_STATE] ");
                                    break;
                                case DPServiceResult.SlaveAccessDenied:
                                    stb.Append("[SLAVE_ACCESS_DENIED] ");
                                    break;
                                case DPServiceResult.WrongAreaCode:
                                    stb.Append("[WRONG_AREA_CODE] ");
                                    break;
                                case DPServiceResult.NotSupported:
                                    stb.Append("[NOT_SUPPORTED] ");
                                    break;
                                case DPServiceResult.PrmDataFault:
                                    stb.Append("[PRM_DATA_FAULT] ");
                                    break;
                                case DPServiceResult.CfgDataFault:
                                    stb.Append("[CFG_DATA_FAULT] ");
                                    break;
                                case DPServiceResult.AATDataFault:
                                    stb.Append("[AAT_DATA_FAULT] ");
                                    break;
                                case DPServiceResult.UserDataFault:
                                    stb.Append("[USER_DATA_FAULT] ");
                                    break;
                                case DPServiceResult.SlaveParaFault:
                                    stb.Append("[SLAVE_PARA_FAULT] ");
                                    break;
                                case DPServiceResult.AreaNotAccessed:
                                    stb.Append("[AREA_NOT_ACCESSED] ");
                                    break;
                                case DPServiceResult.WrongBaudrate:
                                    stb.Append("[WRONG_BAUDRATE] ");
                                    break;
                                case DPServiceResult.WrongBPFlag:
                                    stb.Append("[WRONG_BP_FLAG] ");
                                    break;
                                case DPServiceResult.WrongFDLState:
                                    stb.Append("[WRONG_FDL_STATE] ");
                                    break;
                                case DPServiceResult.WrongActivation:
                                    stb.Append("[WRONG_ACTIVATION] ");
                                    break;
                                case DPServiceResult.WrongMasterAdd:
                                    stb.Append("[WRONG_MASTER_ADD] ");
                                    break;
                                case DPServiceResult.DPRAMInitError:
                                    stb.Append("[DPRAM_INIT_ERROR] ");
                                    break;
                                case DPServiceResult.WrongLen:
                                    stb.Append("[WRONG_LEN] ");
                                    break;
                                case DPServiceResult.WrongIdentifier:
                                    stb.Append("[WRONG_IDENTIFIER] ");
                                    break;
                                case DPServiceResult.LoadBusParameter:
                                    stb.Append("[LOAD_BUS_PARAMETER] ");
                                    break;
                                case DPServiceResult.ActivateSAP:
                                    stb.Append("[ACTIVATE_SAP] ");
                                    break;
                                case DPServiceResult.WrongRemoteService:
                                    stb.Append("[WRONG_REMOTE_SERVICE] ");
                                    break;
                                case DPServiceResult.IllegalIndex:
                                    stb.Append("[E_DP_ILLEGAL_INDEX]");
                                    break;
                                case DPServiceResult.IllegalSlot:
                                    stb.Append("[E_DP_ILLEGAL_SLOT]");
                                    break;
                                case DPServiceResult.IllegalLength:
                                    stb.Append("[E_DP_ILLEGAL_LENGTH]");
                                    break;
                                case DPServiceResult.IllegalExtention:
                                    stb.Append("[E_DP_ILLEGAL_EXTENSION]");
                                    break;
                                default:
                                    // X2 sets only a minimum width, so an unknown extension such
                                    // as 0x1200 prints as "ErrorExtension = 0x1200".
                                    stb.Append(String.Format("ErrorExtension = 0x{0:X2} ", us_ErrorExtension));
                                    break;
                            }
                        }
                        // The line break ends the error description before the service name is put
                        // in front of the text in the switch below.
                        stb.Append("\r\n");
                        #endregion
                    }
                    // select the service
                    switch ((ServicePrimitive)profiSdb.Primitive)
                    {
                        case ServicePrimitive.Con:
                            {
                                switch (profiSdb.Service)
                                {
                                    case SERVICE_DP_INIT_MASTER:
                                        strText = String.Format("DP_Init_Master{0}", stb.ToString());
                                        Global.OutputString(strText);
                                        break;

                                    case SERVICE_DP_DO_EXIT_MASTER:
                                        strText = String.Format("DP_Exit_Master{0}", stb.ToString());
                                        Global.OutputString(strText);
                                        break;

                                    case SERVICE_DP_ACT_PARAM:
                                        // This is the only place _nCurrentOpMode advances. After a
                                        // negative confirmation, the current mode keeps its old
                                        // value while the requested mode holds the rejected one.
                                        if (profiSdb.Result == (byte)ServiceResult.Pos)
                                        {
                                            _nCurrentOpMode = _nRequestedOpMode;
                                        }
                                        strText = String.Format("DP_Act_Param_Loc{0}", stb.ToString());
                                        Global.OutputString(strText);
                                        break;

                                    case SERVICE_DP_C2_INITIATE:
                                        strText = String.Format("DP_C2_Initiate{0}", stb.ToString());
                                        Global.OutputString(strText);
                                        // The payload is read as a C_DP_INITIATE_CON only for a
                                        // positive result, because on a negative result Data holds
                                        // the error information decoded above.
                                        if (profiSdb.Result == (byte)ServiceResult.Pos)
                                        {
                                            C_DP_INITIATE_CON iniCon = profiSdb.Data as C_DP_INITIATE_CON;
                                            DpC2InitiateCon(iniCon);
                                        }
                                        break;

                                    case SERVICE_DP_C2_READ:
                                        strText = String.Format("DP_C2_Read{0}", stb.ToString());
                                        Global.OutputString(strText);
                                        if (profiSdb.Result == (byte)ServiceResult.Pos)
                                        {
                                            // The same rule applies to reads: the data payload is
                                            // only cast and printed when the confirmation is
                                            // positive.
                                            C_DP_READ_CON readCon = profiSdb.Data as C_DP_READ_CON;
                                            DpC2ReadCon(readCon);
                                        }
                                        break;
                                    case SERVICE_DP_C2_WRITE:
                                        strText = String.Format("DP_C2_Write{0}", stb.ToString());
                                        Global.OutputString(strText);
                                        if (profiSdb.Result == (byte)ServiceResult.Pos)
                                        {
                                            // The write confirmation payload is likewise printed
                                            // only for a positive result.
                                            C_DP_WRITE_CON writeCon = profiSdb.Data as C_DP_WRITE_CON;
                                            DpC2WriteCon(writeCon);
                                        }
                                        break;
                                    default:
                                        // A confirmation for a service this layer does not handle
                                        // is reported with its service number in hex.
                                        strText = String.Format("DP: invalid service confirmation = 0x{0:X2}", profiSdb.Service);
                                        Global.OutputString(strText);
                                        break;
                                }
                            }
                            break;

                        case ServicePrimitive.Ind:
                            {
                                switch (profiSdb.Service)
                                {
                                    case SERVICE_DP_C2_ABORT:
                                        strText = String.Format("DP_Abort{0}", stb.ToString());
                                        Global.OutputString(strText);
                                        // Unlike the confirmations, the abort indication payload
                                        // is decoded whatever the result byte says.
                                        C_DP_ABORT_IND abortInd = profiSdb.Data as C_DP_ABORT_IND;
                                        DpC2AbortInd(abortInd);
                                        break;

                                    default:
                                        // Any indication other than the abort is reported with its
                                        // service number in hex.
                                        strText = String.Format("DP: invalid service indication = 0x{0:X2}", profiSdb.Service);
                                        Global.OutputString(strText);
                                        break;
                                }
                            }
                            break;

                        default:
                            // A primitive that is neither Con nor Ind, for example the request
                            // value 0, is reported in hex.
                            strText = String.Format("DP: invalid service primitive = 0x{0:X2}", profiSdb.Primitive);
                            Global.OutputString(strText);
                            break;
                    }
                }
                else
                {
                    // Handles a null descriptor with a message instead of decoding it.
                    Global.OutputString("DP: service event with zero length received");
                }
            }
            catch (Exception e)
            {
                // Any exception raised while decoding is shown through Global.DisplayError and
                // then caught here, so the management loop goes on with the next descriptor.
                Global.DisplayError(e);
            }
        }

        /// <summary>
        /// This runs on the thread that raises Global.DPServiceConIndReceived, which reads no
        /// further descriptor before DpManagementThread has taken this one. The read event then
        /// wakes DpReadServiceInterface.
        /// </summary>
        private void DPServiceConIndReceived(object sender, EventArgs<C_PROFI_SERVICE_DESCR> e)
        {
            // set result data
            _profiSdb = e.Object;
            // event to wake up
            Global.EwhDpRead.Set();
        }

        /// <summary>
        /// This element waits for incomming confirmations
        /// and handles events from stack
        /// </summary>
        bool DpReadServiceInterface()
        {
            // The initial true value is not changed inside the loop.
            Boolean bRetVal = true;
            int nReadNdx;

            do
            {
                // Waits up to 10 ms for either handle. The returned index follows the order in
                // which the constructor built the array, 0 for EwhDpRead and 1 for EwhExit, or it
                // is WaitHandle.WaitTimeout. If both handles are set, WaitAny returns the lower
                // index, so a pending read is served before the exit.
                nReadNdx = WaitHandle.WaitAny(_waitDpReadServiceHandles, BEWARE_DEAD_LOCK_MANAGEMENT_WAIT_TIME, false);

                if (0 == nReadNdx)
                {
                    // A read signal means DPServiceConIndReceived has stored a descriptor, and the
                    // caller now handles it with DpHandleEvent.
                    return true;
                }

                if (1 == nReadNdx)
                {
                    // Signals exit again after this wait has observed it, so the handle stays set
                    // for any other thread that waits on it even if the wait reset it.
                    Global.EwhExit.Set();
                    return false;
                }
            }
            while (nReadNdx == WaitHandle.WaitTimeout);
            return bRetVal;
        }

        // protocol constants
        const byte LAYER_DP = 11;
        /// <summary>
        /// Service codes written into the descriptor's Service field by the request methods and
        /// matched again in the service switches of DpHandleEvent.
        /// </summary>
        const byte SERVICE_DP_C2_INITIATE = 64;
        const byte SERVICE_DP_C2_ABORT = 65;
        const byte SERVICE_DP_C2_READ = 66;
        const byte SERVICE_DP_C2_WRITE = 67;
        const byte SERVICE_DP_INIT_MASTER = 193;
        const byte SERVICE_DP_ACT_PARAM = 194;
        const byte SERVICE_DP_DO_EXIT_MASTER = 196;
        /// <summary>
        /// The primitive value for requests; confirmations and indications are told apart through
        /// the ServicePrimitive enum.
        /// </summary>
        const byte SERVICE_PRIMITIVE_REQ = 0;
        /// <summary>
        /// Area code sent in DP_Act_Param_Loc so that the mode change applies to the PROFIBUS area.
        /// </summary>
        const byte C_PAPI_AREA_CODE_PROFIBUS = 0x80;
        /// <summary>
        /// Limit passed to the helper when converting the master class 2 name.
        /// </summary>
        const int C_PNIO_IODMC_MASTER_CLASS_NAME_MAX = 32;
        /// <summary>
        /// The masks split the 16-bit error status into a low-byte class and a high-byte extension;
        /// see DpHandleEvent.
        /// </summary>
        const ushort ERROR_CLASS_MASK = 0x00FF;
        const ushort ERROR_EXTENSION_MASK = 0xFF00;
        /// <summary>
        /// Length in milliseconds of each WaitAny round in DpReadServiceInterface.
        /// </summary>
        const int BEWARE_DEAD_LOCK_MANAGEMENT_WAIT_TIME = 10;

        // member variable 
        C_PROFI_SERVICE_DESCR _profiSdb = new C_PROFI_SERVICE_DESCR();

        /// <summary>
        /// Backing field for Instance, set on the first read of that property.
        /// </summary>
        static DpLayer _instance;
        /// <summary>
        /// Order matters: DpReadServiceInterface reads index 0 as the read signal and index 1 as
        /// exit.
        /// </summary>
        static WaitHandle[] _waitDpReadServiceHandles;
        /// <summary>
        /// Mode state shared between the request methods and DpHandleEvent: the current mode
        /// changes only on a positive Act_Param confirmation or on an accepted Exit_Master write.
        /// </summary>
        static DPOPMode _nCurrentOpMode = DPOPMode.Offline;
        /// <summary>
        /// The mode most recently handed to the stack by DpActParamLocReq or reset by
        /// DpExitMasterReq.
        /// </summary>
        static DPOPMode _nRequestedOpMode = DPOPMode.Offline;
    }
}
