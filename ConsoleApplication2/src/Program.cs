/*
 * Console test program that sets up a Profi board through CPapi, sends an init request for the
 * onboard DP slave, and then handles single key presses until Escape. Keys can request status,
 * write eight sample bytes, or read data back. Main sets up the shared static _papi through Init
 * and then starts ListenerThread. That thread polls for confirmations and indications and prints
 * them, so replies to requests sent by Main and GetStatus show up on that thread and not at the
 * call site. Init must succeed before any other call, because every method uses _papi. On Escape,
 * Main aborts the listener and closes the channel with End.
 */
using System;
using System.Linq;
using PapiWrapper;
using PapiWrapper.Common;
using PapiWrapper.Dps;
using System.Threading;


namespace ConsoleApplication2
{
    class Program
    {
        /// <summary>
        /// Shared handle created by Init and then used by both Main's thread and ListenerThread. No
        /// lock guards it.
        /// </summary>
        private static CPapi _papi;
        /// <summary>
        /// Board index passed to every CPapi call, including the ones ListenerThread makes.
        /// </summary>
        private static byte boardNumber;
        private static uint readTimeout;
        private static uint writeTimeout;
        /// <summary>
        /// Kept only so Main can abort the listener at shutdown, since ListenerThread never leaves
        /// its loop.
        /// </summary>
        private static Thread _ResponseThread;
        

        /// <summary>
        /// Just a Test Application for receiving/sending Papi Service Requests
        /// </summary>
        /// <param name="args">not used</param>
        static void Main(string[] args)
        {        
            //Init
            boardNumber = 0;
            // Both timeouts are 1000 ms and are passed only to Init.
            readTimeout = 1000;
            writeTimeout = 1000;

            //some packet descriptions
            C_PROFI_SERVICE_DESCR servDescr = new C_PROFI_SERVICE_DESCR();
            C_DPS_INIT_SLAVE_REQ initReq = new C_DPS_INIT_SLAVE_REQ();
         
            //init the profi board
            if (!Init(boardNumber, readTimeout, writeTimeout))
            {
                // Waits for console input so the error text stays visible before the program
                // exits.
                Console.Read();
                return;
            }


            //start listener for answer packes
            _ResponseThread = new Thread(new ThreadStart(ListenerThread));
            // Started before the init request is sent, so the listener is already polling when
            // that request's confirmation can arrive.
            _ResponseThread.Start();

            //INIT SLAVE REQUEST for onboard DP-Slave
            servDescr.Layer = (byte)LayerIdentifier.Dps;
            // The descriptor selects the Dps layer, the InitSlave service and the Req primitive.
            // ListenerThread recognises the reply by the runtime type of its Data, not by these
            // fields.
            servDescr.Service = (byte)DPSService.InitSlave;
            servDescr.Primitive = (byte)ServicePrimitive.Req;
            //Fill Init-Pkg
            initReq.SlaveAdd = 0x05;
            initReq.MinTsdr = 0x0B;
            initReq.AutoCfgResponse = 0xFF;
            initReq.AutoPrmResponse = 0xFF;
            initReq.AutoStartupInputs = 0xFF;
            initReq.SyncModeSupported = 0xFF;
            initReq.FreezeModeSupported = 0xFF;
            initReq.SetSlaveAddSupported = 0xFF;
            // The size limits come from Global: 180 input, 180 output, 32 config, 3 user
            // parameter, 32 extended diagnosis and 28 address bytes.
            initReq.MaxInputDataLen = Global.DPS_DEFAULT_INPUT_LEN;
            initReq.MaxOutputDataLen = Global.DPS_DEFAULT_OUTPUT_LEN;
            initReq.MaxCfgDataLen = Global.DPS_DEFAULT_CFG_DATA_LEN;
            initReq.MaxUsrPrmDataLen = Global.DPS_DEFAULT_USR_PRM_DATA_LEN;
            initReq.MaxExtDiagDataLen = Global.DPS_DEFAULT_EXT_DIAG_DATA_LEN;
            initReq.MaxAddressDataLen = Global.DPS_DEFAULT_ADDRESS_DATA_LEN;
            initReq.IdentNumber = 0x0B35;
            initReq.UserWatchdogTimeout = 0;
            initReq.Reserved[0] = 0;
            initReq.Reserved[1] = 0;
            initReq.Reserved[2] = 0;
            initReq.Reserved[3] = 0;
            // Derived from the array's length (1 with the current Global data), so CfgDataLen
            // stays in step with CfgData when that array changes.
            initReq.CfgDataLen = (byte)Global.DPS_DEFAULT_CFG_DATA.Length;
            initReq.EnhancedInitDataLen = 0;
            initReq.CfgData = Global.DPS_DEFAULT_CFG_DATA;
          
            //Transmit the INIT Packet
            try
            {
                // A failed send is only printed, and the program still enters the key loop.
                _papi.SendServiceRequestResponse(boardNumber, servDescr, initReq);
                Console.WriteLine("Request sent ...");                
            }
            catch (CPapiException exp)
            {
                Console.WriteLine(string.Format("Papi Error: {0} {1}", exp.Error, exp.StackTrace));
            }

            // Eight bytes written by both the D key (SetDpsInputData) and the F key (SetData).
            byte[] sampleData = {0x01,0xFF,0x02,0x03,0x01,0xFF,0x02,0x03};
            ushort adr = 0;

            // out_data holds 180 bytes. The print loops index it up to len or dataLen after each
            // read, so those values must not exceed 180.
            byte len = 180;
            byte[] out_data = new byte[len];
            ushort dataLen = 8;
            // Passed by ref to SetDpsInputData and GetDpsOutputData, then printed.
            byte state = 0;
          

            bool loop = true;
            //loop "forever"
            while (loop)
            {
                try
                {
                    // Each key is checked on its own, and keys matching no branch are ignored.
                    // ReadKey also echoes the key.
                    ConsoleKeyInfo c = Console.ReadKey();
                    // Only sends the request; the status fields are printed later by
                    // ListenerThread.
                    if (c.Key == ConsoleKey.E) { Console.WriteLine("Get Status"); GetStatus(); }
                    if (c.Key == ConsoleKey.Escape) loop = false;
                    //write data to local dps
                    if (c.Key == ConsoleKey.D)
                    {
                        // The length fits in a byte: 8.
                        _papi.SetDpsInputData(boardNumber, sampleData, (byte)sampleData.Length, ref state);
                        Console.WriteLine("Data set --> State: " + state);

                    }
                    if (c.Key == ConsoleKey.F)
                    {
                        adr = 0;
                        // This writes the same 8 sample bytes at address 0 in the DP slave IO image;
                        // the O key reads back from that same area and address.
                        _papi.SetData(boardNumber, (byte)DataImage.IdDPSlaveIo, adr, (ushort)sampleData.Length, sampleData);
                        Console.WriteLine("Data set --> State: " + state);
                    }
                    //read data from local dps
                    if (c.Key == ConsoleKey.I)
                    {
                        // len is passed by ref and may come back changed, so it is reset to 180
                        // before each read.
                        len = Global.DPS_DEFAULT_INPUT_LEN;
                        // Cleared so the printed value comes from this call.
                        state = 0;
                        _papi.GetDpsOutputData(boardNumber, ref out_data, ref len, ref state);  
                        Console.WriteLine("InputData: "+ state);
                        for (ushort i = 0; i < len; i++)
                        {
                            Console.Write(out_data[i] + " / ");
                        }
                        
                    }

                    if (c.Key == ConsoleKey.O)
                    {
                        adr = 0;
                        // dataLen is passed by ref and is reset to 8 before each read, so each read
                        // asks for exactly the 8 bytes the F key writes to the same area and
                        // address.
                        dataLen = 8;
                        _papi.GetData(boardNumber, (byte)DataImage.IdDPSlaveIo, adr, ref dataLen, ref out_data);
                        Console.WriteLine("InputData: ");
                        // Prints as many bytes as the call reported in dataLen.
                        for (ushort i = 0; i < dataLen; i++)
                        {
                            Console.Write(out_data[i] + " / ");
                        }

                    }

                }
                catch (CPapiException exp)
                {
                    // An error in any key branch is printed and the loop keeps waiting for keys.
                    Console.WriteLine(string.Format("Papi Error: {0} {1}", exp.Error, exp.StackTrace));
                }


            }
            //cleanup
            _ResponseThread.Abort();
            Console.WriteLine("ENDE ...");
            // The bool result of End is ignored here.
            End(boardNumber);

        }

       
        /// <summary>
        /// Sends a GetStatus request whose payload is an empty C_DPS_GET_STATUS_CON_IND.
        /// ListenerThread prints the reply when its Data has that same type.
        /// </summary>
        static void GetStatus()
        {
            C_PROFI_SERVICE_DESCR servDescr = new C_PROFI_SERVICE_DESCR();
         
            servDescr.Layer = (byte)LayerIdentifier.Dps;
            servDescr.Service = (byte)DPSService.GetStatus;
            servDescr.Primitive = (byte)ServicePrimitive.Req;
            C_DPS_GET_STATUS_CON_IND statusReq = new C_DPS_GET_STATUS_CON_IND();

            try
            {
                _papi.SendServiceRequestResponse(boardNumber, servDescr, statusReq);
                Console.WriteLine("Status Request sent ...");
            }
            catch (CPapiException exp)
            {
                Console.WriteLine(string.Format("Papi Error: {0} {1}", exp.Error, exp.StackTrace));
            }
        }


        
        /// <summary>
        /// Init the Profi and opens a communication channel
        /// </summary>
        /// <param name="boardnr">Board Number which is to init</param>
        /// <param name="readTO">read timeout in ms</param>
        /// <param name="writeTO">write timeout in ms</param>
        /// <returns>init ok or not</returns>
        public static bool Init(byte boardnr, uint readTO, uint writeTO)
        {
            try
            {
                // Creates CPapi only on the first call; later calls reuse it and call Init on it
                // again.
                if (_papi == null)
                    _papi = new CPapi();
                // Only CPapiException is caught, so any other exception reaches the caller.
                _papi.Init(boardnr, readTO, writeTO);

                return true;
            }
            catch (CPapiException ex)
            {
                Console.WriteLine(string.Format("Papi Error: {0} {1}", ex.Error, ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Closes the communication channel of a profi board
        /// </summary>
        /// <param name="boardnr">Board Number which is to end</param>
        /// <returns>end ok or not</returns>
        public static bool End(byte boardnr)
        {
            try
            {
                // Relies on Init having created _papi; Main calls End only after Init returned
                // true.
                _papi.End(boardnr);

                return true;
            }
            catch (CPapiException ex)
            {
                Console.WriteLine(string.Format("Papi Error: {0} {1}", ex.Error, ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Loops without end: it receives one item per pass and dispatches on the exact runtime
        /// type of ServiceDescriptor.Data. Since it compares with GetType(), a subclass of either
        /// type is not matched.
        /// </summary>
        public static void ListenerThread()
        {
            Console.WriteLine("Listener Thread started");
            while (true)
            {
                // If this returns null or throws, the loop polls again at once.
                ServiceConfirmationIndication indication = null;
                try
                {
                    indication = _papi.ReceiveServiceConfirmIndication(boardNumber);
                }
                catch (CPapiException ex)
                {
                    Console.WriteLine(string.Format("Papi Error: {0} {1}", ex.Error, ex.StackTrace));
                }
                if (indication != null)
                {
                    // Items with IsConInd false fall into the empty else and are dropped.
                    if (indication.IsConInd)
                    {
                        Console.WriteLine("Confirmation/Indication received!");

                        if (indication.ServiceDescriptor.Data.GetType() == typeof(C_DPS_INIT_SLAVE_CON))
                        {
                            // "Init Successful" needs both a Pos result and an OK status. Any
                            // non-Pos result prints "Result Neg".
                            if (indication.ServiceDescriptor.Result == (byte)ServiceResult.Pos)
                            {
                                Console.WriteLine("Result Pos");
                                if (((C_DPS_INIT_SLAVE_CON)indication.ServiceDescriptor.Data).Status == (byte)DPSServiceResult.OK)
                                {
                                    Console.WriteLine("Init Successful");
                                }
                            }
                            else
                            {
                                Console.WriteLine("Result Neg");
                            }
                            // Status and remaining frame memory are printed whether the result was
                            // positive or not.
                            Console.WriteLine("Rec Status: " + ((C_DPS_INIT_SLAVE_CON)indication.ServiceDescriptor.Data).Status.ToString());
                            Console.WriteLine("Rec RemMem: " + ((C_DPS_INIT_SLAVE_CON)indication.ServiceDescriptor.Data).RemainingFrameMemory.ToString());
                            
                        }
                        // A plain if, not else-if, but Data has only one runtime type, so at most
                        // one branch runs.
                        if (indication.ServiceDescriptor.Data.GetType() == typeof(C_DPS_GET_STATUS_CON_IND))
                        {
                            Console.WriteLine("STATUS:");
                            Console.WriteLine("SlaveState: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).SlaveState.ToString());
                            Console.WriteLine("SlaveAdd: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).SlaveAdd.ToString());
                            Console.WriteLine("Status: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).Status.ToString());
                            Console.WriteLine("NumInputs: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).NumberInputs.ToString());
                            Console.WriteLine("NumOutputs: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).NumberOutputs.ToString());
                            Console.WriteLine("MasterAdd: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).MasterAdd.ToString());
                            Console.WriteLine("AwaitStartup: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).AwaitStartupInputs.ToString());
                            Console.WriteLine("CfgAwaitResp: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).CfgAwaitResponse.ToString());
                            Console.WriteLine("PrmAwaitResp: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).PrmAwaitResponse.ToString());
                            Console.WriteLine("DiagState: " + ((C_DPS_GET_STATUS_CON_IND)indication.ServiceDescriptor.Data).DiagState.ToString());
                        }
                    }
                    else
                    {
                        //Neither Confirmation nor Indication: could be Mailbox data or error
                    }
                }
            }
                
        }
    }

    /// <summary>
    /// Default lengths and config bytes used to fill the init request in Main.
    /// </summary>
    internal class Global
    {
        public const byte DPS_DEFAULT_INPUT_LEN = 180;
        public const byte DPS_DEFAULT_OUTPUT_LEN = 180;
        public const byte DPS_DEFAULT_CFG_DATA_LEN = 32;
        public const byte DPS_DEFAULT_USR_PRM_DATA_LEN = 3;
        public const byte DPS_DEFAULT_EXT_DIAG_DATA_LEN = 32;
        public const byte DPS_DEFAULT_ADDRESS_DATA_LEN = 28;
        /// <summary>
        /// A static mutable array, and Main assigns this same instance to initReq.CfgData.
        /// </summary>
        public static byte[] DPS_DEFAULT_CFG_DATA = new byte[1] { (byte)'s' };

    }
}
