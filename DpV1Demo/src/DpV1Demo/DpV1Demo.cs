using System;
using System.Threading;
using GlobalModule;

namespace DpV1Demo
{
    /// <summary>
    /// This class implements the object oriented main routine
    /// </summary>
    public class DpV1Demo
    {
        #region members

        /// <summary>
        /// Member that holds a Global class instance
        /// </summary>
        private GlobalModule.Global _global;

        /// <summary>
        /// Represents a keyboard thread holding control through threads
        /// </summary>
        public Thread _keyboardThread;

        /// <summary>
        /// Represents a read service interface thread holding control through threads
        /// </summary>
        private Thread _readServiceInterfaceThread;

        /// <summary>
        /// Represents a basic managment service thread holding control through threads
        /// </summary>
        private Thread _basicManagementThread;

        /// <summary>
        /// Holds a static DpV1Demo class instance
        /// </summary>
        private static DpV1Demo _instance;

        /// <summary>
        /// Used to control service handles belonging to the read service interface thread
        /// </summary>
        private static WaitHandle[] _waitReadServiceHandles;

        /// <summary>
        /// Determines the status, whether the Profibus communication is terminated
        /// </summary>
        private static bool bStopped = false;

        /// <summary>
        ///  Represents the field for the baud rate value written by the user as a conmmand line argument
        /// </summary>
        private static int commandSetBaudrate = 0;
        #endregion members

        #region ctor

        /// <summary>
        /// Class constructor
        /// </summary>
        private DpV1Demo()
        {
            // Only this constructor reads the Global instance; the rest of the class goes through
            // static Global members.
            _global = GlobalModule.Global.Instance;

            // The order of the handles fixes the WaitAny result codes: 0 is EwhRead and 1 is
            // EwhExit. When both are signalled, WaitAny returns the lowest index, so a pending
            // read is serviced before the exit is seen.
            _waitReadServiceHandles = new WaitHandle[2] { GlobalModule.Global.EwhRead, GlobalModule.Global.EwhExit };
        }

        #endregion ctor

        #region singleton

        /// <summary>
        ///  Singleton pattern enables a class to have only one instance
        /// </summary>
        public static DpV1Demo Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created lazily on first access. The constructor captures EwhRead and
                    // EwhExit, so Global must be usable before Instance is first read.
                    _instance = new DpV1Demo();
                }
                return _instance;
            }
        }
        #endregion singleton

        /// <summary>
        /// Represents the CommandSetBaudrate property that reads and writes the baud rate value, 
        /// that is used for a profibus communitaion establishment
        /// </summary>
        public static int CommandSetBaudrate
        {
            get { return commandSetBaudrate ; }
            set { commandSetBaudrate  = value ; }
        }

        #region public methods
        /// <summary>
        /// Main Method for DpV1 Demo
        /// </summary>
        public void Run(string[] args)
        {
            // InitDpV1Demo sets the default baud rate before ParseCommandLine runs, so a -r option
            // overrides it. If InitDpV1Demo fails, nothing below runs; if ParseCommandLine fails,
            // only TerminateDpV1Demo does.
            if (InitDpV1Demo())
            {
                // parse the command line arguments 
                if (ParseCommandLine(args))
                {
                    // show some output
                    ShowProgramInfo();

                    // 
                    // Init layer 2
                    //
                    InitFmbLayer();

                    //
                    // open PROFIBUS driver API
                    //    
                    if (!OpenProfibusApi(2000, 0))
                    {
                        // Teardown on failure matches the normal exit, except that
                        // CloseProfibusApi is not called because PapiInit did not succeed.
                        GlobalModule.Global.OutputString("Initializing PROFIBUS controller failed.");

                        //
                        // stop Profibus communication
                        //
                        DpModule.DpLayer.Instance.TerminateDpLayer();

                        //
                        // stop Profibus communication
                        //
                        FmbModule.FmbLayer.Instance.TerminateFmbLayer();

                        //
                        // reset the Profibus card and close the logger and error handler
                        //
                        TerminateDpV1Demo();
                        return;
                    }                    

                    // show some output
                    ShowReleaseInfo();

                    //
                    // create threads to perform multi threaded communication with
                    // the Profibus controller
                    //
                    _keyboardThread = new Thread(KeyboardThread);
                    // Threads are foreground by default, and Run blocks on all three joins below,
                    // so the process stays alive until each thread has returned.
                    _readServiceInterfaceThread = new Thread(ReadServiceInterfaceThread);
                    _basicManagementThread = new Thread(FmbModule.FmbLayer.Instance.BasicManagementThread);
                    
                    //
                    // start threads
                    //
                    _readServiceInterfaceThread.Start();
                    // The keyboard thread starts last and then waits a further 4 s before showing
                    // the menu, so reading and management are already running when the first
                    // command can be issued.
                    _basicManagementThread.Start();
                    _keyboardThread.Start();
        

                    //
                    // wait for threads to terminate
                    //
                    _keyboardThread.Join();
                    // The keyboard thread ends first, on Q or X, after setting bStopped and
                    // EwhExit, which ends the read service thread. The layers below are terminated
                    // only after all joins, so no thread still uses them.
                    _readServiceInterfaceThread.Join();
                    _basicManagementThread.Join();

                    //
                    // stop Profibus communication
                    //
                    DpModule.DpLayer.Instance.TerminateDpLayer();

                    //
                    // stop Profibus communication
                    //
                    FmbModule.FmbLayer.Instance.TerminateFmbLayer();

                    //
                    // disconnect from PROFIBUS driver API
                    //
                    CloseProfibusApi();

                    //
                    // reset the Profibus card and close the logger and error handler
                    //
                    TerminateDpV1Demo();
                }
                else
                {
                    // close the logger and error handler
                    TerminateDpV1Demo();
                }
            }
            return;
        }
        #endregion public methods

        #region helper methods

        /// <summary>
        /// Parse command line
        /// </summary>
        private bool ParseCommandLine(string[] args)
        {
            int argc = args.Length;            

            // More than four arguments only prints the usage.
            if (argc > 4)
            {
                ShowCommandLineUsage(args[0]);
                return false;
            }

            byte number;
            for (int i = 0; i < argc; i++)
            {
                // Any argument beginning with -b or -m is taken as board or master when the rest
                // of it parses as a byte. An empty or non-numeric rest, or a value above 255,
                // falls through to the usage below.
                if (args[i].StartsWith("-b") && Byte.TryParse(args[i].Remove(0, 2), out number))
                {
                    GlobalModule.Global.BoardNumber = number;
                }
                else if (args[i].StartsWith("-m") && Byte.TryParse(args[i].Remove(0, 2), out number))
                {
                    GlobalModule.Global.MasterAddr = number;
                }
                else if (args[i] == "-r0")
                {
                    CommandSetBaudrate = 0;					//  9.6 kBaud
                }
                else if (args[i] == "-r1")
                {
                    CommandSetBaudrate = 1; 				  // 19.2 kBaud
                }
                else if (args[i] == "-r2")
                {
                    CommandSetBaudrate = 2; 		  		 // 93.75 kBaud
                }
                else if (args[i] == "-r2PF")
                {
                    // Code 12 is a second 93.75 kBaud setting, listed separately by
                    // ShowProgramInfo; no option yields code 10.
                    CommandSetBaudrate = 12;
                }
                else if (args[i] == "-r3")
                {
                    CommandSetBaudrate = 3;                  // 187.5 kBaud
                }
                else if (args[i] == "-r4")
                {
                    CommandSetBaudrate = 4;			        //  500 kBaud
                }
                else if (args[i] == "-r5")
                {
                    CommandSetBaudrate = 5; 			       //  750 kBaud
                }
                else if (args[i] == "-r6")
                {
                    CommandSetBaudrate = 6; 			       // 1.5 MBaud
                }
                else if (args[i] == "-r7")
                {
                    CommandSetBaudrate = 7; 			       //  3 MBaud
                }
                else if (args[i] == "-r8")
                {
                    CommandSetBaudrate = 8; 			       //  6 MBaud
                }
                else if (args[i] == "-r9")
                {
                    CommandSetBaudrate = 9; 			       // 12 MBaud
                }
                else if (args[i] == "-rB")
                {
                    // Baud options match exactly, so "-r10" or "-rb" falls through to the last
                    // branch and is rejected.
                    CommandSetBaudrate = 11;                      // 45.45 kBaud
                }
                else if ((args[i].Contains("-h")) || 
                         (args[i].Contains("-?")) || 
                         (args[i][0] == '-'))
                {
                    // Any unmatched argument that starts with '-' stops parsing. Arguments without
                    // a leading '-', such as a bin file name, are skipped silently.
                    ShowCommandLineUsage(args[0]);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prints the command line usage
        /// </summary>
        private void ShowCommandLineUsage(string pProgramPath)
        {
            //
            // print usage instructions
            //
            Console.WriteLine("usage: [-b<BoardNumber>] [-m<MasterAddress>] [-r<baudrate>] [binfile]\n");
            Console.WriteLine("       -b       use PROFIBUS board with \"Board Number\"\n");
            Console.WriteLine("       -m       master address \n");
            Console.WriteLine("       -r       baudrate  (default 1.5 MBaud)                   \n");
            Console.WriteLine("                -r0 (  9.6 kBaud)   -r1 ( 19.2 kBaud)   -r2   (93.75 kBaud) \n");
            Console.WriteLine("                                                        -r2PF (93.75 kBaud Pepperl&Fuchs) \n");
            Console.WriteLine("                -r3 (187.5 kBaud)   -r4 (  500 kBaud)   -r6   (  1.5 MBaud) \n");
            Console.WriteLine("                -r7 (    3 MBaud)   -r8 (    6 MBaud)   -r9   (   12 MBaud) \n");
            Console.WriteLine("       -h -?    show this message\n");
            Console.WriteLine("\n");
        }

        /// <summary>
        /// Prints the program information
        /// </summary>
        private void ShowProgramInfo()
        {
            GlobalModule.Global.OutputString("DpV1Demo V5.46 Copyright (C) CALRITO Industrial Automation GmbH 2011-2012");
            GlobalModule.Global.OutputString(string.Format("Board Number:     {0}", Global.BoardNumber));
            GlobalModule.Global.OutputString(string.Format("Master Address:   {0}", Global.MasterAddr));

            // These cases must stay in step with the codes ParseCommandLine assigns. The default
            // is reached only if CommandSetBaudrate is set to some other value elsewhere.
            switch (CommandSetBaudrate)
            {
                case 0:
                    GlobalModule.Global.OutputString("Baudrate:         9.6 kBaud");
                    break;
                case 1:
                    GlobalModule.Global.OutputString("Baudrate:         19.2 kBaud");
                    break;
                case 2:
                    GlobalModule.Global.OutputString("Baudrate:         93.75 kBaud");
                    break;
                case 3:
                    GlobalModule.Global.OutputString("Baudrate:         187.5 kBaud");
                    break;
                case 4:
                    GlobalModule.Global.OutputString("Baudrate:         500 kBaud");
                    break;
                case 5:
                    GlobalModule.Global.OutputString("Baudrate:         750 kBaud");
                    break;
                case 6:
                    GlobalModule.Global.OutputString("Baudrate:         1.5 MBaud");
                    break;
                case 7:
                    GlobalModule.Global.OutputString("Baudrate:         3 MBaud");
                    break;
                case 8:
                    GlobalModule.Global.OutputString("Baudrate:         6 MBaud");
                    break;
                case 9:
                    GlobalModule.Global.OutputString("Baudrate:         12 MBaud");
                    break;
                case 11:
                    GlobalModule.Global.OutputString("Baudrate:         45.45 kBaud");
                    break;
                case 12:
                    GlobalModule.Global.OutputString("Baudrate:         93.75 kBaud Pepperl&Fuchs");
                    break;
                default:
                    GlobalModule.Global.OutputString("wrong Baudrate");
                    break;
            }
        }

        /// <summary>
        /// Initializes the Profibus communication 
        /// </summary>
        private void InitFmbLayer()
        {

            // Reads the backing field directly, which holds the same value as CommandSetBaudrate:
            // 6 unless a -r option changed it.
            FmbModule.FmbLayer.Instance.InitFmbLayer(commandSetBaudrate);

        }

        /// <summary>
        /// Initializes the Profibus controller
        /// </summary>
        private bool InitDpV1Demo()
        {
            // 6 is 1.5 MBaud, the default named in the usage text.
            CommandSetBaudrate = 6;

            //
            // Opens the PAPI and Logger 
            //
            bool bResult = Global.OpenPapiAndLogger();
            // Output lines are tagged per thread; each thread sets its own tag (MAIN, KEY, RDSRV)
            // before it writes.
            if (bResult)
            {
                //
                // set the current thread to the main thread
                //
                GlobalModule.Global.OutputSetThreadIdString(" MAIN");
            }
            return bResult;
        }

        /// <summary>
        /// KeyboardThread
        /// </summary>
        private void KeyboardThread()
        {
            ConsoleKeyInfo key;

            GlobalModule.Global.OutputSetThreadIdString("  KEY");
            GlobalModule.Global.OutputString("KeyboardThread started");
            //
            // wait for FMB communication to establish
            //
            System.Threading.Thread.Sleep(4000);
            //
            // print program option instructions
            //
            System.Console.WriteLine("");
            System.Console.WriteLine(" <I> ....... Initialize Connection");
            System.Console.WriteLine(" <R> ....... Read Object in Slave ");
            System.Console.WriteLine(" <W> ....... Write Object in Slave");
            System.Console.WriteLine(" <A> ....... Abort Connection     ");
            System.Console.WriteLine(" <X> ....... Exit                 ");

            // The loop ends only on Q or X. Both bStopped and EwhExit are set there: the flag is
            // checked between waits, and the event wakes a wait that is already pending.
            while (true)
            {
                // accept key input
                key = System.Console.ReadKey(true);

                // stop, if user pressed Q or X
                if ((key.KeyChar == 'Q') ||
                    (key.KeyChar == 'X') ||
                    (key.KeyChar == 'q') ||
                    (key.KeyChar == 'x'))
                {
                    // stop thread
                    bStopped = true;

                    // set termination event
                    GlobalModule.Global.EwhExit.Set();
                    break;
                }

                //
                // switch through the user input; execute corresponding method
                //
                byte slot;
                byte idx;
                byte slaveAdr;
                byte length;

                if ((key.KeyChar == 'I') || (key.KeyChar == 'i'))
                {
                    //
                    // query slave address; call init method
                    //
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" Initiate ... ");
                    System.Console.Write(" Enter slave address ");
                    // The TryParse results are ignored. Empty, non-numeric or out-of-range input,
                    // such as 256 for a byte or 70000 for the timeout, leaves 0, and 0 is then
                    // sent.
                    Byte.TryParse(System.Console.ReadLine(), out slaveAdr);
                    System.Console.Write(" Enter send timeout  ");
                    UInt16 sendTimeout;
                    UInt16.TryParse(System.Console.ReadLine(), out sendTimeout);

                    //
                    // send the initiate request
                    //
                    if (!DpModule.DpLayer.Instance.DpC2InitiateReq(slaveAdr, sendTimeout))
                    {
                        //
                        // display the error code
                        //
                        GlobalModule.Global.DisplayLastError();
                    }
                }
                else if ((key.KeyChar == 'R') || (key.KeyChar == 'r'))
                {
                    //
                    // query slave address, slot number, idx, and number of read bytes; call read method
                    //
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" Read ... \n");
                    System.Console.Write(" Enter slave address ");
                    Byte.TryParse(System.Console.ReadLine(), out slaveAdr);
                    System.Console.Write(" Enter slot number   ");
                    Byte.TryParse(System.Console.ReadLine(), out slot);
                    System.Console.Write(" Enter index         ");
                    Byte.TryParse(System.Console.ReadLine(), out idx);
                    System.Console.Write(" Enter bytes to read ");
                    Byte.TryParse(System.Console.ReadLine(), out length);

                    DpModule.DpLayer.Instance.DpC2ReadReq(slaveAdr, slot, idx, length);
                }
                else if ((key.KeyChar == 'W') || (key.KeyChar == 'w'))
                {
                    //
                    // query slave address, slot number, idx, and number of write bytes; call write method
                    //
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" Write ... \n");

                    System.Console.Write(" Enter slave address ");
                    Byte.TryParse(System.Console.ReadLine(), out slaveAdr);
                    System.Console.Write(" Enter slot number   ");
                    Byte.TryParse(System.Console.ReadLine(), out slot);
                    System.Console.Write(" Enter index         ");
                    Byte.TryParse(System.Console.ReadLine(), out idx);
                    System.Console.Write(" Enter bytes to write ");
                    Byte.TryParse(System.Console.ReadLine(), out length);

                    DpModule.DpLayer.Instance.DpC2WriteReq(slaveAdr, slot, idx, length);
                }
                else if ((key.KeyChar == 'A') || (key.KeyChar == 'a'))
                {
                    // No prompts here; the abort request takes no parameters.
                    DpModule.DpLayer.Instance.DpC2AbortReq();
                }
                else if ((key.KeyChar == ' ') || (key.KeyChar == ' '))
                {
                    //
                    // print program option instructions
                    //
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" <I> ....... Initialize Connection ");
                    System.Console.WriteLine(" <R> ....... Read Object in Slave  ");
                    System.Console.WriteLine(" <W> ....... Write Object in Slave ");
                    System.Console.WriteLine(" <A> ....... Abort Connection      ");
                    System.Console.WriteLine(" <X> ....... Exit                  ");
                }
                else
                {
                    // Any other key is dropped without output, and the loop waits for the next
                    // key.
                    continue;
                }
            }
            //
            // terminate thread
            //
            GlobalModule.Global.OutputString("KeyboardThread terminated");

            // end thread
            return;
        }
        /// <summary>
        ///  Updates the user actions that refer to the communication status
        /// </summary>
        public void ReadServiceInterfaceThread()
        {
            GlobalModule.Global.OutputSetThreadIdString("RDSRV");
            GlobalModule.Global.OutputString("ReadServiceInterfaceThread started");

            GlobalModule.Global.CanReadServiceInterface = true;

            // The loop ends either through bStopped, checked every 10 ms at most, or through
            // EwhExit, index 1.
            while (!bStopped)
            {
                // set timeout to 10 ms because some data may arrive 
                // on the serial line after SrvcRd has been issued by 
                // the last ReadServiceInterface() call.
                int idx = WaitHandle.WaitAny(_waitReadServiceHandles, 10 , false);

                // service codes received?
                if (idx == 0)
                {
                    // Index 0 is EwhRead. A 10 ms timeout sets EwhRead, so the next WaitAny
                    // returns 0 at once and ReadServiceInterface runs even when no service was
                    // signalled. The interface is thus polled roughly every 10 ms, while the layer
                    // that got the last confirmation or indication has taken it.
                    if (GlobalModule.Global.CanReadServiceInterface)
                    {
                        GlobalModule.Global.ReadServiceInterface();
                    }
                }
                // termination event received?
                else if (idx == 1)
                {
                    // set termination event
                    GlobalModule.Global.EwhExit.Set();
                    // If EwhExit is an auto-reset event, WaitAny consumed its signal; setting it
                    // again before breaking leaves it signalled for any other thread waiting on
                    // it.
                    break;
                }
                // timeout
                else if (idx == WaitHandle.WaitTimeout)
                {
                    // issue SrvcRd
                    GlobalModule.Global.EwhRead.Set();
                }
            }

            GlobalModule.Global.OutputString("ReadServiceInterfaceThread terminated");
            return;
         }

        /// <summary>
        ///  Prints the firmware version as well as the release information
        /// </summary>
        public void ShowReleaseInfo()
        {
            // Each version string is cut to at most 50 characters. Math.Min keeps Substring within
            // bounds for shorter strings: for a 20-character string it takes Substring(0, 20).
            GlobalModule.Global.OutputString("PAPI Version:     " +
                GlobalModule.Global.GetPapiVersion().Substring(0, Math.Min(50, GlobalModule.Global.GetPapiVersion().Length)));

            GlobalModule.Global.OutputString("Firmware Version: " +
                GlobalModule.Global.GetFirmwareVersion().Substring(0, Math.Min(50, GlobalModule.Global.GetFirmwareVersion().Length)));

            GlobalModule.Global.OutputString("");
        }

        /// <summary>
        /// open PROFIBUS driver API
        /// </summary>
        private bool OpenProfibusApi(uint readTimeout, uint writeTimeout)
        {
            // Run passes 2000 as the read timeout and 0 as the write timeout.
            return (Global.PapiInit(Global.BoardNumber, readTimeout, writeTimeout));
        }

        /// <summary>
        /// close PROFIBUS driver API
        /// </summary>
        private void CloseProfibusApi()
        {
            Global.PapiEnd(Global.BoardNumber);
        }

        /// <summary>
        ///  Resets the Profibus card and closes the logger and error handler
        /// </summary>
        private void TerminateDpV1Demo()
        {
            GlobalModule.Global.OutputString("main thread terminated");

            // Always the last step of shutdown, on both the failure path and the normal path.
            GlobalModule.Global.CloseLoggerAndHandlers();
        }
        #endregion helper methods
    }
}
