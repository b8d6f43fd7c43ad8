/*
 * Drives the layout lifecycle through the generator's view calls: show, hide, update, and saving
 * and loading layouts per bus configuration. Each test builds View objects that bind the show,
 * hide, update, visible and available calls of one kind of item (a CAN message's TX view, a matrix
 * or a gateway) to a fixed layout name and .lay path, so one sequence of checks runs for every
 * kind. Snapshot turns an open layout into a comparable list, and .lay write times tell a reopen
 * from its file apart from a fresh generation. Every test hides what it shows before its host is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Internal;
using dSPACE.InstrumentationAutomation;
using Xunit;

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    /// <summary>
    /// Layout files and views: hide, visible, available, reopen from the .lay file, update, save and load per bus
    /// configuration, dispose.
    /// </summary>
    public class LayoutFileTests
    {
        /// <summary>
        /// Bus configuration name passed to SaveExistingLayouts and LoadLayoutsForConfig; the saved
        /// files are expected in demo_layouts below the host folder.
        /// </summary>
        private const string Config = "demo.cfg";

        /// <summary>
        /// Runs the whole lifecycle once per kind; any kind other than "message" and "matrix" falls
        /// to the gateway branch of View.For.
        /// </summary>
        [Theory]
        [InlineData("message")]
        [InlineData("matrix")]
        [InlineData("gateway")]
        public void HiddenLayoutStaysAvailableAndReopensFromItsFileUntilUpdated(string kind)
        {
            using (TestHost host = new TestHost())
            {
                View view = View.For(host, kind);
                // The .lay path of each kind is relative to the temp folder below the host folder.
                string layFile = Path.Combine(host.Folder, "temp", view.LayFile);

                view.Show();
                Assert.True(view.Visible());
                Assert.True(view.Available());
                Assert.True(File.Exists(layFile));
                // The snapshot and write time after the first show are the baseline for both the
                // reopen and the regeneration below.
                List<string> generated = Snapshot(host, view.LayoutName);
                DateTime written = File.GetLastWriteTimeUtc(layFile);

                view.Hide();
                Assert.False(view.Visible());
                // Hiding closes the layout, yet it stays available because its .lay file is kept.
                Assert.Null(host.Layout(view.LayoutName));
                Assert.True(view.Available());

                // Opened from its file: the same instruments and connections, the file not written again.
                view.Show();
                Assert.True(view.Visible());
                Assert.Equal(generated, Snapshot(host, view.LayoutName));
                // An unchanged write time shows the second show read the existing file instead of
                // generating and writing it again.
                Assert.Equal(written, File.GetLastWriteTimeUtc(layFile));

                // Update drops the generated layout: it is closed, no longer available and its
                // .lay file is deleted, so the next show must generate it.
                view.Update();
                Assert.False(view.Visible());
                Assert.False(view.Available());
                Assert.False(File.Exists(layFile));

                // Generated again.
                view.Show();
                Assert.True(view.Visible());
                Assert.True(view.Available());
                Assert.True(File.Exists(layFile));
                // Regeneration yields the same instruments and connections as the first
                // generation; the write time is not compared here, since the file is new.
                Assert.Equal(generated, Snapshot(host, view.LayoutName));

                view.Hide();
            }
        }

        [Fact]
        public void SavedLayoutsOfABusConfigurationAreLoadedIntoTheNextRun()
        {
            using (TestHost first = new TestHost())
            {
                // The three kinds are shown in the same order in both runs, so index i pairs each
                // view with its snapshot in shown.
                List<View> views = new[] { "message", "matrix", "gateway" }.Select(k => View.For(first, k)).ToList();
                views.ForEach(v => v.Show());
                List<List<string>> shown = views.Select(v => Snapshot(first, v.LayoutName)).ToList();

                ((IControlDeskLayoutGenerator)first.Generator).SaveExistingLayouts(Config);
                foreach (View view in views)
                {
                    Assert.True(File.Exists(Path.Combine(first.Folder, "demo_layouts", view.LayFile)), view.LayFile);
                }
                views.ForEach(v => v.Hide());

                // Disposing the generator must remove the temp folder, so the second run cannot
                // reopen the first run's temp files and has to load them.
                first.Generator.Dispose();
                Assert.False(Directory.Exists(Path.Combine(first.Folder, "temp")));

                // The second host works on the same folder, where demo_layouts from the first run
                // remains.
                using (TestHost second = new TestHost(first.Folder))
                {
                    views = new[] { "message", "matrix", "gateway" }.Select(k => View.For(second, k)).ToList();
                    // Before loading, no layout of the new host is available.
                    Assert.All(views, v => Assert.False(v.Available()));

                    ((IControlDeskLayoutGenerator)second.Generator).LoadLayoutsForConfig(Config);

                    for (int i = 0; i < views.Count; i++)
                    {
                        string layFile = Path.Combine(second.Folder, "temp", views[i].LayFile);
                        Assert.True(views[i].Available(), views[i].LayFile);
                        // Loading places the files below temp; their write time is taken before
                        // showing to prove showing reopens them without rewriting.
                        DateTime written = File.GetLastWriteTimeUtc(layFile);

                        views[i].Show();

                        // The loaded layout must match what the first run showed.
                        Assert.Equal(shown[i], Snapshot(second, views[i].LayoutName));
                        Assert.Equal(written, File.GetLastWriteTimeUtc(layFile));
                        views[i].Hide();
                    }
                }
            }
        }

        [Fact]
        public void MessageNeverShownIsNotAvailableAndHidingItChangesNothing()
        {
            using (TestHost host = new TestHost())
            {
                View shown = View.For(host, "message");
                // TSC1 is never shown in this test, so no layout or file exists for it.
                object never = host.Message("Powertrain/TSC1");
                shown.Show();
                // All .lay files after showing EngineData; compared after the calls on TSC1 to
                // prove no file was written or deleted.
                string[] files = Directory.GetFiles(Path.Combine(host.Folder, "temp"), "*.lay", SearchOption.AllDirectories);

                Assert.False(host.Views.IsTXViewAvailable(never));
                host.Views.HideTXView(never);

                Assert.False(host.Views.IsTXViewVisible(never));
                // Only the shown message's layout is open after hiding the other one.
                Assert.Equal(new[] { shown.LayoutName }, host.OpenLayouts.Select(l => l.Name));
                Assert.Equal(files, Directory.GetFiles(Path.Combine(host.Folder, "temp"), "*.lay", SearchOption.AllDirectories));
                Assert.True(shown.Available());
                shown.Hide();
            }
        }

        /// <summary>What the user sees of an open layout: each instrument with the TRC path it is connected to.</summary>
        private static List<string> Snapshot(TestHost host, string layoutName)
        {
            Layout layout = host.Layout(layoutName);
            Assert.NotNull(layout);
            List<string> variables = host.ConnectedVariables(layout);
            Assert.NotEmpty(variables);
            return host.Instruments(layout).Select(i => i.Describe()).Concat(variables).ToList();
        }

        /// <summary>
        /// The view calls of one layout as the host makes them, its layout's name and its file below the temp folder:
        /// the CAN message's TX layout, the matrix's TX status layout or the gateway's layout.
        /// </summary>
        private sealed class View
        {
            /// <summary>
            /// Filled by For; Show, Hide and Update are actions so the tests call every kind the
            /// same way.
            /// </summary>
            internal Action Show;
            internal Action Hide;
            internal Action Update;
            internal Func<bool> Visible;
            internal Func<bool> Available;
            internal string LayoutName;
            internal string LayFile;

            /// <summary>
            /// The message branch calls the TX view methods directly, while the matrix and gateway
            /// go through the generic ShowView family, whose boolean results the private For
            /// asserts.
            /// </summary>
            internal static View For(TestHost host, string kind)
            {
                IBnLayoutGenerator views = host.Views;
                switch (kind)
                {
                    case "message":
                        object message = host.Message("Powertrain/EngineData");
                        return new View
                        {
                            Show = () => views.ShowTXView(message),
                            Hide = () => views.HideTXView(message),
                            Update = () => views.UpdateTXView(message),
                            Visible = () => views.IsTXViewVisible(message),
                            Available = () => views.IsTXViewAvailable(message),
                            LayoutName = "tx_0x100_EngineData_Powertrain#1",
                            LayFile = Path.Combine("CAN1", "Powertrain", "EngineData", "Tx", "tx_0x100_EngineData_Powertrain#1.lay"),
                        };
                    case "matrix":
                        return For(views, host.Matrix("Powertrain"), "_all_msg_Powertrain", Path.Combine("CAN1", "Powertrain", "_all_msg_Powertrain.lay"));
                    default:
                        // The gateway's .lay file lies directly below temp, unlike the message and
                        // matrix files, which sit in CAN1 subfolders.
                        return For(views, host.Gateway("PowertrainGateway"), "powertraingateway", "powertraingateway.lay");
                }
            }

            /// <summary>
            /// Wraps ShowView, HideView and UpdateView in Assert.True so a false result fails the
            /// test at the call.
            /// </summary>
            private static View For(IBnLayoutGenerator views, object item, string layoutName, string layFile)
            {
                return new View
                {
                    Show = () => Assert.True(views.ShowView(item)),
                    Hide = () => Assert.True(views.HideView(item)),
                    Update = () => Assert.True(views.UpdateView(item)),
                    Visible = () => views.IsViewVisible(item),
                    Available = () => views.IsViewAvailable(item),
                    LayoutName = layoutName,
                    LayFile = layFile,
                };
            }
        }
    }
}
