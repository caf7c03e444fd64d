using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace PapiTests
{
    /// <summary>
    /// Runs a demo's own classes in a fresh application domain, so their singletons and static
    /// state start anew for each test, and hands back what they wrote to the console. Each test
    /// uses a board of its own, since the board stand-in keeps its state per board.
    /// </summary>
    internal static class DemoSession
    {
        private static StringWriter _text;
        private static TextWriter _console;

        public static string Run(string name, string[] args, CrossAppDomainDelegate body)
        {
            AppDomain domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("args", args);
                domain.DoCallBack(body);
                return (string)domain.GetData("output");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Inside the domain: the arguments given to Run, with the console captured.
        /// </summary>
        public static string[] Begin()
        {
            _text = new StringWriter();
            _console = TextWriter.Synchronized(_text);
            Console.SetOut(_console);
            return (string[])AppDomain.CurrentDomain.GetData("args");
        }

        /// <summary>
        /// Inside the domain: waits until the console shows the text, 15 s at most.
        /// </summary>
        public static void WaitFor(string text)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Output().Contains(text) && watch.ElapsedMilliseconds < 15000)
            {
                Thread.Sleep(20);
            }
        }

        public static void End()
        {
            AppDomain.CurrentDomain.SetData("output", Output());
        }

        private static string Output()
        {
            // the synchronized writer locks itself while it writes
            lock (_console)
            {
                return _text.ToString();
            }
        }

        /// <summary>
        /// Calls a private step of a demo, as its Run does.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                       .Invoke(target is Type ? null : target, args);
        }
    }
}
