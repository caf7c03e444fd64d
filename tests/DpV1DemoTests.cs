/*
 * Runs the DpV1Demo program inside xUnit tests and checks the text it prints. Session repeats the
 * program's startup steps in order by invoking its private methods through DemoSession.Call,
 * starts the read and FMB threads, and waits until the bus parameters are active. It then runs the
 * test's own requests and shuts everything down in reverse order. Each test passes a session name,
 * command-line options and one of the private static methods to DemoSession.Run, and asserts on
 * the output string it returns. RunOnly calls the program's Run directly, for the paths that end
 * before any thread starts.
 */
extern alias DpV1Demo;
using System;
using System.IO;
using System.Threading;
using Xunit;
using DpV1Demo::GlobalModule;
using DpV1Demo::FmbModule;
using DpV1Demo::DpModule;
using PapiWrapper.Common;
using PapiWrapper.Fmb;
using Demo = DpV1Demo::DpV1Demo.DpV1Demo;

namespace PapiTests
{
    public class DpV1DemoTests
    {
        /// <summary>
        /// Runs DpV1Demo's start as Run joins it (options, board, the read and FMB threads), then
        /// the given keys' work, then its end as the keyboard thread's X starts it.
        /// </summary>
        private static void Session(Action keys)
        {
            // Begin supplies the argument array that ParseCommandLine receives a few lines below.
            string[] args = DemoSession.Begin();
            Demo demo = Demo.Instance;
            DemoSession.Call(demo, "InitDpV1Demo");
            DemoSession.Call(demo, "ParseCommandLine", new object[] { args });
            DemoSession.Call(demo, "ShowProgramInfo");
            // InitFmbLayer runs before OpenProfibusApi and before either thread is created, so
            // both threads find the layer already set up.
            DemoSession.Call(demo, "InitFmbLayer");
            DemoSession.Call(demo, "OpenProfibusApi", 2000u, 0u);
            demo.ShowReleaseInfo();
            Thread read = new Thread(demo.ReadServiceInterfaceThread);
            Thread basic = new Thread(FmbLayer.Instance.BasicManagementThread);
            read.Start();
            basic.Start();
            // The test's requests go out only after DP_Act_Param_Loc.con has been printed, so the
            // bus is parameterised before any of them is sent.
            DemoSession.WaitFor("DP_Act_Param_Loc.con");
            keys();
            // The keyboard thread's termination message is printed by hand, and then EwhExit is
            // set; the Joins below wait for the read and FMB threads to finish after that.
            Global.OutputString("KeyboardThread terminated");
            Global.EwhExit.Set();
            read.Join();
            basic.Join();
            // the FMB thread starts the DP thread and does not join it
            DemoSession.WaitFor("DpManagementThread terminated");
            // The DP and FMB layers are terminated only after every thread has ended, and the API
            // is closed before the demo itself is terminated.
            DpLayer.Instance.TerminateDpLayer();
            FmbLayer.Instance.TerminateFmbLayer();
            DemoSession.Call(demo, "CloseProfibusApi");
            DemoSession.Call(demo, "TerminateDpV1Demo");
            DemoSession.End();
        }

        private static void StartAndEnd()
        {
            Session(() => { });
        }

        [Fact]
        public void StartsSetsUpTheBusAndEnds()
        {
            // No -m or -r is given, so the master address and baud rate are the parser's defaults;
            // the baud rate line checks for 1.5 MBaud.
            string output = DemoSession.Run("StartAndEnd", new[] { "-b2" }, StartAndEnd);

            Assert.Contains("Board Number:     2", output);
            Assert.Contains("Baudrate:         1.5 MBaud", output);
            Assert.Matches("PAPI Version:     .+", output);
            Assert.Matches("Firmware Version: .+", output);
            foreach (string line in new[] { "RDSRV: ReadServiceInterfaceThread started", "  FMB: FMB_Set_Configuration.con [+]",
                "  FMB: FMB_Set_Busparameter.con [+]", "   DP: DP_Init_Master.con [+]", "DP_Act_Param_Loc.req (STOP)",
                "   DP: DP_Act_Param_Loc.con [+]", "BasicManagementThread terminated", "DpManagementThread terminated",
                "ReadServiceInterfaceThread terminated", "FMB_Exit.req", "main thread terminated" })
            {
                Assert.Contains(line, output);
            }
            // The log file named after the session must also record the bus parameter
            // confirmation, not only the console output.
            Assert.Contains("FMB_Set_Busparameter.con [+]", File.ReadAllText("StartAndEnd.log"));
        }
    

        private static void ReadBusParameters()
        {
            Session(() =>
            {
                // what the stand-in took from FMB_Set_Busparameter
                Global.FMBServiceConIndReceived += (sender, e) =>
                {
                    // Every confirmation and indication reaches this handler, so the type test
                    // skips all of them except the bus parameter read.
                    C_FMB_READ_BUSPARAMETER_CNF busParameter = e.Object.Data as C_FMB_READ_BUSPARAMETER_CNF;
                    if (busParameter != null)
                    {
                        Console.WriteLine("read: station {0}, baud rate {1}, Tsl {2}", busParameter.LocAdd, busParameter.BaudRate, busParameter.Tsl);
                    }
                };
                // The request carries no data, and its answer arrives through the handler above;
                // WaitFor blocks until that handler has printed its "read: " line.
                Global.WriteServiceInterface(new C_PROFI_SERVICE_DESCR { Layer = (byte)LayerIdentifier.Fmb, Service = (byte)FMBService.ReadBusParameter }, null);
                DemoSession.WaitFor("read: ");
            });
        }

        [Fact]
        public void OptionsChooseMasterAddressAndBaudRate()
        {
            string output = DemoSession.Run("Options", new[] { "-b3", "-m2", "-r3" }, ReadBusParameters);

            Assert.Contains("Master Address:   2", output);
            Assert.Contains("Baudrate:         187.5 kBaud", output);
            // -m2 shows up as station 2 and -r3 as baud rate value 3, the same option that prints
            // 187.5 kBaud.
            Assert.Contains("read: station 2, baud rate 3, Tsl 100", output);
        }

        private static void RunOnly()
        {
            Demo.Instance.Run(DemoSession.Begin());
            DemoSession.End();
        }

        [Fact]
        public void UsageAndAnUnservedBoardEndTheProgram()
        {
            string usage = DemoSession.Run("Usage", new[] { "-h" }, RunOnly);
            string unserved = DemoSession.Run("Unserved", new[] { "-b9" }, RunOnly);
            // A non-numeric board number yields the same usage text as -h.
            string notANumber = DemoSession.Run("NotANumber", new[] { "-bx" }, RunOnly);

            Assert.Contains("usage: [-b<BoardNumber>] [-m<MasterAddress>] [-r<baudrate>] [binfile]", usage);
            Assert.Contains("usage: [-b<BoardNumber>] [-m<MasterAddress>] [-r<baudrate>] [binfile]", notANumber);
            Assert.Contains("Board Number:     9", unserved);
            Assert.Contains("Initializing PROFIBUS controller failed.", unserved);
            // The unserved board 9 ends the program before the FMB thread ever starts.
            Assert.DoesNotContain("BasicManagementThread started", unserved);
        }

        private static void ClassTwoServices()
        {
            Session(() =>
            {
                DpLayer dp = DpLayer.Instance;
                // Each WaitFor holds the next request until the answer to the previous one is
                // printed, so the requests never overlap.
                dp.DpC2InitiateReq(3, 100);
                DemoSession.WaitFor("max length data unit");
                dp.DpC2WriteReq(3, 0, 1, 4);
                DemoSession.WaitFor("DP_C2_Write.con");
                dp.DpC2ReadReq(3, 0, 1, 4);
                DemoSession.WaitFor(" Data           =");
                dp.DpC2AbortReq();
                DemoSession.WaitFor("additional detail");
                // This read follows the abort, so it is expected to fail with 204 not connected,
                // and the initiate to station 9 is expected to get no reaction.
                dp.DpC2ReadReq(3, 0, 1, 4);
                DemoSession.WaitFor("DP_C2_Read.con [-]");
                dp.DpC2InitiateReq(9, 100);
                DemoSession.WaitFor("DP_C2_Initiate.con [-]");
            });
        }

        [Fact]
        public void ClassTwoServicesReachASlaveAndPrintItsAnswers()
        {
            string output = DemoSession.Run("ClassTwo", new[] { "-b4" }, ClassTwoServices);

            Assert.Contains("DP_C2_Initiate.con [+]", output);
            Assert.Contains(" slave address        =  3", output);
            Assert.Contains("DP_C2_Write.con [+]", output);
            Assert.Contains(" Length         = 4", output);
            Assert.Contains("DP_C2_Read.con [+]", output);
            // The four bytes read back match the length of 4 given in the write request.
            Assert.Contains(" Data           = 0 1 2 3", output);
            Assert.Contains("DP_Abort.ind", output);
            Assert.Contains(" locally generated = 1", output);
            Assert.Contains("DP_C2_Read.con [-] 204 not connected", output);
            Assert.Contains("DP_C2_Initiate.con [-] 17 no reaction from remote station", output);
        }
    }
}
