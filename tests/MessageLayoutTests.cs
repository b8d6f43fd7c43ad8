/*
 * Checks the TX and RX layouts of the CAN message EngineData and the J1939 message TSC1, also when
 * a TRC path or TX variable info is missing and when the name macros are changed. Most checks go
 * through AssertInOrder, which pins the order of chosen rows without listing every row.
 * MessageElement reads the sample bus.xml next to the test assembly to cross-check the TRC paths
 * the layout connects. The macro tests set the default macros back in finally blocks, because a
 * changed macro would otherwise name the layouts of later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using dSPACE.BusNavigator.Automation;
using dSPACE.InstrumentationAutomation;
using dSPACE.Swamp;
using HostStandIns.BusModel;
using Xunit;

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    /// <summary>TX and RX layouts of the CAN message EngineData and the J1939 message TSC1 (issue 5).</summary>
    public class MessageLayoutTests
    {
        /// <summary>
        /// TRC path prefix of the Powertrain matrix; the message prefixes below extend it by the
        /// message name.
        /// </summary>
        private const string Matrix = "Model Root/CAN1/Powertrain/";
        private const string Engine = Matrix + "EngineData/";
        private const string Tsc1 = Matrix + "TSC1/";

        [Fact]
        public void ShowTxOfTheCanMessageFillsItsLayoutInOrderConnectsEveryTrcVariableAndWritesTheLayFile()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");

                // The TX layout also shows matrix-level enables, so its rows reach above the
                // message's own TRC paths.
                host.Views.ShowTXView(message);

                Layout layout = host.Layout("tx_0x100_EngineData_Powertrain#1");
                Assert.NotNull(layout);
                List<string> rows = host.Rows(layout);
                // Starts with the matrix's global enables and the ECU enable, then the message's
                // own controls; only Byte 0 and Byte 7 are named, since the bytes between may lie
                // in between unchecked.
                AssertInOrder(rows,
                    "CheckButton [Global Enable] -> " + Matrix + "GlobalEnable",
                    "CheckButton [Global Enable TX] -> " + Matrix + "GlobalEnableTX",
                    "CheckButton [ECU Enable] -> " + Matrix + "EngineECU/En",
                    "CheckButton [Enable] -> " + Engine + "TX/En",
                    "CheckButton [Cyclic] -> " + Engine + "TX/Cyclic",
                    "CheckButton [Pre CRC] -> " + Engine + "TX/CCPreCRC",
                    "CheckButton [CRC Switch] -> " + Engine + "TX/CRCSw",
                    "SelectionBox [CRC8 | XOR] -> " + Engine + "TX/CRCAlg",
                    "StaticText [Cycle Time]",
                    "NumericInput [] -> " + Engine + "TX/CycleTime",
                    "PushButton [Kick Out] -> " + Engine + "TX/Kout",
                    "StaticText [Timeout]",
                    "NumericInput [] -> " + Engine + "TX/Tout",
                    "CheckButton [ID Switch] -> " + Engine + "TX/IDSwitch",
                    "NumericInput [] -> " + Engine + "TX/ID",
                    "StaticText [Message Length]",
                    "NumericInput [] -> " + Engine + "TX/MsgLen",
                    "CheckButton [Raw Switch] -> " + Engine + "TX/RawSwitch",
                    "NumericInput [Byte 0] -> " + Engine + "TX/Byte0",
                    "NumericInput [Byte 7] -> " + Engine + "TX/Byte7",
                    "Display [Byte 0] -> " + Engine + "RX/Byte0",
                    "Display [Byte 7] -> " + Engine + "RX/Byte7",
                    "SelectionBox [Variant A | Variant B] -> " + Engine + "TX/Var",
                    "StaticText [RX Time]",
                    "Display [sec] -> " + Engine + "RX/Time",
                    "StaticText [Signal Name]",
                    "StaticText [EngineSpeed]",
                    "NumericInput [] -> " + Engine + "TX/EngineSpeed/Constant",
                    "Display [rpm] -> " + Engine + "RX/EngineSpeed",
                    "StaticText [BrakeActive]",
                    "SelectionBox [Off | On] -> " + Engine + "TX/BrakeActive/Constant",
                    "StaticText [ThrottlePos]",
                    "SelectionBox [Constant | Model | DynValue | Error] -> " + Engine + "TX/ThrottlePos/Source",
                    "NumericInput [] -> " + Engine + "TX/ThrottlePos/Constant",
                    "Display [%] -> " + Engine + "RX/ThrottlePos",
                    "RadioButton [OFF | AUTO] -> " + Engine + "TX/ThrottlePos/GW",
                    "SelectionBox [Constant | Model | DynValue | Error] -> " + Engine + "TX/ThrottlePos/GWSw",
                    "MultiStateLED [] -> " + Engine + "RX/ThrottlePos",
                    "NumericInput [] -> " + Engine + "TX/ThrottlePos/DynCountdown",
                    "NumericInput [] -> " + Engine + "TX/ThrottlePos/DynValue");
                // The caption LED with message name and id in hex must be the last row and is
                // connected to TX/CEn.
                Assert.Equal("MultiStateLED [MESSAGE : EngineData    ID : 0x100] -> " + Engine + "TX/CEn", rows.Last());
                // Every TX variable of the message that has a TRC path (but the raw bytes' group) is connected.
                List<string> txPaths = MessageElement("EngineData").Descendants("TXVariableInfo").SelectMany(info => info.Descendants())
                    .Where(variable => variable.Name != "RawBytes" && !string.IsNullOrEmpty((string)variable.Attribute("TrcPath")))
                    .Select(variable => (string)variable.Attribute("TrcPath")).ToList();
                // Pins the sample bus.xml: 40 TX paths are expected, so a changed fixture fails
                // here first.
                Assert.Equal(40, txPaths.Count);
                // Subset, not equality: the layout also connects RX displays and matrix enables,
                // but none of the TX paths may be missing.
                Assert.Subset(new HashSet<string>(host.ConnectedVariables(layout)), new HashSet<string>(txPaths));
                // Searches the whole host folder, so one file of this name may exist anywhere
                // below it.
                Assert.Single(Directory.GetFiles(host.Folder, "tx_0x100_EngineData_Powertrain#1.lay", SearchOption.AllDirectories));

                host.Views.HideTXView(message);
                // After hiding, the layout can no longer be found by name.
                Assert.Null(host.Layout("tx_0x100_EngineData_Powertrain#1"));
            }
        }

        [Fact]
        public void ShowTxOfTheJ1939MessageShowsPriorityPgnNodesAndTheIdParts()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/TSC1");

                // TSC1 is a J1939 message, so its TX layout shows priority, PGN, source and
                // destination nodes and the identifier parts instead of a plain identifier.
                host.Views.ShowTXView(message);

                Layout layout = host.Layout("tx_0xC000003_TSC1_Powertrain#1");
                Assert.NotNull(layout);
                List<string> rows = host.Rows(layout);
                // PGN and DP/PF are displays, while priority, PDU specific and source address are
                // inputs.
                AssertInOrder(rows,
                    "CheckButton [Enable] -> " + Tsc1 + "TX/En",
                    "PushButton [Kick Out] -> " + Tsc1 + "TX/Kout",
                    "CheckButton [Adjust] -> " + Tsc1 + "TX/PrioSwitch",
                    "StaticText [Adjust Priority]",
                    "NumericInput [] -> " + Tsc1 + "TX/Prio",
                    "StaticText [PGN]",
                    "Display [dec] -> " + Tsc1 + "TX/PGN",
                    "StaticText [Source Node]",
                    "SelectionBox [EngineECU | GearboxECU] -> " + Tsc1 + "TX/SNIDX",
                    "StaticText [Destination Node]",
                    "SelectionBox [EngineECU | GearboxECU] -> " + Tsc1 + "TX/DNIDX",
                    "CheckButton [ID Switch] -> " + Tsc1 + "TX/IDSwitch",
                    "StaticText [DP/PF]",
                    "Display [dec] -> " + Tsc1 + "TX/DPPF",
                    "StaticText [PDU Specific]",
                    "NumericInput [] -> " + Tsc1 + "TX/PS",
                    "StaticText [Source Address]",
                    "NumericInput [] -> " + Tsc1 + "TX/SA",
                    "StaticText [RequestedSpeed]",
                    "MultiStateLED [MESSAGE : TSC1    ID : 0xC000003] -> " + Tsc1 + "TX/CEn");
                // The CAN branch's identifier input is not taken.
                Assert.DoesNotContain(Tsc1 + "TX/ID", host.ConnectedVariables(layout));

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void ShowRxOfTheCanMessageShowsTimesIdLengthRawBytesAndANameAndValueRowPerSignal()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");

                // The RX layout connects only RX variables of the message, apart from the caption
                // LED.
                host.Views.ShowRXView(message);

                Layout layout = host.Layout("rx_0x100_EngineData_Powertrain#1");
                Assert.NotNull(layout);
                List<string> rows = host.Rows(layout);
                // The RX Counter row is given by its end, as AssertInOrder matches suffixes, so
                // its instrument type and label are left open; the caption LED here is connected
                // to the matrix's Variation, not to TX/CEn.
                AssertInOrder(rows,
                    "StaticText [RX Time]",
                    "Display [sec] -> " + Engine + "RX/Time",
                    "StaticText [Delta Time]",
                    "Display [sec] -> " + Engine + "RX/DeltaTime",
                    "StaticText [RX Counter]",
                    "] -> " + Engine + "RX/Counter",
                    "StaticText [Identifier]",
                    "Display [dec] -> " + Engine + "RX/StdID",
                    "StaticText [Message Length]",
                    "Display [byte] -> " + Engine + "RX/MsgLen",
                    "Display [Byte 0] -> " + Engine + "RX/Byte0",
                    "Display [Byte 7] -> " + Engine + "RX/Byte7",
                    "StaticText [Signal Name]",
                    "StaticText [Value]",
                    "StaticText [EngineSpeed]",
                    "Display [rpm] -> " + Engine + "RX/EngineSpeed",
                    "StaticText [CoolantTemp]",
                    "Display [degC] -> " + Engine + "RX/CoolantTemp",
                    "StaticText [BrakeActive]",
                    "Display [] -> " + Engine + "RX/BrakeActive",
                    "SelectionBox [Off | On] -> " + Engine + "RX/BrakeActive",
                    "StaticText [ThrottlePos]",
                    "Display [%] -> " + Engine + "RX/ThrottlePos",
                    "MultiStateLED [MESSAGE : EngineData    ID : 0x100] -> " + Matrix + "Variation");
                // The RX file is named like the RX layout.
                Assert.Single(Directory.GetFiles(host.Folder, "rx_0x100_EngineData_Powertrain#1.lay", SearchOption.AllDirectories));

                host.Views.HideRXView(message);
                Assert.Null(host.Layout("rx_0x100_EngineData_Powertrain#1"));
            }
        }

        [Fact]
        public void AVariableWithoutTrcPathIsLeftOutAndReportedWhileTheRestIsGenerated()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");
                // Precondition: the fixture's Delay element has a TrcPath attribute whose value is
                // empty; a missing attribute would give null and fail this check.
                Assert.Equal(string.Empty, (string)MessageElement("EngineData").Descendants("Delay").Single().Attribute("TrcPath"));

                host.Views.ShowTXView(message);

                List<string> rows = host.Rows(host.Layout("tx_0x100_EngineData_Powertrain#1"));
                // Neither a label nor a path of any row mentions Delay.
                Assert.DoesNotContain(rows, row => row.Contains("Delay"));
                // The rows around the dropped Delay row are still generated in order.
                AssertInOrder(rows,
                    "NumericInput [] -> " + Engine + "TX/CycleTime",
                    "PushButton [Kick Out] -> " + Engine + "TX/Kout",
                    "MultiStateLED [MESSAGE : EngineData    ID : 0x100] -> " + Engine + "TX/CEn");
                // The report names the message and the variable that has no TRC information.
                Assert.Contains(TestHost.Errors.Messages,
                    line => line.Contains("EngineData") && line.Contains("Delay Time: TRC Information is not present in configuration file"));

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void ASignalWithoutTxVariablesGetsNoConstantWhileTheRestOfTheTxLayoutIsGenerated()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");
                // Changes the host's model object, so the layout generated below sees EngineSpeed
                // without TX variables.
                message.PhysicalSignals.Single(signal => signal.Name == "EngineSpeed").TXVariableInfo = null;

                host.Views.ShowTXView(message);

                Layout layout = host.Layout("tx_0x100_EngineData_Powertrain#1");
                // EngineSpeed keeps its name and RX display, and the next rows continue with
                // BrakeActive's constant.
                AssertInOrder(host.Rows(layout),
                    "StaticText [EngineSpeed]",
                    "Display [rpm] -> " + Engine + "RX/EngineSpeed",
                    "SelectionBox [Off | On] -> " + Engine + "TX/BrakeActive/Constant",
                    "MultiStateLED [MESSAGE : EngineData    ID : 0x100] -> " + Engine + "TX/CEn");
                // The constant input of EngineSpeed is neither shown nor connected.
                Assert.DoesNotContain(Engine + "TX/EngineSpeed/Constant", host.ConnectedVariables(layout));

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void AMessageWithoutTxVariablesGetsATxLayoutOfItsSignalsWithoutTheNameStrip()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");
                // Removes the TX variables of the whole message, while the signals keep theirs.
                message.TXVariableInfo = null;

                host.Views.ShowTXView(message);

                List<string> rows = host.Rows(host.Layout("tx_0x100_EngineData_Powertrain#1"));
                // The matrix enable and the signal rows are still generated.
                AssertInOrder(rows,
                    "CheckButton [Global Enable] -> " + Matrix + "GlobalEnable",
                    "StaticText [EngineSpeed]",
                    "NumericInput [] -> " + Engine + "TX/EngineSpeed/Constant",
                    "Display [%] -> " + Engine + "RX/ThrottlePos");
                // The caption LED, connected to the message's TX/CEn, is not generated.
                Assert.DoesNotContain(rows, row => row.EndsWith(Engine + "TX/CEn"));

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void TheTxNameMacroNamesTheTxLayout()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");
                try
                {
                    // With "%bus%msgname" the layout is named from matrix and message only, joined
                    // by an underscore.
                    host.Generator.TXNameMacro = "%bus%msgname";

                    host.Views.ShowTXView(message);

                    // Gives "Powertrain_EngineData#1", where the default "tx%msgid%msgname%bus"
                    // gives "tx_0x100_EngineData_Powertrain#1".
                    Assert.Equal(new[] { "Powertrain_EngineData#1" }, host.OpenLayouts.Select(layout => layout.Name).ToArray());
                    Assert.Equal("MultiStateLED [MESSAGE : EngineData    ID : 0x100] -> " + Engine + "TX/CEn",
                        host.Rows(host.Layout("Powertrain_EngineData#1")).Last());
                    // The .lay file takes the macro-made name too.
                    Assert.Single(Directory.GetFiles(host.Folder, "Powertrain_EngineData#1.lay", SearchOption.AllDirectories));

                    host.Views.HideTXView(message);
                    // Hiding leaves no layout open.
                    Assert.Empty(host.OpenLayouts);
                }
                finally
                {
                    // The macro is kept in static state and cannot be emptied again: this one names layouts as the default does.
                    host.Generator.TXNameMacro = "tx%msgid%msgname%bus";
                }
            }
        }

        [Fact]
        public void TheRxNameMacroNamesTheRxLayoutByControllerAndId()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");
                try
                {
                    // "%controller%msgid" gives "CAN1_0x100#1": the controller CAN1 and the id
                    // 0x100.
                    host.Generator.RXNameMacro = "%controller%msgid";

                    host.Views.ShowRXView(message);

                    Assert.Equal(new[] { "CAN1_0x100#1" }, host.OpenLayouts.Select(layout => layout.Name).ToArray());
                    host.Views.HideRXView(message);
                }
                finally
                {
                    // The macro is kept in static state and cannot be emptied again: this one names layouts as the default does.
                    host.Generator.RXNameMacro = "rx%msgid%msgname%bus";
                }
            }
        }

        [Fact]
        public void ACaptureMessageBelowAChannelGetsATxLayoutNamedWithoutAMatrix()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");
                // Changed on the host's model object before showing.
                message.MessageType = MessageType.Capture;
                try
                {
                    // A capture message finds its matrix only as its parent: this macro names nothing, the default name is taken.
                    host.Generator.TXNameMacro = "%bus";

                    host.Views.ShowTXView(message);

                    // The name has no matrix part, unlike the "tx_0x100_EngineData_Powertrain#1"
                    // of a message that is not a capture message.
                    Assert.Equal(new[] { "tx_0x100_EngineData#1" }, host.OpenLayouts.Select(layout => layout.Name).ToArray());
                    host.Views.HideTXView(message);
                }
                finally
                {
                    // Sets back the default TX macro, as the other macro tests do.
                    host.Generator.TXNameMacro = "tx%msgid%msgname%bus";
                }
            }
        }

        /// <summary>
        /// Loads bus.xml again on each call; Single fails the test when no message or more than one
        /// has this name.
        /// </summary>
        private static XElement MessageElement(string name)
        {
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bus.xml")).Descendants("Message")
                .Single(message => (string)message.Attribute("Name") == name);
        }


        /// <summary>The expected rows come in this order (others may lie between); a row may be given by its end.</summary>
        private static void AssertInOrder(List<string> rows, params string[] expected)
        {
            // The index only moves forward and each match consumes its row. Example: rows A, B, C
            // pass for expected A, C but fail for C, A, since after C the index is 3; two equal
            // expected rows need two matching rows.
            int index = 0;
            foreach (string row in expected)
            {
                while (index < rows.Count && !rows[index].EndsWith(row, StringComparison.Ordinal))
                {
                    index++;
                }
                // On failure the message lists all rows, so the actual order can be read from the
                // test output.
                Assert.True(index < rows.Count, "Missing in order: " + row + Environment.NewLine + string.Join(Environment.NewLine, rows));
                index++;
            }
        }
    }
}
