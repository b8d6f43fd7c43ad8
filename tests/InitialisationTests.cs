/*
 * Checks that the generator initialises with a ControlDeskApplication and a VariableStore, and
 * that setting the SDF path creates a "temp" folder beside the SDF file. Empty SDF paths and empty
 * TX name macros are rejected with LayoutException. The assembly attribute turns off parallel test
 * runs, which keeps tests from overlapping on the shared TestHost.Errors.
 */
using System;
using System.IO;
using ControlDesk.BusNavigatorInterfacesCD;
using dSPACE.Swamp;
using HostStandIns.BusModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    public class InitialisationTests
    {
        [Fact]
        public void InitialisesAndCreatesTheTempLayoutFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "bn-init-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var generator = new ControlDesk.BusNavigatorInterfacesCD.BusNavigatorLayoutGeneratorCD();
            try
            {
                Assert.True(generator.InitLayoutGenerator(new ControlDeskApplication(), new VariableStore()));

                // The path is given with backslashes; the "temp" folder is created inside this
                // folder.
                generator.SDFFilePath = folder.Replace('/', '\\') + "\\bus.sdf";

                Assert.True(Directory.Exists(Path.Combine(folder, "temp")));
                Assert.Throws<LayoutException>(() => generator.SDFFilePath = string.Empty);
                Assert.Throws<LayoutException>(() => generator.TXNameMacro = string.Empty);
            }
            finally
            {
                // Disposed in finally, before the folder is deleted, so that cleanup also happens
                // when an assertion fails.
                generator.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
