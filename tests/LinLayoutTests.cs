/*
 * Checks the TX and RX layouts generated for the LIN frame SeatControl. Each test shows one view
 * of the frame, compares every row of the layout with an exact expected list, checks that one .lay
 * file of that name lies below temp and that no error was reported, then hides the view and
 * expects the layout closed. A row reads "Type [label] -> TRC path", with no path for static text,
 * and the exact comparison fails on any added, missing or reordered instrument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dSPACE.InstrumentationAutomation;
using dSPACE.Swamp;
using HostStandIns.BusModel;
using Xunit;

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    public class LinLayoutTests
    {
        /// <summary>
        /// Prefix of every TRC path the frame's instruments connect to; TX/ or RX/ follows it.
        /// </summary>
        private const string Root = "Model Root/LIN1/Comfort/SeatControl/";

        [Fact]
        public void ShowTxOfTheLinFrameOpensItsTxLayoutConnectedToTheTrcVariablesAndHideClosesIt()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage frame = host.Message("Comfort/SeatControl");

                // ShowTXView is called directly and returns nothing, so success is judged by the
                // layout being open afterwards.
                host.Views.ShowTXView(frame);

                // Name made as by the default TX macro: direction, frame id in hex, frame name and
                // matrix joined by underscores, then "#1".
                Layout layout = host.Layout("tx_0x12_SeatControl_Comfort#1");
                Assert.NotNull(layout);
                // The LIN TX layout carries checksum and dynamic length rows where CAN has CRC and
                // cycle rows; SeatPosition gets a Source selection box while HeaterOn gets an LED
                // and dynamic countdown and value inputs, and the frame caption comes last.
                Assert.Equal(new List<string>
                {
                    "CheckButton [Enable] -> " + Root + "TX/En",
                    "CheckButton [Checksum Switch] -> " + Root + "TX/CRCSw",
                    "StaticText [Checksum Algorithm]",
                    "SelectionBox [Classic | Enhanced] -> " + Root + "TX/CRCAlg",
                    "StaticText [Checksum Dyn Count]",
                    "NumericInput [] -> " + Root + "TX/CRCDyCnt",
                    "SelectionBox [Classic | Enhanced] -> " + Root + "TX/CRCDyAlg",
                    "StaticText [Checksum]",
                    "NumericInput [] -> " + Root + "TX/Checksum",
                    "StaticText [Frame Length]",
                    "NumericInput [] -> " + Root + "TX/MsgLen",
                    "StaticText [Dyn Length Countdown]",
                    "NumericInput [] -> " + Root + "TX/MsgLenDynCd",
                    "StaticText [Dyn Length]",
                    "NumericInput [] -> " + Root + "TX/MsgLenDynVal",
                    "CheckButton [Raw Switch] -> " + Root + "TX/RawSwitch",
                    "NumericInput [Byte 0] -> " + Root + "TX/Byte0",
                    "NumericInput [Byte 1] -> " + Root + "TX/Byte1",
                    "StaticText [Signal Name]",
                    "StaticText [Source]",
                    "StaticText [Constant]",
                    "StaticText [Value]",
                    "StaticText [Error]",
                    "StaticText [Dyn. Countdown]",
                    "StaticText [Dyn. Value]",
                    "StaticText [SeatPosition]",
                    "SelectionBox [Constant | Model] -> " + Root + "TX/SeatPosition/Source",
                    "NumericInput [] -> " + Root + "TX/SeatPosition/Constant",
                    "Display [mm] -> " + Root + "RX/SeatPosition",
                    "StaticText [HeaterOn]",
                    "NumericInput [] -> " + Root + "TX/HeaterOn/Constant",
                    "Display [] -> " + Root + "RX/HeaterOn",
                    "MultiStateLED [] -> " + Root + "RX/HeaterOn",
                    "NumericInput [] -> " + Root + "TX/HeaterOn/DynCountdown",
                    "NumericInput [] -> " + Root + "TX/HeaterOn/DynValue",
                    "StaticText [Frame : SeatControl    ID : 0x12]",
                }, host.Rows(layout));
                // Exactly one file of this name anywhere below temp.
                Assert.Single(Directory.GetFiles(Path.Combine(host.Folder, "temp"), "tx_0x12_SeatControl_Comfort#1.lay", SearchOption.AllDirectories));
                // Errors is static on TestHost, so it is expected empty for this host's run.
                Assert.Empty(TestHost.Errors.Messages);

                host.Views.HideTXView(frame);

                // Hiding closes the layout, so the host no longer finds it by name.
                Assert.Null(host.Layout("tx_0x12_SeatControl_Comfort#1"));
            }
        }

        [Fact]
        public void ShowRxOfTheLinFrameOpensItsRxLayoutWithSignalNameAndValueRowsAndHideClosesIt()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage frame = host.Message("Comfort/SeatControl");

                host.Views.ShowRXView(frame);

                // The RX layout has only displays and the length setpoint input, with no signal
                // source controls.
                Layout layout = host.Layout("rx_0x12_SeatControl_Comfort#1");
                Assert.NotNull(layout);
                Assert.Equal(new List<string>
                {
                    "StaticText [RX Time]",
                    "Display [sec] -> " + Root + "RX/Time",
                    "StaticText [Delta Time]",
                    "Display [sec] -> " + Root + "RX/DeltaTime",
                    "StaticText [Frame Length]",
                    "Display [byte] -> " + Root + "RX/MsgLen",
                    "StaticText [Length Setpoint]",
                    "NumericInput [] -> " + Root + "RX/DLCSetpoint",
                    "Display [Byte 0] -> " + Root + "RX/Byte0",
                    "Display [Byte 1] -> " + Root + "RX/Byte1",
                    "Display [Checksum] -> " + Root + "RX/Checksum",
                    "StaticText [Signal Name]",
                    "StaticText [Value]",
                    "StaticText [SeatPosition]",
                    "Display [mm] -> " + Root + "RX/SeatPosition",
                    "StaticText [HeaterOn]",
                    "Display [] -> " + Root + "RX/HeaterOn",
                    "StaticText [Frame : SeatControl    ID : 0x12]",
                }, host.Rows(layout));
                // Each signal's value sits beside its name, under the "Value" header.
                List<InstrumentBase> instruments = host.Instruments(layout);
                // Indices follow the expected rows: 12 is the "Value" header and 14 the
                // SeatPosition display, so an equal Left puts the value in that column.
                Assert.Equal(instruments[12].Left, instruments[14].Left);
                // 13 is the SeatPosition name; an equal Top puts its value on the same line.
                Assert.Equal(instruments[13].Top, instruments[14].Top);
                Assert.Single(Directory.GetFiles(Path.Combine(host.Folder, "temp"), "rx_0x12_SeatControl_Comfort#1.lay", SearchOption.AllDirectories));
                Assert.Empty(TestHost.Errors.Messages);

                // HideRXView is the RX counterpart of the show call above.
                host.Views.HideRXView(frame);

                Assert.Null(host.Layout("rx_0x12_SeatControl_Comfort#1"));
            }
        }

    }
}
