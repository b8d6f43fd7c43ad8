/*
 * Builds a temporary receive-monitor layout for one CAN bus-navigator message behind
 * ILayoutManager. If a layout with the generated name is already open, it is activated instead of
 * rebuilt. Otherwise the layout is built top-down: time, delta-time, ID, length and raw-byte rows
 * when RX variable info exists, then a name/value row per physical signal, then a headline strip,
 * and finally the window is sized. LayoutHelper keeps the shared cursor, so call order is screen
 * order. Instrument failures are mostly appended to LayoutHelper's error text rather than aborting
 * the build.
 */
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Internal;
using DisplayLib;
using dSPACE.InstrumentationAutomation;
using dSPACE.BusNavigator.Automation;
using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Diagnostics;
using dSPACE.CanCodingLib;


namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Class to manage the extended RX message generator functionality if the
    /// selected bus system is LIN.
    /// </summary>
    class RXExMessageLayoutManager : ILayoutManager
    {
        #region Private Fields

        /// <summary>
        /// Initializes a new instance of the RXExMessageLayoutManager class.
        /// </summary>
        /// <param name="bnMessage"></param>
        public RXExMessageLayoutManager(IBnCANMessage bnMessage)
        {
            // Only the message is stored here; the manager dictionary, layout and message details
            // are created later by CreateLayout.
            m_BnMessage = bnMessage;
        }

        /// <summary>
        /// Creates a RX Monitor Layout
        /// </summary>
        /// <returns>Create Success</returns>
        bool ILayoutManager.CreateLayout()
        {
            bool isSuccess = false;
            try
            {
                isSuccess = CreateLayout(m_BnMessage);
            }
            catch (Exception exception)
            {
                // Every exception that escapes creation is reported to the user and the log under
                // SignalRXLayoutAlreadyExist, with the layout name as argument. The exception text
                // itself goes only to the trace.
                isSuccess = false;
                System.Diagnostics.Trace.WriteLine(exception.Message);

                string[] args = { ((IBnMessage)m_BnMessage).RXLayoutName };
                BusNavigatorErrorHandlerCD.Show(Convert.ToInt32(ControlDeskErrorID.SignalRXLayoutAlreadyExist),
                                Severity.Error, DialogFormat.Warning, args);
                BusNavigatorErrorHandlerCD.AddToLogFile(Convert.ToInt32(ControlDeskErrorID.SignalRXLayoutAlreadyExist),
                                                        Severity.Error, args);
            }

            return isSuccess;
        }

        /// <summary>
        /// Closes a RX Layout.
        /// </summary>
        /// <returns></returns>
        bool ILayoutManager.CloseLayout()
        {
            bool isSuccess = false;
            try
            {
              // Uses the RXLayoutName stored during CreateLayout. Any exception is swallowed and
              // reported only as false.
              LayoutHelper.CloseMessageLayout(((IBnMessage)m_BnMessage).RXLayoutName);
                isSuccess = true;
            }
            catch
            {
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Updates the RX layout with latest changes happened in Configurtion Document.
        /// </summary>
        /// <returns></returns>
        bool ILayoutManager.UpdateLayout()
        {
            // No incremental update is done: this reports success without touching the layout.
            return true;
        }

        /// <summary>
        /// Creates a Received layout for a message.
        /// </summary>
        /// <param name="bnMessage">Message details.</param>
        /// <returns>Success/Failure</returns>
        private bool CreateLayout(IBnCANMessage bnMessage)
        {
            bool isSuccess = false;
            try
            {
                // The name is written back onto the message so that CloseLayout and the error
                // reporting in the interface wrapper can find the layout later.
                string rxLayoutName = GetRxLayoutName(bnMessage);
                ((IBnMessage)bnMessage).RXLayoutName = rxLayoutName;

                // For an already open layout nothing is rebuilt and SignalProcess is not given new
                // details. The activation result becomes the return value.
                if (LayoutHelper.IsLayoutOpen(rxLayoutName))
                {
                    //Activate the RX Layout.
                    return LayoutHelper.ActivateLayout(rxLayoutName);
                }

                CreateRXLayout(rxLayoutName);

                // Must follow CreateRXLayout, which initialises LayoutHelper's error builder and
                // during which each failing instrument appends its error text.
                LayoutHelper.ShowMessageLayoutError(bnMessage as IBnMessage, Direction.Receive);

                // Hands over the message details, which by now hold the layout name and one
                // instrument entry per signal.
                SignalProcess.instance.AddLayoutDetails(m_DynMessageDetails);

                isSuccess = true;
            }
            catch
            {
                isSuccess = false;
                // Rethrown so that the ILayoutManager wrapper can report the failure to the user.
                throw;
            }

            return isSuccess;
        }


        /// <summary>
        /// Creates the RX Layout instruments.
        /// </summary>
        /// <param name="rxLayoutName"></param>
        private void CreateRXLayout(string rxLayoutName)
        {
            // Order matters. Message details must exist before LayoutName is set on them and
            // before signal entries are added, and the dictionary must exist before any
            // GetInstrumentManager call.
            PopulateDynMsgDetails();
            InitCollection();

            m_RxLayout = LayoutHelper.AddNewLayout(rxLayoutName);

            // Both helpers run before any instrument is placed, because every later Create step
            // reads or appends to this shared helper state.
            LayoutHelper.InitErrorBuilder();

            m_DynMessageDetails.LayoutName = rxLayoutName;

            LayoutHelper.InitCoOrdinateDetails();

            // Without RX variable info, only the signal rows, the headline strip and the final
            // sizing happen.
            if (m_BnMessage.RXVariableInfo != null)
            {
                m_RXVarInfo = m_BnMessage.RXVariableInfo;
                // The same object is kept under two interfaces: the CAN one supplies the ID
                // variable, and the common one supplies time, delta time, message length and raw
                // bytes.
                m_CommonRXVarInfo = m_BnMessage.RXVariableInfo as IBnMessageVariableInfo;

                CreateRXTimeInstrument();
                CreateRXDeltaTimeInstrument();
                CreateStdIDInstrument();
                LayoutHelper.InitHorizontalPosition();
                // On a first build idoffset starts at 0. It is 35 here if the ID row was created,
                // which moves the cursor below that row.
                LayoutHelper.UpdateVerticalPosition(idoffset);
                CreateAdjustableMsgLengthInstr();
                CreateRawBytesAndDisplay();
            }

            // Signal rows are created whether or not variable info existed.
            CreateSignalInstruments();

            // Reset to 10 to give the headline strip a fixed gap. The field keeps this value, so a
            // later build on the same instance starts its ID offset at 10 instead of 0.
            idoffset = 10;
            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(idoffset);

            CreateLayoutNameStrip();

            // Must run last, because it sizes the window from the area used by every placed
            // instrument and then clears m_RxLayout.
            UpdateFinalLayoutDetails();
        }

        /// <summary>
        /// Fills all the layout creation details for a specific message.
        /// </summary>
        private void PopulateDynMsgDetails()
        {
            MessageDetails msgDetails = new MessageDetails();
            // The DBC encoding comes from the bus message, while the names passed below come from
            // a freshly constructed MessageDetails.
            m_DBCMessage = LayoutHelper.CreateDBCMessage(m_BnMessage as IBnMessage);

            m_DynMessageDetails = new DynMsgInstDetail(msgDetails.ControllerName, msgDetails.MessageName,
                                        msgDetails.CommMatrixName, msgDetails.DBCName,
                                        false);
            m_DynMessageDetails.SetDBCMessage(m_DBCMessage);
            // FreeRawMessagePath must be non-null here, otherwise the exception aborts the whole
            // creation.
            m_DynMessageDetails.SetFreeRAWPath(m_BnMessage.FreeRawMessagePath.TrcPath);
        }

        /// <summary>
        /// Initializes the cpllection of class.
        /// </summary>
        private void InitCollection()
        {
            // The dictionary survives across builds on this instance; new managers are only added
            // to it.
            if (m_RXInstrMgrCollection == null)
            {
                m_RXInstrMgrCollection = new Dictionary<string, InstrumentManager>();
            }
        }

        /// <summary>
        /// Gets the RX layout name of the message.
        /// </summary>
        /// <param name="bnMessage">Message.</param>
        /// <returns>Layout name.</returns>
        private string GetRxLayoutName(IBnCANMessage bnMessage)
        {
            return LayoutUniqueIDGenerator.
                                instance.GetMessageLayoutID(bnMessage as IBnMessage,
                                                            Direction.Receive, true);
        }

        /// <summary>
        /// Creates the RX time instruments.
        /// </summary>
        private void CreateRXTimeInstrument()
        {
            // Time gets a timeline and a value display bound to the same path, after which the
            // cursor drops 35 units.
            IBnVariable variable = ((IBnMessageVariableInfo)m_RXVarInfo).Time;

            if (variable != null)
            {
                try
                {
                    // An empty TRC path records a message TRC error, places nothing and leaves the
                    // cursor unmoved.
                    if (!String.IsNullOrEmpty(variable.TrcPath))
                    {
                        AddInstrument(variable, "Timeline_RX");
                        AddInstrument(variable.TrcPath, "Time_RX");
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(variable);
                    }
                }
                catch
                {
                    // Failures are recorded per variable and do not stop the remaining rows.
                    LayoutHelper.AppendInstError(variable);
                }
            }
        }

        /// <summary>
        /// Creates the RX delta time instruments.
        /// </summary>
        private void CreateRXDeltaTimeInstrument()
        {
            IBnVariable variable = ((IBnMessageVariableInfo)m_RXVarInfo).DeltaTime;

            if (variable != null)
            {
                try
                {
                    // The delta-time row always starts at the left edge, even when the time row
                    // was skipped.
                    LayoutHelper.InitHorizontalPosition();
                    // LIN error frames get no delta-time instruments and are reported through the
                    // same TRC-path error as an empty path.
                    if (!String.IsNullOrEmpty(variable.TrcPath) &&
                       ((IBnMessage)m_BnMessage).MessageType != MessageType.LINErrorFrame)
                    {
                        AddInstrument(variable, "Timeline_delta");
                        AddInstrument(variable.TrcPath, "DTime");
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(variable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(variable);
                }
            }
        }

        /// <summary>
        /// Creates the standard ID instruments.
        /// </summary>
        private void CreateStdIDInstrument()
        {
            IBnVariable variable = m_RXVarInfo.ID;

            if (variable != null)
            {
                try
                {
                    LayoutHelper.InitHorizontalPosition();
                    // The ID row is placed idoffset below the cursor. idoffset then grows by 35 so
                    // the later UpdateVerticalPosition(idoffset) in CreateRXLayout clears the row,
                    // for example 0 becoming 35 on a first build.
                    LayoutHelper.UpdateVerticalPosition(idoffset);
                    if (!String.IsNullOrEmpty(variable.TrcPath))
                    {
                        AddInstrument(variable, "StdIDAdjustableIDText");
                        AddInstrument(variable.TrcPath, "StdIDAdjustableIDDisplay");

                        idoffset = Convert.ToInt16(idoffset + 35);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(variable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(variable);
                }
            }
        }

        /// <summary>
        /// Creates AdjustableMsgLength Instruments
        /// </summary>
        private void CreateAdjustableMsgLengthInstr()
        {
            // This row neither resets the horizontal position nor moves vertically itself; it
            // relies on CreateRXLayout having done both just before.
            IBnVariable variable = m_CommonRXVarInfo.MsgLen;

            if (variable != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(variable.TrcPath))
                    {
                        AddInstrument(variable, "LenAdjustableMsgLengthText");
                        AddInstrument(variable.TrcPath, "LenAdjustableMsgLengthdisplay");
                        idoffset = Convert.ToInt16(idoffset + 35);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(variable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(variable);
                }
            }
        }

        /// <summary>
        /// Creates data bytes and its display.
        /// </summary>
        /// <returns>success/failure</returns>
        private void CreateRawBytesAndDisplay()
        {
            try
            {
                // No raw-byte collection means no byte row. An exception while building any byte
                // abandons the remaining bytes and records one error line.
                if ((m_CommonRXVarInfo.RawBytes != null))
                {
                    LayoutHelper.InitHorizontalPosition();
                    LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                    AddRawByteInstrument();
                }
            }
            catch
            {
                LayoutHelper.AppendError("RawBytes: Error occured while generating instrument." + Environment.NewLine);
                return;
            }
        }

        /// <summary>
        /// Adds the signals
        /// </summary>
        private void AddRawByteInstrument()
        {
            // Creates one display per payload byte, so an 8-byte message gives "Byte 0" to "Byte
            // 7", each bound to the path of RawBytes.Item(byteNo). RawBytes must hold at least
            // Length items.
            int numberOfBytes = ((IBnMessage)m_BnMessage).Length;
            for (int byteNo = 0; byteNo < numberOfBytes; byteNo++)
            {
                string pathName = m_CommonRXVarInfo.RawBytes.Item(byteNo).TrcPath;

                CreateRawByteInstrumentText(byteNo + 1);

                Instruments.InstrumentRow instDetails = null;
                // Each byte gets a freshly generated ID and so its own InstrumentManager.
                InstrumentManager insMgr = GetCustomInstruments(pathName,
                                                                "Byte " + Convert.ToString(byteNo,
                                                                NumberFormatInfo.InvariantInfo),
                                                                "RawDataByteDisplay",
                                                                out instDetails);

                insMgr.CreateInstrument(m_RxLayout, instDetails);
            }
        }

        /// <summary>
        /// Generate the instrument Text based on index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string CreateRawByteInstrumentText(int index)
        {
            string displayName = "Byte ";
            displayName += index.ToString(NumberFormatInfo.InvariantInfo);

            return displayName;
        }

        /// <summary>
        /// Creates all signal instruments
        /// </summary>
        private void CreateSignalInstruments()
        {
            // A message without physical signals gets no header and no rows, and the trailing
            // 25-unit step is skipped too.
            if ((((IBnMessage)m_BnMessage).PhysicalSignals == null) ||
               (((IBnMessage)m_BnMessage).PhysicalSignals.Count < 1))
            {
                return;
            }

            CreateSignalColumnHeader();
            CreateSignals();

            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
        }

        /// <summary>
        /// Creates Signal column header -Name and Value.
        /// </summary>
        private void CreateSignalColumnHeader()
        {
            try
            {
                LayoutHelper.InitHorizontalPosition();
                // The header row sits 50 units below the previous row.
                LayoutHelper.UpdateVerticalPosition(50);

                // Header labels get an empty path, so they are bound to no variable.
                AddInstrument(string.Empty, "Signal_Name");
                AddInstrument(string.Empty, "Signal_Value");
            }
            catch
            {
                LayoutHelper.AppendError("Signal Columns: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// Creates signals.
        /// </summary>
        private void CreateSignals()
        {
            // Null entries are skipped, and each remaining signal is passed on as its CAN
            // interface.
            foreach (IBnPhysicalSignal iBnSignal in ((IBnMessage)m_BnMessage).PhysicalSignals)
            {
                if (iBnSignal != null)
                {
                    CreateSignalInstruments(iBnSignal as IBnCANPhysicalSignal);
                }
            }
        }

        /// <summary>
        /// Creates all instruments for a physical signal.
        /// </summary>
        /// <param name="phySignal">Physical signal.</param>
        private void CreateSignalInstruments(IBnCANPhysicalSignal phySignal)
        {
            // An invalid signal is only reported, and its row is still created.
            if (LayoutHelper.IsInvalidSignal(phySignal as IBnPhysicalSignal,
                                            m_BnMessage as IBnMessage))
            {
                LayoutHelper.AppendError("Signal Information missing for: " + ((IBnPhysicalSignal)phySignal).Name);
            }

            int signalLength = ((IBnPhysicalSignal)phySignal).Length;

            //From Physcial Signal
            double minimum = phySignal.absMin;
            double maximum = phySignal.absMax;
            double factor = Convert.ToDouble(phySignal.ModeIndex, CultureInfo.InvariantCulture);
            double absMin = ((IBnPhysicalSignal)phySignal).Min;
            double absMax = ((IBnPhysicalSignal)phySignal).Max;
            string unit = ((IBnPhysicalSignal)phySignal).Unit;
            double offset = ((IBnPhysicalSignal)phySignal).Offset;

            LayoutHelper.InitHorizontalPosition();
            // Each signal row starts at the left edge, 25 units below the previous row.
            LayoutHelper.UpdateVerticalPosition((int)VerticalOffset.TwentyFive);

            // Registers the signal in the message details. Both instruments below attach to this
            // entry, which SignalProcess later receives.
            InstrumentDetails expInst = m_DynMessageDetails.AddNewSignalInst(((IBnPhysicalSignal)phySignal).Name);

            // The name column is created before the value column, matching the header order
            // Signal_Name then Signal_Value.
            CreateModeSignalInstruments(phySignal, expInst);
            CreateSignalValues(phySignal, expInst);
        }

        /// <summary>
        /// Creates signal values instrument.
        /// </summary>
        /// <param name="phySignal">Signal Details.</param>
        /// <param name="expInstDetails">Instrument details of the signal.</param>
        private void CreateSignalValues(IBnCANPhysicalSignal phySignal,
                                        InstrumentDetails expInstDetails)
        {
            try
            {
                Instruments.InstrumentRow instDetails = null;
                // The display gets an empty path and is handed the signal's entry in
                // expInstDetails instead.
                InstrumentManager insMgr = GetCustomInstruments(string.Empty,
                                                                ((IBnPhysicalSignal)phySignal).Name,
                                                                "display_1",
                                                                out instDetails);

                insMgr.CreateExpSigValInstrument(m_RxLayout, instDetails, expInstDetails);
            }
            catch
            {
                LayoutHelper.AppendError("Signal Value: Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// Create mode signal instruments if mode signal exists.
        /// </summary>
        /// <param name="phySignal">Signal Details.</param>
        /// <param name="expInstDetails">Instrument details of the signal.</param>
        private void CreateModeSignalInstruments(IBnCANPhysicalSignal phySignal,
                                                 InstrumentDetails expInstDetails)
        {
            try
            {
                Instruments.InstrumentRow instDetails = null;
                InstrumentManager insMgr = null;

                // Three cases are checked in order. A signal whose name matches the message's mode
                // signal, ignoring case, is the mode signal. Otherwise a ModeIndex of -1 means
                // mode-independent, and any other index means mode-dependent. For example, a
                // signal named "mode" with mode signal "MODE" takes the first branch even if its
                // ModeIndex is -1.
                if ((m_BnMessage.ModeSignal != null) && (String.Compare(((IBnPhysicalSignal)phySignal).Name,
                     ((IBnPhysicalSignal)m_BnMessage.ModeSignal).Name,
                     true) == 0))
                {
                    expInstDetails.SignalNameInstrument.ModeSgnType = ModeSignalType.ModeSignal;
                    // The mode signal stores the string form of the message's Modes. The other two
                    // branches store the signal's own ModeIndex as invariant text.
                    expInstDetails.SignalNameInstrument.AddModesInfo(Convert.ToString(m_BnMessage.Modes));

                    insMgr = GetCustomInstruments(string.Empty,
                                                  ((IBnPhysicalSignal)phySignal).Name,
                                                  "ModeSignal",
                                                  out instDetails);

                    insMgr.CreateExpStaticText(m_RxLayout, instDetails, expInstDetails);
                }
                // Mode Independant state indicator
                else if (phySignal.ModeIndex == -1)
                {
                    expInstDetails.SignalNameInstrument.ModeSgnType = ModeSignalType.ModeIndependent;
                    expInstDetails.SignalNameInstrument.AddModesInfo(
                                Convert.ToString(phySignal.ModeIndex,
                                                 NumberFormatInfo.InvariantInfo));

                    insMgr = GetCustomInstruments(string.Empty,
                                                  ((IBnPhysicalSignal)phySignal).Name,
                                                  "ModeInDependent",
                                                  out instDetails);

                    insMgr.CreateExpStaticText(m_RxLayout, instDetails, expInstDetails);
                }
                else
                {
                    expInstDetails.SignalNameInstrument.ModeSgnType = ModeSignalType.ModeDependent;
                    expInstDetails.SignalNameInstrument.AddModesInfo(
                                Convert.ToString(phySignal.ModeIndex,
                                                 NumberFormatInfo.InvariantInfo));

                    insMgr = GetCustomInstruments(string.Empty,
                                                  ((IBnPhysicalSignal)phySignal).Name,
                                                  "ModeDependent",
                                                  out instDetails);

                    // Only mode-dependent signals get a multi-state LED; the other two branches
                    // get static text.
                    insMgr.CreateExpMultiStateLED(m_RxLayout, instDetails, instDetails.InstActive, 0x3, expInstDetails);
                }

                // Set after the branch so the name is stored whatever instrument type was made. It
                // is skipped if creation threw.
                expInstDetails.SignalNameInstrument.SignalName = ((IBnPhysicalSignal)phySignal).Name;
            }
            catch
            {
                LayoutHelper.AppendError("Signal Name: Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// Creates the name of the instrument.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>Instrument text</returns>
        private string CreateInstrumentText(IBnCANMessage message)
        {
            // For example, ID 0x1A3 and name "Speed" give "MESSAGE : Speed    ID : 0X1A3", since
            // "X" formats upper-case hex without a prefix.
            string messageID = "0X" + ((IBnMessage)message).ID.ToString("X", NumberFormatInfo.InvariantInfo);
            string messageText = "MESSAGE : " + ((IBnMessage)message).Name + "    ID : " + messageID;

            return messageText;
        }

        /// <summary>
        /// Creates layout name strip
        /// </summary>
        private void CreateLayoutNameStrip()
        {
            try
            {
                string trcPath = GetLayoutNamePath();

                string instrumentText = LayoutHelper.GetMessageLayoutCaptionName(((IBnMessage)m_BnMessage).Name,
                                                                                ((IBnMessage)m_BnMessage).ID);
                double commMatrixValue = LayoutHelper.GetCommMatrixVarValue(m_BnMessage as IBnMessage);

                // Without a controller TRC path no strip is created and no error is recorded.
                if (!string.IsNullOrEmpty(trcPath))
                {
                    Instruments.InstrumentRow instDetails = null;
                    InstrumentManager insMgr = GetCustomInstruments(trcPath,
                                                                    instrumentText,
                                                                    "Headline",
                                                                    out instDetails);

                    insMgr.CreateLayoutStrip(m_RxLayout, instDetails, commMatrixValue, 2);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Layout Name: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// Gets the TrcPath of Free RAW path of ControllerName- var.
        /// </summary>
        /// <returns></returns>
        private string GetLayoutNamePath()
        {
            return LayoutHelper.GetControllerTRCPathInfo(m_BnMessage as IBnMessage,
                                                              "VAR");
        }

        /// <summary>
        /// Updates Final layout area details.
        /// </summary>
        private void UpdateFinalLayoutDetails()
        {
            short width = 0;
            short height = 0;

            // The area is what LayoutHelper's cursor accumulated during the build, which is why
            // this runs after every instrument is placed.
            LayoutHelper.GetFinalLayoutArea(out width, out height);

            m_RxLayout.Width = width;
            m_RxLayout.Height = height;
            m_RxLayout.Top = 0;
            m_RxLayout.Left = 0;
            ((Document)m_RxLayout).Temporary = true;


            // A maximized window is set to normal and back to maximized after the size and
            // position change.
            if (m_RxLayout.WindowState == CDWindowState.cdWindowStateMaximized)
            {
                m_RxLayout.WindowState = CDWindowState.cdWindowStateNormal;
                m_RxLayout.WindowState = CDWindowState.cdWindowStateMaximized;
            }

            // The reference is dropped once the layout is finished; CreateRXLayout assigns a fresh
            // one on the next build.
            m_RxLayout = null;
        }

        /// <summary>
        /// Add instrument.
        /// </summary>
        /// <param name="trcPath">TRC path.</param>
        /// <param name="instUniqueName">Instrument unique ID.</param>
        private void AddInstrument(string trcPath, string instUniqueName)
        {
            // Looks up the instrument template by unique name, then creates the instrument under a
            // fresh ID bound to trcPath.
            Instruments.InstrumentRow instDetails = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);

            string instrId = GetInstrId();
            InstrumentManager insMgr = GetInstrumentManager(instrId, trcPath);
            insMgr.CreateInstrument(m_RxLayout, instDetails);
        }

        /// <summary>
        /// Add instrument.
        /// </summary>
        /// <param name="variable">Variable.</param>
        /// <param name="instUniqueName">Instrument unique ID.</param>
        private void AddInstrument(IBnVariable variable, string instUniqueName)
        {
            if (variable != null)
            {
                Instruments.InstrumentRow instDetails = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);

                string instrId = GetInstrId();

                // A variable's display name, when present, replaces the template's label before
                // the instrument is created.
                if (!String.IsNullOrEmpty(variable.DisplayName))
                {
                    instDetails.DisplayLabel = variable.DisplayName;
                }

                InstrumentManager insMgr = GetInstrumentManager(instrId, variable.TrcPath);
                insMgr.CreateInstrument(m_RxLayout, instDetails);
            }
        }

        /// <summary>
        /// Add instrument.
        /// </summary>
        /// <param name="trcPath">TRC path.</param>
        /// <param name="instUniqueName">Instrument unique ID.</param>
        /// <param name="instrumentText">Instrument text.</param>
        private void AddInstrument(string trcPath, string instUniqueName, string instrumentText)
        {
            Instruments.InstrumentRow instDetails = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);

            string instrId = GetInstrId();
            InstrumentManager insMgr = GetInstrumentManager(instrId, trcPath, instrumentText);
            insMgr.CreateInstrument(m_RxLayout, instDetails);
        }

        /// <summary>
        /// Gets Instrument Id to create new Instrument.
        /// </summary>
        /// <returns>Instrument ID.</returns>
        private string GetInstrId()
        {
            // The ID is "RX" plus the message ID plus the pre-incremented counter. For example,
            // message ID 291 with the counter previously at 4 gives "RX2915".
            return (STR_Layout_Type + ((IBnMessage)m_BnMessage).ID + Convert.ToString(++m_InstrumentID, NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Gets the Instrument Manager.
        /// </summary>
        /// <param name="instID">Instrment ID.</param>
        /// <param name="trcPath">Instrument TRC path.</param>
        /// <returns></returns>
        private InstrumentManager GetInstrumentManager(string instID, string trcPath)
        {
            InstrumentManager insMgr = null;

            // An existing entry is reused as-is, keeping the path it was first created with. A new
            // manager is created and cached otherwise.
            if (m_RXInstrMgrCollection.ContainsKey(instID))
            {
                insMgr = m_RXInstrMgrCollection[instID];
            }
            else
            {
                insMgr = new InstrumentManager(trcPath, instID);
                m_RXInstrMgrCollection.Add(instID, insMgr);
            }

            return insMgr;
        }

        /// <summary>
        /// Gets the Instrument Manager.
        /// </summary>
        /// <param name="instID">Instrment ID.</param>
        /// <param name="trcPath">Instrument TRC path.</param>
        /// <returns></returns>
        private InstrumentManager GetInstrumentManager(string instID, string trcPath, string instrumentText)
        {
            InstrumentManager insMgr = null;

            if (m_RXInstrMgrCollection.ContainsKey(instID))
            {
                insMgr = m_RXInstrMgrCollection[instID];
            }
            else
            {
                // Unlike the two-argument overload, this manager is also given the display text.
                insMgr = new InstrumentManager(instrumentText, trcPath, instID);
                m_RXInstrMgrCollection.Add(instID, insMgr);
            }

            return insMgr;
        }

        /// <summary>
        /// Gets the tmporary instruments details.
        /// </summary>
        /// <param name="trcPath">TRCPath.</param>
        /// <param name="displayText">Instrument display Name</param>
        /// <param name="instUniqueName">Instrument Internal Name.</param>
        /// <param name="instDetails">Instruemnt Details.</param>
        /// <returns></returns>
        private InstrumentManager GetCustomInstruments(string trcPath,
                                                       string displayText,
                                                       string instUniqueName,
                                                       out Instruments.InstrumentRow instDetails)
        {
            instDetails = null;
            //Create customized instruments
            instDetails = RXLayoutInstrument.rxMessageInstance.GetInstrumentDetail(instUniqueName);
            string instrId = GetInstrId();
            // Custom instruments always use the three-argument manager, so displayText reaches the
            // manager along with the path.
            return GetInstrumentManager(instrId, trcPath, displayText);
        }

        /// <summary>
        /// Gets the message name.
        /// </summary>
        private string MessageName
        {
            get
            {
                // The name is read from the message on first use and cached; an empty name is
                // re-read on every access.
                if (string.IsNullOrEmpty(m_MessageName))
                {
                    m_MessageName = ((IBnMessage)m_BnMessage).Name;
                }

                return m_MessageName;
            }
        }

        //********** Private Declarations ************************
        private StringBuilder m_ErrorBuilder = new StringBuilder();
        private string m_MessageName = String.Empty;

        private Layout m_RxLayout;
        /// <summary>
        /// Set once in the constructor and read by every step of each build.
        /// </summary>
        private IBnCANMessage m_BnMessage;

        /// <summary>
        /// Created on the first build and kept for the lifetime of the instance.
        /// </summary>
        private Dictionary<string, InstrumentManager> m_RXInstrMgrCollection;
        private IBnCANMessageVariableInfo m_RXVarInfo;
        private IBnMessageVariableInfo m_CommonRXVarInfo;

        private const string STR_Layout_Type = "RX";
        /// <summary>
        /// Vertical step for the rows after the ID. It starts at 0, grows by 35 per created ID or
        /// length row, and is reset to 10 at the end of each build.
        /// </summary>
        private Int16 idoffset;

        /// <summary>
        /// Never reset, so generated instrument IDs stay distinct across rebuilds on the same
        /// instance.
        /// </summary>
        private uint m_InstrumentID;
        private DBCMessage m_DBCMessage;
        /// <summary>
        /// Replaced on each build by PopulateDynMsgDetails and then handed to SignalProcess.
        /// </summary>
        private DynMsgInstDetail m_DynMessageDetails;

        #endregion
    }
}
