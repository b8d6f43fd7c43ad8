/*
 * Builds a layout of instruments for one CAN message's transmit side and routes value changes from
 * those instruments to SignalProcess. CreateLayout first derives a layout name and, if a layout
 * with that name is already open, only activates it; otherwise it fills DynMsgInstDetail with
 * message details and initial signal values, and CreateTXLayout places the instruments. They go in
 * rows: global enables, then message controls, ID, length, raw bytes and RX timing when TX
 * variable info exists, then one row per physical signal, and finally a headline strip. Placement
 * uses LayoutHelper's shared cursor, so the order of the Create calls decides the rows. Every
 * instrument gets an InstrumentManager with a counter-based ID, and m_Layout is cleared at the
 * end, so instruments can only be added between AddNewLayout and UpdateFinalLayoutDetails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime;
using System.Windows.Forms;
using dSPACE.InstrumentationAutomation;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Automation;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Layout menangemnet classes manages layout for a message/signal.
    /// This class returns a manager class for the layouts originated by a message/signal
    /// </summary>
    internal class TXExMessageLayoutManager : ILayoutManager
    {
        #region EventHandler
        #endregion

        #region Constants
        /// <summary>
        /// Prefix of every instrument ID made by GetInstrumentID and GetSignalInstrumentID,
        /// followed by the message ID and the running counter.
        /// </summary>
        private const string STR_Layout_Type = "TX";
        #endregion

        #region Class Members

        /// <summary>
        /// Layout name from GetLayoutName; it is also written to the message's TXLayoutName and
        /// used as the key for SignalProcess calls.
        /// </summary>
        private string m_LayoutName = string.Empty;
        /// <summary>
        /// Message given to the constructor; every layout, detail and signal lookup in this class
        /// reads from it.
        /// </summary>
        private dSPACE.BusNavigator.Automation.Internal.IBnCANMessage m_BnMessage = null;
        System.Text.StringBuilder m_ErrorBuilder = new System.Text.StringBuilder();
        dSPACE.CanCodingLib.DBCMessage m_DBCMessage = null;
        /// <summary>
        /// Collects controller, message, matrix and DBC names plus per-signal instrument details;
        /// it is handed to SignalProcess once the layout is complete.
        /// </summary>
        DynMsgInstDetail m_DynMessageDetails = null;
        /// <summary>
        /// Layout being built; it is only non-null between AddNewLayout in CreateTXLayout and the
        /// end of UpdateFinalLayoutDetails.
        /// </summary>
        private Layout m_Layout = null;
        /// <summary>
        /// Managers keyed by instrument ID; created lazily by InitCollection, which must run before
        /// any GetInstrumentManager call.
        /// </summary>
        private Dictionary<string, InstrumentManager> m_InstMgrCollection = null;
        private string m_MessageName = string.Empty;
        /// <summary>
        /// Set from the message only inside CreateTXLayout; while it stays null the message-level
        /// rows and the headline strip are skipped.
        /// </summary>
        private dSPACE.BusNavigator.Automation.Internal.IBnCANMessageVariableInfo  m_TXVariableInfo;
        /// <summary>
        /// Running counter that is pre-incremented, so the first ID made by this instance ends in 1
        /// and each later ID ends one higher.
        /// </summary>
        private uint m_InstrumentID = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the message; nothing is built until ILayoutManager.CreateLayout calls the
        /// private CreateLayout.
        /// </summary>
        internal TXExMessageLayoutManager(IBnCANMessage bnMessage)
        {
            m_BnMessage = bnMessage;
        }
        #endregion

        #region Internal Functions
        /// <summary>
        /// Returns true after building a new layout, or the result of ActivateLayout when the name
        /// is already open; exceptions are rethrown rather than turned into false.
        /// </summary>
        private bool CreateLayout(IBnCANMessage bnMessage)
        {
            bool bResult = false;
            try
            {
                // The name is stored on the message before the open check, so CloseLayout can find
                // the layout whether it was just built or only activated.
                m_LayoutName = GetLayoutName(bnMessage);
                (bnMessage as IBnMessage).TXLayoutName = m_LayoutName;

                //If Layout name already exists, 
                if (LayoutHelper.IsLayoutOpen(m_LayoutName))
                {
                    // Early return skips detail population and registration, so an open layout
                    // keeps its existing instruments and SignalProcess entry.
                    return LayoutHelper.ActivateLayout(m_LayoutName);
                }

                // Must come before CreateTXLayout, which writes the layout name into
                // m_DynMessageDetails and adds signal instrument details to it.
                PopulateDynMsgDetails();

                //Initialize instrument manager collection
                InitCollection();

                // LayoutHelper.ShowMessageLayoutError runs after the build so it can report
                // whatever the per-instrument catch blocks appended.
                CreateTXLayout();
                LayoutHelper.ShowMessageLayoutError(bnMessage as IBnMessage, dSPACE.BusNavigator.Automation.Direction.Direction_Tx);
                // SignalProcess receives the details only after every instrument has been
                // registered in them.
                SignalProcess.instance.AddLayoutDetails(m_DynMessageDetails);
                bResult = true;
            }
            catch
            {
                bResult = false;
                throw;
            }
            return bResult;
        }

        /// <summary>
        /// Caches the message name on first read; an empty name is re-read from the message on each
        /// access.
        /// </summary>
        private string MessageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_MessageName))
                {
                    m_MessageName = (m_BnMessage as IBnMessage).Name;
                }
                return m_MessageName;
            }
        }

        /// <summary>
        /// Fills MessageDetails through LayoutHelper, builds a DBC message for the same message,
        /// and binds both to a new DynMsgInstDetail together with the free raw TRC path.
        /// </summary>
        private void PopulateDynMsgDetails()
        {
            MessageDetails details = new MessageDetails();
            LayoutHelper.GetMessageDetails(m_BnMessage as IBnMessage, out details);
            m_DBCMessage = LayoutHelper.CreateDBCMessage(m_BnMessage as IBnMessage);
            m_DynMessageDetails = new DynMsgInstDetail(details.ControllerName, details.MessageName, details.CommMatrixName, details.DBCName, true);
            m_DynMessageDetails.SetDBCMessage(m_DBCMessage);
            m_DynMessageDetails.SetFreeRAWPath(m_BnMessage.FreeRawMessagePath.TrcPath);

            //Update initial values to DBC Message
            UpdateInitSignalDetails(m_DBCMessage);
        }
        //Update initial values to DBC Message
        private void UpdateInitSignalDetails(dSPACE.CanCodingLib.DBCMessage dbcMessage)
        {
            // Copies each physical signal's IniVal into the DBC signal of the same name; physical
            // signals with no matching DBC key are skipped.
            Dictionary<string, dSPACE.CanCodingLib.DBCSignals> dbcSignals = dbcMessage.Signals;
            foreach (IBnCANPhysicalSignal physicalSignal in (m_BnMessage as IBnMessage).PhysicalSignals)
            {
                if (dbcSignals.ContainsKey(physicalSignal.Name))
                {
                    dbcSignals[physicalSignal.Name].PhysicalValue = physicalSignal.IniVal;
                }
            }
        }

        private string GetLayoutName(IBnCANMessage bnMessage)
        {
            // The ID is built for the Tx direction, so RX and TX layouts of one message get
            // separate names from the generator.
            return LayoutUniqueIDGenerator.instance.GetMessageLayoutID(bnMessage as IBnMessage, dSPACE.BusNavigator.Automation.Direction.Direction_Tx, true);
        }
        
        /// <summary>
        /// Gives the same caption that CreateLayoutNameStrip computes inline from the message name
        /// and ID.
        /// </summary>
        private string GetLayoutCaptionName(IBnCANMessage bnMessage)
        {
            return LayoutHelper.GetMessageLayoutCaptionName((bnMessage as IBnMessage).Name, (bnMessage as IBnMessage).ID);
        }

        /// <summary>
        /// Keeps an existing collection, so calling it twice does not drop managers already
        /// created.
        /// </summary>
        private void InitCollection()
        {
            if (m_InstMgrCollection == null)
            {
                m_InstMgrCollection = new Dictionary<string, InstrumentManager>();
            }
        }

        /// <summary>
        /// Updates the layout final height and width of the layout.
        /// This is called after all instruments are generated in the layout.
        /// This method should be called once mandatory instruments are created.
        /// </summary>
        private void UpdateFinalLayoutDetails()
        {
            // LayoutHelper returns the area covered by the instruments placed so far, so this must
            // run after the last instrument is added.
            short width = 0, height = 0;
            LayoutHelper.GetFinalLayoutArea(out width, out height);

            m_Layout.Width = width;
            m_Layout.Height = height;
            m_Layout.Top = 0;
            m_Layout.Left = 0;

            //Preventing this layout for being saved
            ((Document)m_Layout).Temporary = true;

            //Workaround Do Not add instruments after this line
            if (m_Layout.WindowState == CDWindowState.cdWindowStateNormal)
            {
                m_Layout.WindowState = CDWindowState.cdWindowStateMaximized;
                m_Layout.WindowState = CDWindowState.cdWindowStateNormal;
            }
            // Clearing the reference ends the build; any instrument created after this point would
            // receive a null layout.
            m_Layout = null;
        }

        private string GetInstrumentID()
        {
            // Example: message ID 256 with the counter at 0 gives "TX2561", and the next call
            // gives "TX2562".
            return STR_Layout_Type + (m_BnMessage as IBnMessage).ID + Convert.ToString(++m_InstrumentID, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Produces the same ID format as GetInstrumentID from the same counter, so signal and
        /// message instrument IDs share one sequence.
        /// </summary>
        private string GetSignalInstrumentID(string displayText, string text)
        {
            return STR_Layout_Type + (m_BnMessage as IBnMessage).ID + Convert.ToString(++m_InstrumentID, System.Globalization.NumberFormatInfo.InvariantInfo);
        }


        /// <summary>
        /// Builds the whole layout top to bottom; each helper moves LayoutHelper's horizontal and
        /// vertical cursor, so reordering these calls reorders the rows on screen.
        /// </summary>
        private void CreateTXLayout()
        {
            try
            {
                m_Layout = LayoutHelper.AddNewLayout(m_LayoutName);
                m_DynMessageDetails.LayoutName = m_LayoutName;
                // Coordinates and the error builder are reset per layout, so positions and errors
                // from an earlier layout do not carry over.
                LayoutHelper.InitCoOrdinateDetails();
                LayoutHelper.InitErrorBuilder();
                CreateGlobalInstruments();

                // Messages without TX variable info get only the global enables, signal rows and
                // no headline strip.
                if (m_BnMessage.TXVariableInfo != null)// message
                {
                    m_TXVariableInfo =  m_BnMessage.TXVariableInfo;
                    CreateMessageGlobalInstruments();
                    CreateThirdLineTransInst();
                    CreateIDInstruments();
                    CreateMessageLength();
                    LayoutHelper.InitHorizontalPosition();
                    CreateRawDataInsts();
                    CreateRXTimeInsts();
                }

                // Signal rows come after all message-level rows because each signal row starts by
                // moving the cursor down from the current position.
                CreateSignalInstruments();
                CreateLayoutNameStrip();
                // Must stay last: it sizes the layout from the placed area and then clears
                // m_Layout.
                UpdateFinalLayoutDetails();
            }
            catch (System.Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Starts a new row at the left edge, thirty-five units below the current one.
        /// </summary>
        private void CreateSecondLine()
        {
            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
        }
        #region Internal Functions:CreateLayouts
        /// <summary>
        /// Both global enables come from comm matrix TRC paths rather than from TX variable info,
        /// so they appear even when that info is missing.
        /// </summary>
        private void CreateGlobalInstruments()
        {
            CreateGlobalEnable();
            CreateGlobalEnableTX();
        }
        /// <summary>
        /// ECU enable, message enable and cyclic share the first row; CreateSecondLine then moves
        /// the cursor down for the next group.
        /// </summary>
        private void CreateMessageGlobalInstruments()
        {
            CreateECUEnable();
            CreateMessageEnable();
            CreateCyclic();
            CreateSecondLine();
        }
        #endregion
        #region Internal Functions : RW

        /// <summary>
        /// Common pattern used by the Create methods below: a null variable is skipped silently, an
        /// empty TRC path is reported through AppendMessageTRCError, and any exception becomes
        /// AppendInstError, so one failed instrument does not stop the layout.
        /// </summary>
        private void CreateCyclic()
        {
            IBnVariable bnVariable = m_TXVariableInfo.Cyclic;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "Cyclic");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        /// <summary>
        /// Unlike the generic AddInstrument path, this builds a custom message-enable instrument
        /// wired to m_DynMessageDetails; its check button raises MESSAGEENABLE, which
        /// OnInstrumentValueChanged turns into TransceiveAction.
        /// </summary>
        private void CreateMessageEnable()
        {
            IBnVariable bnVariable = (m_TXVariableInfo as IBnMessageVariableInfo).En;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        Instruments.InstrumentRow instRow = null;
                        // The instrument row returned through the out parameter is changed below
                        // before the instrument is created, so the display name override takes
                        // effect.
                        InstrumentManager manager = GetCustomInstruments(bnVariable.TrcPath, string.Empty, "Enable", out instRow);
                    if (string.IsNullOrEmpty(bnVariable.DisplayName) == false)
                        instRow.DisplayLabel = bnVariable.DisplayName;

                        manager.CreateExpMsgEnable(m_Layout, instRow, m_DynMessageDetails);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        private void CreateECUEnable()
        {
            IBnVariable bnVariable = m_TXVariableInfo.MessageECUEnable;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "MsgECUEnable");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }

        /// <summary>
        /// Looks up the "GlobalEnableTX" entry in the comm matrix for this message; a null result
        /// means no instrument and no error.
        /// </summary>
        private void CreateGlobalEnableTX()
        {
            IBnVariable bnVariable = LayoutHelper.GetCommMatrixTRCPathInfo(m_BnMessage as IBnMessage, "GlobalEnableTX");
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "GlobalEnableTX");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        private void CreateGlobalEnable()
        {
            IBnVariable bnVariable = LayoutHelper.GetCommMatrixTRCPathInfo(m_BnMessage as IBnMessage, "GlobalEnable");
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "GlobalEnable");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        #endregion
        #region Internal Functions : CM

        /// <summary>
        /// Cycle time, delay, the Kout instrument and the Tout instrument fill one row, after which
        /// the cursor moves down thirty units.
        /// </summary>
        private void CreateThirdLineTransInst()
        {
            CreateCycleTime();
            CreateDelayTime();
            CreateKickOut();
            CreateTimeOut();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Thirty));
        }
        /// <summary>
        /// Creates a label bound to the variable and a numeric field bound to the same TRC path.
        /// </summary>
        private void CreateTimeOut()
        {
            IBnVariable bnVariable = (m_TXVariableInfo as IBnMessageVariableInfo).Tout;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "Timeout_Text");
                        // This overload takes the raw path and does not apply the variable's
                        // display name.
                        AddInstrument(bnVariable.TrcPath, "Timeout_Numeric");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        /// <summary>
        /// Single instrument bound to the Kout variable, labelled by its display name when one is
        /// set.
        /// </summary>
        private void CreateKickOut()
        {
            IBnVariable bnVariable = m_TXVariableInfo.Kout;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "KickOut");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        /// <summary>
        /// The label is always added; the second instrument depends on the variable type, compared
        /// case-insensitively: "Input" adds a numeric field, "Display" adds a display, and any
        /// other type leaves only the label.
        /// </summary>
        private void CreateDelayTime()
        {
            IBnVariable bnVariable = m_TXVariableInfo.Delay;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "DelayTime_Text");
                        if (string.Compare(bnVariable.Type, "Input", true) == 0)
                        {
                            AddInstrument(bnVariable.TrcPath, "DelayTime_Numeric");
                        }
                        if (string.Compare(bnVariable.Type, "Display", true) == 0)
                        {
                            AddInstrument(bnVariable.TrcPath, "Delaytime_Display");
                        }
                    }

                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        /// <summary>
        /// Here "Display" selects a display, and every other type, including an empty one, falls
        /// back to a numeric field.
        /// </summary>
        private void CreateCycleTime()
        {
            IBnVariable bnVariable = m_TXVariableInfo.CycleTime;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "CycleTime_Text");
                        if (string.Compare(m_TXVariableInfo.CycleTime.Type, "Display", true) == 0)
                        {
                            AddInstrument(bnVariable.TrcPath, "CycleTime_Display");
                        }
                        else
                        {
                            AddInstrument(bnVariable.TrcPath, "CycleTime_Numeric");
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }

        /// <summary>
        /// The ID variable's type chooses the instruments, compared case-insensitively: "INPORT"
        /// uses StdID, "TRC" uses the ID path itself, and "BOTH" uses IDSwitch; any other type adds
        /// nothing after the cursor reset.
        /// </summary>
        private void CreateIDInstruments()
        {
            IBnVariable bnVariable = m_TXVariableInfo.ID;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        LayoutHelper.InitHorizontalPosition();
                        if (string.Compare(bnVariable.Type, "INPORT", true) == 0)
                        {
                            CreateIDINPORT();
                        }
                        if (string.Compare(bnVariable.Type, "TRC", true) == 0)
                        {
                            AddInstrument(bnVariable, "IDTRC_Text");
                            AddInstrument(bnVariable.TrcPath, "IDTRC_Input");
                        }
                        if (string.Compare(bnVariable.Type, "BOTH", true) == 0)
                        {
                            CreateIDBOTH();
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }

        }
        /// <summary>
        /// Reads a different variable, StdID, so its own null and empty-path checks apply even
        /// though the ID variable already passed them.
        /// </summary>
        private void CreateIDINPORT()
        {
            IBnVariable bnVariable = m_TXVariableInfo.StdID;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "STDID_Text");
                        AddInstrument(bnVariable.TrcPath, "STDID_Display");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        /// <summary>
        /// Both instruments take the IDSwitch variable's path and display name.
        /// </summary>
        private void CreateIDBOTH()
        {
            IBnVariable bnVariable = m_TXVariableInfo.IDSwitch;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "IDSwitch_Check");
                        AddInstrument(bnVariable, "IDSwitch_Input");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }

        }
        /// <summary>
        /// Starts its own row thirty-five units down when the length variable has a path; the
        /// "Input" type uses the TX length variable, while "Display" hands over to
        /// CreateMsgLenDisplay.
        /// </summary>
        private void CreateMessageLength()
        {
            IBnVariable bnVariable = (m_TXVariableInfo as IBnMessageVariableInfo).MsgLen;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        LayoutHelper.InitHorizontalPosition();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                        if (string.Compare(bnVariable.Type, "Input", true) == 0)
                        {
                            AddInstrument(bnVariable, "MsgLenINPUT_Text");
                            AddInstrument(bnVariable.TrcPath, "MsgLenINPUT_Input");
                        }
                        // Exceptions thrown by CreateMsgLenDisplay outside its own try block are
                        // caught below and reported against the TX length variable.
                        if (string.Compare(bnVariable.Type, "Display", true) == 0)
                        {
                            CreateMsgLenDisplay();
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        /// <summary>
        /// Takes the length variable from the message's RX variable info, so the display shows the
        /// RX side's length path.
        /// </summary>
        private void CreateMsgLenDisplay()
        {
            IBnVariable bnVariable = (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).MsgLen;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "MsgLenDISPLAY_Text");
                        AddInstrument(bnVariable.TrcPath, "MsgLenDISPLAY_Display");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }


        #endregion
        #region Internal Functions:CreateRawBytes


        /// <summary>
        /// The RAW switch is placed whenever TX variable info exists; its creation has no catch
        /// here, so a failure propagates out of CreateTXLayout and CreateLayout.
        /// </summary>
        private void CreateRawDataInsts()
        {
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));

            Instruments.InstrumentRow instRow = null;
            // An empty TRC path is passed because the raw switch instrument gets its behaviour
            // from CreateExpMsgRawSwitch and m_DynMessageDetails; it raises RAWSWITCH in
            // OnInstrumentValueChanged.
            InstrumentManager manager = GetCustomInstruments(string.Empty, "RAWswitch", "RAWswitch", out instRow);
            manager.CreateExpMsgRawSwitch(m_Layout, instRow, m_DynMessageDetails);

            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Thirty));
            IBnVariable bnRawBytesVariable = (m_TXVariableInfo as IBnMessageVariableInfo).RawBytes;
            if (bnRawBytesVariable != null)
            {
                CreateRawBytes();
            }

        }
        /// <summary>
        /// Adds one byte input per byte of the message length, bound to RawBytes.Item(index).
        /// Example: length 8 gives inputs labelled Byte0 to Byte7, and length 0 adds none but still
        /// moves the cursor down.
        /// </summary>
        private void CreateRawBytes()
        {
            LayoutHelper.InitHorizontalPosition();
            int length = (m_BnMessage as IBnMessage).Length;

            Instruments.InstrumentRow instRow = null;

            string trcPath = string.Empty;
            for (int index = 0; index < length; index++)
            {
                trcPath = (m_TXVariableInfo as IBnMessageVariableInfo).RawBytes.Item(index).TrcPath;
                // Each byte's range comes from the "RAWByte_Input" row's InstMin and InstMax, so
                // every byte input gets the same limits.
                InstrumentManager manager = GetCustomInstruments(trcPath, "Byte" + Convert.ToString(index, System.Globalization.NumberFormatInfo.InvariantInfo), "RAWByte_Input", out instRow);
                manager.CreateExpByteInputInstrument(m_Layout, instRow, instRow.InstMin, instRow.InstMax, m_DynMessageDetails);
            }
            // Leaves a larger gap of forty-five units so the RX timing row sits below the byte
            // inputs.
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.FourtyFive));
        }

        #endregion
        #region Internal Functions:CreateRXTimeInst

        /// <summary>
        /// RX time and RX delta time share one row, and the row is only created when the message
        /// also has RX variable info.
        /// </summary>
        private void CreateRXTimeInsts()
        {
            if (m_BnMessage.RXVariableInfo != null)
            {
                LayoutHelper.InitHorizontalPosition();
                CreateRXTime();
                CreateRXDeltaTime();
                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
            }
        }
        private void CreateRXDeltaTime()
        {
            IBnVariable bnVariable = (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).DeltaTime;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        // The label uses the three-argument overload with the display name as text
                        // and an empty TRC path, so it is not bound to a variable; the display
                        // after it is bound through the variable.
                        AddInstrument(bnVariable.DisplayName, string.Empty, "RXDeltaTime_Text");
                        AddInstrument(bnVariable, "RXDeltaTime_Display");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }
        private void CreateRXTime()
        {
            IBnVariable bnVariable = (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).Time;
            if (bnVariable != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(bnVariable.TrcPath) == false)
                    {
                        AddInstrument(bnVariable, "RXTime_Text");
                        AddInstrument(bnVariable.TrcPath, "RXTime_Display");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(bnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(bnVariable);
                }
            }
        }

        #endregion
        #region Internal Functions:SignalInstruments

        /// <summary>
        /// An empty, non-null signal collection adds neither the header columns nor any signal
        /// rows.
        /// </summary>
        private void CreateSignalInstruments()
        {
            if ((m_BnMessage as IBnMessage).PhysicalSignals != null && (m_BnMessage as IBnMessage).PhysicalSignals.Count < 1)
                return;
            CreateSignalColumns();
            CreateSignals();
        }

        /// <summary>
        /// Header row with three columns matching the three instruments in each signal row; a
        /// failure here appends one error and the signal rows are still built.
        /// </summary>
        private void CreateSignalColumns()
        {
            try
            {
                LayoutHelper.InitHorizontalPosition();
                AddInstrument(string.Empty, "SignalName_Column");
                AddInstrument(string.Empty, "Constant_Column");
                AddInstrument(string.Empty, "SignalValue_Column");
            }
            catch
            {
                LayoutHelper.AppendError("Signal Columns: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        private void CreateSignals()
        {
            foreach (IBnCANPhysicalSignal signal in (m_BnMessage as IBnMessage).PhysicalSignals)
            {
                CreateSignalInstrument(signal);
            }
        }

        /// <summary>
        /// Each signal row holds a name or mode instrument, a constant input (check button or
        /// numeric) and a value display, and each of the three is guarded separately so a failure
        /// in one still leaves the others.
        /// </summary>
        private void CreateSignalInstrument(IBnCANPhysicalSignal phySignal)
        {
            // Signals without database info are skipped with an error, except when the message
            // type is unknown, where rows are built from whatever the signal reports.
            if (phySignal.IsDatabaseInfoPresent == false && (m_BnMessage as IBnMessage).MessageType != dSPACE.BusNavigator.Automation.MessageType.MessageType_Unknown)
            {
                LayoutHelper.AppendError("Signal Information missing for: " + phySignal.Name);
                return;
            }

            int iLength = 0;
            double fAbsMin = 0;
            double fAbsMax = 0;
            double fMin = 0;
            double fMax = 0;
            double fFactor = 0;

            iLength = phySignal.Length;
            fAbsMin = phySignal.absMin;
            fAbsMax = phySignal.absMax;
            fMin = phySignal.Min;
            fMax = phySignal.Max;
            fFactor = phySignal.Factor;
            

            // Equal Min and Max are treated as no usable range and replaced by absMin and absMax.
            // Example: Min 0, Max 0, absMin -5, absMax 2e8 gives -5 to 2e8 before the clamp below.
            if (fMin == fMax)
            {
                fMax = fAbsMax;
                fMin = fAbsMin;
            }
            // Only the upper side is limited: continuing the example, 2e8 becomes 10,000,000 and
            // -5 stays as it is.
            if (fMax > 10000000)
                fMax = 10000000;
            if (fMin > 10000000)
                fMin = 10000000;

            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));

            // Registers the signal in the message details first, so every instrument created for
            // this row can attach to the same InstrumentDetails.
            InstrumentDetails signalinstDetails = m_DynMessageDetails.AddNewSignalInst(phySignal.Name);
            Instruments.InstrumentRow dataRow = null;
            CreateModeSignalInstruments(phySignal, signalinstDetails); 

            
            //Constant Input Instrument
            try
            {
                // A one-bit signal gets a check button; any other length gets a numeric input
                // limited to the computed fMin to fMax range and scaled by the signal's factor.
                if (iLength == 1)
                {
                    InstrumentManager chkManager = GetCustomInstruments(string.Empty, string.Empty, "VNPCheckButton", out dataRow);
                    chkManager.CreateExpSigChkBoxInstrument(m_Layout, dataRow, signalinstDetails);
                }
                else
                {
                    InstrumentManager inputManager = GetCustomInstruments(string.Empty, phySignal.Name, "VNPNumericInput", out dataRow);
                    inputManager.CreateExpSigNumericInput(m_Layout, dataRow, fMin, fMax, signalinstDetails, true, fFactor);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Constant: Error occured while generating signal instrument for " + phySignal.Name + Environment.NewLine);
            }
            //Signal Value Instrument
            try
            {
                // Read-back display for the signal value, attached to the same signal details as
                // the input.
                InstrumentManager displayManager = GetCustomInstruments(string.Empty, phySignal.Name, "VNPDisplay_0", out dataRow);
                displayManager.CreateExpSigValInstrument(m_Layout, dataRow, signalinstDetails);
            }
            catch
            {
                LayoutHelper.AppendError("SignalValue: Error occured while generating signal instrument for " + phySignal.Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// Decides how the signal name is shown. A name matching the message's mode signal
        /// (case-insensitive) becomes a static text carrying Modes; ModeIndex -1 becomes a
        /// mode-independent static text; any other index becomes a multi-state LED driven by the
        /// row's InstActive.
        /// </summary>
        private void CreateModeSignalInstruments(IBnCANPhysicalSignal phySignal, InstrumentDetails expInstDetails)
        {
            //Signal Name
            try
            {
                Instruments.InstrumentRow instRow = null;
                InstrumentManager manager = null;

                if (m_BnMessage.ModeSignal != null && string.Compare(phySignal.Name, (m_BnMessage.ModeSignal as IBnPhysicalSignal).Name, true)==0)
                {
                    expInstDetails.SignalNameInstrument.ModeSgnType = ModeSignalType.ModeSignal;
                    expInstDetails.SignalNameInstrument.AddModesInfo(Convert.ToString(m_BnMessage.Modes));
                    manager = GetCustomInstruments(string.Empty, phySignal.Name, "ModeManager", out instRow);
                    manager.CreateExpStaticText(m_Layout, instRow, expInstDetails);
                }
                else if (phySignal.ModeIndex == -1)
                {
                    expInstDetails.SignalNameInstrument.ModeSgnType = ModeSignalType.ModeIndependent;
                    expInstDetails.SignalNameInstrument.AddModesInfo(Convert.ToString(phySignal.ModeIndex, System.Globalization.NumberFormatInfo.InvariantInfo));
                    manager = GetCustomInstruments(string.Empty, phySignal.Name, "ModeInDependent", out instRow);
                    manager.CreateExpStaticText(m_Layout, instRow, expInstDetails);
                }
                else
                {
                    expInstDetails.SignalNameInstrument.ModeSgnType = ModeSignalType.ModeDependent;
                    expInstDetails.SignalNameInstrument.AddModesInfo(Convert.ToString(phySignal.ModeIndex, System.Globalization.NumberFormatInfo.InvariantInfo));
                    manager = GetCustomInstruments(string.Empty, phySignal.Name, "ModeDependent", out instRow);
                    manager.CreateExpMultiStateLED(m_Layout, instRow, instRow.InstActive, 3, expInstDetails);
                }
                // Set only after the instrument is created, so an exception in any branch leaves
                // SignalName unset and only the error is appended.
                expInstDetails.SignalNameInstrument.SignalName = phySignal.Name;
            }
            catch
            {
                LayoutHelper.AppendError("SignalName: Error occured while generating signal instrument for " + phySignal.Name + Environment.NewLine);
            }
        }


        #endregion
        #region Internal Functions:TXName strip

        /// <summary>
        /// Headline caption is the name-and-ID caption from LayoutHelper, bound to the CEn TRC
        /// path; it is skipped when there is no TX variable info and has no catch of its own.
        /// </summary>
        private void CreateLayoutNameStrip()
        {
            if (m_TXVariableInfo == null)
                return;
            string trcPath = m_TXVariableInfo.CEn.TrcPath;
            Instruments.InstrumentRow instRow = null;
            string name = LayoutHelper.GetMessageLayoutCaptionName((m_BnMessage as IBnMessage).Name, (m_BnMessage as IBnMessage).ID);
            InstrumentManager manager = GetCustomInstruments(trcPath, name, "Headline",out instRow);
            manager.CreateLayoutStrip(m_Layout, instRow);
        }

        #endregion

        #region Internal Functions: Add Instrument
        /// <summary>
        /// Each AddInstrument overload looks up a predefined instrument row by unique name, gives
        /// it a fresh instrument ID, and lets the manager for that ID create it on m_Layout.
        /// </summary>
        private void AddInstrument(string trcPath, string instUniqueName)
        {
            Instruments.InstrumentRow instRow = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);
            string instrumentID = GetInstrumentID();
            InstrumentManager manager = GetInstrumentManager(instrumentID, trcPath);
            manager.CreateInstrument(m_Layout, instRow);
        }

        /// <summary>
        /// Passes displayText to the manager, which the other two overloads do not do.
        /// </summary>
        private void AddInstrument(string displayText , string trcPath, string instUniqueName)
        {
            Instruments.InstrumentRow instRow = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);
            string instrumentID = GetInstrumentID();
            InstrumentManager manager = GetInstrumentManager(displayText, instrumentID, trcPath);
            manager.CreateInstrument(m_Layout, instRow);
        }

        /// <summary>
        /// A null variable is ignored; otherwise the variable's display name, when present,
        /// replaces the row's DisplayLabel before creation.
        /// </summary>
        private void AddInstrument(IBnVariable variable, string instUniqueName)
        {
            if (variable != null)
            {
                Instruments.InstrumentRow instRow = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);
                string instrumentID = GetInstrumentID();
                if (string.IsNullOrEmpty(variable.DisplayName) == false)
                    instRow.DisplayLabel = variable.DisplayName;
                InstrumentManager manager = GetInstrumentManager(instrumentID, variable.TrcPath);
                manager.CreateInstrument(m_Layout, instRow);
            }
        }

        /// <summary>
        /// Returns the manager already stored for instID, or creates one for the TRC path, attaches
        /// the value-change handler and stores it; the handler is attached only on creation, so a
        /// reused manager is not subscribed twice.
        /// </summary>
        private InstrumentManager GetInstrumentManager(string instID, string trcPath)
        {
            InstrumentManager retManager = null;
            //Reuse an existing manager to prevent repitition of manager for the signal
            if (m_InstMgrCollection.ContainsKey(instID))
            {
                retManager = m_InstMgrCollection[instID];
            }
            else
            {
                retManager = new InstrumentManager(trcPath, instID);
                //Add event handler to manager
                InitManagerEventHandler(retManager);

                m_InstMgrCollection.Add(instID, retManager);
            }
            return retManager;
        }

        /// <summary>
        /// Same lookup and registration as the two-argument version, with the display text passed
        /// to the new manager.
        /// </summary>
        private InstrumentManager GetInstrumentManager(string displayText , string instID, string trcPath)
        {
            InstrumentManager retManager = null;
            //Reuse an existing manager to prevent repitition of manager for the signal
            if (m_InstMgrCollection.ContainsKey(instID))
            {
                retManager = m_InstMgrCollection[instID];
            }
            else
            {
                retManager = new InstrumentManager(displayText , trcPath, instID);
                //Add event handler to manager
                InitManagerEventHandler(retManager);

                m_InstMgrCollection.Add(instID, retManager);
            }
            return retManager;
        }
        #endregion

        #region Internal Functions: InstrumentManager events

        /// <summary>
        /// Every newly created manager reports value changes to OnInstrumentValueChanged, which is
        /// what ties the layout's instruments to SignalProcess.
        /// </summary>
        private void InitManagerEventHandler(InstrumentManager instrumentManager)
        {
            instrumentManager.InstrumentValueChangeEvent += new InstrumentManager.InstrumentValueChanged(OnInstrumentValueChanged);
        }

        /// <summary>
        /// Numeric inputs always trigger Update for this layout. Check buttons named RAWSWITCH or
        /// MESSAGEENABLE (exact, case-sensitive match) trigger their own actions and return, and
        /// other check buttons trigger Update; any other sender type is ignored.
        /// </summary>
        private void OnInstrumentValueChanged(object sender, InstrumentEventArgs e)
        {
            if (sender is NumericInputLib.NumericInput)
            {
                SignalProcess.instance.Update(m_LayoutName);
            }

            if (sender is CheckButtonLib.CheckButton)
            {
                if (e.InstrumentName == "RAWSWITCH")
                {
                    SignalProcess.instance.RawSwitchAction(m_LayoutName);
                    return;
                }
                else if (e.InstrumentName == "MESSAGEENABLE")
                {
                    SignalProcess.instance.TransceiveAction(m_LayoutName);
                    return;
                }
                else
                {
                    SignalProcess.instance.Update(m_LayoutName);
                }
            }
        }
        #endregion

        #region Function for Getting customized instruments
        /// <summary>
        /// Custom-instrument path: returns both the manager and the looked-up row, so the caller
        /// can run a specific Create method such as CreateExpByteInputInstrument with values from
        /// that row.
        /// </summary>
        private InstrumentManager GetCustomInstruments(string trcPath, string displayText, string instUniqueName, out Instruments.InstrumentRow instDetails)
        {
            instDetails = null;
            instDetails = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);
            // Draws from the same counter as GetInstrumentID, so each custom instrument also gets
            // a fresh ID.
            string instrumentID = GetSignalInstrumentID(displayText, instDetails.ID);
            return GetInstrumentManager(displayText, instrumentID, trcPath);
        }
        #endregion

        #endregion


        #region Interface implementation

        /// <summary>
        /// Entry point for building the layout; exceptions from the build are rethrown to the
        /// caller after the result is set to false.
        /// </summary>
        bool ILayoutManager.CreateLayout()
        {
            bool bResult = false;
            try
            {
                bResult = CreateLayout(m_BnMessage);
            }
            catch
            {
                bResult = false;
                throw;
            }
            return bResult;
        }

        /// <summary>
        /// Closes by the TXLayoutName stored on the message, so it works once CreateLayout has run;
        /// any exception is swallowed and reported as false.
        /// </summary>
        bool ILayoutManager.CloseLayout()
        {
            bool retVal = false;
            try
            {
                LayoutHelper.CloseMessageLayout((m_BnMessage as IBnMessage).TXLayoutName);
                retVal = true;

            }
            catch
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Returns true without touching the layout.
        /// </summary>
        bool ILayoutManager.UpdateLayout()
        {
            return true;
        }
        #endregion
    }
}
