using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Runs a test in a process of its own, this test assembly started as a program from the tests'
    /// folder: there the program keeps its settings beside the exe (Application.StartupPath, which in
    /// the test host is the test platform's folder), and its splash thread, IoC container and
    /// single-copy port are that process's alone.
    /// </summary>
    public static class OwnProcess
    {
        private const string Passed = "The test passed in its own process";

        /// <summary>
        /// In the test host: runs the test in its own process, checks that it passed, and answers
        /// true. In that process: false, and the test goes on.
        /// </summary>
        public static bool Ran(object test, string method)
        {
            if (Assembly.GetEntryAssembly() == typeof(OwnProcess).Assembly)
            {
                return false;
            }
            var exe = typeof(OwnProcess).Assembly.Location;
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + test.GetType().FullName + " " + method)
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Path.GetDirectoryName(exe)
                };
            // as the README starts the program: paths written with backslashes reach the same files
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                Assert.True(process.WaitForExit(180000), "the test's process did not end");
                // the test's own word: a library's timer thread that Mono aborts as the process ends may still fail the exit code
                Assert.True(output.Result.Contains(Passed), error.Result);
            }
            return true;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                var type = typeof(OwnProcess).Assembly.GetType(args[0]);
                type.GetMethod(args[1]).Invoke(Activator.CreateInstance(type), null);
                Console.Out.WriteLine(Passed);
                Console.Out.Flush();
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }
    }
}
