/*
 * Runs the demo programs as separate processes on a pseudo-terminal and types keys when prompted.
 * Run watches the output, which a reader thread collects, for each expected text in turn and types
 * that text's key after it appears. Run then waits for the process to exit and returns all the
 * output. Each test checks lines in that output and the program's exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace PapiTests
{
    /// <summary>
    /// DpsDemo and ConsoleApplication2 as built, started as their README line starts them, with
    /// their keys typed. Mono's Console.ReadKey reads keys only from a terminal, so each runs on
    /// the pseudo-terminal of script(1). Each is a process of its own, so board 0 starts anew.
    /// </summary>
    public class ConsoleProgramTests
    {
        /// <summary>
        /// Runs the program and types each key once its text has appeared after the one before;
        /// returns all it wrote, and its exit code.
        /// </summary>
        private static string Run(string project, string exe, out int exitCode, params (string Text, char Key)[] keys)
        {
            char sep = Path.DirectorySeparatorChar;
            // The program's bin folder is found by swapping the tests segment of this test's own
            // output path for the project's name, keeping the same configuration below it.
            string folder = AppDomain.CurrentDomain.BaseDirectory.Replace(sep + "tests" + sep + "bin" + sep, sep + project + sep + "bin" + sep);
            // script runs the command on a pseudo-terminal. -q drops its banners, -f flushes
            // output at once, -e passes on the child's exit code, and -c gives the command. The
            // typescript goes to /dev/null, so no file is written.
            ProcessStartInfo start = new ProcessStartInfo("script", "-qfec \"mono " + Path.Combine(folder, exe) + "\" /dev/null")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            // The terminal type is set explicitly so the program's console has a known TERM under
            // script.
            start.EnvironmentVariables["TERM"] = "xterm";
            StringBuilder output = new StringBuilder();
            using (Process process = Process.Start(start))
            {
                // Reads output on its own thread so the program never blocks on a full pipe while
                // keys are being typed; the lock is shared with Text.
                Thread reader = new Thread(() =>
                {
                    char[] buffer = new char[256];
                    int count;
                    while ((count = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        lock (output) output.Append(buffer, 0, count);
                    }
                });
                reader.Start();
                int from = 0;
                foreach ((string text, char key) in keys)
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    int found;
                    // Searches only after the previous match, so a prompt that appears twice is
                    // matched once for each key. After 15 seconds without a match the key is typed
                    // anyway, and a later assertion reports the missing text.
                    while ((found = Text(output).IndexOf(text, from, StringComparison.Ordinal)) < 0 && watch.ElapsedMilliseconds < 15000)
                    {
                        Thread.Sleep(20);
                    }
                    // Without a match, from stays where it was, so the next search covers the same
                    // output.
                    from = found < 0 ? from : found + text.Length;
                    process.StandardInput.Write(key);
                    process.StandardInput.Flush();
                }
                // A program still running 15 seconds after the last key is killed, so the test
                // cannot hang.
                if (!process.WaitForExit(15000))
                {
                    process.Kill();
                }
                // Waits for the redirected output to be fully read before the exit code and text
                // are taken.
                process.WaitForExit();
                reader.Join();
                exitCode = process.ExitCode;
            }
            return Text(output);
        }

        private static string Text(StringBuilder output)
        {
            lock (output) return output.ToString();
        }

        [Fact]
        public void DpsDemoInitsItsSlaveShowsItsStatusAndReadsBackItsInputsAsOutputs()
        {
            // Escape, typed last, ends the program, which then writes ENDE.
            string output = Run("DpsDemo", "DpsDemo.exe", out int exitCode,
                ("Rec RemMem", 's'), ("DiagState", 'i'), ("Data set", 'o'), ("1 / 2 / ", '\u001b'));

            foreach (string line in new[] { "Init Successful", "SlaveAdd: 5", "NumInputs: 5", "NumOutputs: 2", "1 / 2 / ", "ENDE ..." })
            {
                Assert.Contains(line, output);
            }
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void ConsoleApplication2ReadsItsEightBytesBackFromItsDataAreaAndFromItsOutputs()
        {
            // The eight bytes the program writes and reads back, printed with its separator.
            const string sample = "1 / 255 / 2 / 3 / 1 / 255 / 2 / 3 / ";
            string output = Run("ConsoleApplication2", "ConsoleApplication2.exe", out int exitCode,
                ("Rec RemMem", 'f'), ("Data set", 'o'), (sample, 'e'), ("DiagState", 'd'), ("Data set", 'i'), (sample, '\u001b'));

            // Exactly two: one printout from the data-area read and one from the output read, with
            // neither repeated.
            Assert.Equal(2, Regex.Matches(output, Regex.Escape(sample)).Count);
            foreach (string line in new[] { "Init Successful", "NumInputs: 8", "NumOutputs: 8", "ENDE ..." })
            {
                Assert.Contains(line, output);
            }
            Assert.Equal(0, exitCode);
        }
    }
}
