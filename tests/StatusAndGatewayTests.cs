/*
 * Checks the layouts shown for the CAN matrix Powertrain and for the gateway PowertrainGateway.
 * The matrix test checks matrix-level rows as a set and the per-message rows as one contiguous
 * block through AssertContainsInOrder. Both gateway tests share AssertGatewayLayout: the second
 * clears the first controller's matrix and expects the same rows, but instruments named after
 * ControllerBlock instead of MainBlock. Each test shows, checks the saved .lay file and the empty
 * error list, hides, and expects the layout closed.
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
    public class StatusAndGatewayTests
    {
        [Fact]
        public void ShowOfTheCanMatrixOpensItsTxStatusLayoutConnectedToTheTrcVariablesAndHideClosesIt()
        {
            using (TestHost host = new TestHost())
            {
                BnCommunicationMatrix matrix = host.Matrix("Powertrain");
                // TRC path prefix of the matrix; per-message paths add the message name.
                const string root = "Model Root/CAN1/Powertrain/";

                Assert.True(host.Views.ShowView(matrix));

                Layout layout = host.Layout("_all_msg_Powertrain");
                Assert.NotNull(layout);
                // Since AssertContainsInOrder needs a contiguous block, the expected block also
                // proves ExData has no Kick Out or Timeout row and Diag has no settings row.
                List<string> rows = host.Rows(layout);
                // Subset: these matrix-level rows may stand anywhere in the layout.
                Assert.Subset(new HashSet<string>(rows), new HashSet<string>
                {
                    "MultiStateLED [Powertrain] -> " + root + "Variation",
                    "CheckButton [Global Enable] -> " + root + "GlobalEnable",
                    "CheckButton [EngineECU] -> " + root + "EngineECU/En",
                    "CheckButton [GearboxECU] -> " + root + "GearboxECU/En",
                });
                // Per transmitted message its enable with "0X<id>_<name>" and its settings row, in order.
                AssertContainsInOrder(rows,
                    "CheckButton [0X100_EngineData] -> " + root + "EngineData/TX/En",
                    "StaticText [Cycle Time]",
                    "NumericInput [] -> " + root + "EngineData/TX/CycleTime",
                    "CheckButton [Cyclic] -> " + root + "EngineData/TX/Cyclic",
                    "PushButton [Kick Out] -> " + root + "EngineData/TX/Kout",
                    "StaticText [Timeout]",
                    "NumericInput [] -> " + root + "EngineData/TX/Tout",
                    "CheckButton [0X200_ExData] -> " + root + "ExData/TX/En",
                    "StaticText [Cycle Time]",
                    "NumericInput [] -> " + root + "ExData/TX/CycleTime",
                    "CheckButton [Cyclic] -> " + root + "ExData/TX/Cyclic",
                    "CheckButton [0X3B0_Diag] -> " + root + "Diag/TX/En",
                    "CheckButton [0XC000003_TSC1] -> " + root + "TSC1/TX/En",
                    "StaticText [Cycle Time]",
                    "NumericInput [] -> " + root + "TSC1/TX/CycleTime",
                    "CheckButton [Cyclic] -> " + root + "TSC1/TX/Cyclic",
                    "PushButton [Kick Out] -> " + root + "TSC1/TX/Kout");
                // The matrix's file lies in the CAN1 and matrix subfolders below temp.
                Assert.True(File.Exists(Path.Combine(host.Folder, "temp", "CAN1", "Powertrain", "_all_msg_Powertrain.lay")));
                Assert.Empty(TestHost.Errors.Messages);

                Assert.True(host.Views.HideView(matrix));

                Assert.Null(host.Layout("_all_msg_Powertrain"));
            }
        }

        [Fact]
        public void ShowOfTheGatewayOpensTheMainBlockLayoutWithTheFilterRowsOfBothDirections()
        {
            using (TestHost host = new TestHost())
            {
                AssertGatewayLayout(host, "MainBlock");
            }
        }

        [Fact]
        public void AGatewayWhoseFirstControllerHasNoMatrixGetsTheControllerBlockLayout()
        {
            using (TestHost host = new TestHost())
            {
                // Clears the matrix of the gateway's first controller on the host's model object;
                // the rows stay the same, only the instrument names change.
                host.Gateway("PowertrainGateway").GWController1.GWCommunicationMatrix.CommunicationMatrix = null;

                AssertGatewayLayout(host, "ControllerBlock");
            }
        }

        /// <summary>
        /// Shows the sample gateway: its layout holds, per direction and network node, the filter rows connected to the
        /// gateway variables, made by the layout type whose name prefixes the instruments; it is saved and hidden again.
        /// </summary>
        private static void AssertGatewayLayout(TestHost host, string layoutType)
        {
            BnGateway gateway = host.Gateway("PowertrainGateway");
            const string one = "Model Root/GW/Powertrain/";
            const string two = "Model Root/GW/Chassis/";

            // ShowView returns a boolean, asserted true.
            Assert.True(host.Views.ShowView(gateway));

            // The layout is named after the gateway in lower case.
            Layout layout = host.Layout("powertraingateway");
            Assert.NotNull(layout);
            // Per direction: a heading, then per node its name, a blank text and per filter the
            // message name with Hits, Enable, ID and Mask; the J1939 TSC1 adds Priority, Source
            // and PDU_S boxes, and the second direction's paths lie below GW/Chassis.
            Assert.Equal(new[]
            {
                "StaticText [Direction 1]",
                "StaticText [EngineECU]",
                "StaticText []",
                "StaticText [EngineData]",
                "Display [] -> " + one + "EngineData/Hits",
                "CheckButton [] -> " + one + "EngineData/Enable",
                "NumericInput [] -> " + one + "EngineData/ID",
                "NumericInput [] -> " + one + "EngineData/Mask",
                "StaticText [GearboxECU]",
                "StaticText []",
                "StaticText [TSC1]",
                "Display [] -> " + one + "TSC1/Hits",
                "CheckButton [] -> " + one + "TSC1/Enable",
                "NumericInput [] -> " + one + "TSC1/ID",
                "NumericInput [] -> " + one + "TSC1/Mask",
                "SelectionBox [0 | 1 | 2 | 3 | 4 | 5 | 6 | 7] -> " + one + "TSC1/Priority",
                "SelectionBox [EngineECU | GearboxECU] -> " + one + "TSC1/Source",
                "SelectionBox [EngineECU | GearboxECU] -> " + one + "TSC1/PDU_S",
                "StaticText [Direction 2]",
                "StaticText [BrakeECU]",
                "StaticText []",
                "StaticText [BrakeData]",
                "Display [] -> " + two + "BrakeData/Hits",
                "CheckButton [] -> " + two + "BrakeData/Enable",
                "NumericInput [] -> " + two + "BrakeData/ID",
                "NumericInput [] -> " + two + "BrakeData/Mask",
            }, host.Rows(layout));
            // Every instrument's name contains the layout type passed in.
            Assert.All(host.Instruments(layout), instrument => Assert.Contains(layoutType, instrument.Name));
            // Each filter's message name stands level with its hit counter, above its enable check button.
            List<InstrumentBase> instruments = host.Instruments(layout);
            // 3, 10 and 21 are the names EngineData, TSC1 and BrakeData in the rows above; +1 is
            // each hit counter and +2 each enable check button.
            Assert.All(new[] { 3, 10, 21 }, name =>
            {
                Assert.Equal(instruments[name + 1].Top, instruments[name].Top);
                Assert.Equal(instruments[name + 2].Left, instruments[name].Left);
            });
            // The gateway's file lies directly below temp.
            Assert.True(File.Exists(Path.Combine(host.Folder, "temp", "powertraingateway.lay")));
            Assert.Empty(TestHost.Errors.Messages);

            Assert.True(host.Views.HideView(gateway));

            Assert.Null(host.Layout("powertraingateway"));
        }


        /// <summary>
        /// Joins both lists with newlines and looks for a substring, so the expected rows must be
        /// consecutive in the layout; the first may match the end of a row and the last the start
        /// of one.
        /// </summary>
        private static void AssertContainsInOrder(List<string> rows, params string[] expected)
        {
            Assert.Contains(string.Join(Environment.NewLine, expected), string.Join(Environment.NewLine, rows));
        }
    }
}
