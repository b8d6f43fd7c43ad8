/*
 * Generates the transmit-side instrument layout for one LIN message and either activates an
 * already open layout of that name or adds a new one and fills it from top to bottom. Rows are
 * placed in a fixed order: ECU and message enables, then (only when the message has TX variable
 * info) CRC, dynamic CRC, checksum manipulation, frame length, dynamic length and raw-byte rows,
 * then a signal table, and finally a headline strip. The signal table's optional columns are
 * decided once in CreateColumns and kept in the m_Is...Present flags, which every signal row then
 * reads so that its cells line up under the headers. Each builder looks up an instrument template
 * by unique name, binds it to a variable's TRC path through an InstrumentManager placed on
 * m_Layout, and ends its row with CreateNewLine only when it placed something. A failure inside a
 * builder is recorded through LayoutHelper's error appenders and generation continues;
 * LayoutHelper.ShowMessageLayoutError is called once generation has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Automation;


using System.Globalization;
using System.Text;
using System.Diagnostics;
namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Handles the TX layout instruments generation.
    /// </summary>
    internal class LINTXLayoutManager : LayoutBase, ILayoutManager
    {

        #region private fields

        /// <summary>
        /// The message cast to its LIN interface; every builder reads message data from here, so
        /// the constructor must receive a LIN message or this field stays null.
        /// </summary>
        private IBnLINMessage m_BnLINMessage;
        /// <summary>
        /// Target layout for all instruments; CreateTXLayout assigns it through AddNewLayout, so no
        /// builder may run before that assignment.
        /// </summary>
        private dSPACE.InstrumentationAutomation.Layout m_Layout;
        /// <summary>
        /// Set once by CreateColumns before any signal row is built; CreateSignals reads it so that
        /// a row adds a source cell only when the source column header was created.
        /// </summary>
        private bool m_IsSourcePresent;
        /// <summary>
        /// Set by CreateColumns; tells CreateSignals whether each signal row needs a cell under the
        /// constant column.
        /// </summary>
        private bool m_IsConstPresent;
        /// <summary>
        /// Set by CreateColumns; tells CreateSignals whether each signal row needs a cell under the
        /// error column.
        /// </summary>
        private bool m_IsErrorPresent;
        /// <summary>
        /// Set by CreateColumns; when true, CreateSignals calls CreateDynCntDown, which fills both
        /// the dynamic countdown and dynamic value cells of a row.
        /// </summary>
        private bool m_IsDynCntDownPresent;
        /// <summary>
        /// Set by CreateColumns from DynValueColumnCreated, which uses the same signal test as the
        /// countdown column, so it always equals m_IsDynCntDownPresent.
        /// </summary>
        private bool m_IsDynValuePresent;
        /// <summary>
        /// Becomes true once either the ECU enable or the message enable instrument was added;
        /// CreateMessageEnable reads it to decide whether the shared enable row needs closing with
        /// a new line.
        /// </summary>
        private bool m_IsGlobalCreated;
        private StringBuilder m_ErrorBuilder = new StringBuilder();
        /// <summary>
        /// Cache for the MessageName property; empty until first read.
        /// </summary>
        private string m_MessageName = String.Empty;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bnMessage"> message object </param>
        public LINTXLayoutManager(IBnMessage bnMessage)
            : base(bnMessage)
        {
            // The "as" cast yields null rather than throwing when the message is not a LIN
            // message.
            m_BnLINMessage = bnMessage as IBnLINMessage;
        }
        #endregion

        #region private members

        /// <summary>
        /// This method creates the TX layout information.
        /// </summary>
        private bool CreateLayout()
        {
            // Check whether the message layout is already open.
            String wStrLayoutName = GetLayoutName(Direction.TX);
            // An open layout with the TX name is only brought to the front; no instruments are
            // generated, TXLayoutName is not written and the activation result becomes the return
            // value.
            if (LayoutHelper.IsLayoutOpen(wStrLayoutName))
            {
                return LayoutHelper.ActivateLayout(wStrLayoutName);
            }

            // TXLayoutName must be stored before generation because CreateTXLayout,
            // SaveLayFileInfo and the CloseLayout member all read the name from the message.
            m_BnLINMessage.TXLayoutName = wStrLayoutName;
            CreateTXLayout();
            // Shows the errors collected during generation; the method returns true whether or not
            // any builder reported an error.
            LayoutHelper.ShowMessageLayoutError(m_BnLINMessage, Direction.TX);

            return true;
        }

        /// <summary>
        /// This method creates the TX layout with instruments.
        /// </summary>
        private void CreateTXLayout()
        {
            // When the TX layout can be opened from the saved lay information, generation is
            // skipped entirely and CreateLayout still goes on to show errors and return true.
            if (IsLayoutOpenFromLay(Direction.TX))
            {
                return;
            }

            // Must come before every builder, because all of them place their instruments into
            // m_Layout.
            m_Layout = AddNewLayout(m_BnLINMessage.TXLayoutName);


            // Prepares LayoutHelper's shared error collection before any builder appends to it, so
            // the later ShowMessageLayoutError reports this run.
            LayoutHelper.InitErrorBuilder();

            // create ECU Enable Instrument
            CreateECUEnable();

            // The message-level rows depend on TXVariableInfo and are skipped together when it is
            // null, while the ECU enable, the signal table and the headline strip are still built;
            // the call order below is the top-to-bottom row order of the layout.
            if (TXVariableInfo != null)
            {
                // create message enable instrument
                CreateMessageEnable();

                // create CRC instruments
                CreateCRCInstruments();

                // Create Dynamic CRC instruments
                CreateDynamicCRCInstruments();

                // create ChecksumManipulation
                CreateCheckSumManipulation();

                // create FrameLength instruments
                CreateFrameLength();

                // create Dynamic Length instruments
                CreateDynLengthInstruments();

                // create rawdata instruments
                CreateRawDataInstruments();
            }

            // create signals instruments
            CreateSignalInstruments();

            // create Layout Strip
            CreateLayoutStrip();

            // save the final message information in lay
            UpdateFinalLayoutDetails();

            // save the layout information
            SaveLayFileInfo(Direction.TX, m_BnLINMessage.TXLayoutName);
        }

        /// <summary>
        /// To get the Instrument Details from the Instrument Catalogue
        /// </summary>
        /// <param name="instUniqueName"></param>
        /// <returns></returns>
        private Instruments.InstrumentRow GetInstDetails(String instUniqueName)
        {
            // Looks the template up in the LINTXLayoutInstruments catalogue singleton by its
            // unique name; the AddInstrument overloads skip creation when this returns null.
            return LINTXLayoutInstruments.instance.GetInstrumentDetail(instUniqueName);
        }

        #endregion


        #region private methods

        /// <summary>
        /// Event Handler to receive messages from layout instruments.
        /// </summary>
        /// <param name="sender"> Event sender </param>
        /// <param name="e"> Event argument </param>
        protected override void OnInstrumentValueChanged(object sender, InstrumentEventArgs e)
        {
        }

        /// <summary>
        /// This method creates the ECU enable related instrument.
        /// </summary>
        private void CreateECUEnable()
        {
            // The ECU enable belongs to the node that sends the message, not to the message
            // itself, so it is read from the sending node's variable info; each level is
            // null-checked and a missing level means no instrument and no error.
            IBnNetworkNode sendingNetworkNode = LayoutHelper.GetSendingNetworkNode(m_BnLINMessage);
            if (sendingNetworkNode != null && sendingNetworkNode.VariableInfo != null && sendingNetworkNode.VariableInfo.ECUEnable != null)
            {
                // Any exception while adding the instrument is caught and recorded with
                // AppendInstError, so one failed instrument does not stop the rest of the layout.
                try
                {
                    // An empty TRC path means the variable cannot be bound, so a TRC error is
                    // recorded instead of creating an unbound instrument; the same check guards
                    // every builder below.
                    if (!String.IsNullOrEmpty(sendingNetworkNode.VariableInfo.ECUEnable.TrcPath))
                    {
                        AddInstrument(sendingNetworkNode.VariableInfo.ECUEnable, "MsgECUEnable");
                        // Marks the enable row as used so CreateMessageEnable closes it with a new
                        // line.
                        m_IsGlobalCreated = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(sendingNetworkNode.VariableInfo.ECUEnable);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(sendingNetworkNode.VariableInfo.ECUEnable);
                }
            }
        }

        /// <summary>
        /// This method creates the messages enable related instrument.
        /// </summary>
        private void CreateMessageEnable()
        {
            // create MessageEnable
            if (TXVariableInfo.En != null)
            {
                // Same pattern as the ECU enable: create when the TRC path is set, record a TRC
                // error when it is empty, record an instrument error on any exception.
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.En.TrcPath))
                    {
                        AddInstrument(TXVariableInfo.En, "Enable");
                        // Shared with CreateECUEnable, so both enables sit on one row.
                        m_IsGlobalCreated = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.En);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.En);
                }
            }

            // One line break of 35 closes the row holding both enables; for example, an ECU enable
            // with an empty TRC path plus a created message enable still gives a true flag and one
            // break, while neither created gives no break and no empty row.
            if (m_IsGlobalCreated)
            {
                CreateNewLine(VerticalOffset.ThirtyFive);
            }
        }

        /// <summary>
        /// This method creates CRC related instruments.
        /// </summary>
        private void CreateCRCInstruments()
        {
            // Tracks whether the CRC switch or CRC algorithm placed anything, so the row is closed
            // only when it holds at least one instrument.
            Boolean wBoolNewLine = false;
            if (TXVariableInfo.CRCSw != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.CRCSw.TrcPath))
                    {
                        AddInstrument(TXVariableInfo.CRCSw, "CRCSw");
                        wBoolNewLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.CRCSw);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.CRCSw);
                }
            }

            if (TXVariableInfo.CRCAlg != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.CRCAlg.TrcPath))
                    {
                        // The label instrument is placed first, then the selection box is built
                        // from the message's checksum algorithm data sources.
                        AddInstrument(TXVariableInfo.CRCAlg, "CRCAlg_Text");
                        IBnDataSources wObjDataSources = m_BnLINMessage.CheckSumAlgorithm;
                        if (wObjDataSources != null && wObjDataSources.Count > 0)
                        {
                            // Names and values are kept in two parallel lists where index i of one
                            // belongs to index i of the other; null sources are skipped in both so
                            // the pairs stay aligned, for example three sources with one null give
                            // two entries.
                            ArrayList wSourceNames = new ArrayList();
                            ArrayList wSourceValues = new ArrayList();
                            foreach (IBnDataSource wDataSrc in wObjDataSources)
                            {
                                if (wDataSrc != null)
                                {
                                    wSourceNames.Add(wDataSrc.Name);
                                    wSourceValues.Add(wDataSrc.Value);
                                }
                            }

                            // The selection box is bound to the same TRC path as the CRCAlg label,
                            // so choosing an entry writes the matching value from wSourceValues to
                            // that variable.
                            Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("CRCAlg_Select");
                            InstrumentManager wInstrumentManager = GetInstrumentManager(TXVariableInfo.CRCAlg.DisplayName, TXVariableInfo.CRCAlg.TrcPath);
                            wInstrumentManager.CreateSelectionBoxInstrument(m_Layout, wInstrumentDetail, wSourceNames, wSourceValues);

                        }
                        else
                        {
                            // Without data sources the label stays on the layout but no selection
                            // box is created, and a text error is recorded.
                            LayoutHelper.AppendError(TXVariableInfo.CRCAlg.DisplayName + ": Error occured while generating instrument.: Checksum Algorithm Datasources are not persent. " + Environment.NewLine);
                        }
                        // Set once the label exists, even when the selection box was not created,
                        // so the row is still closed.
                        wBoolNewLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.CRCAlg);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.CRCAlg);
                }
            }

            if (wBoolNewLine)
            {
                CreateNewLine(VerticalOffset.ThirtyFive);
            }
        }

        /// <summary>
        /// This method creates Dynamic CRC instruments.
        /// </summary>
        private void CreateDynamicCRCInstruments()
        {
            // Tracks whether the dynamic CRC counter or dynamic algorithm placed anything on this
            // row.
            Boolean wBoolNewLine = false;
            if (TXVariableInfo.CRCDyCnt != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.CRCDyCnt.TrcPath))
                    {
                        // A text label and a numeric instrument are both bound to the same counter
                        // TRC path; the string overload of AddInstrument keeps the template's own
                        // label for the numeric one.
                        AddInstrument(TXVariableInfo.CRCDyCnt, "CRCDyCnt_Text");
                        AddInstrument(TXVariableInfo.CRCDyCnt.TrcPath, "CRCDyCnt_Numeric");
                        wBoolNewLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.CRCDyCnt);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.CRCDyCnt);
                }
            }

            if (TXVariableInfo.CRCDyAlg != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.CRCDyAlg.TrcPath))
                    {
                        // Unlike the CRC algorithm, no separate label is added here, and the row
                        // flag is only set when the selection box itself was created.
                        IBnDataSources wObjDataSource = m_BnLINMessage.DynamicAlgorithm;
                        if (wObjDataSource != null && wObjDataSource.Count > 0)
                        {
                            ArrayList wSourceNames = new ArrayList();
                            ArrayList wSourceValues = new ArrayList();
                            // Each source adds its name and its value at the same index in the two
                            // lists, as the selection box expects.
                            foreach (IBnDataSource wDataSrc in wObjDataSource)
                            {
                                wSourceNames.Add(wDataSrc.Name);
                                wSourceValues.Add(wDataSrc.Value);
                            }
                            Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("CRCDyCnt_selectionbox");
                            InstrumentManager wInstrumentManager = GetInstrumentManager(TXVariableInfo.CRCDyAlg.DisplayName, TXVariableInfo.CRCDyAlg.TrcPath);
                            wInstrumentManager.CreateSelectionBoxInstrument(m_Layout, wInstrumentDetail, wSourceNames, wSourceValues);
                            wBoolNewLine = true;
                        }
                        else
                        {
                            // With no dynamic algorithm data sources nothing is placed for this
                            // variable and only the error is recorded.
                            LayoutHelper.AppendError(TXVariableInfo.CRCDyAlg.DisplayName + ": TRC Information is not present in configuration file. :CRC DynamicAlgorithm Datasources are not present. " + Environment.NewLine);
                        }

                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.CRCDyAlg);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.CRCDyAlg);
                }
            }

            // A single break of 35 closes the row when either the counter or the algorithm
            // selection box was placed.
            if (wBoolNewLine)
            {
                CreateNewLine(VerticalOffset.ThirtyFive);
            }
        }

        /// <summary>
        /// This method creates CheckSumManipulation instrument
        /// </summary>
        private void CreateCheckSumManipulation()
        {
            // Checksum manipulation gets a text label and a numeric input whose range comes from
            // the variable's CompuScale limits.
            if (TXVariableInfo.CRC != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.CRC.TrcPath))
                    {
                        AddInstrument(TXVariableInfo.CRC, "CheckSumManipulation_Text");

                        // A null CompuScale throws here; the catch records it as an instrument
                        // error after the label has already been placed.
                        double wLowerLimit = Convert.ToDouble(TXVariableInfo.CRC.CompuScale.LowerLimit);
                        double wUpperLimit = Convert.ToDouble(TXVariableInfo.CRC.CompuScale.UpperLimit);

                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("CheckSumManipulation_Numeric");
                        InstrumentManager wInstrumentManager = GetInstrumentManager(TXVariableInfo.CRC.DisplayName, TXVariableInfo.CRC.TrcPath);
                        wInstrumentManager.CreateNumericInput(m_Layout, wInstrumentDetail, wLowerLimit, wUpperLimit, true, 1.0);

                        // The row is closed only after both instruments were created; if creation
                        // throws, no break is added.
                        CreateNewLine(VerticalOffset.ThirtyFive);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.CRC);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.CRC);
                }
            }
        }

        /// <summary>
        /// This method creates FrameLength instruments
        /// </summary>
        private void CreateFrameLength()
        {
            if (TXVariableInfo.MsgLen != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.MsgLen.TrcPath))
                    {
                        // Label and input are both bound to the frame length TRC path; the input
                        // keeps the catalogue template's own label.
                        AddInstrument(TXVariableInfo.MsgLen, "FrameLength_Text");
                        AddInstrument(TXVariableInfo.MsgLen.TrcPath, "FrameLength_Input");

                        // Frame length occupies its own row of offset 35.
                        CreateNewLine(VerticalOffset.ThirtyFive);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.MsgLen);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.MsgLen);
                }
            }
        }

        /// <summary>
        /// This method creates Length Countdown instrument
        /// </summary>
        private void CreateDynLengthInstruments()
        {
            // Countdown and dynamic value share one row, and both numeric inputs use the
            // "DynLength_Input" template with their own CompuScale ranges.
            Boolean wBoolNewLine = false;
            if (TXVariableInfo.MsgLenDynCd != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.MsgLenDynCd.TrcPath))
                    {
                        AddInstrument(TXVariableInfo.MsgLenDynCd, "CountDown_Text");
                        // Limits come from the countdown variable's CompuScale; a null CompuScale
                        // throws and is recorded as an instrument error after the label was
                        // placed.
                        double wLowerLimit = Convert.ToDouble(TXVariableInfo.MsgLenDynCd.CompuScale.LowerLimit);
                        double wUpperLimit = Convert.ToDouble(TXVariableInfo.MsgLenDynCd.CompuScale.UpperLimit);
                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("DynLength_Input");
                        InstrumentManager wInstrumentManager = GetInstrumentManager(TXVariableInfo.MsgLenDynCd.DisplayName, TXVariableInfo.MsgLenDynCd.TrcPath);
                        wInstrumentManager.CreateNumericInput(m_Layout, wInstrumentDetail, wLowerLimit, wUpperLimit, true, 1.0);
                        wBoolNewLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.MsgLenDynCd);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.MsgLenDynCd);
                }
            }

            // Handled independently of the countdown, so a failure there does not stop this
            // instrument.
            if (TXVariableInfo.MsgLenDynVal != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.MsgLenDynVal.TrcPath))
                    {
                        AddInstrument(TXVariableInfo.MsgLenDynVal, "DynLength_Text");
                        double wLowerLimit = Convert.ToDouble(TXVariableInfo.MsgLenDynVal.CompuScale.LowerLimit);
                        double wUpperLimit = Convert.ToDouble(TXVariableInfo.MsgLenDynVal.CompuScale.UpperLimit);
                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("DynLength_Input");
                        InstrumentManager wInstrumentManager = GetInstrumentManager(TXVariableInfo.MsgLenDynVal.DisplayName, TXVariableInfo.MsgLenDynVal.TrcPath);
                        wInstrumentManager.CreateNumericInput(m_Layout, wInstrumentDetail, wLowerLimit, wUpperLimit, true, 1.0);
                        wBoolNewLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.MsgLenDynVal);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.MsgLenDynVal);
                }
            }
            // One break of 35 for the shared row when either instrument was created.
            if (wBoolNewLine)
            {
                CreateNewLine(VerticalOffset.ThirtyFive);
            }
        }

        /// <summary>
        /// This method creates rawdata instruments
        /// </summary>
        private void CreateRawDataInstruments()
        {
            // The raw switch adds no line break of its own; CreateRawBytes decides the breaks that
            // follow it.
            if (TXVariableInfo.Switch != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(TXVariableInfo.Switch.TrcPath))
                    {
                        AddInstrument(TXVariableInfo.Switch, "RAWswitch");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(TXVariableInfo.Switch);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(TXVariableInfo.Switch);
                }
            }

            // Raw bytes are built whether or not the switch was created.
            CreateRawBytes();
        }

        /// <summary>
        /// This method creates raw bytes.
        /// </summary>
        private void CreateRawBytes()
        {
            // Both lists stay null when the message has no raw bytes, and then no raw-byte row and
            // no break are produced.
            List<IBnVariable> wInputRawBytes = null;

            List<IBnVariable> wDisplayRawBytes = null;

            try
            {
                if (TXVariableInfo.RawBytes != null && TXVariableInfo.RawBytes.Count > 0)
                {
                    wInputRawBytes = new List<IBnVariable>();
                    wDisplayRawBytes = new List<IBnVariable>();
                    // Tunable raw bytes become input instruments, in their original order.
                    foreach (IBnVariable bnVariable in TXVariableInfo.RawBytes)
                    {
                        if (bnVariable.Tunable)
                        {
                            wInputRawBytes.Add(bnVariable);
                            continue;
                        }
                    }

                    // Non-tunable bytes become display instruments only when the message enables
                    // read-only TX raw bytes; for example, eight bytes with the first four tunable
                    // give four inputs, plus four displays only if the flag is set.
                    if (m_BnLINMessage.IsEnableTXReadOnlyRawBytes)
                    {
                        foreach (IBnVariable bnVariable in TXVariableInfo.RawBytes)
                        {
                            if (!bnVariable.Tunable)
                            {
                                wDisplayRawBytes.Add(bnVariable);
                            }
                        }
                    }

                    // Input bytes come before display bytes, each group starting its own row.
                    if (wInputRawBytes != null && wInputRawBytes.Count > 0)
                    {
                        CreateInputRawBytes(wInputRawBytes);
                    }

                    if (wDisplayRawBytes != null && wDisplayRawBytes.Count > 0)
                    {
                        CreateRawByteDisplayInst(wDisplayRawBytes);
                    }
                    // A break of 45 follows whenever the message has raw bytes, even if both lists
                    // ended up empty.
                    CreateNewLine(VerticalOffset.FourtyFive);
                }
            }
            catch
            {
                // Any exception stops the remaining raw-byte work and records one generic error
                // instead of one per byte.
                LayoutHelper.AppendError("RawBytes: : Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// create input raw bytes.
        /// </summary>
        /// <param name="rawBytes"> raw bytes </param>
        private void CreateInputRawBytes(List<IBnVariable> rawBytes)
        {
            // Starts a fresh row so the input bytes are not placed on the row holding the raw
            // switch.
            CreateNewLine(VerticalOffset.ThirtyFive);

            // Bounded by both the message Length and the number of tunable bytes; for example,
            // Length 4 with six tunable bytes creates four inputs, and Length 8 with three creates
            // three.
            for (int dataIndex = 0; dataIndex < m_BnLINMessage.Length && dataIndex < rawBytes.Count; dataIndex++)
            {
                Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("RAWByte_Input");
                IBnVariable bnVariable = rawBytes[dataIndex];
                InstrumentManager wInstrumentManager = GetInstrumentManager(bnVariable.DisplayName, bnVariable.TrcPath);

                double wMin = 0.0, wMax = 0.0;
                // The variable's CompuScale limits set the input range; without a CompuScale the
                // catalogue template's InstMin and InstMax are used.
                if (bnVariable.CompuScale != null)
                {
                    wMin = Convert.ToDouble(bnVariable.CompuScale.LowerLimit, CultureInfo.InvariantCulture);
                    wMax = Convert.ToDouble(bnVariable.CompuScale.UpperLimit, CultureInfo.InvariantCulture);
                }
                else
                {
                    wMin = wInstrumentDetail.InstMin;
                    wMax = wInstrumentDetail.InstMax;
                }
                wInstrumentManager.CreateByteInputInstrument(m_Layout, wInstrumentDetail, wMin, wMax);
            }
        }


        /// <summary>
        /// create raw byte display instrument.
        /// </summary>
        /// <param name="rawBytes"> raw bytes </param>
        private void CreateRawByteDisplayInst(List<IBnVariable> rawBytes)
        {
            // Display bytes start on their own row with offset 45, below any input bytes.
            CreateNewLine(VerticalOffset.FourtyFive);
            // Uses the same bound as the input loop: the smaller of the message Length and the
            // number of display bytes.
            for (int dataIndex = 0; dataIndex < m_BnLINMessage.Length && dataIndex < rawBytes.Count; dataIndex++)
            {
                Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("RawByte_Display");
                IBnVariable bnVariable = rawBytes[dataIndex];
                InstrumentManager wInstrumentManager = GetInstrumentManager(bnVariable.DisplayName, bnVariable.TrcPath);
                wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
            }
        }

        /// <summary>
        /// This method creates signal instruments.
        /// </summary>
        private void CreateSignalInstruments()
        {
            // With no physical signals neither the column headers nor any signal rows are created.
            if (PhysicalSignals != null && PhysicalSignals.Count > 0)
            {
                // Headers are created once before the rows, and their flags decide which cells
                // each row adds.
                CreateColumns();

                foreach (IBnPhysicalSignal physicalSignal in PhysicalSignals)
                {
                    CreateSignals(physicalSignal);
                }
            }
        }

        /// <summary>
        /// This method creates the signal relative columns
        /// </summary>
        private void CreateColumns()
        {
            // Header order is name, source, constant, value, error, dynamic countdown, dynamic
            // value; CreateSignals adds each row's cells in the same order, so the two sequences
            // must be changed together.
            CreateSignalNameColumn();

            // The source column exists when at least one signal has data source selection enabled.
            m_IsSourcePresent = SourceColumnCreated();

            m_IsConstPresent = ConstColumnCreated();

            CreateSignalValueColumn();

            m_IsErrorPresent = ErrorColumnCreated();

            m_IsDynCntDownPresent = DynCountDownColumnCreated();

            m_IsDynValuePresent = DynValueColumnCreated();

            // A break of 25 separates the header row from the first signal row.
            CreateNewLine(VerticalOffset.TwentyFive);
        }

        /// <summary>
        /// This method creates SignalName column
        /// </summary>
        private void CreateSignalNameColumn()
        {
            try
            {
                // The fixed name and value headers take no TRC path, so the manager is created
                // with an empty name.
                Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("SignalName_Column");
                InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty);
                wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
            }
            catch
            {
                LayoutHelper.AppendError("Signal Name Column: : Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// This method create source column
        /// </summary>
        /// <returns> column created </returns>
        private Boolean SourceColumnCreated()
        {
            // The result states whether any signal needs the column, so if creating the header
            // throws after a match the method still returns true and the rows still add their
            // source cells.
            Boolean wBoolSource = false;
            try
            {
                // The loop stops at the first signal with source selection enabled; one such
                // signal is enough for the column.
                foreach (IBnPhysicalSignal phySignal in PhysicalSignals)
                {
                    if (phySignal.IsDataSourceSelectionEnabled)
                    {
                        wBoolSource = true;
                        break;
                    }
                }

                if (wBoolSource)
                {
                    Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("Source_Column");
                    InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty);
                    wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Source Column: : Error occured while generating instrument." + Environment.NewLine);
            }
            return wBoolSource;
        }

        /// <summary>
        /// This method creates Constant column
        /// </summary>
        /// <returns> column created </returns>
        private Boolean ConstColumnCreated()
        {
            // Same scheme as the source column, keyed on constant input being enabled for at least
            // one signal.
            Boolean wBoolCons = false;
            try
            {
                foreach (IBnPhysicalSignal phySignal in PhysicalSignals)
                {
                    if (phySignal.IsConstanstInputEnabled)
                    {
                        wBoolCons = true;
                        break;
                    }
                }

                if (wBoolCons)
                {
                    Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("Constant_Column");
                    InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty);
                    wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Constant Column: : Error occured while generating instrument." + Environment.NewLine);
            }
            return wBoolCons;
        }

        /// <summary>
        /// This method creates SignalValue column
        /// </summary>
        private void CreateSignalValueColumn()
        {
            try
            {
                // The signal value column is always present, so its header is created without any
                // signal test.
                Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("SignalValue_Column");
                InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty);
                wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
            }
            catch
            {
                LayoutHelper.AppendError("Signal Value Column: : Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// This method creates Error column
        /// </summary>
        /// <returns> error column created or not </returns>
        private Boolean ErrorColumnCreated()
        {
            // Same scheme, keyed on error display being enabled for at least one signal.
            Boolean wBoolError = false;
            try
            {
                foreach (IBnPhysicalSignal phySignal in PhysicalSignals)
                {
                    if (phySignal.IsErrorEnabled)
                    {
                        wBoolError = true;
                        break;
                    }
                }

                if (wBoolError)
                {
                    Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("Error_Column");
                    InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty);
                    wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Error Column: : Error occured while generating instrument." + Environment.NewLine);
            }
            return wBoolError;
        }

        /// <summary>
        /// This method creates dynamic countdown column
        /// </summary>
        /// <returns> dynamic countdown column created or not </returns>
        private Boolean DynCountDownColumnCreated()
        {
            // The countdown column appears when any signal has dynamic values enabled.
            Boolean wBoolDynCountDown = false;
            try
            {
                foreach (IBnPhysicalSignal phySignal in PhysicalSignals)
                {
                    if (phySignal.IsDynamicValueEnabled)
                    {
                        wBoolDynCountDown = true;
                        break;
                    }
                }

                if (wBoolDynCountDown)
                {
                    Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("DynCntdown_Column");
                    InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty);
                    wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Dynamic Countdown Column: : Error occured while generating instrument." + Environment.NewLine);
            }
            return wBoolDynCountDown;
        }

        /// <summary>
        /// This method creates dynamic value column.
        /// </summary>
        /// <returns> dynamic value column created or not </returns>
        private Boolean DynValueColumnCreated()
        {
            // Uses the same IsDynamicValueEnabled test as DynCountDownColumnCreated, so the two
            // dynamic columns are created together or not at all.
            Boolean wBoolDynError = false;
            try
            {
                foreach (IBnPhysicalSignal phySignal in PhysicalSignals)
                {
                    if (phySignal.IsDynamicValueEnabled)
                    {
                        wBoolDynError = true;
                        break;
                    }
                }

                if (wBoolDynError)
                {
                    Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("DynError_Column");
                    InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty);
                    wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Dynamic Value Column: : Error occured while generating instrument." + Environment.NewLine);
            }
            return wBoolDynError;
        }

        /// <summary>
        /// This method creates signal.
        /// </summary>
        /// <param name="physicalSignal"> physical signal</param>
        private void CreateSignals(IBnPhysicalSignal physicalSignal)
        {
            int wSignalLength = physicalSignal.Length;
            int wSignalStartBit = physicalSignal.StartBit;
            double wMinVal = physicalSignal.Min;
            double wMaxVal = physicalSignal.Max;
            double wOffSet = physicalSignal.Offset;

            // A signal failing LayoutHelper's validity check gets an error and no row at all, and
            // no line break, so the next signal takes its place.
            if (LayoutHelper.IsInvalidSignal(physicalSignal, m_BnLINMessage))
            {
                LayoutHelper.AppendError("Signal Information missing for: " + physicalSignal.Name);
                return;
            }

            // The cell builders read the LIN signal's TX and RX variable info from this interface.
            IBnLINPhysicalSignal linPhySignal = physicalSignal as IBnLINPhysicalSignal;

            // Cells are added left to right in the same order as the headers from CreateColumns.
            CreateSignalName(linPhySignal);

            // A cell builder runs only when its column exists; inside it, a signal lacking the
            // feature still advances the horizontal position by the column width so later cells
            // stay under their headers.
            if (m_IsSourcePresent)
            {
                CreateSourceSignalInst(linPhySignal);
            }

            if (m_IsConstPresent)
            {
                CreateConstSignalInst(linPhySignal);
            }

            // The value cell is always added because its column is always present.
            CreateSignalValueInst(linPhySignal);

            if (m_IsErrorPresent)
            {
                CreateSignalErrorInst(linPhySignal);
            }

            // CreateDynCntDown fills both dynamic columns, which is enough because both column
            // flags come from the same signal test.
            if (m_IsDynCntDownPresent)
            {
                CreateDynCntDown(linPhySignal);
            }
            // Each signal row ends with a break of 25.
            CreateNewLine(VerticalOffset.TwentyFive);
        }

        /// <summary>
        /// Check whether signal is invalid signal.
        /// </summary>
        /// <param name="phySignal"> physical signal </param>
        /// <returns>return whether the signal is invalid or not</returns>
        private Boolean IsInvalidSignal(IBnPhysicalSignal phySignal)
        {
            // Sporadic and sporadic event messages are never treated as invalid here; for any
            // other message type a signal is invalid when it lacks database information.
            return (m_BnLINMessage.MessageType != MessageType.LIN_Sporadic_Msg) &&
                (m_BnLINMessage.MessageType != MessageType.LIN_Sporadic_Event_Msg) && !phySignal.IsDatabaseInfoPresent;
        }

        /// <summary>
        /// This method creates the params signal name.
        /// </summary>
        /// <param name="phySignal"> IBnLINPhysicalSignal</param>
        private void CreateSignalName(IBnLINPhysicalSignal phySignal)
        {
            try
            {
                // The signal name is shown with the "ModeInDependent" template, labelled with the
                // signal name and bound to no TRC path.
                Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("ModeInDependent");
                InstrumentManager wInstrumentManager = GetInstrumentManager(((IBnPhysicalSignal)phySignal).Name, String.Empty);
                wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
            }
            catch
            {
                LayoutHelper.AppendError("Signal Name: : Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// This method generates the source radio buttons.
        /// </summary>
        /// <param name="phySignal"> physical signal </param>
        private void CreateSourceSignalInst(IBnLINPhysicalSignal phySignal)
        {
            try
            {
                // The selection box needs source selection enabled, TX variable info and a switch
                // variable; if any is missing the cell is left empty by advancing 120, the source
                // column width.
                if (((IBnPhysicalSignal)phySignal).IsDataSourceSelectionEnabled && phySignal.TXVariableInfo != null && ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Switch != null)
                {
                    if (!String.IsNullOrEmpty(((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Switch.TrcPath))
                    {
                        ArrayList wSourceNames = new ArrayList();
                        ArrayList wSourceValues = new ArrayList();
                        // Each data source adds a name and its value converted to double with the
                        // invariant culture, at the same index in both lists.
                        IBnDataSources dataSources = ((IBnPhysicalSignal)phySignal).DataSources;
                        foreach (IBnDataSource dataSource in dataSources)
                        {
                            wSourceNames.Add(dataSource.Name);
                            wSourceValues.Add(Convert.ToDouble(dataSource.Value, CultureInfo.InvariantCulture));
                        }

                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("Source_SelectionBox");
                        // The selection box writes the chosen value to the signal's TX switch
                        // variable.
                        InstrumentManager wInstrumentManager = GetInstrumentManager(((IBnPhysicalSignal)phySignal).Name, ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Switch.TrcPath);
                        wInstrumentManager.CreateSelectionBoxInstrument(m_Layout, wInstrumentDetail, wSourceNames, wSourceValues);
                    }
                    else
                    {
                        LayoutHelper.AppendSignalTRCError("Signal Sources", ((IBnPhysicalSignal)phySignal).Name);
                        // With an empty TRC path the error is recorded and the cell width is
                        // skipped so the row stays aligned.
                        UpdateHorizontalPosition(InstrumentWidth.OneTwenty);
                    }
                }
                else
                {
                    UpdateHorizontalPosition(InstrumentWidth.OneTwenty);
                }
            }
            catch
            {
                LayoutHelper.AppendSignalInstError(((IBnPhysicalSignal)phySignal).Name, "Signal Sources");
            }
        }

        /// <summary>
        /// This method creates the Const signal instrument.
        /// </summary>
        /// <param name="phySignal"> IBnLINPhysicalSignal object </param>
        private void CreateConstSignalInst(IBnLINPhysicalSignal phySignal)
        {
            try
            {
                // The constant input needs constant input enabled, TX variable info and a constant
                // variable; otherwise the cell is skipped by 100, the constant column width.
                if (((IBnPhysicalSignal)phySignal).IsConstanstInputEnabled && phySignal.TXVariableInfo != null && ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Constant != null)
                {
                    if (!String.IsNullOrEmpty(((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Constant.TrcPath))
                    {
                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("ConstNumeric_Input");
                        InstrumentManager wInstrumentManager = GetInstrumentManager(((IBnPhysicalSignal)phySignal).Name, ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Constant.TrcPath);
                        // The input range comes from the TX constant variable's CompuScale limits.
                        double wInstMin = ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Constant.CompuScale.LowerLimit;
                        double wInstMax = ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).Constant.CompuScale.UpperLimit;

                        wInstrumentManager.CreateNumericInput(m_Layout, wInstrumentDetail, wInstMin, wInstMax, true, 1.0);
                    }
                    else
                    {
                        LayoutHelper.AppendSignalTRCError("Signal Constants", ((IBnPhysicalSignal)phySignal).Name);
                        UpdateHorizontalPosition(InstrumentWidth.Hundred);
                    }
                }
                else
                {
                    UpdateHorizontalPosition(InstrumentWidth.Hundred);
                }
            }
            catch
            {
                LayoutHelper.AppendSignalInstError(((IBnPhysicalSignal)phySignal).Name, "Signal Constants");
            }
        }

        /// <summary>
        /// This method creates the signal value display instrment.
        /// </summary>
        /// <param name="phySignal"> IBnLINPhysicalSignal object </param>
        private void CreateSignalValueInst(IBnLINPhysicalSignal phySignal)
        {
            try
            {
                // The value cell displays the RX constant variable, not the TX one, together with
                // the signal's unit; a missing RX constant leaves a 200-wide gap.
                if (phySignal.RXVariableInfo != null && ((IBnPhysicalSignalVariableInfo)phySignal.RXVariableInfo).Constant != null)
                {
                    if (!String.IsNullOrEmpty(((IBnPhysicalSignalVariableInfo)phySignal.RXVariableInfo).Constant.TrcPath))
                    {
                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("SignalValue_Display");
                        InstrumentManager wInstrumentManager = GetInstrumentManager(((IBnPhysicalSignal)phySignal).Name, ((IBnPhysicalSignalVariableInfo)phySignal.RXVariableInfo).Constant.TrcPath);
                        wInstrumentManager.CreateDisplayInstrWithUnit(m_Layout, wInstrumentDetail, ((IBnPhysicalSignal)phySignal).Unit);
                    }
                    else
                    {
                        LayoutHelper.AppendSignalTRCError("Signal Value", ((IBnPhysicalSignal)phySignal).Name);
                        UpdateHorizontalPosition(InstrumentWidth.TwoHundred);
                    }
                }
                else
                {
                    UpdateHorizontalPosition(InstrumentWidth.TwoHundred);
                }
            }
            catch
            {
                LayoutHelper.AppendSignalInstError(((IBnPhysicalSignal)phySignal).Name, "Signal Value");
            }
        }

        /// <summary>
        /// This method creates the signal Error Multistate LED instrument.
        /// </summary>
        /// <param name="phySignal"> physical signal </param>
        private void CreateSignalErrorInst(IBnLINPhysicalSignal phySignal)
        {
            try
            {
                // The error LED needs error display enabled, an error source found among the
                // signal's data sources, and an RX constant variable; otherwise a 40-wide gap is
                // left.
                IBnDataSource errorSource = LayoutHelper.GetErrorSource(((IBnPhysicalSignal)phySignal).DataSources);
                if (((IBnPhysicalSignal)phySignal).IsErrorEnabled && errorSource != null && phySignal.RXVariableInfo != null && ((IBnPhysicalSignalVariableInfo)phySignal.RXVariableInfo).Constant != null)
                {
                    if (!String.IsNullOrEmpty(((IBnPhysicalSignalVariableInfo)phySignal.RXVariableInfo).Constant.TrcPath))
                    {
                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("ErrorLED");
                        // The LED has no label and is bound to the RX constant TRC path, with the
                        // error source's value passed to the multistate LED.
                        InstrumentManager wInstrumentManager = GetInstrumentManager(String.Empty, ((IBnPhysicalSignalVariableInfo)phySignal.RXVariableInfo).Constant.TrcPath);
                        wInstrumentManager.CreateMultiStateLEDInstrument(m_Layout, wInstrumentDetail, errorSource.Value, 0);
                    }
                    else
                    {
                        LayoutHelper.AppendSignalTRCError("Signal Error", ((IBnPhysicalSignal)phySignal).Name);
                        UpdateHorizontalPosition(InstrumentWidth.Fourty);
                    }

                }
                else
                {
                    UpdateHorizontalPosition(InstrumentWidth.Fourty);
                }
            }
            catch
            {
                LayoutHelper.AppendSignalInstError(((IBnPhysicalSignal)phySignal).Name, "Signal Error");
            }
        }

        /// <summary>
        /// This method creates the Dynamic Value instrument.
        /// </summary>
        /// <param name="phySignal"> physical signal </param>
        private void CreateDynCntDown(IBnLINPhysicalSignal phySignal)
        {
            try
            {
                // The countdown input is created only when dynamic values are enabled and the
                // countdown variable exists and is tunable; otherwise a 90-wide gap keeps the row
                // aligned.
                if (((IBnPhysicalSignal)phySignal).IsDynamicValueEnabled && phySignal.TXVariableInfo != null && ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValueCountdown != null && ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValueCountdown.Tunable)
                {
                    if (!String.IsNullOrEmpty(((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValueCountdown.TrcPath))
                    {
                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("Dyn_TimeOut");
                        InstrumentManager wInstrumentManager = GetInstrumentManager(((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValueCountdown.TrcPath);
                        // The numeric input range comes from the countdown variable's CompuScale
                        // limits.
                        double wInstLimitLow = ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValueCountdown.CompuScale.LowerLimit;
                        double wInstLimitHigh = ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValueCountdown.CompuScale.UpperLimit;
                        wInstrumentManager.CreateNumericInput(m_Layout, wInstrumentDetail, wInstLimitLow, wInstLimitHigh, true, 1.0);
                    }
                    else
                    {
                        LayoutHelper.AppendSignalTRCError("DynamicCountDown", ((IBnPhysicalSignal)phySignal).Name);
                        UpdateHorizontalPosition(InstrumentWidth.Ninety);
                    }

                }
                else
                {
                    UpdateHorizontalPosition(InstrumentWidth.Ninety);
                }
            }
            catch
            {
                LayoutHelper.AppendSignalInstError(((IBnPhysicalSignal)phySignal).Name, "DynamicCountDown");
            }

            // A separate try block, so a failure in the countdown cell does not prevent the
            // dynamic value cell from being placed.
            try
            {
                // Same conditions as the countdown, applied to the dynamic value variable, which
                // must also be tunable; otherwise a 90-wide gap is left.
                if (((IBnPhysicalSignal)phySignal).IsDynamicValueEnabled && phySignal.TXVariableInfo != null && ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValue != null && ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValue.Tunable)
                {
                    if (!String.IsNullOrEmpty(((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValue.TrcPath))
                    {

                        Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("Dyn_ErrorVal");
                        InstrumentManager wInstrumentManager = GetInstrumentManager(((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValue.TrcPath);
                        double wInstLimitLow = ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValue.CompuScale.LowerLimit;
                        double wInstLimitHigh = ((IBnPhysicalSignalVariableInfo)phySignal.TXVariableInfo).DynamicValue.CompuScale.UpperLimit;

                        wInstrumentManager.CreateNumericInput(m_Layout, wInstrumentDetail, wInstLimitLow, wInstLimitHigh, true, 1.0);
                    }
                    else
                    {
                        LayoutHelper.AppendSignalTRCError("DynamicValue", ((IBnPhysicalSignal)phySignal).Name);
                        UpdateHorizontalPosition(InstrumentWidth.Ninety);
                    }

                }
                else
                {
                    UpdateHorizontalPosition(InstrumentWidth.Ninety);
                }
            }
            catch
            {
                LayoutHelper.AppendSignalInstError(((IBnPhysicalSignal)phySignal).Name, "DynamicValue");
            }
        }

        /// <summary>
        /// This method Create Layout Strip on the layout
        /// </summary>
        private void CreateLayoutStrip()
        {
            try
            {
                // The headline uses the caption from GetMessageLayoutCaptionName and binds to no
                // TRC path; it is created after all other rows.
                Instruments.InstrumentRow wInstrumentDetail = GetInstDetails("Headline");
                string wCaption = GetMessageLayoutCaptionName();
                InstrumentManager wInstrumentManager = GetInstrumentManager(wCaption, String.Empty);
                wInstrumentManager.CreateStaticTextLayoutStrip(m_Layout, wInstrumentDetail);
            }
            catch
            {
                LayoutHelper.AppendError("Layout Name: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// To get the Instrument Details from the Instrument Catalogue
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="instUniqueName"></param>
        /// <returns></returns>
        private Instruments.InstrumentRow GetInstDetails(IBnVariable variable, String instUniqueName)
        {
            // Same catalogue lookup, but when the variable has a non-empty display name it is
            // written into the DisplayLabel of the returned template row.
            Instruments.InstrumentRow wInstrumentDetail = GetInstDetails(instUniqueName);
            if (wInstrumentDetail != null && !String.IsNullOrEmpty(variable.DisplayName))
            {
                wInstrumentDetail.DisplayLabel = variable.DisplayName;
            }

            return wInstrumentDetail;
        }

        /// <summary>
        /// This method create the Instruments
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="instUniqueName"></param>
        private void AddInstrument(IBnVariable variable, String instUniqueName)
        {
            // A template name not found in the catalogue makes this a no-op, with no error
            // recorded.
            Instruments.InstrumentRow wInstrumentDetail = GetInstDetails(instUniqueName);
            if (wInstrumentDetail != null)
            {
                // The variable's display name replaces the template's label only when it is
                // non-empty.
                if (variable != null && !String.IsNullOrEmpty(variable.DisplayName))
                {
                    wInstrumentDetail.DisplayLabel = variable.DisplayName;
                }

                // The manager is named with GetInstrumentID() and bound to the variable's TRC
                // path.
                InstrumentManager wInstrumentManager = GetInstrumentManager(GetInstrumentID(), variable.TrcPath);
                wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
            }
        }

        /// <summary>
        /// This method create the Instruments
        /// </summary>
        /// <param name="trcPath"></param>
        /// <param name="instUniqueName"></param>
        private void AddInstrument(string trcPath, String instUniqueName)
        {
            // Variant for a second instrument on an already-labelled variable: it binds the TRC
            // path directly and keeps the template's own label.
            Instruments.InstrumentRow wInstrumentDetail = GetInstDetails(instUniqueName);
            if (wInstrumentDetail != null)
            {
                InstrumentManager wInstrumentManager = GetInstrumentManager(GetInstrumentID(), trcPath);
                wInstrumentManager.CreateInstrument(m_Layout, wInstrumentDetail);
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns the message name
        /// </summary>
        private string MessageName
        {
            get
            {
                // Reread from the message whenever the cached name is empty, so an empty message
                // name is looked up again on each access.
                if (String.IsNullOrEmpty(m_MessageName))
                {
                    m_MessageName = m_BnLINMessage.Name;
                }
                return m_MessageName;
            }
        }

        #endregion


        #region ILayoutManager Members

        /// <summary>
        /// Exceptions from CreateLayout are rethrown unchanged; false is returned only when
        /// activating an already open layout returns false.
        /// </summary>
        bool ILayoutManager.CreateLayout()
        {
            bool wBoolCreate = false;

            try
            {
                wBoolCreate = CreateLayout();
            }
            catch (Exception)
            {
                wBoolCreate = false;
                throw;
            }

            return wBoolCreate;
        }

        /// <summary>
        /// Closes the layout named by the message's TXLayoutName and reports failure as false
        /// instead of throwing.
        /// </summary>
        bool ILayoutManager.CloseLayout()
        {
            bool wBoolClose = false;
            try
            {
                LayoutHelper.CloseMessageLayout(m_BnLINMessage.TXLayoutName);
                wBoolClose = true;
            }
            catch
            {
                wBoolClose = false;
            }

            return wBoolClose;
        }

        /// <summary>
        /// Removes the saved TX lay information, then runs the same path as CreateLayout; if a
        /// layout with the TX name is still open, that path only activates it.
        /// </summary>
        bool ILayoutManager.UpdateLayout()
        {
            RemoveLayFile(Direction.TX);
            return ((ILayoutManager)this).CreateLayout();
        }

        #endregion
    }
}
