/*
 * Builds the receive-side layout of a LIN message through the ILayoutManager methods. Creating
 * first stores the layout name on the message. It then activates an already open layout or reopens
 * a saved one; otherwise it adds a new layout, fills it row by row and saves its layout file
 * information. Rows come in a fixed order: time, delta time, length, length setpoint, raw bytes
 * with checksum, a signal table and the headline strip, and each row ends with a CreateNewLine
 * vertical step. Failures in a row are caught and appended to the LayoutHelper error text, which
 * is shown after the build, so one faulty variable does not stop the rest.
 */
using System;
using System.Text;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.InstrumentationAutomation;
using SelectionBoxLib;
using dSPACE.BusNavigator.Automation;
using System.Globalization;
using NumericInputLib;
using dSPACE.Generic;
using DisplayLib;
using BNDirection = dSPACE.BusNavigator.Automation.Direction;
using BnMessageType = dSPACE.BusNavigator.Automation.MessageType;

namespace ControlDesk.BusNavigatorInterfacesCD
{
	class LINRXMessageLayoutManager : LayoutBase, ILayoutManager
    {
        private const string STR_Layout_Type = "RX";
        /// <summary>
        /// Unit text shown beside the time and delta-time displays.
        /// </summary>
        private const string STR_SECOND = "sec";
        /// <summary>
        /// Prefix for raw byte captions, including the trailing space.
        /// </summary>
        private const string STR_BYTE = "Byte ";

        /// <summary>
        /// Set only while CreateRXLayout builds; every Add helper places its instruments on this
        /// layout.
        /// </summary>
        private Layout m_RxLayout;

        private IBnLINMessage m_BnMessage;
        /// <summary>
        /// Set by raw data or checksum creation; it decides whether the byte block gets its extra
        /// vertical step.
        /// </summary>
        private bool m_IsRawByteCreated = false;

	    bool ILayoutManager.CreateLayout()
	    {
	        return CreateLayout();
	    }

	    bool ILayoutManager.CloseLayout()
	    {
	        // Closes the layout by the name that CreateLayout stored on the message.
	        return CloseLayout(m_BnMessage.RXLayoutName);
	    }

	    bool ILayoutManager.UpdateLayout()
	    {
            // Drops the saved Rx layout file first, so the following create builds the layout anew
            // instead of reopening that file.
            RemoveLayFile(BNDirection.Rx);
	        return ((ILayoutManager)this).CreateLayout();
	    }

        private System.Text.StringBuilder m_ErrorBuilder = new StringBuilder();
        private string m_MessageName = string.Empty;

        public LINRXMessageLayoutManager(IBnMessage bnMessage)
            : base(bnMessage)
        {
            // Callers must pass an IBnLINMessage, because the as-cast yields null otherwise and
            // every method below reads this field.
            m_BnMessage = bnMessage as IBnLINMessage;
        }

        /// <summary>
        /// Creates the layout.
        /// </summary>
        private bool CreateLayout()
        {
            string sLayoutName = GetLayoutName(BNDirection.Rx);
            // Stored before the open check, so CloseLayout finds the name even when the layout was
            // only activated.
            m_BnMessage.RXLayoutName = sLayoutName;
            if (LayoutHelper.IsLayoutOpen(sLayoutName))
            {
                // An open layout is only activated and that result returned; no errors are shown
                // on this path.
                return LayoutHelper.ActivateLayout(sLayoutName);
            }
            CreateRXLayout();
            LayoutHelper.ShowMessageLayoutError(m_BnMessage, BNDirection.Rx);

            return true;
        }

        /// <summary>
        /// Creates RX layout.
        /// </summary>
        private void CreateRXLayout()
        {
            // When the layout could be opened from its saved file, nothing is built or saved.
            if (!IsLayoutOpenFromLay(BNDirection.Rx))
            {
                m_RxLayout = AddNewLayout(m_BnMessage.RXLayoutName);
                // Cleared before any row appends errors, so only this build's errors are shown
                // afterwards.
                LayoutHelper.InitErrorBuilder();

                // The message-level rows need variable info, but signals and the headline are
                // created without it.
                if (RXVariableInfo != null)
                {
                    CreateRXTimeInstrument();
                    CreateRXDeltaTimeInstrument();
                    CreateMsgLengthInstrument();
                    CreateSetPointLength();
                    CreateByteInstruments();
                }
                CreateSignalInstruments();
                CreateLayoutNameStrip();
                UpdateFinalLayoutDetails();
                SaveLayFileInfo(BNDirection.Rx, m_BnMessage.RXLayoutName);
                // Cleared so that no later Add call places instruments on a finished layout.
                m_RxLayout = null;
            }
        }


        private void CreateRawBytesAndDisplay()
        {
            try
            {
                // Raw bytes need both byte variables and the read-only raw bytes option; any
                // exception becomes one error line.
                if (CanAddRawBytes() && m_BnMessage.IsEnableRXReadOnlyRawBytes)
                {
                    CreateRawData();
                }
            }
            catch
            {
                LayoutHelper.AppendError("RawBytes: : Error occured while generating instrument." + Environment.NewLine);
            }
        }

        private bool CanAddRawBytes()
        {
            return RXVariableInfo != null && RXVariableInfo.RawBytes != null && RXVariableInfo.RawBytes.Count > 0;
        }

        private string GetLayoutNamePath()
        {
            // The headline strip connects to the controller TRC path for VAR.
            return LayoutHelper.GetControllerTRCPathInfo(m_BnMessage, "VAR");
        }

        /// <summary>
        /// Adds the instrument.
        /// </summary>
        /// <param name="trcPath">The TRC path.</param>
        /// <param name="instUniqueName">The unique instrument name.</param>
        private void AddInstrument(string trcPath, string instUniqueName)
        {
            // Looks up the instrument template by its unique name in the LIN RX table, then builds
            // it through a manager for the TRC path.
            Instruments.InstrumentRow instDetails = GetInstrumentDetails(instUniqueName);
            InstrumentManager instrumentManager = GetInstrumentManager(trcPath);
            instrumentManager.CreateInstrument(m_RxLayout, instDetails);
        }

        private void AddInstrument(string trcPath, string instUniqueName, string instrumentText)
        {
            Instruments.InstrumentRow instDetails = GetInstrumentDetails(instUniqueName);
            // Same as the overload above, except that the manager also receives the given text.
            InstrumentManager instrumentManager = GetInstrumentManager(instrumentText, trcPath);
            instrumentManager.CreateInstrument(m_RxLayout, instDetails);
        }

        private void AddDisplayInstrWithUnit(string trcPath, String instUniqueName, String unit)
        {
            Instruments.InstrumentRow instDetails = GetInstrumentDetails(instUniqueName);
            InstrumentManager instrumentManager = GetInstrumentManager(trcPath);
            // Display variant that shows the given unit beside the value.
            instrumentManager.CreateDisplayInstrWithUnit(m_RxLayout, instDetails, unit);
        }


        private Instruments.InstrumentRow GetInstrumentDetails(string instUniqueName)
        {
            return LINRXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);
        }

        private string MessageName
        {
            get
            {
                // Fetches the name on the first read and caches it; an empty name is fetched again
                // on each read.
                if (string.IsNullOrEmpty(m_MessageName))
                {
                    m_MessageName = m_BnMessage.Name;
                }
                return m_MessageName;
            }
        }

        private void AddInstrument(IBnVariable variable, string instUniqueName)
        {
            Instruments.InstrumentRow instDetails = GetInstrumentDetails(instUniqueName);
            // An unknown template name creates nothing. When the variable has a display name, it
            // replaces the template label.
            if (instDetails != null)
            {
                if (variable != null && !string.IsNullOrEmpty(variable.DisplayName))
                {
                    instDetails.DisplayLabel = variable.DisplayName;
                }
                InstrumentManager instrumentManager = GetInstrumentManager(GetInstrumentID(), variable.TrcPath);
                instrumentManager.CreateInstrument(m_RxLayout, instDetails);
            }
        }

        /// <summary>
        /// Creates the layout name strip.
        /// </summary>
        private void CreateLayoutNameStrip()
        {
            string layoutPath = GetLayoutNamePath();
            string layoutCaption = GetMessageLayoutCaptionName();
            Instruments.InstrumentRow instDetails = null;
            // The Headline template carries the message caption and the VAR path.
            instDetails = GetInstrumentDetails("Headline");
            InstrumentManager instrumentManager = GetInstrumentManager(layoutCaption, layoutPath);
            instrumentManager.CreateStaticTextLayoutStrip(m_RxLayout, instDetails);
        }

        private void CreateRXTimeInstrument()
        {
            // The row needs a time variable with a TRC path. It adds a label from the variable,
            // then a display in seconds on the same path. A missing path logs a TRC error and an
            // exception logs an instrument error; in both cases no row is added.
            if (RXVariableInfo.Time != null)
            {
                try
                {
                    string variablePath = RXVariableInfo.Time.TrcPath;
                    if (!string.IsNullOrEmpty(variablePath))
                    {
                        AddInstrument(RXVariableInfo.Time,"Timeline_RX");
                        AddDisplayInstrWithUnit(variablePath,"Time_RX",STR_SECOND);
                        CreateNewLine(VerticalOffset.ThirtyFive);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(RXVariableInfo.Time);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(RXVariableInfo.Time);
                }
            }
        }

        private void CreateRXDeltaTimeInstrument()
        {
            // Same row pattern as time, using the delta-time templates.
            if (RXVariableInfo.DeltaTime != null)
            {
                try
                {
                    string variablePath = RXVariableInfo.DeltaTime.TrcPath;
                    if (!string.IsNullOrEmpty(variablePath))
                    {
                        AddInstrument(RXVariableInfo.DeltaTime, "Timeline_delta");
                        AddDisplayInstrWithUnit(variablePath, "DTime", STR_SECOND);
                        CreateNewLine(VerticalOffset.ThirtyFive);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(RXVariableInfo.DeltaTime);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(RXVariableInfo.DeltaTime);
                }
            }
        }

        private void CreateMsgLengthInstrument()
        {
            // Same row pattern, but with a plain display instead of one with a unit.
            if (RXVariableInfo.MsgLen != null)
            {
                try
                {
                    string variablePath = RXVariableInfo.MsgLen.TrcPath;
                    if (!string.IsNullOrEmpty(variablePath))
                    {
                        AddInstrument(RXVariableInfo.MsgLen, "LINMsgLengthText");
                        AddInstrument(variablePath, "LINMsgLengthDisplay");
                        CreateNewLine(VerticalOffset.ThirtyFive);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(RXVariableInfo.MsgLen);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(RXVariableInfo.MsgLen);
                }
            }
        }

        private void CreateSetPointLength()
        {
            // The setpoint exists only on the LIN variable info, which is why the cast is needed.
            IBnVariable dlcSetpoint = (RXVariableInfo as IBnLINMessageVariableInfo).DLCSetpoint;
            if (dlcSetpoint != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(dlcSetpoint.TrcPath))
                    {
                        AddInstrument(string.Empty, "Length_setpoint_text", dlcSetpoint.DisplayName);
                        // Limits are parsed with the invariant culture, e.g. "0" and "8" become
                        // 0.0 and 8.0. A parse failure is caught below after the label was already
                        // added, which leaves the row without its input.
                        double min = Convert.ToDouble((RXVariableInfo as IBnLINMessageVariableInfo).DLCSetpoint.CompuScale.LowerLimit, CultureInfo.InvariantCulture);
                        double max = Convert.ToDouble((RXVariableInfo as IBnLINMessageVariableInfo).DLCSetpoint.CompuScale.UpperLimit, CultureInfo.InvariantCulture);
                        AddDLCSetpointDisplay(dlcSetpoint.DisplayName, dlcSetpoint.TrcPath, min, max);
                        CreateNewLine(VerticalOffset.ThirtyFive);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(dlcSetpoint);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(dlcSetpoint);
                }
            }
        }

        private void AddDLCSetpointDisplay(string displayName, string dlcSetpointPath, double min, double max)
        {
            Instruments.InstrumentRow instDetails = GetInstrumentDetails("Length_setpoint_display");
            InstrumentManager instrumentManager = GetInstrumentManager(displayName, dlcSetpointPath);
            // The setpoint becomes an editable numeric input bounded by the parsed limits.
            instrumentManager.CreateNumericInput(m_RxLayout, instDetails, min, max, true, 1);
        }


        private void CreateCheckSum()
        {
            IBnVariable checkSum = RXVariableInfo.CRC;
            if (checkSum != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(checkSum.TrcPath))
                    {
                        AddInstrument(checkSum.TrcPath, "checksum");
                        // A checksum alone also counts as a byte row for the spacing below.
                        m_IsRawByteCreated = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(checkSum);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(checkSum);
                }
            }
        }


        private void CreateByteInstruments()
        {
            // Raw bytes come before the checksum, and one 45 step follows only when either was
            // created.
            CreateRawBytesAndDisplay();
            CreateCheckSum();
            if (m_IsRawByteCreated)
            {
                CreateNewLine(VerticalOffset.FourtyFive);
            }
        }

        private void CreateRawData()
        {
            if (RXVariableInfo != null && RXVariableInfo.RawBytes != null && RXVariableInfo.RawBytes.Count > 0)
            {
                AddRawByteInstrument();
                m_IsRawByteCreated = true;
            }
        }

        private void AddRawByteInstrument()
        {
            // Indices 1 to Length map to RawBytes items 0 to Length-1, so a 4-byte message reads
            // items 0 to 3. RawBytes must therefore hold at least Length entries.
            for (int i = 1; i <= m_BnMessage.Length; i++)
            {
                string trcPath = RXVariableInfo.RawBytes.Item(i - 1).TrcPath;
                CreateRawByteInstrumentText(i);
                Instruments.InstrumentRow instDetails = null;
                instDetails = GetInstrumentDetails("RawDataByteDisplay");
                // Each byte display takes the display name of its byte variable.
                InstrumentManager instrumentManager = GetInstrumentManager(RXVariableInfo.RawBytes.Item(i - 1).DisplayName, trcPath);
                instrumentManager.CreateInstrument(m_RxLayout, instDetails);
            }
        }

        private string CreateRawByteInstrumentText(int index)
        {
            // Index 3 gives "Byte 3", formatted with invariant culture.
            return STR_BYTE + index.ToString(NumberFormatInfo.InvariantInfo);
        }

        private void CreateSignalInstruments()
        {
            // The header and rows are created only for a message with at least one signal.
            if (m_BnMessage.PhysicalSignals != null && m_BnMessage.PhysicalSignals.Count > 0)
            {
                CreateSignalColumnHeader();
                CreateSignals();
            }
        }

        private void CreateSignals()
        {
            foreach (IBnPhysicalSignal phySignal in m_BnMessage.PhysicalSignals)
            {
                if (phySignal != null)
                {
                    // Null entries are skipped, and each signal is handled as a LIN signal.
                    CreateInstrumentsForSignal(phySignal as IBnLINPhysicalSignal);
                }
            }
        }

        private void CreateInstrumentsForSignal(IBnLINPhysicalSignal phySignal)
        {
            // A signal that LayoutHelper rejects gets one error line and no row.
            if (!LayoutHelper.IsInvalidSignal(phySignal as IBnPhysicalSignal, m_BnMessage as IBnMessage))
            {
                string constPath = string.Empty;
                try
                {
                    if (phySignal.RXVariableInfo != null && phySignal.RXVariableInfo.Constant != null)
                    {
                        constPath = phySignal.RXVariableInfo.Constant.TrcPath;
                    }
                    InstrumentManager instrumentManager = null;
                    // One template serves both the name label and the value display.
                    Instruments.InstrumentRow instDetails = GetInstrumentDetails("ModeInDependent");
                    // The name label is left out for sent messages.
                    if (m_BnMessage.MessageType != BnMessageType.BnMessageTypeSent)
                    {
                        instrumentManager = GetInstrumentManager(phySignal.Name, string.Empty);
                        instrumentManager.CreateInstrument(m_RxLayout, instDetails);
                    }

                    // Without a constant TRC path, an error line replaces the value display, yet
                    // the row still takes its vertical step.
                    if (!string.IsNullOrEmpty(constPath))
                    {
                        instrumentManager = GetInstrumentManager(phySignal.Name, constPath);
                        instrumentManager.CreateDisplayInstrWithUnit(m_RxLayout, instDetails,phySignal.Unit);
                    }
                    else
                    {
                        LayoutHelper.AppendError(phySignal.Name + ": TRC Information is not present in configuration file." + Environment.NewLine);
                    }
                    CreateNewLine(VerticalOffset.TwentyFive);
                }
                catch
                {
                    LayoutHelper.AppendError(": Error occured while generating signal instrument for " + phySignal.Name + Environment.NewLine);
                }
            }
            else
            {
                LayoutHelper.AppendError("Signal Information missing for: " + phySignal.Name);
            }
        }

        private bool IsInvalidSignal(IBnLINPhysicalSignal phySignal)
        {
            // True only when the message is neither of the two received types and the signal has
            // no database info; for example, a Received1 message is never invalid.
            return (m_BnMessage.MessageType != BnMessageType.BnMessageTypeReceived1
                    && m_BnMessage.MessageType != BnMessageType.BnMessageTypeReceived2
                    && !phySignal.IsDatabaseInfoPresent);
        }



        private void CreateSignalColumnHeader()
        {
            // Two static captions with no TRC path head the name and value columns.
            AddInstrument(string.Empty, "Signal_Name");
            AddInstrument(string.Empty, "Signal_Value");
            CreateNewLine(VerticalOffset.TwentyFive);
        }
    }
}
