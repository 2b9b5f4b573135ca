/*
 * Runs the built program in its own process and checks the traced start-up and shutdown lines, and
 * writes a trace line from a task through the listener directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using ExplorerService.Logging;
using ExplorerService.Common.ServiceContracts;
using Xunit;

namespace ExplorerService.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs the program as a user does, from a copy whose App.config names other ports than
        /// the services this test run has open.
        /// </summary>
        [Fact]
        public void ProgramOpensTheEndpointsTracesWhereFromAndStopsAtEnter()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            foreach (string file in new[] { "ExplorerService.exe", "ExplorerService.Common.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(folder, file));
            }
            // The copy's config moves the endpoints from port 80 to 90, so they cannot clash with
            // the services this test run already holds open.
            File.WriteAllText(Path.Combine(folder, "ExplorerService.exe.config"),
                File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                    .Replace("localhost:80", "localhost:90"));

            var start = new ProcessStartInfo("mono", Path.Combine(folder, "ExplorerService.exe"))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process program = Process.Start(start))
            {
                // Splits the first line at the first ": " into a time and the rest; a limit of two
                // parts keeps any later ": " inside the rest.
                string[] started = program.StandardOutput.ReadLine().Split(new[] { ": " }, 2, StringSplitOptions.None);
                Assert.InRange(DateTime.Parse(started[0]), DateTime.Now.AddMinutes(-1), DateTime.Now);
                Assert.StartsWith("ExplorerService.IsolatedStorageExplorerService.Start - ", started[1]);
                Assert.Contains("ExplorerService.Program.Main - ", program.StandardOutput.ReadLine());

                // Proves the copy listens on the new port by opening a session there and ending
                // it.
                var session = Client.Open<IClientSessionService>(hostName: "localhost:90");
                Assert.NotEqual(Guid.Empty, session.GetSessionToken());
                session.EndSession();

                // The empty line ends Console.ReadLine in Main, which then stops the services.
                program.StandardInput.WriteLine();
                Assert.Contains("IsolatedStorageExplorerService.Stop - ", program.StandardOutput.ReadLine());
                // Waits up to 30 seconds for the process to exit.
                Assert.True(program.WaitForExit(30000));
                Assert.Equal(0, program.ExitCode);
            }
        }

        /// <summary>
        /// A line written from a task where every frame but the listener's own is a System one.
        /// </summary>
        [Fact]
        public void TraceWithNoCallerOutsideSystemIsWritten()
        {
            // The method group binds to WriteLine(object), with the string passed as task state.
            // Wait rethrows any exception from the task, so the test fails if writing throws.
            Task.Factory.StartNew(new ConsoleReflectedTraceListener().WriteLine, "From a task").Wait();
        }
    }
}
