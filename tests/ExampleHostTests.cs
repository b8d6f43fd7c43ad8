/*
 * Runs the example host under mono on its sample bus description and sample script, with the SDF
 * written into a fresh temporary folder. The test collects standard output and checks the exit
 * code. It then checks that nine layouts are printed, that an unknown message name produces an
 * error line without stopping the script, and that the last non-empty line is the "> layouts"
 * prompt. The folder is deleted in every case.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    /// <summary>The start: the example host runs its sample script on its sample bus description.</summary>
    public class ExampleHostTests
    {
        [Fact]
        public void TheSampleScriptPrintsEachLayoutAndGoesOnAfterAnUnknownName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "bn-example-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The working directory is the test's base directory, where the host executable
                // and its sample files are expected.
                ProcessStartInfo start = new ProcessStartInfo("mono", "BusNavigatorHost.exe bus.xml demo.txt --sdf \"" + Path.Combine(folder, "bus.sdf") + "\"")
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                string output;
                int exitCode;
                using (Process example = Process.Start(start))
                {
                    // Output is read to the end before WaitForExit, because a child that fills the
                    // redirected pipe would otherwise block while the test waits for it to exit.
                    output = example.StandardOutput.ReadToEnd();
                    example.WaitForExit();
                    exitCode = example.ExitCode;
                }

                // Splitting on "\n" leaves empty trailing entries, which the last assertion skips.
                string[] lines = output.Split(new[] { "\n" }, StringSplitOptions.None);
                Assert.Equal(0, exitCode);
                Assert.Equal(9, lines.Count(line => line.StartsWith("layout ", StringComparison.Ordinal)));
                Assert.Contains("error: no message Powertrain/NoSuchMessage", lines);
                Assert.Equal("> layouts", lines.Last(line => line.Length > 0));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
