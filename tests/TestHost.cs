using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Internal;
using dSPACE.InstrumentationAutomation;
using dSPACE.Swamp;
using HostStandIns.BusModel;

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    /// <summary>
    /// Does the host's part for a test as the example does: the example's bus description, the stand-in ControlDesk
    /// application and target, and the layout generator initialised on an SDF path in a new folder.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        /// <summary>The plug-in keeps the first error handler it is given, so all tests share one.</summary>
        internal static readonly ConsoleErrorHandler Errors = new ConsoleErrorHandler();

        internal readonly ControlDeskApplication Application = new ControlDeskApplication();
        internal readonly VariableStore Target = new VariableStore();
        internal readonly ControlDesk.BusNavigatorInterfacesCD.BusNavigatorLayoutGeneratorCD Generator =
            new ControlDesk.BusNavigatorInterfacesCD.BusNavigatorLayoutGeneratorCD();
        internal readonly BusDescription Bus = BusDescription.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bus.xml"));
        internal readonly string Folder;

        internal TestHost(string folder = null)
        {
            // "N" formats the Guid as 32 hex digits without hyphens, so every host gets its own
            // folder.
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "bn-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Errors is static, so clearing it here keeps earlier tests' messages out of this
            // host's checks.
            Errors.Messages.Clear();
            // The handler is set before InitLayoutGenerator, so errors raised during
            // initialisation are collected as well.
            dSPACE.BusNavigator.BusConfigurationDocument.ErrorHandler = Errors;
            Generator.InitLayoutGenerator(Application, Target);
            ((IControlDeskLayoutGenerator)Generator).SetErrorHandler(Errors);
            Generator.SDFFilePath = SdfPath;
        }

        internal string SdfPath
        {
            // Forward slashes are turned into backslashes, for example "C:/t/bn" gives
            // "C:\t\bn\bus.sdf".
            get { return Folder.Replace('/', '\\') + "\\bus.sdf"; }
        }

        internal IBnLayoutGenerator Views
        {
            get { return Generator; }
        }

        /// <summary>A message named matrix/message, below the matrix or one of its nodes' channels.</summary>
        internal BnMessage Message(string name)
        {
            // The name must be "matrix/message". Without a slash, parts[1] throws
            // IndexOutOfRangeException, and an unknown name makes First throw
            // InvalidOperationException.
            string[] parts = name.Split('/');
            BnCommunicationMatrix matrix = Matrix(parts[0]);
            return matrix.BusMessages.Concat(matrix.NetworkNodes.SelectMany(n => n.Channels).SelectMany(c => c.BusMessages))
                .First(m => m.Name == parts[1]);
        }

        internal BnCommunicationMatrix Matrix(string name)
        {
            // First throws InvalidOperationException when no controller has a matrix of that name.
            return Bus.Controllers.SelectMany(c => c.CommunicationMatrices).First(m => m.Name == name);
        }

        internal BnGateway Gateway(string name)
        {
            return Bus.Gateways.First(g => g.Name == name);
        }

        internal List<Layout> OpenLayouts
        {
            get { return Application.Instrumentation.Layouts.Cast<Layout>().ToList(); }
        }

        internal Layout Layout(string name)
        {
            return Application.Instrumentation.Layouts.Item(name);
        }

        internal List<InstrumentBase> Instruments(Layout layout)
        {
            return layout.Instruments.Cast<InstrumentBase>().ToList();
        }

        /// <summary>The TRC paths that the instruments of a layout are connected to.</summary>
        internal List<string> ConnectedVariables(Layout layout)
        {
            return Application.Instrumentation.ConnectionRecorder.GetConnections(layout.Name).Select(c => c.SourceElement).ToList();
        }

        /// <summary>Each instrument of the layout as "Kind [texts] -> connected TRC path", in layout order.</summary>
        internal List<string> Rows(Layout layout)
        {
            List<RecordedConnection> connections = Application.Instrumentation.ConnectionRecorder.GetConnections(layout.Name);
            return Instruments(layout).Select(instrument =>
            {
                // The trailing ":" keeps "Foo" from matching "Foo1:…". Only the first matching
                // connection is used, and an instrument with none gets no arrow.
                string variable = connections
                    .Where(c => c.DestinationElement.StartsWith(instrument.Name + ":", StringComparison.OrdinalIgnoreCase))
                    .Select(c => c.SourceElement).FirstOrDefault();
                // Only the text after the last ':' of the kind is kept, for example
                // "x:CheckButton" gives "CheckButton". A kind without ':' is kept whole, since -1
                // + 1 is 0.
                return instrument.Kind.Substring(instrument.Kind.LastIndexOf(':') + 1) + " [" + string.Join(" | ", instrument.GetTexts()) + "]"
                       + (string.IsNullOrEmpty(variable) ? string.Empty : " -> " + variable);
            }).ToList();
        }

        /// <summary>Runs the host's message loop for a while, so that the poll timer ticks.</summary>
        internal static void Wait(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                System.Windows.Forms.Application.DoEvents();
                // The sleep keeps the loop from spinning while it waits.
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Generator.Dispose();
            try
            {
                // Only IOException is swallowed, so that a file that is still in use does not fail
                // the test. Other exceptions still propagate.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
