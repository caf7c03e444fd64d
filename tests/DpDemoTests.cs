/*
 * Runs DpDemo inside the test process through an extern alias. Each test passes DemoSession.Run a
 * name, the command-line arguments and a session to run, and checks the text returned. Session
 * takes the demo's steps one at a time, calling the private ones by name. Session stands in for
 * the o and i keys and for quitting by setting the demo's event handles. The last group of tests
 * calls the Global import and para-set checks directly.
 */
extern alias DpDemo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using PapiWrapper.Dp;
using Xunit;
using DpDemo::DpDemo;
using DpDemo::DpModule;
using DpDemo::FmbModule;
using DpDemo::GlobalModule;

namespace PapiTests
{
    public class DpDemoTests
    {
        /// <summary>
        /// Runs DpDemo as Run joins its classes, then the keys o and i, then q.
        /// </summary>
        private static void Session()
        {
            // The command-line arguments DemoSession.Run was given come back from Begin.
            string[] args = DemoSession.Begin();
            DPDemo demo = DPDemo.Instance;
            DemoSession.Call(demo, "InitDpDemo");
            DemoSession.Call(demo, "ShowProgramInfo");
            DemoSession.Call(demo, "ParseCommandLine", new object[] { args });
            DemoSession.Call(demo, "InitFmbLayer");
            // A 2000 read timeout, as the demo's threads receive through it.
            DemoSession.Call(demo, "OpenProfibusApi", 2000u, 0u);
            // With a configuration file as the last argument, the slaves come from it; without
            // one, the preconfigured para sets are used.
            if (DPDemo.HasConfigFile)
            {
                DemoSession.Call(typeof(DPDemo), "ImportBinaryConfigurationFile", args[args.Length - 1]);
            }
            else
            {
                DpLayer.Instance.DpSetPreConfigSlaveParaSets();
            }
            DemoSession.Call(demo, "ShowProgramParameter");
            Thread read = new Thread(demo.ReadServiceInterfaceThread);
            Thread basic = new Thread(FmbLayer.Instance.BasicManagementThread);
            read.Start();
            basic.Start();
            // Data exchange starts only once the demo has reached OPERATE, so the output event
            // waits for that line.
            DemoSession.WaitFor("DP_Act_Param_Loc.req (OPERATE)");
            Thread.Sleep(300);
            // Does what the o key does: wakes the output data thread.
            DpLayer.EwhDPOutputData.Set();
            DemoSession.WaitFor("DP Slaves output value");
            DpLayer.EwhDPInputData.Set();
            DemoSession.WaitFor("Slave 003:");
            Thread.Sleep(100);
            // The exit event is set only after slave 3's inputs have been printed, so every
            // assertion on the input data has its text.
            Global.EwhExit.Set();
            // Both threads must finish before the output areas are read, so the last values
            // written stay put.
            read.Join();
            basic.Join();
            // what the output thread wrote last, slave by slave
            DemoSession.WaitFor("DpOutputDataThread terminated");
            DemoSession.WaitFor("DpInputDataThread terminated");
            // _slaveDescr is read through reflection because it is private and static.
            foreach (DpSlaveDesc slave in (DpSlaveDesc[])typeof(DpLayer).GetField("_slaveDescr", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
            {
                byte[] data;
                uint length;
                // Slaves with no outputs are skipped, and a failed read prints nothing for that
                // slave.
                if (slave.nNumberOutputs > 0 && Global.GetData(out data, slave.OffsetOutputs, slave.nNumberOutputs, out length))
                {
                    Console.WriteLine("Outputs {0}: {1}", slave.SlaveNumber, BitConverter.ToString(data));
                }
            }
            // Shutdown runs in the reverse order of setup, with the layers before the API is
            // closed.
            DpLayer.Instance.TerminateDpLayer();
            FmbLayer.Instance.TerminateFmbLayer();
            DemoSession.Call(demo, "CloseProfibusApi");
            DemoSession.Call(demo, "TerminateDpDemo");
            DemoSession.End();
        }

        [Fact]
        public void ScannedSlavesKeepTheirOwnParaSetsAndTheMasterItsAddress()
        {
            // Each line gives a slave's address, its ident number, then its cfg bytes.
            File.WriteAllText("scan.txt", "2 0xB205 0x10 0xD1 0x21\n3 0x0B35 0x10 0xD1 0x21\n6 0x0815 0x13 0x23\n7 0x0816 0x21\n");
            // Cleared in finally, so the scan file cannot reach later tests even when this one
            // fails.
            Environment.SetEnvironmentVariable("PAPI_STUB_BUS", Path.GetFullPath("scan.txt"));
            string output;
            try
            {
                output = DemoSession.Run("Scan", new[] { "-b1", "-m1" }, Session);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PAPI_STUB_BUS", null);
            }

            Assert.Contains("local DP-Master at address 1", output);
            // Slave 7's single cfg byte gives it outputs only.
            Assert.Contains("DP slave [0x0816] found at address 7 with bytes: 0 in / 2 out", output);
            // slave 6 hands back all 4 outputs: the para set downloaded for it holds its own CFG bytes
            Assert.Matches(@"Slave 006:\s+IN: \[00\]: 0x([0-9A-F]{2}) 0x\1 0x\1 0x\1", output);
            // slave 7 has outputs only, and gets the counter like slave 2
            Assert.Matches(@"Outputs 2: (\w\w)-\1\s(.*\s)*Outputs 7: \1-\1", output);
        }

        private static void RunOnly()
        {
            DPDemo.Instance.Run(DemoSession.Begin());
            DemoSession.End();
        }

        [Fact]
        public void PreconfiguredSlavesAndScannedOnesGoToOperateAndExchangeData()
        {
            // No configuration file and no scan file, so the preconfigured slaves are used and the
            // bus is scanned for the rest.
            string output = DemoSession.Run("Preconfigured", new[] { "-b5" }, Session);

            foreach (string line in new[] { "- preconfigured DP slave [0xB205] address 2 with bytes: 5 in / 2 out",
                "- preconfigured DP slave [0x0B35] address 3", "- preconfigured DP slave [0x000B] address 4",
                "FMB_Set_Busparameter.con [+]", "Scanning PROFIBUS for not configured DP slave devices",
                "local DP-Master at address 0", "DP slave [0x0815] found at address 6 with bytes: 4 in / 4 out",
                "DP slave scan done successfully", "DP_StartSequence_Loc.req Master: (0) Slave: (6)", "DP_Download_Loc.con [+]",
                "DP_EndSequence_Loc.con [+]", "DP_Act_Param_Loc.req (CLEAR)", "DP_Act_Param_Loc.req (OPERATE)",
                "Slave [4] [000B]", "Slave does not exist at this address", "DpOutputDataThread started",
                "DpInputDataThread started.", "DpInputDataThread terminated", "main thread terminated" })
            {
                Assert.Contains(line, output);
            }
            // The counter value the output thread last wrote.
            Assert.Matches(@"DP Slaves output value: 0x[0-9A-F]{2}", output);
            // slave 2 hands its 2 output bytes, the counter, back in front of its 5 inputs
            Assert.Matches(@"Slave 002:\s+IN: \[00\]: 0x([0-9A-F]{2}) 0x\1 0x00 0x00 0x00", output);
            Assert.DoesNotContain(".con [-]", output);
        }

        private static C_DP_SLAVE_PARA_SET SlaveParaSet(ushort identNumber)
        {
            // The lengths are stored swapped into bus order. The test below shows that a wrong
            // SlaveParaLen or fewer cfg bytes make the set rejected, so these values must agree
            // with the fields.
            return new C_DP_SLAVE_PARA_SET
            {
                SlaveParaLen = Global.Swap16(34),
                SlFlag = 128,
                PrmData = new C_DP_PRM_DATA { PrmDataLen = Global.Swap16(9), StationStatus = 0x88, WdFact1 = 100, WdFact2 = 10, MinTsdr = 11, IdentNumber = Global.Swap16(identNumber) },
                CfgData = new C_DP_CFG_DATA { CfgDataLen = Global.Swap16(5), CfgData = new byte[] { 0x10, 0xD1, 0x21 } },
                AATData = new C_DP_AAT_DATA { AATDataLen = Global.Swap16(2) },
                UserData = new C_DP_SLAVE_USER_DATA { SlaveUserDataLen = Global.Swap16(2) }
            };
        }

        /// <summary>
        /// A binary DP configuration: bus parameters (187.5 kBaud, station 1), then slaves 2 and 3.
        /// </summary>
        private static string ConfigurationFile(string name)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(name)))
            {
                // The bus parameter bytes exactly as stored; the tests expect BusParaLen to read
                // back as Swap16(66) and FdlAdd as 1.
                writer.Write(new byte[] { 0, 66, 1, 3, 0, 100, 0, 11, 0, 60, 0, 1, 0x00, 0x04, 0x93, 0xE0, 1, 126, 1, 0,
                                          0, 10, 0x27, 0x10, 0, 100, 0, 0, 0, 0, 0, 0, 0, 34 });
                // 32 zero bytes written between the bus parameters and the first slave.
                writer.Write(new byte[32]);
                // Each slave is stored as its address byte followed by its para set in record
                // layout.
                writer.Write((byte)2);
                writer.Write(SlaveParaSet(0xB205).ObjectToArray());
                writer.Write((byte)3);
                writer.Write(SlaveParaSet(0x0B35).ObjectToArray());
            }
            return Path.GetFullPath(name);
        }

        [Fact]
        public void ConfigurationFileGivesBusParametersAndSlaves()
        {
            string output = DemoSession.Run("ConfigFile", new[] { "-b6", ConfigurationFile("config.bin") }, Session);

            foreach (string line in new[] { "- import DP bus parameters", "- import DP slave [0xB205] address 2 with bytes: 5 in / 2 out",
                "- import DP slave [0x0B35] address 3 with bytes: 5 in / 2 out", "Baudrate:         187.5 kBaud",
                "Master Address:   1", "DP_StartSequence_Loc.req Master: (1) Slave: (3)", "DP_Act_Param_Loc.req (OPERATE)" })
            {
                Assert.Contains(line, output);
            }
            // The slaves come from the file, so no scan runs.
            Assert.DoesNotContain("Scanning", output);
            Assert.Matches(@"Slave 003:\s+IN: \[00\]: 0x([0-9A-F]{2}) 0x\1 0x00", output);
        }

        [Fact]
        public void MissingOrEmptyFileIsRefused()
        {
            File.WriteAllBytes("empty.bin", new byte[0]);
            // RunOnly goes through DPDemo.Run whole, so its own file checks are what is being
            // tested.
            string missing = DemoSession.Run("Missing", new[] { "-b7", "missing.bin" }, RunOnly);
            string empty = DemoSession.Run("Empty", new[] { "-b7", "empty.bin" }, RunOnly);

            Assert.Contains("The file \"missing.bin\" could not be found.", missing);
            Assert.Contains("Import DP configuration parameters failed.", empty);
            // The empty file stops the demo before its management thread starts.
            Assert.DoesNotContain("BasicManagementThread started", empty);
        }

        [Fact]
        public void SlaveParaSetIsTakenOnlyWhenItsLengthsAgreeAndItsAddressIsASlaves()
        {
            C_DP_SLAVE_PARA_SET wrongTotal = SlaveParaSet(0xB205);
            wrongTotal.SlaveParaLen = Global.Swap16(36);
            C_DP_SLAVE_PARA_SET wrongCfg = SlaveParaSet(0xB205);
            wrongCfg.CfgData.CfgData = new byte[] { 0x10 };

            // 125 is taken and 126 refused, so the address bound lies between them.
            Assert.True(Global.DpSetSlaveParaSet(125, SlaveParaSet(0xB205)));
            Assert.False(Global.DpSetSlaveParaSet(126, SlaveParaSet(0xB205)));
            Assert.False(Global.DpSetSlaveParaSet(2, wrongTotal));
            Assert.False(Global.DpSetSlaveParaSet(2, wrongCfg));
        }

        [Fact]
        public void FileShorterThanItsLengthsIsNotImported()
        {
            byte[] whole = File.ReadAllBytes(ConfigurationFile("short.bin"));
            // Cut 3 bytes short, so the last slave's para set is incomplete.
            File.WriteAllBytes("short.bin", whole.Take(whole.Length - 3).ToArray());
            C_DP_BUS_PARA_SET busParaSet;
            Dictionary<byte, C_DP_SLAVE_PARA_SET> slaveParaSets = new Dictionary<byte, C_DP_SLAVE_PARA_SET>();

            Assert.True(Global.ImportBinaryDpConfigurationFile(ConfigurationFile("whole.bin"), out busParaSet, slaveParaSets));
            // kept as stored: the bus's byte order
            Assert.Equal(Global.Swap16(66), busParaSet.BusParaLen);
            Assert.Equal(1, busParaSet.FdlAdd);
            Assert.Equal(new byte[] { 2, 3 }, slaveParaSets.Keys);
            // Slave 3's para set reads back byte for byte the same as the one written.
            Assert.Equal(SlaveParaSet(0x0B35).ObjectToArray(), slaveParaSets[3].ObjectToArray());
            // An incomplete file makes the import fail as a whole rather than take the slaves it
            // could read.
            Assert.False(Global.ImportBinaryDpConfigurationFile("short.bin", out busParaSet, slaveParaSets));
        }
    }
}
