/*
 * These tests drive TX and RX layouts of EX messages through a TestHost and check the effects on
 * the target's FreeRaw variables and on the layout's instruments. A TX layout writes the encoded
 * initial values into the TX raw bytes when it opens. After that it writes constant changes only
 * while its Enable check button is on, and its raw switch decodes raw bytes back into signal
 * values. An RX layout updates its value displays only after the RX counter changes, and only
 * while animation runs. The private helpers find instruments by their kind, their texts and their
 * position after a signal name, so they depend on the order in which the generator places
 * instruments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dSPACE.InstrumentationAutomation;
using HostStandIns.BusModel;
using MultiStateLEDLib;
using Xunit;

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    /// <summary>
    /// The EX message Powertrain/ExData: Pressure (start bit 7, 16 bits, Motorola, factor 0.5) in data bytes 0 and 1,
    /// Temperature (start bit 16, 8 bits, Intel, offset -40) in data byte 2; initial values 1000 bar and 20 degC.
    /// The multiplexed EX message Powertrain/Diag: Mux in byte 0 selects SigA (mode 0, initial value 5) or SigB
    /// (mode 1, initial value 9), both in byte 1.
    /// </summary>
    public class ExLayoutTests
    {
        /// <summary>
        /// Layout names carry the direction, the hex identifier, the message and the channel node,
        /// followed by "#1".
        /// </summary>
        private const string TxLayout = "tx_0x200_ExData_Powertrain#1";
        private const string RxLayout = "rx_0x200_ExData_Powertrain#1";
        /// <summary>
        /// Root of the ExData frame's variables; the raw byte and counter paths are built under it.
        /// </summary>
        private const string FreeRaw = "Model Root/CAN1/Powertrain/ExData/FreeRaw";
        private const string DiagFreeRaw = "Model Root/CAN1/Powertrain/Diag/FreeRaw";

        [Fact]
        public void TxLayoutWritesTheEncodedInitialValuesAndEachConstantChangeWhileEnabled()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                host.Views.ShowTXView(message);
                // Fetched after ShowTXView, since the layout exists only while the view is shown.
                Layout layout = host.Layout(TxLayout);

                // 1000 bar = raw 2000 = 0x07D0 (Motorola, bytes 0-1), 20 degC = raw 60 = 0x3C (Intel, byte 2).
                Assert.Equal(new[] { "7", "208", "60", "0", "0", "0", "0", "0" }, RawBytes(host, "TX"));

                // The Enable check button must be on before constant changes reach the target.
                CheckButton(host, layout, "Enable").ChangeValue(1.0);
                // Offset 1 after the signal's name is the constant input on a TX layout.
                SignalInstrument(host, layout, "Pressure", 1).ChangeValue(1500.0);
                // 1500 bar = raw 3000 = 0x0BB8: only bytes 0 and 1 change.
                Assert.Equal(new[] { "11", "184", "60", "0", "0", "0", "0", "0" }, RawBytes(host, "TX"));

                // The offset of -40 gives -5 - (-40) = 35, so byte 2 becomes 35.
                SignalInstrument(host, layout, "Temperature", 1).ChangeValue(-5.0);
                // -5 degC = raw 35 = 0x23: only byte 2 changes.
                Assert.Equal(new[] { "11", "184", "35", "0", "0", "0", "0", "0" }, RawBytes(host, "TX"));
                // No error reached the host during the show and the two writes.
                Assert.Empty(TestHost.Errors.Messages);

                // Hiding closes the layout, so the next test starts without it.
                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void TxConstantStartsAtAFractionalInitialValueAndKeepsItInTheFrame()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                // The initial value is set before the view is shown, so the layout is built with
                // it.
                message.PhysicalSignals.Single(s => s.Name == "Pressure").IniVal = 1000.5;
                host.Views.ShowTXView(message);
                Layout layout = host.Layout(TxLayout);

                // The constant keeps the fractional initial value as it is, without rounding.
                Assert.Equal("1000.5", SignalInstrument(host, layout, "Pressure", 1).GetValueText());

                CheckButton(host, layout, "Enable").ChangeValue(1.0);
                // Changing Temperature rewrites the whole frame, which shows that Pressure is
                // still held at 1000.5 and was not rounded.
                SignalInstrument(host, layout, "Temperature", 1).ChangeValue(-5.0);
                // 1000.5 bar = raw 2001 = 0x07D1 stays in bytes 0 and 1.
                Assert.Equal(new[] { "7", "209", "35", "0", "0", "0", "0", "0" }, RawBytes(host, "TX"));

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void TxFrameOfAMultiplexedMessageCarriesOnlyTheSignalsOfTheActiveMode()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/Diag");
                host.Views.ShowTXView(message);
                // The Diag identifier gives this layout a different name and a separate FreeRaw
                // root.
                Layout layout = host.Layout("tx_0x3B0_Diag_Powertrain#1");

                // Mux = 0: byte 1 carries SigA (5), not SigB (9).
                Assert.Equal(new[] { "0", "5", "0", "0", "0", "0", "0", "0" }, RawBytes(host, "TX", DiagFreeRaw));

                CheckButton(host, layout, "Enable").ChangeValue(1.0);
                // Switching Mux to 1 selects mode 1, so byte 1 now carries SigB's initial value 9
                // instead of SigA's 5.
                SignalInstrument(host, layout, "Mux", 1).ChangeValue(1.0);
                Assert.Equal(new[] { "1", "9", "0", "0", "0", "0", "0", "0" }, RawBytes(host, "TX", DiagFreeRaw));

                // Turning the raw switch on gives each mode signal's LED a fixed colour, checked
                // here for SigB and SigA.
                RawSwitch(host, layout).ChangeValue(1.0);
                Assert.Equal(0x80C080u, ModeLed(host, layout, "SigB").LEDStates.Item(0).Color);
                Assert.Equal(0x8080C0u, ModeLed(host, layout, "SigA").LEDStates.Item(0).Color);

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void TxLayoutWritesNothingOnAConstantChangeWithTheEnableOff()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                host.Views.ShowTXView(message);
                Layout layout = host.Layout(TxLayout);

                // With Enable off, neither of the following changes reaches the target.
                CheckButton(host, layout, "Enable").ChangeValue(0.0);
                SignalInstrument(host, layout, "Pressure", 1).ChangeValue(1500.0);
                SignalInstrument(host, layout, "Temperature", 1).ChangeValue(-5.0);

                // The frame still holds the initial encoding written when the layout opened.
                Assert.Equal(new[] { "7", "208", "60", "0", "0", "0", "0", "0" }, RawBytes(host, "TX"));

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void TxRawSwitchShowsTheValuesDecodedFromTheRawBytes()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                host.Views.ShowTXView(message);
                Layout layout = host.Layout(TxLayout);
                // Enable is on here, so that the raw byte writes below are taken up.
                CheckButton(host, layout, "Enable").ChangeValue(1.0);

                // The raw byte inputs write the target: bytes 0-1 = 0x0100 (128 bar), byte 2 = 50 (10 degC).
                host.Target.SetValue(RawBytePath("TX", 1), "1");
                host.Target.SetValue(RawBytePath("TX", 2), "0");
                host.Target.SetValue(RawBytePath("TX", 3), "50");
                // Turning the raw switch on decodes the raw bytes into the value column.
                RawSwitch(host, layout).ChangeValue(1.0);

                // Offset 2 is the decoded value: raw 0x0100 = 256, and 256 * 0.5 = 128 bar.
                Assert.Equal("128", SignalInstrument(host, layout, "Pressure", 2).GetValueText());
                // 50 - 40 = 10 degC.
                Assert.Equal("10", SignalInstrument(host, layout, "Temperature", 2).GetValueText());

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void RxValueDisplaysShowTheDecodedRawBytesOnlyWhenTheRxCounterHasChanged()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                host.Views.ShowRXView(message);
                Layout layout = host.Layout(RxLayout);
                // Animation is started because RX value displays update only while it runs.
                host.Application.Instrumentation.AnimationMode = CDAnimationMode.cdAnimationModeStarted;
                try
                {
                    // Gives the animation time to run before the target is changed.
                    TestHost.Wait(700);

                    // Bytes 0-1 = 0x0300 (384 bar), byte 2 = 100 (60 degC), with the RX counter unchanged.
                    host.Target.SetValue(RawBytePath("RX", 1), "3");
                    // Byte 2 is 100, and 100 - 40 = 60 degC; byte 1 (RAW_Byte_2) stays 0, so bytes
                    // 0-1 are 0x0300 = 768, and 768 * 0.5 = 384 bar.
                    host.Target.SetValue(RawBytePath("RX", 3), "100");
                    TestHost.Wait(1500);
                    // While the RX counter is unchanged, the displays stay empty even though the
                    // bytes differ.
                    Assert.Equal(string.Empty, SignalInstrument(host, layout, "Pressure", 1).GetValueText());
                    Assert.Equal(string.Empty, SignalInstrument(host, layout, "Temperature", 1).GetValueText());

                    // Setting the counter marks the frame as received, so the next updates decode
                    // it.
                    host.Target.SetValue(FreeRaw + "/\"RX\"/\"RXCounter\"", "1");
                    TestHost.Wait(1500);
                    Assert.Equal("384", SignalInstrument(host, layout, "Pressure", 1).GetValueText());
                    Assert.Equal("60", SignalInstrument(host, layout, "Temperature", 1).GetValueText());
                }
                finally
                {
                    // Stopping the animation and hiding the view in finally keeps a failed
                    // assertion from leaving them active for later tests.
                    host.Application.Instrumentation.AnimationMode = CDAnimationMode.cdAnimationModeStopped;
                    host.Views.HideRXView(message);
                }
            }
        }

        [Fact]
        public void HiddenTxLayoutOpensAgain()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                host.Views.ShowTXView(message);
                host.Views.HideTXView(message);
                // Once hidden, the layout is no longer found.
                Assert.Null(host.Layout(TxLayout));
                // Clearing data byte 0 shows whether the second show writes the initial values
                // again.
                host.Target.SetValue(RawBytePath("TX", 1), "0");

                host.Views.ShowTXView(message);

                Assert.NotNull(host.Layout(TxLayout));
                // The reopened layout writes the initial encoding again, so data byte 0 returns to
                // 7, the high byte of raw 2000.
                Assert.Equal("7", Convert.ToString(host.Target.GetValue(RawBytePath("TX", 1))));
                Assert.Empty(TestHost.Errors.Messages);

                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void RxLayoutOfAMessageWhoseChannelHasNoNodeIsGeneratedWithoutAnError()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                // No communication matrix is found: the layout has no name strip and its name no matrix.
                message.Parent = new BnChannel();

                host.Views.ShowRXView(message);

                // Without a node, the name drops the "_Powertrain" part.
                Assert.NotNull(host.Layout("rx_0x200_ExData#1"));
                Assert.Empty(TestHost.Errors.Messages);

                host.Views.HideRXView(message);
            }
        }

        [Fact]
        public void AMessageWithoutTxVariablesGetsATxLayoutOfItsSignals()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                // Without TX variable info the TX layout is still built from the signals.
                message.TXVariableInfo = null;

                host.Views.ShowTXView(message);

                Layout layout = host.Layout(TxLayout);
                // Each signal name is followed by a numeric input.
                Assert.EndsWith("NumericInput", SignalInstrument(host, layout, "Pressure", 1).Kind);
                Assert.EndsWith("NumericInput", SignalInstrument(host, layout, "Temperature", 1).Kind);
                host.Views.HideTXView(message);
            }
        }

        [Fact]
        public void AMessageWithoutASignalCollectionGetsAnRxLayoutWithoutError()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/ExData");
                // Both an EX message and a CAN message lose their signal collections, so each kind
                // is covered.
                message.PhysicalSignals = null;
                BnMessage canMessage = host.Message("Powertrain/EngineData");
                canMessage.PhysicalSignals = null;

                host.Views.ShowRXView(message);
                host.Views.ShowRXView(canMessage);

                // Each layout still carries its header text with the message name and hex
                // identifier.
                Assert.Contains(host.Instruments(host.Layout(RxLayout)), i => i.GetTexts().Contains("MESSAGE : ExData    ID : 0x200"));
                Assert.Contains(host.Instruments(host.Layout("rx_0x100_EngineData_Powertrain#1")), i => i.GetTexts().Contains("MESSAGE : EngineData    ID : 0x100"));
                Assert.Empty(TestHost.Errors.Messages);
                host.Views.HideRXView(message);
                host.Views.HideRXView(canMessage);
            }
        }

        private static string RawBytePath(string direction, int index, string freeRaw = FreeRaw)
        {
            // For example, ("TX", 1) gives FreeRaw + "/\"TX\"/\"RAW_Byte_1\"", with the two names
            // quoted as path segments.
            return freeRaw + "/\"" + direction + "\"/\"RAW_Byte_" + index + "\"";
        }

        private static string[] RawBytes(TestHost host, string direction, string freeRaw = FreeRaw)
        {
            // Reads RAW_Byte_1 to RAW_Byte_8, which are data bytes 0 to 7, as strings, so an unset
            // byte reads as its converted value.
            return Enumerable.Range(1, 8).Select(i => Convert.ToString(host.Target.GetValue(RawBytePath(direction, i, freeRaw)))).ToArray();
        }

        private static InstrumentBase CheckButton(TestHost host, Layout layout, string text)
        {
            // Single throws when no check button, or more than one, has exactly this text, so a
            // duplicated Enable fails the test.
            return host.Instruments(layout).Single(i => i.Kind.EndsWith("CheckButton") && i.GetTexts().SequenceEqual(new[] { text }));
        }

        /// <summary>The check button left of the first raw byte input (its text comes from a shared row).</summary>
        private static InstrumentBase RawSwitch(TestHost host, Layout layout)
        {
            List<InstrumentBase> instruments = host.Instruments(layout);
            // The raw switch is the instrument just before the one whose only text is "Byte0"; if
            // that text is missing, the index is -2 and the list access throws.
            InstrumentBase rawSwitch = instruments[instruments.FindIndex(i => i.GetTexts().SequenceEqual(new[] { "Byte0" })) - 1];
            Assert.EndsWith("CheckButton", rawSwitch.Kind);
            return rawSwitch;
        }

        /// <summary>The instrument <paramref name="offset"/> places after a signal's name (1: constant or value, 2: value).</summary>
        private static InstrumentBase SignalInstrument(TestHost host, Layout layout, string signal, int offset)
        {
            List<InstrumentBase> instruments = host.Instruments(layout);
            // Finds the first static text showing the signal name; on a TX layout offset 1 is the
            // constant and offset 2 the decoded value.
            int index = instruments.FindIndex(i => i.Kind.EndsWith("StaticText") && i.GetValueText() == signal);
            return instruments[index + offset];
        }

        /// <summary>The LED that shows the name of a mode-dependent signal.</summary>
        private static MultiStateLED ModeLed(TestHost host, Layout layout, string signal)
        {
            // Matched by its only text, the signal name, and cast so that its LED states can be
            // read.
            return (MultiStateLED)host.Instruments(layout).Single(i => i.Kind.EndsWith("MultiStateLED") && i.GetTexts().SequenceEqual(new[] { signal }));
        }
    }
}
