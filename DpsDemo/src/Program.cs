using PapiWrapper;
using PapiWrapper.Common;
using PapiWrapper.Dps;
using System;
using System.Threading;

namespace DpsDemo
{
    class Program
    {
        #region Singleton
        /// <summary>
        /// Created at most once, by Init, and then used by both the main thread and ListenerThread.
        /// </summary>
        private static CPapi _papi;
        // Get names from C_Constants.cs
        private static byte boardNumber = 0; // Board_0
        /// <summary>
        /// Both timeouts are used only when passed to CPapi.Init.
        /// </summary>
        private static uint readTimeout = 2000; 
        private static uint writeTimeout = 0; 
        #endregion

        #region Variables
        /// <summary>
        /// Runs ListenerThread for the life of Main and is stopped only by Abort after Escape.
        /// </summary>
        private static Thread _ResponseThread;
        #endregion

        static void Main(string[] args)
        {
            #region Init Profibus
            // On failure no listener is started and End is not called, so Main waits for console
            // input to keep the error visible and then returns.
            if (!Init(boardNumber, readTimeout, writeTimeout))
            {
                Console.Read();
                return;
            }
            #endregion

            #region Create ListenerThread
            // The listener starts before the InitSlave request is sent, so it is already receiving
            // when that request's confirmation comes back.
            _ResponseThread = new Thread(ListenerThread);
            _ResponseThread.Start();
            #endregion

            #region create ServiceDescriptor for InitSlave
            C_PROFI_SERVICE_DESCR serviceDescriptor = new C_PROFI_SERVICE_DESCR();
            serviceDescriptor.Layer = (byte)LayerIdentifier.Dps;
            serviceDescriptor.Service = (byte)DPSService.InitSlave;
            serviceDescriptor.Primitive = (byte)ServicePrimitive.Req;
            #region InitSlave request data
            // The slave answers at address 5 and is limited to the sizes in Global.
            C_DPS_INIT_SLAVE_REQ profiDpsInitSlaveReq = new C_DPS_INIT_SLAVE_REQ();
            profiDpsInitSlaveReq.SlaveAdd = 5;
            profiDpsInitSlaveReq.MinTsdr = 11; //default for 980, own measurement
            profiDpsInitSlaveReq.AutoCfgResponse = 255;
            profiDpsInitSlaveReq.AutoPrmResponse = 255;
            profiDpsInitSlaveReq.AutoStartupInputs = 255;
            profiDpsInitSlaveReq.SyncModeSupported = 255;
            profiDpsInitSlaveReq.FreezeModeSupported = 255;
            profiDpsInitSlaveReq.SetSlaveAddSupported = 255;
            profiDpsInitSlaveReq.MaxInputDataLen = Global.DPS_DEFAULT_INPUT_LEN;
            profiDpsInitSlaveReq.MaxOutputDataLen = Global.DPS_DEFAULT_OUTPUT_LEN;
            profiDpsInitSlaveReq.MaxCfgDataLen = Global.DPS_DEFAULT_CFG_DATA_LEN;
            profiDpsInitSlaveReq.MaxUsrPrmDataLen = Global.DPS_DEFAULT_USR_PRM_DATA_LEN;
            profiDpsInitSlaveReq.MaxExtDiagDataLen = Global.DPS_DEFAULT_EXT_DIAG_DATA_LEN;
            profiDpsInitSlaveReq.MaxAddressDataLen = Global.DPS_DEFAULT_ADDRESS_DATA_LEN;
            profiDpsInitSlaveReq.IdentNumber = 0xB35;
            profiDpsInitSlaveReq.UserWatchdogTimeout = 0;
            // Four entries of Reserved are written, so the array that the constructor supplies
            // must hold at least four.
            profiDpsInitSlaveReq.Reserved[0] = 0;
            profiDpsInitSlaveReq.Reserved[1] = 0;
            profiDpsInitSlaveReq.Reserved[2] = 0;
            profiDpsInitSlaveReq.Reserved[3] = 0;
            // The length is derived from the default configuration array, which has three entries,
            // so CfgDataLen is 3, within MaxCfgDataLen of 32.
            profiDpsInitSlaveReq.CfgDataLen = (byte)Global.DPS_DEFAULT_CFG_DATA.Length;
            profiDpsInitSlaveReq.EnhancedInitDataLen = 0;
            profiDpsInitSlaveReq.CfgData = Global.DPS_DEFAULT_CFG_DATA;
            #endregion

            #region Send initial request
            try
            {
                // The call only sends the request; the outcome is printed later by ListenerThread
                // when the C_DPS_INIT_SLAVE_CON arrives. A CPapiException is printed and Main
                // continues into the key loop anyway.
                _papi.SendServiceRequestResponse(boardNumber, serviceDescriptor, profiDpsInitSlaveReq);
                Console.WriteLine("Request sent ...");
            }
            catch (CPapiException ex)
            {
                Console.WriteLine("Papi Error: " + ex.Error + " " + ex.StackTrace);
            }
            #endregion
            #endregion

            #region Test GetStatus, Input- and OutputData; press "s"/"i"/"o" for each
            // outputData gets 180 bytes, the same value that later caps byLen for each read.
            byte byLen = Global.DPS_DEFAULT_INPUT_LEN;
            byte[] outputData = new byte[byLen];

            byte[] inputtest = new byte[] { 1, 2, 3, 4, 5 };
            byte byState = 0;

            bool loop = true;
            while (loop)
            {
                // Each key is tested by separate if statements, and keys other than S, I, O and
                // Escape do nothing. A CPapiException is printed without ending the loop, but
                // other exceptions leave Main.
                try
                {
                    ConsoleKeyInfo key = Console.ReadKey();
                    if (ConsoleKey.S == key.Key)
                    {
                        Console.WriteLine("Get Status");
                        GetStatus();
                    }
                    if (ConsoleKey.Escape == key.Key)
                    {
                        loop = false;
                    }
                    if (ConsoleKey.I == key.Key)
                    {
                        _papi.SetDpsInputData(boardNumber, inputtest, (byte)inputtest.Length, ref byState);
                        Console.WriteLine("Data set --> State: " + byState.ToString());
                    }
                    if (ConsoleKey.O == key.Key)
                    {
                        // GetDpsOutputData takes byLen and byState by ref and may change them, so
                        // both are reset before every read to offer the full 180-byte buffer
                        // again.
                        byLen = Global.DPS_DEFAULT_INPUT_LEN;
                        byState = 0;
                        _papi.GetDpsOutputData(boardNumber, ref outputData, ref byLen, ref byState);
                        Console.WriteLine("InputData: " + byState.ToString());
                        // The loop stops at whichever is smaller, the reported length or the
                        // buffer size, so a reported length above 180 cannot index past outputData.
                        for (ushort i = 0; i < byLen && i < outputData.Length; i++)
                        {
                            Console.Write(outputData[i].ToString() + " / ");
                        }
                    }
                }
                catch (CPapiException ex)
                {
                    Console.WriteLine("Papi Error: " + ex.Error + " " + ex.StackTrace);
                }
            }
            #endregion

            #region RETURN
            // The listener is aborted first, so its receive loop is stopped before End closes the
            // board.
            _ResponseThread.Abort();
            Console.WriteLine("ENDE ...");
            End(boardNumber);
            #endregion
        }

        #region GetStatus
        /// <summary>
        /// The request carries an empty C_DPS_GET_STATUS_CON_IND. The status fields are printed
        /// only by ListenerThread, when the matching confirmation is received.
        /// </summary>
        private static void GetStatus()
        {
            #region create ServiceDescriptor for DpsGetStatus
            C_PROFI_SERVICE_DESCR serviceDescriptor = new C_PROFI_SERVICE_DESCR();
            serviceDescriptor.Layer = (byte)LayerIdentifier.Dps;
            serviceDescriptor.Service = (byte)DPSService.GetStatus;
            serviceDescriptor.Primitive = (byte)ServicePrimitive.Req;

            // Data
            C_DPS_GET_STATUS_CON_IND profiDpsGetStatus = new C_DPS_GET_STATUS_CON_IND();
            #endregion

            #region Send request
            try
            {
                _papi.SendServiceRequestResponse(boardNumber, serviceDescriptor, profiDpsGetStatus);
                Console.WriteLine("Status Request sent ...");
            }
            catch (CPapiException ex)
            {
                Console.WriteLine("Papi Error: " + ex.Error + " " + ex.StackTrace);
            }
            #endregion
        }
        #endregion

        #region Init/End
        public static bool Init(byte boardnr, uint readTO, uint writeTO)
        {
            try
            {
                // _papi is created only on the first call, and later Init calls reuse the same
                // instance.
                if (null == _papi) _papi = new CPapi();
                _papi.Init(boardnr, readTO, writeTO);
                return true;
            }
            catch (CPapiException ex)
            {
                Console.WriteLine("Papi Error: " + ex.Error + " " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns false after printing a CPapiException. Main ignores the result because the
        /// program is ending anyway.
        /// </summary>
        public static bool End(byte boardnr)
        {
            //Stop
            try
            {                
                _papi.End(boardnr);
                return true;
            }
            catch (CPapiException ex)
            {
                Console.WriteLine("Papi Error: " + ex.Error + " " + ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region Thread-Handling
        /// <summary>
        /// The loop never returns on its own, and only Main's Abort ends it. It receives one
        /// confirmation or indication per pass and picks the handler by the exact runtime type of
        /// its Data.
        /// </summary>
        public static void ListenerThread()
        {
            Console.WriteLine("Listener Thread started");
            while (true)
            {
                // Resetting to null on every pass means a failed receive is not handled as a
                // repeat of the previous result.
                ServiceConfirmationIndication serviceRes = null;
                try
                {
                    serviceRes = _papi.ReceiveServiceConfirmIndication(boardNumber);
                }
                catch (CPapiException ex)
                {
                    Console.WriteLine("Papi Error: " + ex.Error + " " + ex.StackTrace);
                }
                if (serviceRes != null)
                {
                    if (serviceRes.IsConInd)
                    {
                        Console.WriteLine("Confirmation/Indication received!");
                        #region InitSlave Response
                        // Exact type equality is used here, so a subclass of C_DPS_INIT_SLAVE_CON
                        // would not match. Data of any type not checked in this method is ignored
                        // after the generic message.
                        if(serviceRes.ServiceDescriptor.Data.GetType() == typeof(C_DPS_INIT_SLAVE_CON))
                        {
                            // A positive result with a Status other than OK prints only "Result
                            // Pos". Status and remaining frame memory are printed below for both
                            // positive and negative results.
                            if (serviceRes.ServiceDescriptor.Result == (byte)ServiceResult.Pos)
                            {
                                Console.WriteLine("Result Pos");
                                if (((C_DPS_INIT_SLAVE_CON)serviceRes.ServiceDescriptor.Data).Status == (byte)DPSServiceResult.OK)
                                {
                                    Console.WriteLine("Init Successful");
                                }
                            }
                            else
                            {
                                Console.WriteLine("Result Neg");
                            }
                            Console.WriteLine("Rec Status: " + ((C_DPS_INIT_SLAVE_CON)serviceRes.ServiceDescriptor.Data).Status);
                            Console.WriteLine("Rec RemMem: " + ((C_DPS_INIT_SLAVE_CON)serviceRes.ServiceDescriptor.Data).RemainingFrameMemory);
                        }
                        #endregion

                        #region GetStatus Response
                        // The result code is not checked for a status response, and every field is
                        // printed whatever it holds.
                        if (serviceRes.ServiceDescriptor.Data.GetType() == typeof(C_DPS_GET_STATUS_CON_IND))
                        {
                            Console.WriteLine("STATUS:");
                            Console.WriteLine("SlaveState: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).SlaveState);
                            Console.WriteLine("SlaveAdd: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).SlaveAdd);
                            Console.WriteLine("Status: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).Status);
                            Console.WriteLine("NumInputs: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).NumberInputs);
                            Console.WriteLine("NumOutputs: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).NumberOutputs);
                            Console.WriteLine("MasterAdd: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).MasterAdd);
                            Console.WriteLine("AwaitStartup: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).AwaitStartupInputs);
                            Console.WriteLine("CfgAwaitResp: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).CfgAwaitResponse);
                            Console.WriteLine("PrmAwaitResp: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).PrmAwaitResponse);
                            Console.WriteLine("DiagState: " + ((C_DPS_GET_STATUS_CON_IND)serviceRes.ServiceDescriptor.Data).DiagState);
                        }
                        #endregion
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Byte constants that size the slave's buffers and set its default configuration.
    /// </summary>
    class Global
    {
        /// <summary>
        /// Also sizes the output buffer and caps each output read in Main.
        /// </summary>
        public const byte DPS_DEFAULT_INPUT_LEN				= 180;
        public const byte DPS_DEFAULT_OUTPUT_LEN				= 180;
        public const byte  DPS_DEFAULT_CFG_DATA_LEN			= 32;
        public const byte DPS_DEFAULT_USR_PRM_DATA_LEN		= 3;
        public const byte DPS_DEFAULT_EXT_DIAG_DATA_LEN		= 32;
        public const byte DPS_DEFAULT_ADDRESS_DATA_LEN		= 28;

        /// <summary>
        /// Its length, 3, becomes CfgDataLen in the InitSlave request.
        /// </summary>
        public static byte[] DPS_DEFAULT_CFG_DATA =			{0x10, 0xD1, 0x21};
    }
}
