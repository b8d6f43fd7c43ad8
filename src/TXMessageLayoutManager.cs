using dSPACE;
using dSPACE.InstrumentationAutomation;
using dSPACE.Swamp;
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.TrcParserComponent;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Implements ILayoutManager for the single message given to the constructor. All state lives
    /// on the instance: layout handle, row flags, ID counter and manager cache. One instance
    /// therefore corresponds to one message's TX layout, and its ID counter keeps growing across
    /// repeated CreateLayout calls.
    /// </summary>
    class TXMessageLayoutManager : ILayoutManager
    {
        /// <summary>
        /// Matched case-insensitively in AddDelayTime, AddCycleTime and CreateMessageLength.
        /// CreateVariationInsts uses ordinal ==, so there a Type spelled "input" in other casing
        /// selects neither branch.
        /// </summary>
        private const string InputInstrumentType = "Input";
        /// <summary>
        /// Counterpart of InputInstrumentType. A variable whose Type matches neither constant gets
        /// only its label in AddDelayTime, the numeric input in AddCycleTime, and no value
        /// instrument in CreateMessageLength.
        /// </summary>
        private const string DisplayInstrumentType = "Display";
        /// <summary>
        /// Unit text handed to the display instruments for cycle time, delay time, RX time and RX
        /// delta time.
        /// </summary>
        private const string TimeInSecond = "sec";
        /// <summary>
        /// Leading part of every instrument ID built by GetInstrumentID and GetSignalInstrumentID.
        /// </summary>
        private const string STR_Layout_Type = "TX";
        /// <summary>
        /// Upper clamp for signal min and max in CreateSignalInstrument. For example, a max of
        /// 4294967295 becomes 1000000, while values at or below the limit, including any negative
        /// minimum, pass through unchanged.
        /// </summary>
        private const double MaxNumericInputValue = 1e+06;

        private string m_MessageName = string.Empty;
        /// <summary>
        /// Set in CreateSecondLineTransInst when a CRC switch, CRC algorithm or dynamic algorithm
        /// selection was placed. When true, CreateThirdLine moves the cursor down before the timing
        /// row starts.
        /// </summary>
        private bool m_CreateThirdLine;
        /// <summary>
        /// Set by the cycle, delay, kick-out or timeout builders. When true,
        /// CreateThirdLineTransInst starts a new row after them; otherwise the next instruments
        /// continue on the same row.
        /// </summary>
        private bool m_CreateFourthLine;
        /// <summary>
        /// Set whenever a global or message-level enable, cyclic or CRC control is placed. It is
        /// never cleared in this class, so a flag raised by the global enables also triggers the
        /// line break at the end of CreateMessageGlobalInstruments.
        /// </summary>
        private bool m_CreateFirstLine;
        private StringBuilder m_ErrorBuilder = new StringBuilder();

        /// <summary>
        /// The message whose layout is built. It is cast to IBnMessage throughout for name, ID,
        /// layout name, protocol type and signal access.
        /// </summary>
        private IBnCANMessage m_BnMessage;
        /// <summary>
        /// Target of every Create call on the managers. CreateTXLayout assigns it either from the
        /// lay file or from a new layout, and sets it back to null after a freshly built layout is
        /// saved.
        /// </summary>
        private dSPACE.InstrumentationAutomation.Layout m_Layout;

        /// <summary>
        /// Signal-table flags. InitSourceDetails fills them once per build (CreateSignalColumns
        /// sets m_IsVNPPresent), and every signal row reads them, so header and row cells agree on
        /// which columns exist.
        /// </summary>
        private bool m_IsFreeRaw;
        private bool m_IsSource;
        private bool m_IsConstant;
        private bool m_IsGatewayPresent;
        private bool m_IsVNPPresent;
        private bool m_IsGatewaySourcePresent;
        private bool m_IsErrPresent;
        private bool m_IsDynValPresent;

        /// <summary>
        /// Managers keyed by instrument ID. InitCollection creates the dictionary lazily, and it is
        /// kept across later builds by this instance.
        /// </summary>
        Dictionary<string, InstrumentManager> m_InstMgrCollection;

        /// <summary>
        /// TX variable info cached from m_BnMessage in CreateTXLayout. m_CommonTXVariableInfo is
        /// the same object seen through IBnMessageVariableInfo and is used for the members that
        /// interface exposes.
        /// </summary>
        IBnCANMessageVariableInfo m_TXVariableInfo;
        IBnMessageVariableInfo m_CommonTXVariableInfo;
        /// <summary>
        /// Incremented before each ID is formatted, so the first ID ends in 1. It is never reset,
        /// so rebuilding the layout on the same instance continues the numbering.
        /// </summary>
        uint m_InstrumentID;

        /// <summary>
        /// Only stores the message; nothing is read from it until CreateLayout runs.
        /// </summary>
        public TXMessageLayoutManager(IBnCANMessage bnMessage)
        {
            m_BnMessage = bnMessage;
        }

        #region ILayoutManager Members
        /// <summary>
        /// Delegates to the private CreateLayout for the stored message. Any exception raised there
        /// is rethrown unchanged to the caller.
        /// </summary>
        bool ILayoutManager.CreateLayout() 
        {
            bool ret = false;
            try
            {
                ret = CreateLayout(m_BnMessage);
            }
            catch (Exception)
            {
                ret = false;
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Closes the layout named by the message's stored TXLayoutName. Any exception is swallowed
        /// and turned into false, so the caller cannot tell which step failed.
        /// </summary>
        bool ILayoutManager.CloseLayout() 
        {
            bool ret = false;
            try
            {
                LayoutHelper.CloseMessageLayout(((IBnMessage)m_BnMessage).TXLayoutName);
                ret = true;
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Removes the stored lay file for this message's TX layout and reports true.
        /// CreateTXLayout reopens a saved lay file only when IsValidLayExist reports one; otherwise
        /// it builds the instruments afresh.
        /// </summary>
        bool ILayoutManager.UpdateLayout() 
        {
            LayFileManager.instance.RemoveLayFile(((IBnMessage)m_BnMessage), Direction.TX, ((IBnMessage)m_BnMessage).TXLayoutName);
            return true;
        }
        #endregion

        #region Layout Methods
        /// <summary>
        /// Resolves the layout name and writes it back to the message first, because CloseLayout,
        /// UpdateLayout and every lay file call read TXLayoutName. An already open layout is only
        /// activated, and that call's result is returned. Otherwise the layout is reopened or
        /// built, and true is returned even if individual instruments failed.
        /// </summary>
        private bool CreateLayout(IBnCANMessage bnMessage)
        {
            string layoutName = GetLayoutName(bnMessage);
            ((IBnMessage)bnMessage).TXLayoutName = layoutName;
            if (LayoutHelper.IsLayoutOpen(layoutName))
            {
                return LayoutHelper.ActivateLayout(layoutName);
            }
            else
            {
                // The manager cache must exist before any builder reaches GetInstrumentManager,
                // which indexes it directly.
                InitCollection();
                CreateTXLayout();

                // Show error if there is any error in message.
                LayoutHelper.ShowMessageLayoutError((IBnMessage)bnMessage, Direction.TX);
            }
            return true;
        }

        void InitCollection()
        {
            if (m_InstMgrCollection == null)
            {
                m_InstMgrCollection = new Dictionary<string, InstrumentManager>();
            }
        }

        private string GetLayoutName(IBnCANMessage bnMessage)
        {
            // Direction.TX and the true flag are passed straight to the ID generator. The returned
            // string becomes the layout name that IsLayoutOpen and ActivateLayout are queried
            // with.
            return LayoutUniqueIDGenerator.instance.GetMessageLayoutID((IBnMessage)bnMessage, Direction.TX,true);
        }

        #endregion

        #region TX Layout Instruments
        /// <summary>
        /// Opens the saved lay file when one is valid for this message; in that case no instruments
        /// are added and nothing is saved. Otherwise it creates an empty layout, resets
        /// LayoutHelper's error collection and cursor, runs the row builders, sizes the layout from
        /// the area they used and stores it as a lay file. Each builder advances the shared cursor,
        /// so reordering the calls moves every later row.
        /// </summary>
        private void CreateTXLayout()
        {
            if (LayFileManager.instance.IsValidLayExist((IBnMessage)m_BnMessage, Direction.TX, ((IBnMessage)m_BnMessage).TXLayoutName))
            {
                m_Layout = LayFileManager.instance.OpenLayoutFromLay((IBnMessage)m_BnMessage, Direction.TX, ((IBnMessage)m_BnMessage).TXLayoutName);
            }
            else
            {
                //Create Instruments for TXLayout.
                m_Layout = LayoutHelper.AddNewLayout(((IBnMessage)m_BnMessage).TXLayoutName);

                // These two calls come before the first instrument is placed, since every builder
                // below appends to the error collection and moves the coordinate cursor.
                LayoutHelper.InitErrorBuilder();

                LayoutHelper.InitCoOrdinateDetails();

                // Global enables are placed even when the message has no TX variable info.
                CreateGlobalInstruments();

                // Without TX info the whole message-control block is skipped, and the layout holds
                // only the global enables and the signal table, plus the headline strip if
                // m_TXVariableInfo is set.
                if (m_BnMessage.TXVariableInfo != null)
                {
                    m_TXVariableInfo = m_BnMessage.TXVariableInfo;
                    m_CommonTXVariableInfo = m_BnMessage.TXVariableInfo as IBnMessageVariableInfo;
                    CreateMessageGlobalInstruments();

                    // Create TX Instruments Under 2nd Line.
                    CreateSecondLineTransInst();

                    // Create TX Instruments Under 3rd Line.
                    CreateThirdLineTransInst();

                    // Create BaseUpdateTime Instrument.
                    CreateBaseUpdateTimeInst();

                    //Create J1939 Intsruments.
                    if (((IBnMessage)m_BnMessage).ProtocolType == ProtocolType.J1939)
                    {
                        // J1939 messages get priority, PGN, source and destination selections and
                        // their own ID handling instead of the generic ID row.
                        CreateJ1939Instruments();
                    }
                    //Create ID Instruments.
                    else
                    {
                        // Any other protocol uses the generic ID row built by CreateIDInstruments.
                        CreateIDInstruments();
                    }
                    // Create MessageLength Instruments.
                    CreateMessageLength();

                    // Runs after the message length row, so its countdown and value pair take the
                    // next line.
                    CreateMsgLenDynVal();

                    // Reset Horizontal Position.
                    LayoutHelper.InitHorizontalPosition();

                    // Create Raw data instruments.
                    CreateRawDataInsts();

                    // Create Variation instruments.
                    CreateVariationInsts();

                    // Crate RX and DeltaTime instruments.
                    CreateRXTimeInsts();
                }

                // Create Signal Name, Value, Constant, VNP, Source, Gateway and 
                // GatewaySource Instruments.
                CreateSignalInstruments();


                // Added last, after every row, and only when the CEn variable has a TRC path.
                CreateLayoutNameStrip();

                // Must run before saving, so the stored lay file carries the final size, position
                // and Temporary flag.
                UpdateFinalLayoutDetails();
                LayFileManager.instance.SaveLayFile((IBnMessage)m_BnMessage, Direction.TX, m_Layout, ((IBnMessage)m_BnMessage).TXLayoutName);
                // From here m_Layout stays null until the next CreateTXLayout, so builders must
                // not be called outside that method.
                m_Layout = null;
            }
        }

        /// <summary>
        /// Sizes the layout to the area LayoutHelper recorded while instruments were placed. It
        /// then pins the layout to the top-left corner and marks the underlying Document as
        /// Temporary.
        /// </summary>
        private void UpdateFinalLayoutDetails()
        {
            // get the final width and height of TX Layout.
            short width = 0;
            short height = 0;
            LayoutHelper.GetFinalLayoutArea(out width, out height);

            // Update final height and width of TX layout.
            m_Layout.Width = width;
            m_Layout.Height = height;
            m_Layout.Top = 0;
            m_Layout.Left = 0;
            // The layout object is also a Document, and the Temporary flag is set through that
            // view.
            Document doc = m_Layout as Document;
            doc.Temporary = true;

            // Forcefully refresh the layout
            if (m_Layout.WindowState == CDWindowState.cdWindowStateMinimized)
            {
                // Set as normal and set as minimize
                m_Layout.WindowState = CDWindowState.cdWindowStateNormal;
                m_Layout.WindowState = CDWindowState.cdWindowStateMinimized;
            }
        }

        string GetInstrumentID()
        {
            // Concatenates the prefix, the message ID and the incremented counter formatted with
            // the invariant culture. For message ID 291 with the counter at 4, the result is
            // "TX2915".
            return STR_Layout_Type + ((IBnMessage)m_BnMessage).ID + Convert.ToString(++m_InstrumentID, System.Globalization.NumberFormatInfo.InvariantInfo);

        }

        string GetSignalInstrumentID(string displayText, string text)
        {
            // Produces the same string as GetInstrumentID from the same counter. displayText and
            // text do not enter it, so signal and message instruments share one numbering
            // sequence.
            return STR_Layout_Type + ((IBnMessage)m_BnMessage).ID + Convert.ToString(++m_InstrumentID, System.Globalization.NumberFormatInfo.InvariantInfo);

        }

        /// <summary>
        /// Builds selection values 1.0 to N for N checksum algorithms; for example, 3 yields 1.0,
        /// 2.0 and 3.0. They pair by position with the names from GetSourcesInArray. A count below
        /// 1 yields null.
        /// </summary>
        private ArrayList GetCRCSourceValues(int sourceMessageCount)
        {
            if (sourceMessageCount < 1)
            {
                return null;
            }
            ArrayList sourceValues = new ArrayList();

            for (int index = 0; index < sourceMessageCount; index++)
            {
                sourceValues.Add(index + 1.0);
            }
            return sourceValues;
        }
        private string MessageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_MessageName))
                {
                    m_MessageName = ((IBnMessage)m_BnMessage).Name;
                }
                return m_MessageName;
            }
        }
        #endregion

        #region Message Global Instruments
        /// <summary>
        /// Places the message-level controls left to right on the current row in a fixed order. The
        /// closing row break also fires when only the global enables were placed, because they
        /// share m_CreateFirstLine.
        /// </summary>
        private void CreateMessageGlobalInstruments()
        {
            // Create MessageECUEnable Instrument
            MessageECUEnable();

            // Create Enable Instrument
            CreateMessageEnable();

            CreateCyclic();

            CreatePreCRC();

            //Create PostCRC Instrument
            CreatePostCRC();

            if (m_CreateFirstLine)
            {
                CreateNewLine();
            }
        }

        /// <summary>
        /// Places GlobalEnable, then GlobalEnableTX, on the first row. Their variables come from
        /// LayoutHelper's communication-matrix lookup by name, not from the message's TX info.
        /// </summary>
        private void CreateGlobalInstruments()
        {
            //Create Global Enable Instrument
            CreateGlobalEnable();

            //Create Global Enable Tx Instrument
            CreateGlobalEnableTX();
        }
        /// <summary>
        /// Shares the pattern of the other single-variable builders. A null variable is skipped
        /// silently, an empty TRC path is recorded with AppendMessageTRCError, and an exception
        /// while placing is recorded with AppendInstError, so the build continues either way. A
        /// placed control marks the first row as used.
        /// </summary>
        private void CreatePostCRC()
        {
            if (m_TXVariableInfo.CCPostCRC != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.CCPostCRC.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.CCPostCRC, "CCa");

                        m_CreateFirstLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.CCPostCRC);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.CCPostCRC);
                }
            }
        }

        /// <summary>
        /// Same handling as CreatePostCRC with the CCp template. It is placed before the post-CRC
        /// control because CreateMessageGlobalInstruments calls it first.
        /// </summary>
        private void CreatePreCRC()
        {
            if (m_TXVariableInfo.CCPreCRC != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.CCPreCRC.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.CCPreCRC, "CCp");
                        m_CreateFirstLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.CCPreCRC);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.CCPreCRC);
                }
            }
        }

        /// <summary>
        /// Cyclic control for the message, with the same null, empty-path and exception handling as
        /// the CRC builders.
        /// </summary>
        private void CreateCyclic()
        {
            if (m_TXVariableInfo.Cyclic != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.Cyclic.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.Cyclic, "Cyclic");
                        m_CreateFirstLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.Cyclic);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.Cyclic);
                }

            }
        }

        /// <summary>
        /// Reads En through the common variable info view rather than the CAN-specific one;
        /// handling otherwise matches the CRC builders.
        /// </summary>
        private void CreateMessageEnable()
        {
            if (m_CommonTXVariableInfo.En != null)
            {
                try
                {
                    string trcPath = m_CommonTXVariableInfo.En.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_CommonTXVariableInfo.En, "Enable");
                        m_CreateFirstLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.En);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.En);
                }
            }
        }

        /// <summary>
        /// Unlike its siblings, the null check sits inside the try, so an exception while reading
        /// MessageECUEnable itself is also reported through AppendInstError.
        /// </summary>
        private void MessageECUEnable()
        {
            try
            {
                if (m_TXVariableInfo.MessageECUEnable != null)
                {
                    string trcPath = m_TXVariableInfo.MessageECUEnable.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.MessageECUEnable, "MsgECUEnable");
                        m_CreateFirstLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.MessageECUEnable);
                    }
                }
            }
            catch
            {
                LayoutHelper.AppendInstError(m_TXVariableInfo.MessageECUEnable);
            }
        }

        /// <summary>
        /// Looks up GlobalEnableTX by name through LayoutHelper. A null result places nothing and
        /// records no error.
        /// </summary>
        private void CreateGlobalEnableTX()

        {
            IBnVariable variable = LayoutHelper.GetCommMatrixTRCPathInfo((IBnMessage)m_BnMessage, "GlobalEnableTX");
            if (variable != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(variable.TrcPath))
                    {
                        AddInstrument(variable, "GlobalEnableTX");
                        m_CreateFirstLine = true;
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
        /// Same lookup for GlobalEnable. It is placed before GlobalEnableTX because
        /// CreateGlobalInstruments calls it first, and it also raises the first-row flag.
        /// </summary>
        private void CreateGlobalEnable()
        {
            IBnVariable variable = LayoutHelper.GetCommMatrixTRCPathInfo((IBnMessage)m_BnMessage, "GlobalEnable");
            if (variable != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(variable.TrcPath))
                    {
                        AddInstrument(variable, "GlobalEnable");
                        m_CreateFirstLine = true;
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
        #endregion

        #region Second Line Instruments
        /// <summary>
        /// Clears the third-line flag, then lets the CRC switch, algorithm and dynamic-count
        /// builders set it. The cursor drops a row only if one of them placed something, so a
        /// message without CRC settings leaves no empty row.
        /// </summary>
        private void CreateSecondLineTransInst()
        {
            m_CreateThirdLine = false;

            // Create CRC Switch Instruments
            CreateCRCSwitch();

            // Create CRC Source Instruments
            CreateCRCAlgorithm();

            // Create CRCDynamicCount Instruments.
            CreateDynamicCountInstrument();

            if (m_CreateThirdLine)
            {
                CreateThirdLine();
            }
        }

        /// <summary>
        /// Places the dynamic-count label (display name only, empty TRC path) and a numeric input,
        /// then the dynamic algorithm selection. CRCDyAlg is examined only when CRCDyCnt exists,
        /// even if CRCDyCnt's own path is empty. Only the algorithm selection sets
        /// m_CreateThirdLine; the count pair alone does not.
        /// </summary>
        private void CreateDynamicCountInstrument()
        {
            if (m_CommonTXVariableInfo.CRCDyCnt != null)
            {
                try
                {
                    string trcPath = m_CommonTXVariableInfo.CRCDyCnt.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        // Label-only instrument: the display name becomes its text, and it is
                        // bound to no TRC path.
                        AddInstrument(m_CommonTXVariableInfo.CRCDyCnt.DisplayName, string.Empty, "CRCDyCnt_Text");

                        AddInstrument(m_CommonTXVariableInfo.CRCDyCnt , "CRCDyCnt_Numeric");


                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.CRCDyCnt);
                    }

                    if (m_CommonTXVariableInfo.CRCDyAlg != null)
                    {
                        trcPath = m_CommonTXVariableInfo.CRCDyAlg.TrcPath;
                        if (!string.IsNullOrEmpty(trcPath))
                        {
                            AddDynAlgSelectionBox(trcPath);
                            m_CreateThirdLine = true;
                        }
                        else
                        {
                            LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.CRCDyAlg);
                        }
                    }
                }
                catch
                {
                    // An exception from either part is reported against CRCDyCnt, including one
                    // raised while building the algorithm selection.
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.CRCDyCnt);
                }
            }
        }

        /// <summary>
        /// Places a label with the algorithm variable's display name, followed by a selection box
        /// of the message's checksum algorithms. The third-line flag is set once the path is
        /// non-empty, even when the message has no CheckSumAlgorithm list and only the label
        /// appears.
        /// </summary>
        private void CreateCRCAlgorithm()
        {
            if (m_CommonTXVariableInfo.CRCAlg != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(m_CommonTXVariableInfo.CRCAlg.TrcPath))
                    {
                        AddInstrument(m_CommonTXVariableInfo.CRCAlg.DisplayName, string.Empty, "CRCAlg_Text");

                        AddCRCAlg(m_CommonTXVariableInfo.CRCAlg);

                        m_CreateThirdLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.CRCAlg);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.CRCAlg);
                }
            }
        }

        /// <summary>
        /// CRC on/off control. Setting m_CreateThirdLine here gives the CRC settings their own row.
        /// </summary>
        private void CreateCRCSwitch()
        {
            if (m_CommonTXVariableInfo.CRCSw != null)
            {
                try
                {
                    string trcPath = m_CommonTXVariableInfo.CRCSw.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_CommonTXVariableInfo.CRCSw, "CRCSw");
                        m_CreateThirdLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.CRCSw);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.CRCSw);
                }

            }
        }

        private bool CanAddThirdLine()
        {
            return m_CommonTXVariableInfo.CRCSw != null || m_CommonTXVariableInfo.CRCAlg != null || m_CommonTXVariableInfo.CRCDyCnt != null;
        }

        /// <summary>
        /// Selection box bound to the CRC algorithm variable. Names are the non-null data source
        /// names and values run 1..Count, so choosing the first listed algorithm writes 1.0 to the
        /// variable. Nothing is added when CheckSumAlgorithm is null.
        /// </summary>
        private void AddCRCAlg(IBnVariable variable)
        {
            IBnDataSources crcDataSource = ((IBnMessage)m_BnMessage).CheckSumAlgorithm;
            if (crcDataSource != null)
            {
                ArrayList sourceValues = GetCRCSourceValues(crcDataSource.Count);
                ArrayList sourceNames = GetSourcesInArray(crcDataSource);
                Instruments.InstrumentRow instrumentRow = null;
                InstrumentManager instMgr = GetCustomInstruments(variable.TrcPath, string.Empty, "CRCAlg_Select", out instrumentRow);

                instMgr.CreateSelectionBoxInstrument(m_Layout, instrumentRow, sourceNames, sourceValues);
            }
        }
        /// <summary>
        /// Uses the same checksum algorithm list as AddCRCAlg, bound to the dynamic algorithm path
        /// and drawn with the CRCDyCnt_selectionbox template.
        /// </summary>
        private void AddDynAlgSelectionBox(string crcDynAlgTrcPath)
        {
            IBnDataSources crcDataSource = ((IBnMessage)m_BnMessage).CheckSumAlgorithm;
            if (crcDataSource != null)
            {
                ArrayList sourceValues = GetCRCSourceValues(crcDataSource.Count);
                ArrayList sourceNames = GetSourcesInArray(crcDataSource);
                Instruments.InstrumentRow instrumentRow = null;
                InstrumentManager instMgr =  GetCustomInstruments(crcDynAlgTrcPath, string.Empty, "CRCDyCnt_selectionbox",out instrumentRow);

                instMgr.CreateSelectionBoxInstrument(m_Layout, instrumentRow, sourceNames, sourceValues);
            }
        }

        /// <summary>
        /// Collects data source names in enumeration order, skipping null entries.
        /// </summary>
        private ArrayList GetSourcesInArray(IBnDataSources bnDataSources)
        {
            ArrayList crcSources = new ArrayList();

            foreach (IBnDataSource crcDataSource in bnDataSources)
            {
                if (crcDataSource != null)
                {
                    crcSources.Add(crcDataSource.Name);
                }
            }
            return crcSources;
        }

        /// <summary>
        /// Returns the cursor to the left margin and moves down by the ThirtyFive offset; used
        /// after the CRC row.
        /// </summary>
        private void CreateThirdLine()
        {
            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
        }

        /// <summary>
        /// Default row break with the Thirty offset, used by most single-row builders.
        /// </summary>
        private void CreateNewLine()
        {
            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Thirty));
        }

        /// <summary>
        /// Row break with a caller-chosen offset, for rows such as raw bytes, ID and signal rows
        /// that need different spacing.
        /// </summary>
        private void CreateNewLine(VerticalOffset offset)
        {
            LayoutHelper.InitHorizontalPosition();
            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(offset));
        }
        #endregion

        #region Third Line instruments
        /// <summary>
        /// Timing row: cycle time, delay, kick-out and timeout in that order on one line. The row
        /// is closed only if at least one of them placed instruments.
        /// </summary>
        private void CreateThirdLineTransInst()
        {
            m_CreateFourthLine = false;

            // Create Cycle time instrument
            CreateCycleTime();

            // Create Delay time.
            CreateDelayTime();

            // Create KickOut.
            CreateKickOut();

            // Create TimeOut.
            CreateTimeOut();

            if (m_CreateFourthLine)
            {
                CreateNewLine();
            }
        }
        /// <summary>
        /// Places a timeout label taken from the variable and a numeric input bound to its path.
        /// </summary>
        private void CreateTimeOut()
        {
            if (m_CommonTXVariableInfo.Tout != null)
            {
                try
                {
                    string trcPath = m_CommonTXVariableInfo.Tout.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_CommonTXVariableInfo.Tout, "Timeout_Text");

                        AddInstrument(trcPath, "Timeout_Numeric");
                        m_CreateFourthLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.Tout);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.Tout);
                }
            }
        }
        /// <summary>
        /// Kick-out control from the CAN-specific info. A placed control closes the timing row
        /// afterwards.
        /// </summary>
        private void CreateKickOut()
        {
            if (m_TXVariableInfo.Kout != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.Kout.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.Kout, "KickOut");
                        m_CreateFourthLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.Kout);
                    }
                }

                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.Kout);
                }

            }
        }

        /// <summary>
        /// Places the delay label, then a value instrument that AddDelayTime chooses from the
        /// variable's Type.
        /// </summary>
        private void CreateDelayTime()
        {
            if (m_TXVariableInfo.Delay != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.Delay.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.Delay, "DelayTime_Text");

                        AddDelayTime(m_TXVariableInfo.Delay);
                        m_CreateFourthLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.Delay);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.Delay);
                }

            }
        }

        /// <summary>
        /// Places the cycle time label, then AddCycleTime picks a display or a numeric instrument
        /// from the Type.
        /// </summary>
        private void CreateCycleTime()
        {
            if (m_TXVariableInfo.CycleTime != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.CycleTime.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.CycleTime, "CycleTime_Text");

                        AddCycleTime(m_TXVariableInfo.CycleTime);
                        m_CreateFourthLine = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.CycleTime);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.CycleTime);
                }
            }
        }

        /// <summary>
        /// Input types get a numeric input and Display types a display with the seconds unit. Both
        /// comparisons ignore case, and any other Type leaves only the label. The second check
        /// reads m_TXVariableInfo.Delay, the same variable CreateDelayTime passes in.
        /// </summary>
        private void AddDelayTime(IBnVariable variable)
        {

            if ((string.Compare(variable.Type, InputInstrumentType, true)) == 0)
            {
                AddInstrument(variable.TrcPath, "DelayTime_Numeric");
            }
            if ((string.Compare(m_TXVariableInfo.Delay.Type, DisplayInstrumentType, true)) == 0)
            {
                AddDisplayInstrWithUnit(variable, TimeInSecond, variable.TrcPath, "Delaytime_Display");


            }
        }

        /// <summary>
        /// A Display type gets a seconds display and returns early. Every other Type, including
        /// Input or an unknown value, falls through to the numeric input with the template's step
        /// size.
        /// </summary>
        private void AddCycleTime(IBnVariable variable)
        {
            if ((string.Compare(variable.Type, DisplayInstrumentType, true)) == 0)
            {
                AddDisplayInstrWithUnit(variable, TimeInSecond, variable.TrcPath, "CycleTime_Display");

                return;
            }
            AddCycleTimeNumericInstrument(variable, "CycleTime_Numeric");

        }




        /// <summary>
        /// Base update time row: label and numeric input for BaseTime, followed on the same line by
        /// the U and N pairs, then a row break. UTime and UTimeNum are only looked at when BaseTime
        /// exists with a non-empty path.
        /// </summary>
        private void CreateBaseUpdateTimeInst()
        {
            if (m_TXVariableInfo.BaseTime != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.BaseTime.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.BaseTime, "BaseUpdateTime_Text");
                        AddInstrument(trcPath, "BaseUpdateTime_Numeric");

                        CreateBaseUpdateTimeU();
                        CreateBaseUpdateTimeN();

                        CreateNewLine();
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.BaseTime);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.BaseTime);
                }
            }
        }

        /// <summary>
        /// U pair: a label from UTime and a numeric input on its path. It sets no row flag, since
        /// CreateBaseUpdateTimeInst breaks the row itself.
        /// </summary>
        private void CreateBaseUpdateTimeU()
        {
            if (m_TXVariableInfo.UTime != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.UTime.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.UTime, "BaseUpdateTimeU_Text");
                        AddInstrument(trcPath, "BaseUpdateTimeU_Numeric");


                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.UTime);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.UTime);
                }

            }
        }

        /// <summary>
        /// N pair: both instruments receive the UTimeNum variable, so its DisplayName, when set,
        /// replaces the labels of the display and numeric templates alike.
        /// </summary>
        private void CreateBaseUpdateTimeN()
        {
            if (m_TXVariableInfo.UTimeNum != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.UTimeNum.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.UTimeNum, "BaseUpdateTimeN_Display");
                        AddInstrument(m_TXVariableInfo.UTimeNum, "BaseUpdateTimeN_Numeric");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.UTimeNum);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.UTimeNum);
                }

            }
        }
        #endregion

        #region Fourth Line

        /// <summary>
        /// J1939 block. AdjustPrio's Type is compared ignoring case: BOTH gives switch plus input,
        /// INPORT or display gives a read-only pair, TRC gives label plus input, and input picks
        /// BOTH when an AdjustPrioSwitch exists and TRC otherwise. A row break follows whenever
        /// AdjustPrio has a path, even for an unmatched Type. The PGN, SN and DN rows follow
        /// unconditionally, then the ID fields chosen by ID.Type.
        /// </summary>
        private void CreateJ1939Instruments()
        {
            if (m_TXVariableInfo.AdjustPrio != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.AdjustPrio.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        if ((string.Compare(m_TXVariableInfo.AdjustPrio.Type, "BOTH", true)) == 0)
                        {
                            CreateAdjustPrioBOTH(m_TXVariableInfo.AdjustPrio);
                        }
                        if ((string.Compare(m_TXVariableInfo.AdjustPrio.Type, "INPORT", true) == 0) ||
                            (string.Compare(m_TXVariableInfo.AdjustPrio.Type, "display", true) == 0))
                        {
                            CreateAdjustPrioINPORT(m_TXVariableInfo.AdjustPrio);
                        }
                        if ((string.Compare(m_TXVariableInfo.AdjustPrio.Type, "TRC", true) == 0))
                        {
                            CreateAdjustPrioTRC(m_TXVariableInfo.AdjustPrio);
                        }
                        if ((string.Compare(m_TXVariableInfo.AdjustPrio.Type, "input", true) == 0))
                        {
                            if (m_TXVariableInfo.AdjustPrioSwitch != null)
                            {
                                CreateAdjustPrioBOTH(m_TXVariableInfo.AdjustPrio);
                            }
                            else
                            {
                                CreateAdjustPrioTRC(m_TXVariableInfo.AdjustPrio);
                            }
                        }
                        CreateNewLine();
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.AdjustPrio);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.AdjustPrio);
                }
            }

            // Create J1939 PGN instruments
            CreateJ1939PGN();

            // Create J1939 SN instruments
            CreateJ1939SN();


            // Create J1939 DN instruments
            CreateJ1939DN();

            if (m_TXVariableInfo.ID != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.ID.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        // These ID.Type comparisons use the two-argument Compare and so are
                        // case-sensitive, unlike the AdjustPrio checks above. A Type of "Both"
                        // matches none of them, and no ID fields are placed.
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "BOTH")) == 0)
                        {
                            CreateIDBoth();
                        }
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "INPORT")) == 0)
                        {
                            CreateINPORT();
                        }
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "TRC")) == 0)
                        {
                            CreateIDTRC();
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.ID);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.ID);
                }

            }
        }

        /// <summary>
        /// Places the switch check box, the switch label and an input on the AdjustPrio path.
        /// Everything depends on AdjustPrioSwitch: without it, or with an empty switch path,
        /// nothing is placed for the priority, not even its input.
        /// </summary>
        private void CreateAdjustPrioBOTH(IBnVariable variable)
        {
            if (m_TXVariableInfo.AdjustPrioSwitch != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.AdjustPrioSwitch.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(trcPath, "AdjustPrioBoth_Check");

                        AddInstrument(m_TXVariableInfo.AdjustPrioSwitch, "AdjustPrioBoth_Text");

                        AddInstrument(variable.TrcPath, "AdjustPrioBoth_Input");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.AdjustPrioSwitch);
                    }

                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.AdjustPrioSwitch);
                }
            }
        }
        /// <summary>
        /// Read-only priority pair: a label from the variable and a display on its path. Both share
        /// one try, so a failing label also skips the display.
        /// </summary>
        private void CreateAdjustPrioINPORT(IBnVariable variable)
        {
            try
            {
                AddInstrument(variable, "AdjustPrioInport_Text");

                AddInstrument(variable.TrcPath, "AdjustPrioInport_Display");
            }
            catch
            {
                LayoutHelper.AppendInstError(variable);
            }
        }

        /// <summary>
        /// Editable priority pair: a label plus an input on the variable's path, sharing one try.
        /// </summary>
        private void CreateAdjustPrioTRC(IBnVariable variable)
        {
            try
            {
                AddInstrument(variable, "AdjustPrioTRC_Text");

                AddInstrument(variable.TrcPath, "AdjustPrioTRC_Input");
            }
            catch
            {
                LayoutHelper.AppendInstError(variable);
            }
        }

        /// <summary>
        /// ID fields for J1939 BOTH mode. The ID switch check box and its row break are added only
        /// when IDSwitch.Type is exactly BOTH. The DPPF, PS and SA rows from the TX info are built
        /// regardless of the switch.
        /// </summary>
        private void CreateIDBoth()
        {
            if (m_TXVariableInfo.IDSwitch != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.IDSwitch.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        if ((string.Compare(m_TXVariableInfo.IDSwitch.Type, "BOTH")) == 0)
                        {

                            AddInstrument(m_TXVariableInfo.IDSwitch, "IDSwitchBoth_Check");

                            LayoutHelper.InitHorizontalPosition();
                            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));

                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.IDSwitch);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.IDSwitch);
                }
            }
            CreateDPPFBOTH();
            CreatePSBOTH();
            CreateSABOTH();
        }
        /// <summary>
        /// DPPF label and display from the TX info, closed by a row break with the TwentyFive
        /// offset.
        /// </summary>
        private void CreateDPPFBOTH()
        {
            if (m_TXVariableInfo.DPPF != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.DPPF.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.DPPF, "DPPFBoth_Text");
                        AddInstrument(trcPath, "DPPFBoth_Display");

                        LayoutHelper.InitHorizontalPosition();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.DPPF);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.DPPF);
                }

            }
        }
        /// <summary>
        /// PS label, then a display when J1939PDU is 2 and an input for any other value, so a PDU
        /// value of 1 gets an editable field. A TwentyFive row break follows.
        /// </summary>
        private void CreatePSBOTH()
        {
            if (m_TXVariableInfo.PS != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.PS.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.PS, "PSBoth_Text");

                        if (m_BnMessage.J1939PDU == 2)
                        {
                            AddInstrument(trcPath, "PSBoth_Display");

                        }
                        else
                        {
                            AddInstrument(trcPath, "PSBoth_Input");

                        }
                        LayoutHelper.InitHorizontalPosition();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.PS);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.PS);
                }

            }
        }
        /// <summary>
        /// SA label and input from the TX info. The ThirtyFive offset leaves a larger gap after the
        /// last ID field than DPPF and PS use.
        /// </summary>
        private void CreateSABOTH()
        {
            if (m_TXVariableInfo.SA != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.SA.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.SA, "SABoth_Text");

                        AddInstrument(trcPath, "SABoth_Input");
                        LayoutHelper.InitHorizontalPosition();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));

                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.SA);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.SA);
                }
            }

        }
        /// <summary>
        /// INPORT mode shows DPPF, PS and SA read-only from the RX variable info instead of the TX
        /// info.
        /// </summary>
        private void CreateINPORT()
        {
            CreateDPPFINPORT();
            CreatePSINPORT();
            CreateSAINPORT();
        }
        /// <summary>
        /// Same templates and spacing as CreateDPPFBOTH, but bound to the RX variable's path so the
        /// value is only displayed.
        /// </summary>
        private void CreateDPPFINPORT()
        {
            if (m_BnMessage.RXVariableInfo.DPPF != null)
            {
                try
                {
                    string trcPath = m_BnMessage.RXVariableInfo.DPPF.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_BnMessage.RXVariableInfo.DPPF, "DPPFBoth_Text");
                        AddInstrument(trcPath, "DPPFBoth_Display");

                        LayoutHelper.InitHorizontalPosition();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_BnMessage.RXVariableInfo.DPPF);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_BnMessage.RXVariableInfo.DPPF);
                }

            }
        }
        /// <summary>
        /// PS from the RX info, always shown as a display regardless of J1939PDU.
        /// </summary>
        private void CreatePSINPORT()
        {
            if (m_BnMessage.RXVariableInfo.PS != null)
            {
                try
                {
                    string trcPath = m_BnMessage.RXVariableInfo.PS.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_BnMessage.RXVariableInfo.PS, "PSBoth_Text");

                        AddInstrument(trcPath, "PSBoth_Display");
                        LayoutHelper.InitHorizontalPosition();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.TwentyFive));
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_BnMessage.RXVariableInfo.PS);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_BnMessage.RXVariableInfo.PS);
                }

            }
        }
        /// <summary>
        /// SA from the RX info as a display, closing the ID block with the ThirtyFive offset.
        /// </summary>
        private void CreateSAINPORT()
        {
            if (m_BnMessage.RXVariableInfo.SA != null)
            {
                try
                {
                    string trcPath = m_BnMessage.RXVariableInfo.SA.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_BnMessage.RXVariableInfo.SA, "SABoth_Text");

                        AddInstrument(trcPath, "SABoth_Display");
                        LayoutHelper.InitHorizontalPosition();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_BnMessage.RXVariableInfo.SA);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_BnMessage.RXVariableInfo.SA);
                }
            }
        }
        /// <summary>
        /// TRC mode builds the same DPPF, PS and SA rows as CreateIDBoth, without the ID switch
        /// check box.
        /// </summary>
        private void CreateIDTRC()
        {
            CreateDPPFBOTH();
            CreatePSBOTH();
            CreateSABOTH();
        }

        /// <summary>
        /// PGN row reusing the AdjustPrioTRC_Text label and DPPFBoth_Display display templates,
        /// bound to the PGN path.
        /// </summary>
        private void CreateJ1939PGN()
        {
            IBnVariable pgnVariable = m_TXVariableInfo.PGN;
            if (pgnVariable != null)
            {
                try
                {
                    string trcPath = pgnVariable.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(pgnVariable, "AdjustPrioTRC_Text");

                        AddInstrument(trcPath, "DPPFBoth_Display");

                        CreateNewLine();
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(pgnVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(pgnVariable);
                }
            }
        }
        /// <summary>
        /// Source number row. ECU names and values come from LayoutHelper.GetECUInfo. Only when
        /// both lists come back non-null are the label and a selection box placed, followed by a
        /// row break; a null list skips the row without recording an error.
        /// </summary>
        private void CreateJ1939SN()
        {
            IBnVariable srcNumIDXVariable = m_TXVariableInfo.SNIDX;
            if (srcNumIDXVariable != null)
            {
                try
                {
                    string trcPath = srcNumIDXVariable.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        ArrayList ecuNames;
                        ArrayList ecuValues;
                        LayoutHelper.GetECUInfo((IBnMessage)m_BnMessage, out ecuNames, out ecuValues);

                        if (ecuNames != null && ecuValues != null)
                        {
                            AddInstrument(srcNumIDXVariable, "AdjustPrioTRC_Text");

                            Instruments.InstrumentRow instDetails = null;
                            InstrumentManager instMgr = GetCustomInstruments(srcNumIDXVariable.TrcPath, string.Empty, "CRCDyCnt_selectionbox", out instDetails);

                            instMgr.CreateSelectionBoxInstrument(m_Layout, instDetails, ecuNames, ecuValues);
                            CreateNewLine();
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(srcNumIDXVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(srcNumIDXVariable);
                }

            }
        }

        /// <summary>
        /// Destination number row, built exactly like CreateJ1939SN but bound to DNIDX.
        /// </summary>
        private void CreateJ1939DN()
        {
            IBnVariable dstNumIDXVariable = m_TXVariableInfo.DNIDX;
            if (dstNumIDXVariable != null)
            {
                try
                {
                    string trcPath = dstNumIDXVariable.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        ArrayList ecuNames;
                        ArrayList ecuValues;
                        LayoutHelper.GetECUInfo((IBnMessage)m_BnMessage, out ecuNames, out ecuValues);

                        if (ecuNames != null && ecuValues != null)
                        {
                            AddInstrument(dstNumIDXVariable, "AdjustPrioTRC_Text");

                            Instruments.InstrumentRow instDetails = null;
                            InstrumentManager instMgr = GetCustomInstruments(dstNumIDXVariable.TrcPath, string.Empty, "CRCDyCnt_selectionbox", out instDetails);

                            instMgr.CreateSelectionBoxInstrument(m_Layout, instDetails, ecuNames, ecuValues);
                            CreateNewLine();
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(dstNumIDXVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(dstNumIDXVariable);
                }


            }
        }

        private ArrayList GetECUs()
        {
            ArrayList ecus = new ArrayList();
            IBnStrings sendEcu = ((IBnMessage)m_BnMessage).SendECU;
            IBnStrings recvEcu = ((IBnMessage)m_BnMessage).RECUs;
            if ((sendEcu != null) || (recvEcu != null))
            {
                foreach (string ecu in sendEcu)
                {
                    ecus.Add(ecu);
                }
                foreach (string ecu in recvEcu)
                {
                    ecus.Add(ecu);
                }
            }
            return ecus;
        }

        /// <summary>
        /// Create ID instruments
        /// </summary>
        private void CreateIDInstruments()
        {
            // Generic ID row, with ID.Type compared ignoring case. INPORT and display both show
            // the standard ID read-only, TRC gives label plus input, BOTH gives the switch plus
            // input, and input picks BOTH when an IDSwitch exists and TRC otherwise. The row
            // closes with the ThirtyFive offset whenever ID has a path, even when the Type matched
            // nothing.
            if (m_TXVariableInfo.ID != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.ID.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "INPORT",true)) == 0)
                        {
                            CreateIDINPORT();
                        }
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "display",true)) == 0)
                        {
                            CreateIDINPORT();
                        }
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "TRC",true)) == 0)
                        {
                            CreateIDTRC(m_TXVariableInfo.ID);
                        }
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "BOTH",true)) == 0)
                        {
                            CreateIDBOTH(m_TXVariableInfo.ID);
                        }
                        if ((string.Compare(m_TXVariableInfo.ID.Type, "input",true)) == 0)
                        {
                            if (m_TXVariableInfo.IDSwitch != null)
                            {
                                CreateIDBOTH(m_TXVariableInfo.ID);
                            }
                            else
                            {
                                CreateIDTRC(m_TXVariableInfo.ID);
                            }
                        }
                        CreateNewLine(VerticalOffset.ThirtyFive);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.ID);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.ID);
                }

            }
        }

        /// <summary>
        /// Read-only ID: the label and display come from StdID rather than ID, so nothing appears
        /// when StdID is null.
        /// </summary>
        private void CreateIDINPORT()
        {
            if (m_TXVariableInfo.StdID != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.StdID.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.StdID, "STDID_Text");
                        AddInstrument(trcPath, "STDID_Display");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.StdID);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.StdID);
                }

            }
        }

        /// <summary>
        /// Editable ID: a label from the variable and an input on its path.
        /// </summary>
        private void CreateIDTRC(IBnVariable variable)
        {
            try
            {
                AddInstrument(variable, "IDTRC_Text");

                AddInstrument(variable.TrcPath, "IDTRC_Input");
            }
            catch
            {
                LayoutHelper.AppendInstError(variable);
            }
        }

        /// <summary>
        /// Adds a switch check box from IDSwitch when present, then an input on the ID path. The
        /// two steps have separate try blocks, so the input is attempted even when the switch is
        /// missing or fails.
        /// </summary>
        private void CreateIDBOTH(IBnVariable variable)
        {
            if (m_TXVariableInfo.IDSwitch != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.IDSwitch.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_TXVariableInfo.IDSwitch, "IDSwitch_Check");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.IDSwitch);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.IDSwitch);
                }

            }
            try
            {
                AddInstrument(variable.TrcPath, "IDSwitch_Input");
            }
            catch
            {
                LayoutHelper.AppendInstError(variable);
            }
        }
        #endregion

        #region Raw Data Instruments
        /// <summary>
        /// Message length row. An Input type gives label plus input from the TX MsgLen; a Display
        /// type delegates to CreateMsgLenDisplay, which uses the RX MsgLen; any other Type places
        /// nothing. The row break follows in every case where the TX path is set.
        /// </summary>
        private void CreateMessageLength()
        {
            if (m_CommonTXVariableInfo.MsgLen != null)
            {
                try
                {
                    string trcPath = m_CommonTXVariableInfo.MsgLen.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        if ((string.Compare(m_CommonTXVariableInfo.MsgLen.Type, InputInstrumentType, true)) == 0)
                        {
                            AddInstrument(m_CommonTXVariableInfo.MsgLen, "MsgLenINPUT_Text");
                            AddInstrument(m_CommonTXVariableInfo.MsgLen.TrcPath, "MsgLenINPUT_Input");
                        }
                        if ((string.Compare(m_CommonTXVariableInfo.MsgLen.Type, DisplayInstrumentType, true)) == 0)
                        {
                            CreateMsgLenDisplay();
                        }
                        CreateNewLine();
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.MsgLen);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.MsgLen);
                }
            }
        }

        /// <summary>
        /// Displays the RX side's MsgLen; the TX MsgLen only decides that this branch is taken.
        /// </summary>
        private void CreateMsgLenDisplay()
        {
            IBnVariable displayVariable = (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).MsgLen;
            if (displayVariable != null)
            {
                try
                {
                    string trcPath = displayVariable.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(displayVariable, "MsgLenDISPLAY_Text");
                        AddInstrument(displayVariable.TrcPath, "MsgLenDISPLAY_Display");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(displayVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(displayVariable);
                }


            }
        }

        /// <summary>
        /// Dynamic length row. The optional countdown pair is tried first in its own try, so a
        /// failing countdown is reported against MsgLenDynCd and the value pair is still attempted.
        /// The row break happens only when at least one pair was placed. MsgLenDynCd is ignored
        /// entirely when MsgLenDynVal is null.
        /// </summary>
        private void CreateMsgLenDynVal()
        {
            if (m_CommonTXVariableInfo.MsgLenDynVal != null)
            {
                try
                {
                    bool insertline = false;

                    if (m_CommonTXVariableInfo.MsgLenDynCd != null)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(m_CommonTXVariableInfo.MsgLenDynCd.TrcPath))
                            {
                                AddInstrument(m_CommonTXVariableInfo.MsgLenDynCd, "MsgLenDynValCD_Text");
                                AddInstrument(m_CommonTXVariableInfo.MsgLenDynCd.TrcPath, "MsgLenDynValCD_Numeric");
                                insertline = true;

                            }
                            else
                            {
                                LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.MsgLenDynCd);
                            }
                        }
                        catch
                        {
                            LayoutHelper.AppendInstError(m_CommonTXVariableInfo.MsgLenDynCd);
                        }
                    }


                    if (!string.IsNullOrEmpty(m_CommonTXVariableInfo.MsgLenDynVal.TrcPath))
                    {
                        AddInstrument(m_CommonTXVariableInfo.MsgLenDynVal, "MsgLenDynVal_Text");
                        AddInstrument(m_CommonTXVariableInfo.MsgLenDynVal.TrcPath, "MsgLenDynVal_Numeric");
                        insertline = true;
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.MsgLenDynVal);
                    }

                    if (insertline)
                    {
                        CreateNewLine();
                    }
                }

                catch
                {
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.MsgLenDynVal);
                }
            }
        }

        /// <summary>
        /// Raw data block: an optional raw switch on its own row, then the byte rows when either
        /// the TX or the RX side has raw byte variables. Any exception during that check, including
        /// one from missing RX variable info, is recorded as a single generic RawBytes error.
        /// </summary>
        private void CreateRawDataInsts()
        {
            if (m_CommonTXVariableInfo.Switch != null)
            {
                try
                {
                    string trcPath = m_CommonTXVariableInfo.Switch.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(m_CommonTXVariableInfo.Switch, "RAWswitch");
                        CreateNewLine();
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_CommonTXVariableInfo.Switch);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_CommonTXVariableInfo.Switch);
                }

            }

            try
            {
                if (((m_CommonTXVariableInfo.RawBytes != null) && (m_CommonTXVariableInfo.RawBytes.Count > 0))
                    || ((m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).RawBytes != null) && (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).RawBytes.Count > 0)
                {
                    CreateRawBytes();
                }
            }
            catch
            {
                LayoutHelper.AppendError("RawBytes: " + "Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// Builds up to two rows of per-byte instruments, one cell per byte of the message Length.
        /// Editable byte inputs come from the TX raw bytes when read-write is enabled, and displays
        /// from the RX raw bytes when read-only is enabled. For Length 8 the counter runs 1..8,
        /// items 0..7 are read and the labels read Byte 0 through Byte 7. Each row ends with the
        /// FourtyFive offset, even if every byte failed.
        /// </summary>
        private void CreateRawBytes()
        {
            LayoutHelper.InitHorizontalPosition();
            int msgLength = ((IBnMessage)m_BnMessage).Length;
            Instruments.InstrumentRow instrRow = null;
            if (((IBnMessage)m_BnMessage).IsEnableTXReadWriteRawBytes)
            {
                for (int byteCounter = 1; byteCounter <= msgLength; byteCounter++)
                {
                    IBnVariable variable = m_CommonTXVariableInfo.RawBytes.Item(byteCounter - 1);
                    if (variable != null)
                    {
                        try
                        {
                            string trcPath = variable.TrcPath;
                            if (!string.IsNullOrEmpty(trcPath))
                            {
                                // The label uses the zero-based index, and the input range comes
                                // from the template's InstMin and InstMax.
                                InstrumentManager instMgr = GetCustomInstruments(trcPath, "Byte " + Convert.ToString(byteCounter - 1, System.Globalization.NumberFormatInfo.InvariantInfo), "RAWByte_Input", out instrRow);
                                instMgr.CreateByteInputInstrument(m_Layout, instrRow, instrRow.InstMin, instrRow.InstMax);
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
                CreateNewLine(VerticalOffset.FourtyFive);
            }
            if (((IBnMessage)m_BnMessage).IsEnableTXReadOnlyRawBytes)
            {
                for (int byteCounter = 1; byteCounter <= msgLength; byteCounter++)
                {
                    IBnVariable variable = (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).RawBytes.Item(byteCounter - 1);
                    if (variable != null)
                    {
                        try
                        {
                            string trcPath = variable.TrcPath;
                            if (!string.IsNullOrEmpty(trcPath))
                            {
                                InstrumentManager instMgr = GetCustomInstruments(trcPath, "Byte " + Convert.ToString(byteCounter - 1, System.Globalization.NumberFormatInfo.InvariantInfo), "RawByte_Display", out instrRow);
                                instMgr.CreateInstrument(m_Layout, instrRow);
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
                CreateNewLine(VerticalOffset.FourtyFive);
            }
        }
        #endregion

        #region Variation Instruments
        /// <summary>
        /// Variation selection: names come from the message's VariationSwitch, with values 1..Count
        /// in the same order (three switches give 1.0, 2.0, 3.0). Var.Type is compared with ordinal
        /// equality, so only the exact Input or Display spellings place instruments. The ThirtyFive
        /// row break happens whenever VariationSwitch is non-null.
        /// </summary>
        private void CreateVariationInsts()
        {
            if (m_TXVariableInfo.Var != null)
            {
                try
                {
                    string trcPath = m_TXVariableInfo.Var.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        IBnStrings switchNames = m_BnMessage.VariationSwitch;
                        if (switchNames != null)
                        {
                            string instType = m_TXVariableInfo.Var.Type;
                            ArrayList varSwitchNames = GetVarSwitches(switchNames);
                            ArrayList varSwitchValues = GetVarSwitchValue(switchNames.Count);
                            Instruments.InstrumentRow instrRow = null;
                            InstrumentManager instMgr = null;

                            if (instType == InputInstrumentType)
                            {
                                AddInstrument(m_TXVariableInfo.Var, "VarSwitchINPUT_Text");
                                instMgr = GetCustomInstruments(trcPath, string.Empty, "VarSwitchINPUT_Message", out instrRow);
                                instMgr.CreateSelectionBoxInstrument(m_Layout, instrRow, varSwitchNames, varSwitchValues);
                            }

                            if (instType == DisplayInstrumentType)
                            {
                                AddInstrument(m_TXVariableInfo.Var, "VarSwitchDISPLAY_Text");
                                instMgr = GetCustomInstruments(trcPath, string.Empty, "VarSwitchDISPLAY_Selection", out instrRow);
                                instMgr.CreateSelectionBoxInstrument(m_Layout, instrRow, varSwitchNames, varSwitchValues);
                            }

                            CreateNewLine(VerticalOffset.ThirtyFive);
                        }
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.Var);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.Var);
                }

            }
        }
        /// <summary>
        /// Copies the switch names in enumeration order so their positions match the values from
        /// GetVarSwitchValue.
        /// </summary>
        private ArrayList GetVarSwitches(IBnStrings varSwitchSource)
        {
            ArrayList varSwitches = new ArrayList();
            foreach (string varSwitch in varSwitchSource)
            {
                varSwitches.Add(varSwitch);
            }
            return varSwitches;
        }

        /// <summary>
        /// Same 1-based numbering as GetCRCSourceValues, but a count of zero returns an empty list
        /// rather than null.
        /// </summary>
        private ArrayList GetVarSwitchValue(int sourceCount)
        {
            ArrayList sourceValue = new ArrayList();
            for (int index = 0; index < sourceCount; index++)
            {
                sourceValue.Add(index + 1.0);
            }
            return sourceValue;
        }
        #endregion

        #region RX Time Instruments
        /// <summary>
        /// RX time and delta time share one row, built only when the message has RX variable info.
        /// The row break follows even if neither variable has a path.
        /// </summary>
        private void CreateRXTimeInsts()
        {
            if (m_BnMessage.RXVariableInfo != null)
            {
                CreateRXTime();
                CreateRXDeltaTime();
                CreateNewLine(VerticalOffset.ThirtyFive);
            }
        }

        /// <summary>
        /// Delta time label and a seconds display. It uses the RXTime_Display template, the same
        /// one CreateRXTime uses.
        /// </summary>
        private void CreateRXDeltaTime()
        {
            IBnVariable dTimeVariable = (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).DeltaTime;
            if (dTimeVariable != null)
            {
                try
                {
                    string trcPath = dTimeVariable.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(dTimeVariable, "RXDeltaTime_Text");

                        AddDisplayInstrWithUnit(dTimeVariable, TimeInSecond, dTimeVariable.TrcPath, "RXTime_Display");


                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(dTimeVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(dTimeVariable);
                }

            }
        }

        /// <summary>
        /// RX time label and a seconds display bound to the RX Time path.
        /// </summary>
        private void CreateRXTime()
        {
            IBnVariable rxTimeVariable = (m_BnMessage.RXVariableInfo as IBnMessageVariableInfo).Time;
            if (rxTimeVariable != null)
            {
                try
                {
                    string trcPath = rxTimeVariable.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        AddInstrument(rxTimeVariable, "RXTime_Text");

                        AddDisplayInstrWithUnit(rxTimeVariable, TimeInSecond, rxTimeVariable.TrcPath, "RXTime_Display");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(rxTimeVariable);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(rxTimeVariable);
                }
            }
        }
        #endregion

        #region Signal Instruments
        /// <summary>
        /// Signal table: flags first, then the header row, then one row per physical signal. The
        /// header step must come before the rows because it also sets m_IsVNPPresent, which decides
        /// placeholder widths in each row.
        /// </summary>
        private void CreateSignalInstruments()
        {
            if (((IBnMessage)m_BnMessage).PhysicalSignals == null)
            {
                return;
            }

            InitSourceDetails();

            //Create signal columns
            CreateSignalColumns();

            //Create Signals
            CreateSignals();
        }

        /// <summary>
        /// Each flag decides whether a column exists for the whole table. Apart from the free-raw
        /// check, which compares MessageType, the checks are delegated to LayoutHelper.
        /// </summary>
        private void InitSourceDetails()
        {
            m_IsFreeRaw = IsFreeRawMessage();
            m_IsSource = IsSourcePresent();
            m_IsConstant = IsConstantPresent();
            m_IsGatewayPresent = IsGatewayPresent();
            m_IsGatewaySourcePresent = IsGatewaySourcePresent();
            m_IsErrPresent = IsErrPresent();
            m_IsDynValPresent = IsDynValPresent();
        }

        /// <summary>
        /// Header row, left to right: DataByte or SignalName, Source, Constant, a second Constant
        /// when value-name pairs exist, RawData or SignalValue, a second SignalValue for pairs on
        /// non-free-raw messages, Gateway with optional GatewaySource, Error, and the two
        /// dynamic-value headers. Each header needs a matching cell or placeholder in
        /// CreateSignalInstrument, or the columns drift.
        /// </summary>
        private void CreateSignalColumns()
        {
            if (m_IsFreeRaw)
            {
                AddInstrument(string.Empty, "DataByte_Column");
            }
            else
            {
                AddInstrument(string.Empty, "SignalName_Column");
            }
            if (m_IsSource)
            {
                AddInstrument(string.Empty, "Source_Column");
            }
            if (m_IsConstant)
            {
                AddInstrument(string.Empty, "Constant_Column");
            }

            // Computed here rather than in InitSourceDetails; CreateSignalInstrument reads it
            // afterwards for every row.
            m_IsVNPPresent = IsVNPPresent();
            if (m_IsVNPPresent && m_IsConstant)
            {
                AddInstrument(string.Empty, "Constant_Column");
            }

            if (m_IsFreeRaw)
            {
                AddInstrument(string.Empty, "RawData_Column");
            }
            else
            {
                AddInstrument(string.Empty, "SignalValue_Column");
            }

            if (m_IsVNPPresent && (!m_IsFreeRaw))
            {
                AddInstrument(string.Empty, "SignalValue_Column");
            }

            if (m_IsGatewayPresent)
            {
                AddInstrument(string.Empty, "Gateway_Column");

                if (m_IsGatewaySourcePresent)
                {
                    AddInstrument(string.Empty, "GatewaySource_Column");
                }
            }
            if (m_IsErrPresent)
            {
                AddInstrument(string.Empty, "Error_Column");
            }
            if (m_IsDynValPresent)
            {
                AddInstrument(string.Empty, "DynCntdown_Column");
                AddInstrument(string.Empty, "DynError_Column");
            }
            CreateNewLine();
        }

        /// <summary>
        /// True as soon as one signal has value-name pairs according to IsVNPValid, so a free-raw
        /// message never reports pairs.
        /// </summary>
        private bool IsVNPPresent()
        {
            bool isVNPPresent = false;
            if ((((IBnMessage)m_BnMessage).PhysicalSignals != null)
                && ((IBnMessage)m_BnMessage).PhysicalSignals.Count > 0)
            {
                IBnPhysicalSignals phySignals = ((IBnMessage)m_BnMessage).PhysicalSignals;
                foreach (IBnPhysicalSignal phySignal in phySignals)
                {
                    if (IsVNPValid(phySignal as IBnCANPhysicalSignal))
                    {
                        isVNPPresent = true;
                        break;
                    }
                }
            }
            return isVNPPresent;
        }

        /// <summary>
        /// Signals are processed in enumeration order, one table row each, through the CAN signal
        /// interface.
        /// </summary>
        private void CreateSignals()
        {
            foreach (IBnPhysicalSignal phySignal in ((IBnMessage)m_BnMessage).PhysicalSignals)
            {
                CreateSignalInstrument(phySignal as IBnCANPhysicalSignal);
            }
        }

        /// <summary>
        /// Builds one table row in header order and ends it with the TwentyFive offset. Every
        /// optional column either gets instruments or a fixed-width placeholder advance, so later
        /// cells stay under their headers. A signal without database info on a non-free-raw message
        /// only records an error and gets no row at all.
        /// </summary>
        private void CreateSignalInstrument(IBnCANPhysicalSignal phySignal)
        {
            if (!((IBnPhysicalSignal)phySignal).IsDatabaseInfoPresent && !m_IsFreeRaw)
            {
                LayoutHelper.AppendError("Signal Information missing for: " + ((IBnPhysicalSignal)phySignal).Name);
                return;
            }

            int bitLength = 0;
            double minValue = 0;
            double maxValue = 0;
            double min = 0;
            double max = 0;
            double stepSize = 0;
            string unit = "";

            // Free-raw and raw messages treat each signal as one byte: 8 bits, range 0..255, step
            // 1, unit "byte". Other messages take bit length, limits, factor and unit from the
            // signal itself.
            if (m_IsFreeRaw || ((IBnMessage)m_BnMessage).MessageType == MessageType.Raw)
            {
                bitLength = 8;
                minValue = 0;
                maxValue = 255;
                min = 0;
                max = 255;
                stepSize = 1;
                unit = "Byte".ToLower();
            }
            else
            {
                bitLength = ((IBnPhysicalSignal)phySignal).Length;
                int iStartBit = ((IBnPhysicalSignal)phySignal).StartBit;
                minValue = phySignal.absMin;
                maxValue = phySignal.absMax;
                double minIdx = Convert.ToDouble(phySignal.ModeIndex, System.Globalization.CultureInfo.InvariantCulture);

                min = ((IBnPhysicalSignal)phySignal).Min;
                max = ((IBnPhysicalSignal)phySignal).Max;
                stepSize = phySignal.Factor;
                unit = ((IBnPhysicalSignal)phySignal).Unit;
                double offset = ((IBnPhysicalSignal)phySignal).Offset;
            }
            // An empty range falls back to the absolute limits. For example, Min = Max = 0 with
            // absMin -40 and absMax 215 gives -40..215.
            if (min == max)
            {
                min = minValue;
                max = maxValue;
            }

            // Reduce max value to avoid an exception caused by the instrument not supporting this max value
            if (min > MaxNumericInputValue)
            {
                min = MaxNumericInputValue;
            }
            if (max > MaxNumericInputValue)
            {
                max = MaxNumericInputValue;
            }

            Instruments.InstrumentRow instrRow = null;
            InstrumentManager instMgr;

            // Name cell: a CRC signal gets a plain text label with its name; other signals go
            // through the mode logic.
            if (phySignal.IsCRCSignal)
            {
                instMgr = GetCustomInstruments(string.Empty, ((IBnPhysicalSignal)phySignal).Name, "CRC_Text", out instrRow);
                instMgr.CreateInstrument(m_Layout, instrRow);
            }
            else
            {
                CreateModeSignalInstruments(phySignal);
            }

            // The source cell exists only when the table has a Source column. A signal without a
            // switch path gets a OneTwenty-wide gap instead.
            if (m_IsSource)
            {
                if ((phySignal.TXVariableInfo != null)
                                && ((phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).Switch != null)
                                    && !string.IsNullOrEmpty((phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).Switch.TrcPath))
                {
                    CreateSourceColumn(phySignal);
                }
                else
                {

                    if (m_IsSource)
                    {
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.OneTwenty));
                    }
                }
            }

            ArrayList vnpTitles;
            ArrayList vnpValues;
            // The value-name pairs are read once and used for both the constant and value cells.
            // When isVNPValid is false the lists may be null, which is why each use below checks
            // isVNPValid first.
            bool isVNPValid = GetVNPDetails(phySignal, out vnpTitles, out vnpValues);
            //Constant + VNP
            //Create VNP
            IBnVariable constantVariable = (phySignal.TXVariableInfo != null) ? (phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).Constant as IBnVariable : null;
            // Missing TX info or a missing constant leaves the path empty, which routes to the
            // placeholder-and-error branch below.
            string trcPath = (constantVariable != null) ? constantVariable.TrcPath : string.Empty;
            try
            {
                // Up to two constant cells. A valid pair list gives a selection box when constant
                // input is enabled, otherwise a Hundred gap; a signal without pairs in a table
                // that has them gets the same gap. Then comes the constant itself: a check button
                // for a 1-bit signal, a numeric input over the clamped range otherwise, or a
                // Hundred gap plus a Constant TRC error.
                if (m_IsConstant)
                {
                    if (isVNPValid)
                    {
                        //Create VNP in a separate selection instrument
                        if (((IBnPhysicalSignal)phySignal).IsConstanstInputEnabled)
                        {
                            CreateVNPPairs(phySignal, bitLength, vnpTitles, vnpValues);
                        }
                        else
                        {
                            LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.Hundred));
                        }
                    }

                    if (m_IsVNPPresent && !isVNPValid)
                    {
                        //VNP not available for the signal but available for other signals in a message
                        //So add an empty cell
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.Hundred));
                    }

                    //CreateConstantInstrument
                    if (((IBnPhysicalSignal)phySignal).IsConstanstInputEnabled && !string.IsNullOrEmpty(trcPath))
                    {
                        // A 1-bit signal has only the raw values 0 and 1, so a check button
                        // replaces the numeric input.
                        if (bitLength == 1)
                        {
                            instMgr = GetCustomInstruments(trcPath, string.Empty, "VNPCheckButton", out instrRow);
                            instMgr.CreateInstrument(m_Layout, instrRow);
                        }
                        else
                        {
                            instMgr = GetCustomInstruments(trcPath, ((IBnPhysicalSignal)phySignal).Name, "VNPNumericInput", out instrRow);
                            instMgr.CreateNumericInput(m_Layout, instrRow, min, max, true, stepSize);
                        }
                    }
                    else
                    {
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.Hundred));
                        LayoutHelper.AppendSignalTRCError(((IBnPhysicalSignal)phySignal).Name, "Constant");
                    }
                }
            }
            catch
            {
                // Any exception in the constant cells is recorded once under "Constant", and the
                // row continues with the value cells.
                LayoutHelper.AppendError("Constant: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }

            // Value (Message value)
            try
            {
                // The value cells read the RX constant path. Missing RX info or a missing constant
                // throws here and is recorded as a Display error.
                string trcPathDisplay = (phySignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;
                if (!string.IsNullOrEmpty(trcPathDisplay))
                {
                    // Physical value display labelled with the signal name and its unit, for
                    // example "byte" on raw messages.
                    instMgr = GetCustomInstruments(trcPathDisplay, ((IBnPhysicalSignal)phySignal).Name, "VNPDisplay_0", out instrRow);
                    instMgr.CreateDisplayInstrWithUnit(m_Layout, instrRow, unit);

                    // Adds a second view of the same path as a selection box of the pair names.
                    // When pairs exist only on other signals in the table, a TwoHundred gap keeps
                    // the column aligned instead.
                    if (isVNPValid && (vnpValues.Count > 0))
                    {
                        instMgr = GetCustomInstruments(trcPathDisplay, ((IBnPhysicalSignal)phySignal).Name, "VNPMessage_1", out instrRow);
                        instMgr.CreateSelectionBoxInstrument(m_Layout, instrRow, vnpTitles, vnpValues);
                    }
                    else if (m_IsVNPPresent && (!m_IsFreeRaw))
                    {
                        //Value is present for the signal but vnp not available.
                        //So add an empty cell
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.TwoHundred));
                    }
                }
            }
            catch
            {
                LayoutHelper.AppendError("Display: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }

            {
                //Gateway
                if (m_IsGatewayPresent)
                {
                    // The gateway, error and dynamic-value cells are added only when their columns
                    // exist, and each helper leaves its own placeholder when it has nothing to
                    // show.
                    CreateGatewayInstruments(phySignal);
                }

                //Error
                if (m_IsErrPresent)
                {
                    CreateErrorInstrument(phySignal);
                }

                //DynVal and DynVal Countdown
                if (m_IsDynValPresent)
                {
                    CreateDynValInstruments(phySignal, bitLength);
                }

            }
            // Row break after every signal that got past the database-info check, including rows
            // whose cells all failed.
            CreateNewLine(VerticalOffset.TwentyFive);
        }

        /// <summary>
        /// Gateway cells. A radio goes on the GW path when the signal has gateway enabled, TX info
        /// and a GW path, plus a source selection when the table has a GatewaySource column and
        /// GWSw has a path. Otherwise the cursor skips TwoFourty (both columns) or OneTwenty
        /// (gateway only). Selection values are each data source's Value parsed as double with the
        /// invariant culture.
        /// </summary>
        private void CreateGatewayInstruments(IBnCANPhysicalSignal phySignal)
        {
            try
            {
                Instruments.InstrumentRow instrRow = null;
                if (phySignal.IsGatewayEnabled && (phySignal.TXVariableInfo != null) && !string.IsNullOrEmpty(phySignal.TXVariableInfo.GW.TrcPath))
                {
                    string gwTrcPath = phySignal.TXVariableInfo.GW.TrcPath;
                    InstrumentManager instMgr = GetCustomInstruments(gwTrcPath, ((IBnPhysicalSignal)phySignal).Name, "GatewayRadio", out instrRow);
                    instMgr.CreateInstrument(m_Layout, instrRow);
                    if (m_IsGatewaySourcePresent && (phySignal.TXVariableInfo.GWSw != null) && !string.IsNullOrEmpty(phySignal.TXVariableInfo.GWSw.TrcPath))
                    {
                        ArrayList gwNames = new ArrayList();
                        ArrayList gwValues = new ArrayList();
                        IBnDataSources gwDataSource = ((IBnPhysicalSignal)phySignal).DataSources;
                        foreach (IBnDataSource gwSource in gwDataSource)
                        {
                            gwNames.Add(gwSource.Name);
                            gwValues.Add(Convert.ToDouble(gwSource.Value, System.Globalization.CultureInfo.InvariantCulture));
                        }
                        string gwSrcTrcPath = phySignal.TXVariableInfo.GWSw.TrcPath;
                        InstrumentManager instManager = GetCustomInstruments(gwSrcTrcPath, ((IBnPhysicalSignal)phySignal).Name, "GatewaySelection", out instrRow);
                        instManager.CreateSelectionBoxInstrument(m_Layout, instrRow, gwNames, gwValues);
                    }
                }
                else if (m_IsGatewaySourcePresent)
                {
                    LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.TwoFourty));
                }
                else
                {
                    LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.OneTwenty));
                }
            }
            catch
            {
                LayoutHelper.AppendError("Gateway: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// Name cell by mode. The message's mode signal itself, matched by name ignoring case and
        /// having a TX constant path, gets the ModeManager instrument. Free-raw messages and
        /// signals with ModeIndex -1 get a mode-independent label. Other signals get a multi-state
        /// LED bound to the mode signal's RX constant, with this signal's ModeIndex as its state
        /// value.
        /// </summary>
        private void CreateModeSignalInstruments(IBnCANPhysicalSignal phySignal)
        {
            try
            {
                string trcPath = string.Empty;
                if ((phySignal.TXVariableInfo != null) && ((phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).Constant != null))
                {
                    trcPath = (phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;
                }

                Instruments.InstrumentRow instrRow = null;
                InstrumentManager instMgr = null;

                if ((m_BnMessage.ModeSignal != null)
                        && (string.Compare((phySignal as IBnPhysicalSignal).Name, (m_BnMessage.ModeSignal as IBnPhysicalSignal).Name, true) == 0)
                        && (!string.IsNullOrEmpty(trcPath)))
                {
                    instMgr = GetCustomInstruments(trcPath, ((IBnPhysicalSignal)phySignal).Name, "ModeManager", out instrRow);
                    instMgr.CreateInstrument(m_Layout, instrRow);
                }

                else if (m_IsFreeRaw || (phySignal.ModeIndex == -1))
                {
                    instMgr = GetCustomInstruments(trcPath, ((IBnPhysicalSignal)phySignal).Name, "ModeInDependent", out instrRow);
                    instMgr.CreateInstrument(m_Layout, instrRow);
                }
                else
                {
                    // When the mode signal has no RX constant path, no name instrument is created
                    // for this signal.
                    string trcPathModeSignal = GetModeSignalPath();

                    if (!string.IsNullOrEmpty(trcPathModeSignal))
                    {
                        double modeIndex = Convert.ToDouble(phySignal.ModeIndex, System.Globalization.NumberFormatInfo.InvariantInfo);
                        instMgr = GetCustomInstruments(trcPathModeSignal, ((IBnPhysicalSignal)phySignal).Name, "ModeDependent", out instrRow);
                        instMgr.CreateMultiStateLEDInstrument(m_Layout, instrRow, modeIndex, 3);
                    }



                }

            }
            catch
            {
                LayoutHelper.AppendError("SignalName: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// Returns the RX constant path of the message's mode signal, or an empty string if any
        /// link in that chain is null.
        /// </summary>
        private string GetModeSignalPath()
        {
            string trcPath = string.Empty;
            if ((m_BnMessage != null) && (m_BnMessage.ModeSignal != null)
                    && (m_BnMessage.ModeSignal.RXVariableInfo != null)
                    && ((m_BnMessage.ModeSignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant != null))
            {
                trcPath = (m_BnMessage.ModeSignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;
            }
            return trcPath;
        }

        /// <summary>
        /// Source cell. When data source selection is enabled, a selection box on the TX switch
        /// path lists each data source name with its Value, parsed invariantly, as the selectable
        /// number. Otherwise the cursor skips a OneTwenty gap. m_IsSource is already true whenever
        /// this is called.
        /// </summary>
        private void CreateSourceColumn(IBnCANPhysicalSignal phySignal)
        {
            #region Create SelectionInstrument for Sources
            try
            {
                if (((IBnPhysicalSignal)phySignal).IsDataSourceSelectionEnabled)
                {
                    ArrayList sourceNames = new ArrayList();
                    ArrayList sourceValues = new ArrayList();

                    IBnDataSources dataSource = ((IBnPhysicalSignal)phySignal).DataSources;
                    foreach (IBnDataSource source in dataSource)
                    {
                        sourceNames.Add(source.Name);
                        sourceValues.Add(Convert.ToDouble(source.Value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    string trcPathSource = (phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).Switch.TrcPath;
                    Instruments.InstrumentRow instrRow = null;
                    InstrumentManager instMgr = GetCustomInstruments(trcPathSource, ((IBnPhysicalSignal)phySignal).Name, "Source_SelectionBox", out instrRow);
                    instMgr.CreateSelectionBoxInstrument(m_Layout, instrRow, sourceNames, sourceValues);
                }
                else
                {
                    if (m_IsSource)
                    {
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.OneTwenty));
                    }
                }
            }
            catch
            {
                LayoutHelper.AppendError("Source:: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
            #endregion
        }
        /// <summary>
        /// Selection box on the TX constant path listing the value-name pairs, added only when the
        /// value list is non-empty.
        /// </summary>
        private void CreateVNPPairs(IBnCANPhysicalSignal phySignal, int bitLength, ArrayList sourceNames, ArrayList sourceValues)
        {
            try
            {
                Instruments.InstrumentRow instrRow = null;
                string trcpath = (phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;

                if (sourceValues.Count > 0)
                {
                    InstrumentManager instMgr = GetCustomInstruments(trcpath, ((IBnPhysicalSignal)phySignal).Name, "VNPSelection", out instrRow);
                    instMgr.CreateSelectionBoxInstrument(m_Layout, instrRow, sourceNames, sourceValues);
                }
            }
            catch
            {
                LayoutHelper.AppendError("VNP Pairs: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
        }
        /// <summary>
        /// Three outcomes. A non-null but empty pair list returns false with both lists null. A
        /// null pair list or a free-raw message returns false with empty lists. Otherwise both
        /// lists are filled in pair order, skipping null pairs, and true is returned.
        /// </summary>
        private bool GetVNPDetails(IBnCANPhysicalSignal phySignal, out ArrayList sourceNames, out ArrayList sourceValues)
        {
            sourceNames = null;
            sourceValues = null;

            if ((phySignal.ValueNamePairs != null) && (phySignal.ValueNamePairs.Count < 1))
            {
                return false;
            }

            sourceNames = new ArrayList();
            sourceValues = new ArrayList();

            bool isVNPValid = IsVNPValid(phySignal);
            if (isVNPValid)
            {
                foreach (IBnPhysicalSignalVNPair vnPair in phySignal.ValueNamePairs)
                {
                    if (vnPair != null)
                    {
                        sourceNames.Add(vnPair.Name);
                        sourceValues.Add(vnPair.Value);
                    }
                }
            }
            return isVNPValid;
        }

        /// <summary>
        /// Pairs count only on non-free-raw messages with a non-empty list; a null signal is never
        /// valid.
        /// </summary>
        private bool IsVNPValid(IBnCANPhysicalSignal phySignal)
        {
            bool IsValidVNP = false;
            if (phySignal != null)
            {
                IsValidVNP = (((IBnMessage)m_BnMessage).MessageType != MessageType.FreeRaw) && (phySignal.ValueNamePairs != null) && phySignal.ValueNamePairs.Count > 0;
            }

            return IsValidVNP;
        }

        /// <summary>
        /// Error cell: an LED on the RX constant path, driven by the signal's SgnErrorValue, when
        /// LayoutHelper finds an error data source for the signal. Otherwise the cursor skips a
        /// Fourty gap, and an error is recorded only when the path itself is missing.
        /// </summary>
        private void CreateErrorInstrument(IBnCANPhysicalSignal phySignal)
        {
            try
            {
                string errorLEDTrcPath = GetErrorTRCPath(phySignal);
                if (!string.IsNullOrEmpty(errorLEDTrcPath))
                {
                    IBnDataSource errSource = LayoutHelper.GetErrorSource(((IBnPhysicalSignal)phySignal).DataSources);
                    if (errSource != null)
                    {
                        double errSignalVal = phySignal.SgnErrorValue;
                        Instruments.InstrumentRow instrRow = null;
                        InstrumentManager instMgr = GetCustomInstruments(errorLEDTrcPath, ((IBnPhysicalSignal)phySignal).Name, "ErrorLED", out instrRow);
                        instMgr.CreateMultiStateLEDInstrument(m_Layout, instrRow, errSignalVal, 0);
                    }
                    else
                    {
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.Fourty));
                    }
                }
                else
                {
                    LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.Fourty));
                    LayoutHelper.AppendError("ErrorLED: " + "TRC Information is not present in configuration file for" + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
                }
            }
            catch
            {
                LayoutHelper.AppendError("ErrorLED: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
            }
        }

        /// <summary>
        /// Returns the signal's RX constant path, the same path the value cells use, or empty when
        /// the signal, its RX info or the constant is missing.
        /// </summary>
        private string GetErrorTRCPath(IBnCANPhysicalSignal phySignal)
        {
            string errorLEDTrcPath = string.Empty;
            if ((phySignal != null) && (phySignal.RXVariableInfo != null) && ((phySignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant != null))
            {
                errorLEDTrcPath = (phySignal.RXVariableInfo as IBnPhysicalSignalVariableInfo).Constant.TrcPath;
            }
            return errorLEDTrcPath;
        }
        /// <summary>
        /// Dynamic-value cells, built only when one of the signal's data sources is named DynValue
        /// and TX info exists; otherwise a OneEighty gap covers both columns. The countdown and the
        /// value input have separate try blocks, so one failing does not suppress the other.
        /// </summary>
        private void CreateDynValInstruments(IBnCANPhysicalSignal phySignal, int bitlength)
        {
            if (IsDynValPresent(((IBnPhysicalSignal)phySignal).DataSources) && (phySignal.TXVariableInfo != null))
            {
                Instruments.InstrumentRow instrRow = null;
                try
                {
                    InstrumentManager instMgr;
                    if ((phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).DynamicValueCountdown != null)
                    {
                        if (!string.IsNullOrEmpty((phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).DynamicValueCountdown.TrcPath))
                        {
                            string dynTimeOutTRCPath = (phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).DynamicValueCountdown.TrcPath;

                            instMgr = GetCustomInstruments(dynTimeOutTRCPath, ((IBnPhysicalSignal)phySignal).Name, "Dyn_TimeOut", out instrRow);
                            instMgr.CreateInstrument(m_Layout, instrRow);
                        }
                        else
                        {
                            LayoutHelper.AppendError("Dyn.Value Countdown : " + "TRC Information is not present in configuration file for" + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
                        }
                    }
                }
                catch
                {
                    LayoutHelper.AppendError("Dyn.Value Countdown : " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
                }

                try
                {
                    if ((phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).DynamicValue != null)
                    {
                        if (!string.IsNullOrEmpty((phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).DynamicValue.TrcPath))
                        {
                            string dynErrorTrcPath = (phySignal.TXVariableInfo as IBnPhysicalSignalVariableInfo).DynamicValue.TrcPath;
                            InstrumentManager instMgr = GetCustomInstruments(dynErrorTrcPath, ((IBnPhysicalSignal)phySignal).Name, "Dyn_ErrorVal", out instrRow);
                            double maxValue = 0;
                            double stepSize = phySignal.Factor;
                            if (instrRow != null)
                            {
                                // The input ceiling is the largest raw value scaled by the factor:
                                // bit length 4 with factor 0.5 gives (16 - 1) * 0.5 = 7.5.
                                maxValue = (Math.Pow(2, bitlength) - 1) * stepSize;
                            }
                            instMgr.CreateNumericInput(m_Layout, instrRow, 0, maxValue, false, stepSize);
                        }
                        else
                        {
                            LayoutHelper.AppendError("Dyn.Value: " + "TRC Information is not present in configuration file for" + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
                        }
                    }
                }
                catch
                {
                    LayoutHelper.AppendError("Dyn.Value: " + "Error occured while generating signal instrument for " + ((IBnPhysicalSignal)phySignal).Name + Environment.NewLine);
                }
            }
            else
            {
                LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.OneEighty));
            }
        }

        /// <summary>
        /// True if any data source name equals DynValue, ignoring case.
        /// </summary>
        private bool IsDynValPresent(IBnDataSources datasources)
        {
            bool dynValPresent = false;
            foreach (IBnDataSource datasource in datasources)
            {
                if ((string.Compare(datasource.Name, "DynValue",true) == 0) || (string.Compare(datasource.Name, "DynValue",true) == 0))
                {
                    dynValPresent = true;
                    break;
                }
            }
            return dynValPresent;
        }

        /// <summary>
        /// Message-wide flag for the two dynamic-value columns, delegated to LayoutHelper over all
        /// physical signals.
        /// </summary>
        private bool IsDynValPresent()
        {
            return LayoutHelper.IsDynValPresent(((IBnMessage)m_BnMessage).PhysicalSignals);
        }

        private bool IsErrPresent()
        {
            return LayoutHelper.IsErrPresent(((IBnMessage)m_BnMessage).PhysicalSignals);
        }

        private bool IsGatewayPresent()
        {

            return LayoutHelper.IsGatewayPresent(((IBnMessage)m_BnMessage).PhysicalSignals);
        }

        private bool IsGatewaySourcePresent()
        {
            return LayoutHelper.IsGatewaySourcePresent((IBnMessage)m_BnMessage);
        }
        private bool IsConstantPresent()
        {
            return LayoutHelper.IsConstPresent(((IBnMessage)m_BnMessage).PhysicalSignals);
        }

        private bool IsSourcePresent()
        {
            return LayoutHelper.IsDataSourcePresent(((IBnMessage)m_BnMessage).PhysicalSignals);
        }

        /// <summary>
        /// Only FreeRaw counts here. A Raw message still uses the signal-name and signal-value
        /// columns, although CreateSignalInstrument gives it the byte range too.
        /// </summary>
        private bool IsFreeRawMessage()
        {
            return ((IBnMessage)m_BnMessage).MessageType == MessageType.FreeRaw;
        }
        #endregion

        #region Layout Strip Instrument
        /// <summary>
        /// Headline strip bound to CEn, with a caption LayoutHelper builds from the message name
        /// and ID. It is skipped when there is no TX info or no CEn.
        /// </summary>
        private void CreateLayoutNameStrip()
        {
            if ((m_TXVariableInfo != null) && (m_TXVariableInfo.CEn != null))
            {
                try
                {
                    string trcPath = m_TXVariableInfo.CEn.TrcPath;
                    if (!string.IsNullOrEmpty(trcPath))
                    {
                        Instruments.InstrumentRow instrRow = null;
                        string layoutName = LayoutHelper.GetMessageLayoutCaptionName(((IBnMessage)m_BnMessage).Name, ((IBnMessage)m_BnMessage).ID);
                        InstrumentManager instMgr = GetCustomInstruments(trcPath, layoutName, "Headline", out instrRow);
                        instMgr.CreateLayoutStrip(m_Layout, instrRow);
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(m_TXVariableInfo.CEn);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(m_TXVariableInfo.CEn);
                }
            }
        }
        #endregion

        #region Commond Methods
        /// <summary>
        /// Returns the cached manager for an ID, or creates one bound to the TRC path, subscribes
        /// its value-change event and caches it. Callers in this class pass a newly numbered ID
        /// each time.
        /// </summary>
        private InstrumentManager GetInstrumentManager(string instID, string trcPath)
        {
            InstrumentManager instrMgr = null;
            if (m_InstMgrCollection.ContainsKey(instID))
            {
                instrMgr = m_InstMgrCollection[instID];
            }
            else
            {
                instrMgr = new InstrumentManager(trcPath, instID);
                InitManagerEventHandler(instrMgr);
                m_InstMgrCollection.Add(instID, instrMgr);
            }

            return instrMgr;
        }


        /// <summary>
        /// Variant for instruments that carry their own display text. Managers created here get no
        /// value-change subscription.
        /// </summary>
        private InstrumentManager GetInstrumentManager(string displayText, string instID, string trcPath)
        {
            InstrumentManager instrMgr = null;
            if (m_InstMgrCollection.ContainsKey(instID))
            {
                instrMgr = m_InstMgrCollection[instID];
            }
            else
            {
                instrMgr = new InstrumentManager(displayText, trcPath, instID);
                m_InstMgrCollection.Add(instID, instrMgr);
            }

            return instrMgr;
        }

        private void InitManagerEventHandler(InstrumentManager instrumentManager)
        {
            instrumentManager.InstrumentValueChangeEvent += new InstrumentManager.InstrumentValueChanged(OnInstrumentValueChanged);
        }

        private void OnInstrumentValueChanged(object sender, InstrumentEventArgs e)
        {
        }

        /// <summary>
        /// Fetches the template row by unique name and places it bound to trcPath. An empty path
        /// gives an unbound instrument, such as the signal table headers.
        /// </summary>
        void AddInstrument(string trcPath, string instUniqueName)
        {
            Instruments.InstrumentRow instDetails = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);
            string instID = GetInstrumentID();
            InstrumentManager instMgr = GetInstrumentManager(instID, trcPath);
            instMgr.CreateInstrument(m_Layout, instDetails);
        }

        /// <summary>
        /// Same as the path overload, except that a non-empty display name on the variable replaces
        /// the template's DisplayLabel before placing.
        /// </summary>
        void AddInstrument(IBnVariable variable, string instUniqueName)
        {
            Instruments.InstrumentRow instDetails = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);
            string instID = GetInstrumentID();
            if (variable != null && !string.IsNullOrEmpty(variable.DisplayName))
            {
                instDetails.DisplayLabel = variable.DisplayName;
            }
            InstrumentManager instMgr = GetInstrumentManager(instID, variable.TrcPath);
            instMgr.CreateInstrument(m_Layout, instDetails);
        }

        /// <summary>
        /// Places a display template bound to trcPath with the given unit text, for example "sec"
        /// for the timing displays.
        /// </summary>
        void AddDisplayInstrWithUnit(IBnVariable variable, string unit, string trcPath, string instUniqueName)
        {
            Instruments.InstrumentRow instrRow = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);

            string instID = GetInstrumentID();
            InstrumentManager instMgr = GetInstrumentManager(instID, trcPath);
            instMgr.CreateDisplayInstrWithUnit(m_Layout, instrRow, unit);
        }

        /// <summary>
        /// Numeric input bound to the cycle time path, with 0 and 0 passed as the range and the
        /// template's StepSize as the step.
        /// </summary>
        void AddCycleTimeNumericInstrument(IBnVariable variable, string instUniqueName)
        {
            Instruments.InstrumentRow instrRow = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);

            string instID = GetInstrumentID();
            InstrumentManager instMgr = GetInstrumentManager(instID, variable.TrcPath);
            instMgr.CreateNumericInput(m_Layout, instrRow, 0, 0, false, instrRow.StepSize);
        }

        /// <summary>
        /// Looks up the template, numbers a new ID and returns a manager carrying displayText. The
        /// template row is handed back through instDetails so the caller can pass it to whichever
        /// Create method it needs.
        /// </summary>
        InstrumentManager GetCustomInstruments(string trcPath, string displayText, string instUniqueName, out Instruments.InstrumentRow instDetails)
        {
            instDetails = null;
            instDetails = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);

            string instID = GetSignalInstrumentID(displayText, instDetails.ID);
            InstrumentManager instMgr = GetInstrumentManager(displayText, instID, trcPath);

            return instMgr;
        }

        /// <summary>
        /// Label-style instrument: the explicit displayText travels into the manager. It is used
        /// for the CRC algorithm and dynamic-count labels with an empty path.
        /// </summary>
        void AddInstrument(string displayText, string trcPath, string instUniqueName)
        {

            Instruments.InstrumentRow instDetails = TXLayoutInstrument.instance.GetInstrumentDetail(instUniqueName);
            string instID = GetInstrumentID();
            InstrumentManager instMgr = GetInstrumentManager(displayText, instID, trcPath);
            instMgr.CreateInstrument(m_Layout, instDetails);
        }
        #endregion

    }
}
