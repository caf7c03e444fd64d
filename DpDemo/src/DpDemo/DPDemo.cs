using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PapiWrapper;
using PapiWrapper.Dp;
using HelperModule;
using GlobalModule;
using FmbModule;
using DpModule;

namespace DpDemo
{
  /// <summary>
  /// This class implements the DP demo code.
  /// Using input and output parameters for boardnumber, Master Address ...
  /// instead of loading a configuration file
  /// </summary>
  public class DPDemo
  {
    /***************************************/
    /********  DEMO DECLARATIONS     *******/
    /***************************************/
    #region Declaration

    private const uint INVALID_FILE_ATTRIBUTES = 0xFFFFFFFF;

    private Global _global;

    private string _binFilePath;

    // thread handles
    private Thread _keyboardThread;
    private Thread _readServiceInterfaceThread;
    private Thread _basicManagementThread;

    private static DPDemo _instance = null;

    public static DPDemo Instance
    {
      get
      {
        // The instance is created on first access.
        if (_instance == null) _instance = new DPDemo();
        return _instance;
      }
    }

    public static bool HasConfigFile { get; set; }

    /// <summary>
    /// creates instance of DPDemo
    /// </summary>
    private DPDemo()
    {
      _global = Global.Instance;
      // The order here fixes the WaitAny indexes: 0 is EwhRead and 1 is EwhExit.
      _waitReadServiceHandles = new WaitHandle[] { Global.EwhRead, Global.EwhExit };
    }

    public void Run(string[] args)
    {
      // If the PAPI or the logger cannot be opened, nothing else runs and no cleanup is attempted.
      if (!InitDpDemo()) return;

      ShowProgramInfo();

      // parse commandline
      if (!ParseCommandLine(args))
      {
        Global.CloseLoggerAndHandlers();
        return;
      }

      // init FMB layer
      InitFmbLayer();

      // open PROFIBUS board
      if (!OpenProfibusApi(2000, 0))
      {
        Global.OutputString("Initializing PROFIBUS controller failed.");
        // The open failed, so CloseProfibusApi is skipped and only the layers and demo resources
        // are torn down.
        DpLayer.Instance.TerminateDpLayer();
        FmbLayer.Instance.TerminateFmbLayer();
        TerminateDpDemo();
        return;
      }

      // download DP configuration
      if (HasConfigFile)
      {
        if (!ImportBinaryConfigurationFile(_binFilePath))
        {
          Global.OutputString("Import DP configuration parameters failed.");
          DpLayer.Instance.TerminateDpLayer();
          FmbLayer.Instance.TerminateFmbLayer();
          CloseProfibusApi();
          TerminateDpDemo();
          return;
        }
      }
      else
      {
        // set preconfigured slave parameters
        DpLayer.Instance.DpSetPreConfigSlaveParaSets();

      }

      ShowProgramParameter();

      // show PAPI and firmware version
      ShowReleaseInfo();

      // start keyboard thread
      _keyboardThread = new Thread(KeyboardThread);
      // The keyboard thread is the only one the user can stop. Quitting sets bStopped and EwhExit,
      // which the other threads are joined against below.
      _keyboardThread.Start();

      // create thread for reading from service interface
      _readServiceInterfaceThread = new Thread(ReadServiceInterfaceThread);

      // create thread for periodic basic management
      _basicManagementThread = new Thread(FmbLayer.Instance.BasicManagementThread);

      // start threads for read service interface and periodic PAPI calls
      _readServiceInterfaceThread.Start();
      _basicManagementThread.Start();

      // wait until keyboard thread has stopped
      _keyboardThread.Join();

      // wait until thread has stopped
      _readServiceInterfaceThread.Join();
      _basicManagementThread.Join();

      // shutdown DP layer
      DpLayer.Instance.TerminateDpLayer();

      // shutdown FMB layer
      FmbLayer.Instance.TerminateFmbLayer();

      // shutdown firmware
      CloseProfibusApi();

      // Event handles are closed only after all threads have been joined, so no thread is still
      // waiting on them.
      TerminateDpDemo();
    }
    #endregion

    /******************************************/
    /********  DECLARATIONS FOR THREADS *******/
    /******************************************/
    #region DeclarationThreads

    
    // bStopped = true  => stop all started threads
    private static bool bStopped = false;

    private static WaitHandle[] _waitReadServiceHandles = null;

    #endregion // declaration threads

    #region Parse Commandline

    private bool ParseCommandLine(string[] args)
    {
      int argc = args.Length;

      // check for the number of arguments
      if (argc > 4)
      {
        ShowCommandLineUsage(args[0]);
        return false;
      }

      byte number;
      for (int i = 0; i < argc; i++)
      {
        // A board number or master address that is not a number from 0 to 255 (for example -b300)
        // falls through to the usage below.
        if (args[i].StartsWith("-b") && Byte.TryParse(args[i].Remove(0, 2), out number))
        {
          Global.BoardNumber = number;
        }
        // master address
        else if (args[i].StartsWith("-m") && Byte.TryParse(args[i].Remove(0, 2), out number))
        {
          Global.MasterAddr = number;
        }
        // baudrate:   9.6 kBaud
        else if (args[i] == "-r0")
        {
          Global.Baudrate = 0;
        }
        // baudrate:  19.2 kBaud
        else if (args[i] == "-r1")
        {
          Global.Baudrate = 1;
        }
        // baudrate:  93.75 kBaud
        else if (args[i] == "-r2")
        {
          Global.Baudrate = 2;
        }
        // baudrate:  93.75 kBaud Pepperl&Fuchs mode
        else if (args[i] == "-r2PF")
        {
          // Baud codes are not sequential: -r2PF gives 12 and -rB gives 11. No switch produces 10,
          // and ShowProgramParameter reports unknown codes as "wrong Baudrate".
          Global.Baudrate = 12;
        }
        // baudrate: 187.5 kBaud
        else if (args[i] == "-r3")
        {
          Global.Baudrate = 3;
        }
        // baudrate:  500 kBaud
        else if (args[i] == "-r4")
        {
          Global.Baudrate = 4;
        }
        // baudrate:    750 kBaud
        else if (args[i] == "-r5")
        {
          Global.Baudrate = 5;
        }
        // baudrate:    1.5 MBaud
        else if (args[i] == "-r6")
        {
          Global.Baudrate = 6;
        }
        // baudrate:    3 MBaud
        else if (args[i] == "-r7")
        {
          Global.Baudrate = 7;
        }
        // baudrate:    6 MBaud
        else if (args[i] == "-r8")
        {
          Global.Baudrate = 8;
        }
        // baudrate:   12 MBaud
        else if (args[i] == "-r9")
        {
          Global.Baudrate = 9;
        }
        // baudrate:   45.45 kBaud
        else if (args[i] == "-rB")
        {
          Global.Baudrate = 11;
        }
        else if (args[i].Contains("-h") || args[i].Contains("-?") || args[i][0] == '-')
        {
          ShowCommandLineUsage(args[0]);
          return false;
        }
        else
        {
          // Every non-switch argument overwrites the path, so the last one wins.
          _binFilePath = args[i];
          HasConfigFile = true;
        }
      }

      if (!String.IsNullOrEmpty(_binFilePath))
      {
        // GetFileAttributes returns 0xFFFFFFFF when the path does not exist.
        if(Helper.GetFileAttributes(_binFilePath) == INVALID_FILE_ATTRIBUTES)
        {
          Global.OutputString(String.Format("The file \"{0}\" could not be found.", _binFilePath));
          return false;
        }
        else
        {
          HasConfigFile = true;
          return true;
        }
      }

      return true;

    }

    /// <summary>
    /// Shows how to use the command line switches.
    /// </summary>
    /// <param name="pProgramPath"></param>
    private void ShowCommandLineUsage(String pProgramPath)
    {
      Console.WriteLine("usage: [-b<BoardNumber>] [-m<MasterAddress>] [-r<baudrate>] [binfile]\n");

      Console.WriteLine("       -b       use PROFIBUS board with \"Board Number\"\n");

      Console.WriteLine("       -m       master address \n");

      Console.WriteLine("       -r       baudrate  (default 1.5 MBaud)                   \n");
      Console.WriteLine("                -r0 (  9.6 kBaud)   -r1 ( 19.2 kBaud)   -r2   (93.75 kBaud) \n");
      Console.WriteLine("                                                        -r2PF (93.75 kBaud Pepperl&Fuchs) \n");
      Console.WriteLine("                -r3 (187.5 kBaud)   -r4 (  500 kBaud)   -r6   (  1.5 MBaud) \n");
      Console.WriteLine("                -r7 (    3 MBaud)   -r8 (    6 MBaud)   -r9   (   12 MBaud) \n");

      Console.WriteLine("       -h -?    show this message\n");

      Console.WriteLine("       binfile  use binary PROFIBUS DP configuration file\n");

      Console.WriteLine("\n");
    }
    #endregion // parse commandline

    /***************************************************/
    /********  External Additional functions ***********/
    /***************************************************/
    #region AdditionalModuleFunktions

    private void ShowProgramInfo()
    {
      Global.OutputString("DpDemo V5.46 - Copyright (C) CALRITO Industrial Automation GmbH 2011-2012");
      Global.OutputString("");
    }

    private void ShowProgramParameter()
    {
      Global.OutputString("");
      Global.OutputString(String.Format("Board Number:     {0}", Global.BoardNumber));
      Global.OutputString(String.Format("Master Address:   {0}", Global.MasterAddr));
      switch (Global.Baudrate)
      {
        case 0:
          Global.OutputString("Baudrate:         9.6 kBaud");
          break;
        case 1:
          Global.OutputString("Baudrate:         19.2 kBaud");
          break;
        case 2:
          Global.OutputString("Baudrate:         93.75 kBaud");
          break;
        case 3:
          Global.OutputString("Baudrate:         187.5 kBaud");
          break;
        case 4:
          Global.OutputString("Baudrate:         500 kBaud");
          break;
        case 5:
          Global.OutputString("Baudrate:         750 kBaud");
          break;
        case 6:
          Global.OutputString("Baudrate:         1.5 MBaud");
          break;
        case 7:
          Global.OutputString("Baudrate:         3 MBaud");
          break;
        case 8:
          Global.OutputString("Baudrate:         6 MBaud");
          break;
        case 9:
          Global.OutputString("Baudrate:         12 MBaud");
          break;
        case 11:
          Global.OutputString("Baudrate:         45.45 kBaud");
          break;
        case 12:
          Global.OutputString("Baudrate:         93.75 kBaud Pepperl&Fuchs");
          break;
        default:
          Global.OutputString("wrong Baudrate");
          break;
      }
    }

    /// <summary>
    /// initialize FMB layer via commandline (if exist no bin file parameter)
    /// </summary>
    private void InitFmbLayer()
    {
      // init with command line parameter (e.g. Master Address or Baudrate)
      if (!HasConfigFile)
        FmbLayer.Instance.InitFmbLayer(Global.Baudrate);
    }

    /// <summary>
    /// Init variables and open PAPI and logger
    /// </summary>
    /// <returns></returns>
    private bool InitDpDemo()
    {
      // The default of 6 (1.5 MBaud) must be set before ParseCommandLine so that a -r switch can
      // override it.
      Global.Baudrate = 6;
      bool bRet = Global.OpenPapiAndLogger();
      if(bRet)
        Global.OutputSetThreadIdString(" MAIN");
      return bRet;
    }

    /*******************/

    private void KeyboardThread()
    {
      Global.OutputSetThreadIdString("  KEY");
      Global.OutputString("KeyboardThread started");

      while (true)
      {
        /* wait for key pressed     */
        ConsoleKeyInfo key = Console.ReadKey(true);

        if (key.KeyChar == 'Q' || key.KeyChar == 'X' ||
            key.KeyChar == 'q' || key.KeyChar == 'x')
        {
          // bStopped is set before EwhExit so that the read thread's loop condition fails as well
          // as its wait.
          bStopped = true;
          Global.EwhExit.Set();
          break;
        }
        else
        {
          // edit DP slave input data
          if (key.KeyChar == 'I' || key.KeyChar == 'i')
          {
             DpLayer.EwhDPInputData.Set();
          }
          else
          // edit DP slave output data
          if (key.KeyChar == 'O' || key.KeyChar == 'o')
          {
            DpLayer.EwhDPOutputData.Set();
          }
        }
      }
      Global.OutputString("KeyboardThread terminated");
    }

    /// <summary>
    /// read from service interface (e.g. receives runtime information)
    /// </summary>
    public void ReadServiceInterfaceThread()
    {
      Global.OutputSetThreadIdString("RDSRV");
      Global.OutputString("ReadServiceInterfaceThread started");

      Global.CanReadServiceInterface = true;

      // read service interface until stopped
      while (!bStopped)
      {
        // With a 1 ms timeout, the timeout branch below sets EwhRead, so the service interface is
        // read on roughly every pass even when nothing signals it.
        int waitIndex = WaitHandle.WaitAny(_waitReadServiceHandles, 1, false);

        // wait handle read service interface
        if (waitIndex == 0)
        {
          if (Global.CanReadServiceInterface)
          {
            Global.ReadServiceInterface();
          }
        }
        // wait handle exit
        else if (waitIndex == 1)
        {
          Global.EwhExit.Set();
          break;
        }
        // timeout: set EwhRead manually
        else if (waitIndex == WaitHandle.WaitTimeout)
        {
          Global.EwhRead.Set();
        }
      } // end while

      // terminate thread
      Global.OutputString("ReadServiceInterfaceThread terminated");
    }

    public void ShowReleaseInfo()
    {
      // The text is cut to at most 50 characters: an 80-character version string prints its first
      // 50, and a shorter one prints unchanged.
      Global.OutputString("PAPI Version:     " + Global.GetPapiVersion().Substring(0, Math.Min(50, Global.GetPapiVersion().Length)));
      Global.OutputString("Firmware Version: " + Global.GetFirmwareVersion().Substring(0, Math.Min(50, Global.GetFirmwareVersion().Length)));
      Global.OutputString("");
    }

    private bool OpenProfibusApi(UInt32 readTimeout, UInt32 writeTimeout)
    {
      return Global.PapiInit(Global.BoardNumber, readTimeout, writeTimeout);
    }

    private void CloseProfibusApi()
    {
      Global.PapiEnd(Global.BoardNumber);
    }

    private void TerminateDpDemo()
    {
      // terminate main thread
      Global.OutputString("main thread terminated");

      // These are also closed on the early-failure paths, where the threads were never started.
      DpLayer.EwhDPInputData.Close();
      DpLayer.EwhDPOutputData.Close();

      Global.CloseLoggerAndHandlers();
    }


    /// <summary>
    /// Returns false and prints the message on any exception. On an unsuccessful import it shows
    /// the last error instead.
    /// </summary>
    private static bool ImportBinaryConfigurationFile(string binFile)
    {
      try
      { 
        // read binary configuration file
        Global.OutputString(String.Format("Import DP configuration from file {0}", binFile));

        C_DP_BUS_PARA_SET busParaSet = null;
        // This starts empty and is filled by the import call.
        Dictionary<byte, C_DP_SLAVE_PARA_SET> slaveParaSet = new Dictionary<byte, C_DP_SLAVE_PARA_SET> { };


        // read binary configuration file
        if (Global.ImportBinaryDpConfigurationFile(binFile, out busParaSet, slaveParaSet))
        {
          // set bus parameters for FMB and DP layer
          FmbLayer.Instance.FmbSetBusParaSet(busParaSet);
          // Both layers receive the same bus parameter set.
          DpLayer.Instance.DpSetBusParaSet(busParaSet);

          // update slave parameters for read commands
          DpLayer.Instance.DpUpdateSetSlaveParaSet(slaveParaSet);
        }
        else
        {
          Global.DisplayLastError();
          return false;
        }
      }
      catch(Exception ex)
      {
        Global.OutputString(ex.Message);
        return false;
      }
      return true;
    }

    #endregion // AdditionalModuleFunktions
  }
}
