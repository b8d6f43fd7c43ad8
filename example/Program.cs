// The example host: it stands in for ControlDesk's Bus Navigator, which loads the layout generator and drives it
// from its menus. It reads a bus description into the stand-in Bus Navigator objects of stubs/, initialises
// BusNavigatorLayoutGeneratorCD with the stand-in ControlDesk application and target, and runs commands from a
// script file or standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ControlDesk.BusNavigatorInterfacesCD;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Internal;
using dSPACE.InstrumentationAutomation;
using dSPACE.Swamp;
using HostStandIns.BusModel;

namespace BusNavigatorHost
{
    /// <summary>
    /// Loads the plug-in as the Bus Navigator does and runs the commands of a script.
    /// </summary>
    public class Program
    {
        #region Members

        /// <summary>
        /// Set only by Start; FindMatrix and FindItem read it, so every command that names a
        /// message, matrix or gateway needs Start to have run first.
        /// </summary>
        private BusDescription m_Bus;
        /// <summary>
        /// The same application and target instances are handed to the generator in Start and later
        /// read or changed by the animation, layouts, print, target and values commands, so the
        /// script and the generator see one shared state.
        /// </summary>
        private ControlDeskApplication m_Application = new ControlDeskApplication();
        private VariableStore m_Target = new VariableStore();
        /// <summary>
        /// One handler instance is registered twice in Start: as the bus configuration document's
        /// static handler and as the generator's own.
        /// </summary>
        private ConsoleErrorHandler m_ErrorHandler = new ConsoleErrorHandler();
        /// <summary>
        /// Configured only by Start (init, error handler, SDF path); the dispose command is the
        /// only place it is disposed.
        /// </summary>
        private ControlDesk.BusNavigatorInterfacesCD.BusNavigatorLayoutGeneratorCD m_Generator =
            new ControlDesk.BusNavigatorInterfacesCD.BusNavigatorLayoutGeneratorCD();

        #endregion

        #region Start

        /// <summary>
        /// BusNavigatorHost BUS.xml [SCRIPT] [--sdf PATH]: the SDF path defaults to the bus description's path.
        /// </summary>
        public static int Main(string[] args)
        {
            // Copied to a list so that the --sdf pair can be removed before the positional
            // arguments are read.
            List<string> arguments = args.ToList();
            string sdfPath = null;
            // Only the first --sdf is looked at.
            int sdfIndex = arguments.IndexOf("--sdf");
            // When --sdf is the last word there is no path after it, so the pair is not removed
            // and the word stays among the positional arguments.
            if (sdfIndex >= 0 && sdfIndex + 1 < arguments.Count)
            {
                sdfPath = arguments[sdfIndex + 1];
                // Removing both words lets the option stand anywhere: "--sdf a.sdf BUS.xml s.txt"
                // leaves [BUS.xml, s.txt].
                arguments.RemoveRange(sdfIndex, 2);
            }
            if (arguments.Count < 1)
            {
                Console.Error.WriteLine("usage: BusNavigatorHost BUS.xml [SCRIPT] [--sdf PATH]");
                // Exit code 2 only for a missing bus file argument.
                return 2;
            }

            Program host = new Program();
            // Without --sdf the bus description's path is used as the SDF path too.
            host.Start(arguments[0], sdfPath ?? arguments[0]);
            // A second positional argument is the script file, otherwise commands come from
            // standard input; further arguments are ignored.
            TextReader script = arguments.Count > 1 ? new StreamReader(arguments[1]) : Console.In;
            string line;
            while ((line = script.ReadLine()) != null)
            {
                // Trimming makes whitespace-only lines empty and lets indented # lines count as
                // comments in Run.
                host.Run(line.Trim());
            }
            // Returns 0 even when commands failed, because Run catches and prints every exception.
            return 0;
        }

        /// <summary>
        /// Loads the bus description and initialises the layout generator as the Bus Navigator does.
        /// </summary>
        private void Start(string busFile, string sdfPath)
        {
            // Removes every trace listener, so Trace output written while the commands run is
            // dropped.
            Trace.Listeners.Clear();
            // The bus model is loaded before the generator is initialised, so every later lookup
            // works on it.
            m_Bus = BusDescription.Load(busFile);
            dSPACE.BusNavigator.BusConfigurationDocument.ErrorHandler = m_ErrorHandler;
            // Prints the value InitLayoutGenerator returns for the shared application and target.
            Console.WriteLine("init: " + m_Generator.InitLayoutGenerator(m_Application, m_Target));
            ((IControlDeskLayoutGenerator)m_Generator).SetErrorHandler(m_ErrorHandler);
            // The path is made absolute and its forward slashes become backslashes, e.g. a
            // relative "data/bus.sdf" becomes "<current dir>\data\bus.sdf".
            m_Generator.SDFFilePath = Path.GetFullPath(sdfPath).Replace('/', '\\');
        }

        #endregion

        #region Commands

        /// <summary>
        /// Runs one command and prints its result or the exception's message.
        /// </summary>
        private void Run(string line)
        {
            // Blank and # lines return before the echo, so they leave no trace in the output.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            Console.WriteLine("> " + line);
            // At most three words with empty entries dropped: "set L1 Gauge 3.5" gives ["set",
            // "L1", "Gauge 3.5"]; the line is non-empty and trimmed, so words[0] always exists.
            string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // Everything after the first space, trimmed, keeping inner spaces: "target a b 5"
            // gives "a b 5".
            string argument = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : string.Empty;
            try
            {
                // Most commands use the argument text; set uses the split words.
                object result = Execute(words[0], argument, words);
                if (result != null)
                {
                    // Invariant culture makes booleans print as True or False and doubles with a
                    // dot.
                    Console.WriteLine(Convert.ToString(result, CultureInfo.InvariantCulture));
                }
            }
            catch (Exception exception)
            {
                // Any exception only prints its message, and Main goes on with the next line.
                Console.WriteLine("error: " + exception.Message);
            }
        }

        private object Execute(string command, string argument, string[] words)
        {
            // One object viewed through both interfaces it implements, so their members can be
            // called however the class implements them.
            IBnLayoutGenerator layoutGenerator = m_Generator;
            IControlDeskLayoutGenerator controlDeskGenerator = m_Generator;
            switch (command)
            {
                // The TX and RX commands take a matrix/message name; the void ones answer "ok",
                // the queries print the returned bool.
                case "show-tx": layoutGenerator.ShowTXView(FindMessage(argument)); return "ok";
                case "show-rx": layoutGenerator.ShowRXView(FindMessage(argument)); return "ok";
                case "hide-tx": layoutGenerator.HideTXView(FindMessage(argument)); return "ok";
                case "hide-rx": layoutGenerator.HideRXView(FindMessage(argument)); return "ok";
                case "update-tx": layoutGenerator.UpdateTXView(FindMessage(argument)); return "ok";
                case "update-rx": layoutGenerator.UpdateRXView(FindMessage(argument)); return "ok";
                case "tx-available": return layoutGenerator.IsTXViewAvailable(FindMessage(argument));
                case "rx-available": return layoutGenerator.IsRXViewAvailable(FindMessage(argument));
                case "tx-visible": return layoutGenerator.IsTXViewVisible(FindMessage(argument));
                case "rx-visible": return layoutGenerator.IsRXViewVisible(FindMessage(argument));
                // These take a matrix or gateway name and print the generator's bool result.
                case "show": return layoutGenerator.ShowView(FindItem(argument));
                case "hide": return layoutGenerator.HideView(FindItem(argument));
                case "update": return layoutGenerator.UpdateView(FindItem(argument));
                case "available": return layoutGenerator.IsViewAvailable(FindItem(argument));
                case "visible": return layoutGenerator.IsViewVisible(FindItem(argument));
                // The argument is the bus configuration name.
                case "save-layouts": controlDeskGenerator.SaveExistingLayouts(argument); return "ok";
                case "load-layouts": controlDeskGenerator.LoadLayoutsForConfig(argument); return "ok";
                case "tx-macro": m_Generator.TXNameMacro = argument; return "ok";
                case "rx-macro": m_Generator.RXNameMacro = argument; return "ok";
                // Any argument other than "on" stops the animation.
                case "animation":
                    m_Application.Instrumentation.AnimationMode = argument == "on"
                        ? CDAnimationMode.cdAnimationModeStarted : CDAnimationMode.cdAnimationModeStopped;
                    return "ok";
                case "set": SetInstrument(words); return "ok";
                case "target":
                    // Split at the last space, so the path may hold spaces: "Model/x y 5" sets
                    // "Model/x y" to the string "5"; with no space at all Substring throws, and
                    // Run prints that.
                    m_Target.SetValue(argument.Substring(0, argument.LastIndexOf(' ')), argument.Substring(argument.LastIndexOf(' ') + 1));
                    return "ok";
                // A non-numeric argument makes Convert throw a FormatException, which Run prints.
                case "wait": Wait(Convert.ToInt32(argument, CultureInfo.InvariantCulture)); return "ok";
                case "layouts": return string.Join(Environment.NewLine, m_Application.Instrumentation.Layouts.Cast<Layout>().Select(l => l.Name));
                // Null keeps Run from printing anything, since PrintLayout writes its own lines.
                case "print": PrintLayout(argument); return null;
                case "values": return string.Join(Environment.NewLine, m_Target.GetVariables().Select(v => v.Key + " = " + v.Value));
                case "dispose": m_Generator.Dispose(); return "ok";
                // Run prints this as "error: unknown command NAME".
                default: throw new ArgumentException("unknown command " + command);
            }
        }

        /// <summary>
        /// A message named matrix/message, directly below the matrix or below one of its network nodes' channels.
        /// </summary>
        private BnMessage FindMessage(string name)
        {
            // "Body/EngineData" looks up matrix "Body" and message "EngineData"; without a slash
            // the matrix name is empty and the whole text is the message name.
            int slash = name.IndexOf('/');
            BnCommunicationMatrix matrix = FindMatrix(slash < 0 ? string.Empty : name.Substring(0, slash));
            BnMessage message = null;
            if (matrix != null)
            {
                // Messages directly below the matrix are searched before those of each node's
                // channels, in order, so with duplicate names the earliest one wins.
                message = matrix.BusMessages
                    .Concat(matrix.NetworkNodes.SelectMany(n => n.Channels).SelectMany(c => c.BusMessages))
                    .FirstOrDefault(m => m.Name == name.Substring(slash + 1));
            }
            if (message == null)
            {
                // Thrown both when the matrix and when the message is not found.
                throw new ArgumentException("no message " + name);
            }
            return message;
        }

        private BnCommunicationMatrix FindMatrix(string name)
        {
            // Searches the matrices of all controllers in order and returns the first with that
            // name, or null.
            return m_Bus.Controllers.SelectMany(c => c.CommunicationMatrices).FirstOrDefault(m => m.Name == name);
        }

        /// <summary>
        /// A communication matrix or a gateway by name.
        /// </summary>
        private object FindItem(string name)
        {
            // A matrix wins over a gateway of the same name.
            object item = (object)FindMatrix(name) ?? m_Bus.Gateways.FirstOrDefault(g => g.Name == name);
            if (item == null)
            {
                throw new ArgumentException("no communication matrix or gateway " + name);
            }
            return item;
        }

        /// <summary>
        /// set LAYOUT INSTRUMENT VALUE: a user changes an instrument's value on an open layout.
        /// </summary>
        private void SetInstrument(string[] words)
        {
            // The words after the command are rejoined and split again into three, so the value
            // may hold spaces: "set L1 Gauge hello world" gives ["L1", "Gauge", "hello world"];
            // fewer than three parts throw, and Run prints that.
            string[] parts = string.Join(" ", words.Skip(1)).Split(new[] { ' ' }, 3);
            // An instrument that is missing or not an InstrumentBase both end up as null here.
            InstrumentBase instrument = FindLayout(parts[0]).Instruments.Item(parts[1]) as InstrumentBase;
            if (instrument == null)
            {
                throw new ArgumentException("no instrument " + parts[1]);
            }
            double number;
            // "3.5" becomes the double 3.5 and "1e3" becomes 1000; text that is not a number, such
            // as "high", stays a string.
            object value = double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : parts[2];
            instrument.ChangeValue(value);
        }

        private Layout FindLayout(string name)
        {
            // Item gives null for a name that is not an open layout, which the next check turns
            // into an error.
            Layout layout = m_Application.Instrumentation.Layouts.Item(name);
            if (layout == null)
            {
                throw new ArgumentException("no open layout " + name);
            }
            return layout;
        }

        /// <summary>
        /// Each instrument of a layout with the variables it is connected to.
        /// </summary>
        private void PrintLayout(string name)
        {
            Layout layout = FindLayout(name);
            // Only connections recorded under this layout's name are considered.
            List<RecordedConnection> connections = m_Application.Instrumentation.ConnectionRecorder.GetConnections(layout.Name);
            Console.WriteLine("layout " + layout.Name + " " + layout.Width + "x" + layout.Height);
            foreach (InstrumentBase instrument in layout.Instruments)
            {
                // A destination matches when it starts with the instrument name and a colon,
                // ignoring case: "gauge1:Value" belongs to instrument "Gauge1"; the first match
                // gives the variable.
                string variable = connections
                    .Where(c => c.DestinationElement.StartsWith(instrument.Name + ":", StringComparison.OrdinalIgnoreCase))
                    .Select(c => c.SourceElement).FirstOrDefault();
                // Instruments without a connection print no arrow.
                Console.WriteLine("  " + instrument.Describe() + (string.IsNullOrEmpty(variable) ? string.Empty : " -> " + variable));
            }
        }

        /// <summary>
        /// Runs the host's message loop for a while, so that the poll timer ticks.
        /// </summary>
        private static void Wait(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents handles the queued window messages on this thread, which lets Forms
                // timers tick; the sleep keeps the loop from spinning, so the wait can overrun by
                // a few milliseconds, and zero or less returns at once.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        #endregion
    }
}
