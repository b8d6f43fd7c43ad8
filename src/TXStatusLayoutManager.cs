/*
 * Builds or reopens an instrument layout that shows and controls the transmit side of one
 * communication matrix. CreateLayout activates the layout if it is already open. Otherwise
 * CreateTxStatusLayout either loads a saved lay file or builds a new layout in a fixed order and
 * saves it. That order is: an enable checkbutton column per network node with a node label, the
 * global enable button, a layout name strip, then one row of setting instruments per eligible
 * message. All placement goes through LayoutHelper's shared position. The fields m_lastColumn,
 * m_lastRow and m_MaxRow carry column and row counts from the node pass into the settings pass.
 * Instrument failures are gathered through LayoutHelper instead of stopping the build.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.InstrumentationAutomation;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal class TXStatusLayoutManager : ILayoutManager
    {
        #region MemberDeclaration
        /// <summary>
        /// Prefix of every instrument ID that GetInstrumentID produces.
        /// </summary>
        private const string STR_Layout_Type = "TXStatus";
        /// <summary>
        /// AddNetworkNodeInstr compares this case-insensitively with the name of a node's ECU
        /// enable variable.
        /// </summary>
        private const string STR_EN = "En";
        /// <summary>
        /// Unit shown next to cycle time display instruments.
        /// </summary>
        private const string TimeInSecond = "sec";

        /// <summary>
        /// The layout being built. It is set and then cleared inside the build branch of
        /// CreateTxStatusLayout, so the instrument-adding methods work only during that sequence.
        /// </summary>
        private dSPACE.InstrumentationAutomation.Layout m_TXStatusLayout = null;
        private dSPACE.BusNavigator.Automation.Internal.IBnCommunicationMatrix m_BnCommunicationMatrix = null;

        /// <summary>
        /// Instrument managers keyed by instrument ID. This class adds entries but never removes
        /// them.
        /// </summary>
        private Dictionary<string, InstrumentManager> m_TXStatusInstMgrCollection = null;
        private string m_MessageName = string.Empty;
        private StringBuilder m_ErrorBuilder = new StringBuilder();

        /// <summary>
        /// m_lastColumn counts channels that received at least one enable checkbutton, across all
        /// nodes, and is never reset. m_lastRow counts the current node's checkbuttons. m_MaxRow
        /// keeps the largest m_lastRow seen.
        /// </summary>
        private int m_lastRow = 0;
        private int m_lastColumn = 0;
        private int m_MaxRow = 0;

        /// <summary>
        /// Incremented before each use in GetInstrumentID, so the first ID ends in 1.
        /// </summary>
        private uint m_InstrumentID = 0;
        #endregion

        public TXStatusLayoutManager(dSPACE.BusNavigator.Automation.Internal.IBnCommunicationMatrix bnCommunicationMatrix)
        {
            m_BnCommunicationMatrix = bnCommunicationMatrix;
            m_TXStatusInstMgrCollection = new Dictionary<string, InstrumentManager>(); // Store InstrumentManager.
        }

        #region ILayoutManager Members

        bool ILayoutManager.CreateLayout()
        {
            return CreateLayout(m_BnCommunicationMatrix);
        }

        /// <summary>
        /// Only asks LayFileManager to remove the lay file stored under StatusLayoutName, and
        /// always reports true. CreateLayout sets StatusLayoutName, so that call must have run
        /// first.
        /// </summary>
        bool ILayoutManager.UpdateLayout()
        {
            LayFileManager.instance.RemoveLayFile(m_BnCommunicationMatrix, m_BnCommunicationMatrix.StatusLayoutName);
            return true;
        }
        #endregion

        #region Create TX Status Layout
        /// <summary>
        /// Creates TX Status Layout.
        /// </summary>
        /// <param name="bnCommunicationMatrix"></param>
        /// <returns></returns>
        private bool CreateLayout(dSPACE.BusNavigator.Automation.Internal.IBnCommunicationMatrix bnCommunicationMatrix)
        {
            bool isLayoutShown = false;
            // The name comes from the matrix name and is stored back on the matrix.
            // CreateTxStatusLayout and UpdateLayout read it from there.
            string strComMatrixLayoutName = GetTXStatusLayoutName(m_BnCommunicationMatrix);
            bnCommunicationMatrix.StatusLayoutName = strComMatrixLayoutName;

            // An open layout is only activated, and the result of ActivateLayout is returned. A
            // new or reloaded layout always counts as shown, even if errors were collected and
            // displayed.
            if (LayoutHelper.IsLayoutOpen(strComMatrixLayoutName))
            {
                isLayoutShown = LayoutHelper.ActivateLayout(strComMatrixLayoutName);
            }
            else
            {
                CreateTxStatusLayout();
                LayoutHelper.ShowLayoutError(m_BnCommunicationMatrix);
                isLayoutShown = true;
            }

            return isLayoutShown;
        }

        /// <summary>
        /// Gets comm-matrix L_Status Name.
        /// </summary>
        /// <param name="bnCommunicationMatrix"></param>
        /// <returns></returns>
        private string GetTXStatusLayoutName(dSPACE.BusNavigator.Automation.Internal.IBnCommunicationMatrix bnCommunicationMatrix)
        {
            return LayoutHelper.GetTXStatusLayoutCaptionName(bnCommunicationMatrix.Name);
        }

        /// <summary>
        /// Creates TX Status Layout.
        /// </summary>
        private void CreateTxStatusLayout()
        {
            // A valid saved lay file is reopened as it is. None of the build steps below run, and
            // m_TXStatusLayout stays null.
            if (LayFileManager.instance.IsValidLayExist(m_BnCommunicationMatrix, m_BnCommunicationMatrix.StatusLayoutName))
            {
                LayFileManager.instance.OpenLayoutFromLay(m_BnCommunicationMatrix, m_BnCommunicationMatrix.StatusLayoutName);
            }
            else
            {
                m_TXStatusLayout = LayoutHelper.AddNewLayout(m_BnCommunicationMatrix.StatusLayoutName);

                // Clears the error text before any build step appends to it.
                LayoutHelper.InitErrorBuilder();

                CreateNetworkNodeRelatedInstruments();

                // Sizes the layout from the area used by the node columns only.
                // UpdateFinalLayoutDetails later grows it to cover everything added afterwards.
                SetLayoutDimensions();

                CreateGlobalEnableCheckButton();

                CreateLayoutNameStrip();

                CreateSettingInstruments();

                // Adds a bottom margin after the last instrument row before the final size is
                // measured.
                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.ThirtyFive));
                UpdateFinalLayoutDetails();

                // The layout is saved while still referenced, then the reference is dropped.
                LayFileManager.instance.SaveLayFile(m_BnCommunicationMatrix, m_TXStatusLayout, m_BnCommunicationMatrix.StatusLayoutName);

                m_TXStatusLayout = null;
            }
        }

        private void SetLayoutDimensions()
        {
            short staLayoutWidth = 0;
            short staLayoutHeight = 0;

            LayoutHelper.GetFinalLayoutArea(out staLayoutWidth, out staLayoutHeight);

            m_TXStatusLayout.Width = staLayoutWidth;
            m_TXStatusLayout.Height = staLayoutHeight;
        }

        private void CreateNetworkNodeRelatedInstruments()
        {
            if (m_BnCommunicationMatrix != null)
            {
                // Each node starts from reset coordinates, moved right by one OneEighty width per
                // column already used and down by NinetyFive. The node's enable checkbuttons are
                // placed there, and its label goes 60 lower, over its last column.
                for (int index = 0; index < m_BnCommunicationMatrix.NetworkNodes.Count; index++)
                {
                    LayoutHelper.InitCoOrdinateDetails();

                    if (m_lastColumn > 0)
                        SetHorizontalPosition();
                    LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.NinetyFive));
                    IBnNetworkNode networkNode = m_BnCommunicationMatrix.NetworkNodes.Item(index);

                    // Advances m_lastColumn once for each channel of this node that got a
                    // checkbutton.
                    bool isMsgsAvailable = CreateMessageInstruments(networkNode);
                    IBnNetworkNode node = m_BnCommunicationMatrix.NetworkNodes.Item(index);
                    // The node is fetched again at the same index. The label is added only when
                    // this returns the same reference as before.
                    if (node == networkNode)
                    {
                        if (isMsgsAvailable)
                        {
                            LayoutHelper.InitCoOrdinateDetails();

                            // Example: m_lastColumn is 1 before a node with two filled channels.
                            // The checkbuttons go to columns 1 and 2, m_lastColumn becomes 3, and
                            // the label is shifted by 2 OneEighty widths, to column 2. For the
                            // very first node the label needs no shift.
                            if (m_lastColumn > 1)
                            {
                                short incHorizontalValue = Convert.ToInt16(Convert.ToInt16(InstrumentWidth.OneEighty) * (m_lastColumn - 1));
                                LayoutHelper.UpdateHorizontalPosition(incHorizontalValue);
                            }

                            LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Sixty));

                            AddNetworkNodeInstr(networkNode);
                        }
                    }
                }
            }
        }

        private void SetHorizontalPosition()
        {
            short incHorizontalValue = Convert.ToInt16(Convert.ToInt16(InstrumentWidth.OneEighty) * m_lastColumn);
            LayoutHelper.UpdateHorizontalPosition(incHorizontalValue);
        }

        private void CreateSettingInstruments()
        {
            // Places the setting rows below the tallest node column. Example: m_MaxRow 3 moves
            // down 5 times the Thirty offset.
            LayoutHelper.UpdateVerticalPosition((short)(Convert.ToInt16(VerticalOffset.Thirty) * (m_MaxRow + 2)));
            // Create each node instruments.
            for (int index = 0; index < m_BnCommunicationMatrix.NetworkNodes.Count; index++)
            {
                IBnNetworkNode node = m_BnCommunicationMatrix.NetworkNodes.Item(index);
                CreateNodeInstruments(node);
            }

            IBnMessages tempBnMessages = m_BnCommunicationMatrix.BusMessages;
            if (tempBnMessages != null)
            {
                // Create Not configured Message Instruments.
                CreateFreeRawMessageRelatedInstruments(tempBnMessages);
            }
        }

        private void CreateFreeRawMessageRelatedInstruments(IBnMessages bnMessages)
        {
            IBnMessage message = null;
            // Covers FreeRaw messages of the whole matrix. Unlike the per-node pass, direction and
            // configuration are not checked here.
            foreach (object bnMessageObj in bnMessages)
            {
                message = bnMessageObj as IBnMessage;
                if (message.MessageType == dSPACE.BusNavigator.Automation.MessageType.FreeRaw)
                {
                    CreateMessageRelatedInstruments(message as IBnCANMessage);
                }
            }
        }

        private void CreateGlobalEnableCheckButton()
        {
            // Looks up the matrix variable named "GLOBALENABLE". When it is missing, neither an
            // instrument nor an error is produced.
            IBnVariable varInfo = LayoutHelper.GetCommMatrixVarInfo(m_BnCommunicationMatrix, "GLOBALENABLE");
            if (varInfo != null)
            {
                // Any exception is recorded through AppendInstError, and the build goes on.
                try
                {
                    if (!string.IsNullOrEmpty(varInfo.TrcPath))
                    {
                        LayoutHelper.InitCoOrdinateDetails();
                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Fifteen));
                        AddInstrument(varInfo, "GlobalEnable_checkbutton");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(varInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(varInfo);
                }
            }
        }

        /// <summary>
        /// Creates the respective message instruments for the node.
        /// </summary>
        /// <param name="node"></param>
        private void CreateNodeInstruments(IBnNetworkNode node)
        {
            // Enumerate each message and create respective instrument.
            for (int index = 0; index < node.Channels.Count; index++)
            {
                IBnChannel channel = node.Channels.Item(index);
                for (int busMsgIndex = 0; busMsgIndex < channel.BusMessages.Count; busMsgIndex++)
                {
                    IBnCANMessage message = channel.BusMessages.Item(busMsgIndex) as IBnCANMessage;

                    // Each configured, non-On_Line transmit message of every channel gets one
                    // settings row, in channel then message order.
                    if (!IsExcludedFromTXStatus(message as IBnMessage))
                        CreateMessageRelatedInstruments(message);
                }
            }
        }

        private bool IsExcludedFromTXStatus(IBnMessage message)
        {
            // A message is excluded if it is received (RX), not configured, or of type On_Line.
            return message.Direction == dSPACE.BusNavigator.Automation.Direction.RX || !message.Configured
                    || message.MessageType == dSPACE.BusNavigator.Automation.MessageType.On_Line;
        }

        /// <summary>
        /// Creates Message variable instruments.
        /// </summary>
        /// <param name="message"></param>
        private void CreateMessageRelatedInstruments(IBnCANMessage message)
        {
            if (message != null)
            {
                // Without TXVariableInfo, its En variable, or an En trc path, no row is started
                // and no error is recorded here.
                if (message.TXVariableInfo != null && ((message.TXVariableInfo as IBnMessageVariableInfo).En != null))
                {
                    IBnVariable enVarInfo = (message.TXVariableInfo as IBnMessageVariableInfo).En;
                    if (!string.IsNullOrEmpty(enVarInfo.TrcPath))
                    {
                        // Each row restarts at the left and 30 below the previous one. The enable,
                        // cycle time, cyclic, kout and timeout instruments follow in that order.
                        LayoutHelper.InitHorizontalPosition();

                        LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Thirty));
                        CreateMessageCheckButtonInstr(message);
                        CreateCycleTimeInstruments(message);
                        CreateCyclicInstruments(message);
                        CreateKoutPushbutton(message);
                        CreateTimeOutInstruments(message);
                    }
                }
            }
        }

        /// <summary>
        /// Creates Message Checkbutton instrument.
        /// </summary>
        /// <param name="message"></param>
        private void CreateMessageCheckButtonInstr(IBnCANMessage message)
        {
            IBnVariable enVarInfo = (message.TXVariableInfo as IBnMessageVariableInfo).En;
            if (enVarInfo != null)
            {
                try
                {
                    // Passing false keeps the row position set by the caller, instead of the
                    // column placement used in the node pass.
                    CreateMessageEnableInstrument(message, false);
                }
                catch
                {
                    LayoutHelper.AppendInstError(enVarInfo);
                }
            }
        }

        /// <summary>
        /// Creates Cyclic check button instruments.
        /// </summary>
        /// <param name="message"></param>
        private void CreateCyclicInstruments(IBnCANMessage message)
        {
            IBnVariable varInfo = message.TXVariableInfo.Cyclic;

            if (varInfo != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(varInfo.TrcPath))
                    {
                        AddInstrument(varInfo, "PeriodicalOn_checkbutton");
                    }
                    else
                    {
                        // A missing trc path adds an error and advances by a OneSixteen width in
                        // place of the checkbutton.
                        LayoutHelper.AppendMessageTRCError(varInfo);
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.OneSixteen));
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(varInfo);
                }
            }
        }

        /// <summary>
        /// Create Cycle time dislay instruments.
        /// </summary>
        /// <param name="message"></param>
        private void CreateCycleTimeInstruments(IBnCANMessage message)
        {
            IBnVariable varInfo = message.TXVariableInfo.CycleTime;

            if (varInfo != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(varInfo.TrcPath))
                    {
                        // A text instrument is added first, then a value instrument bound to the
                        // same trc path.
                        AddInstrument(varInfo, "Timeline_Text");

                        // Type "Input" gets a numeric editor. Any other type gets a display
                        // showing the "sec" unit.
                        if (varInfo.Type == "Input")
                        {
                            AddInstrument(varInfo.TrcPath, "Cycletime_Numeric");
                        }
                        else
                        {
                            AddDisplayInstrWithUnit(TimeInSecond, varInfo.TrcPath, "Cycletime_Display");
                        }
                    }
                    else
                    {
                        // A missing trc path advances by a OneSeventy width in place of the cycle
                        // time instruments, and adds an error.
                        LayoutHelper.UpdateHorizontalPosition(Convert.ToInt16(InstrumentWidth.OneSeventy));
                        LayoutHelper.AppendMessageTRCError(varInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(varInfo);
                }
            }
        }

        /// <summary>
        /// Create Kout pushbutton.
        /// </summary>
        /// <param name="message"></param>
        private void CreateKoutPushbutton(IBnCANMessage message)
        {
            IBnVariable varInfo = message.TXVariableInfo.Kout;

            if (varInfo != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(varInfo.TrcPath))
                    {
                        AddInstrument(varInfo, "Kickout_Pushbutton");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(varInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(varInfo);
                }
            }
        }

        /// <summary>
        /// Create Timeout Checkbutton.
        /// </summary>
        /// <param name="message"></param>
        private void CreateTimeOutInstruments(IBnCANMessage message)
        {
            IBnVariable varInfo = (message.TXVariableInfo as IBnMessageVariableInfo).Tout;

            if (varInfo != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(varInfo.TrcPath))
                    {
                        // Adds a text instrument followed by a numeric instrument on the same
                        // timeout trc path. A missing path only adds an error, with no horizontal
                        // advance.
                        AddInstrument(varInfo, "Timeline_Text_2");
                        AddInstrument(varInfo.TrcPath, "Timeout_Numeric");
                    }
                    else
                    {
                        LayoutHelper.AppendMessageTRCError(varInfo);
                    }
                }
                catch
                {
                    LayoutHelper.AppendInstError(varInfo);
                }
            }
        }

        /// <summary>
        /// Creates Layout name strip.
        /// </summary>
        private void CreateLayoutNameStrip()
        {
            try
            {
                string trcPath = GetLayoutNamePath();
                string displayText = m_BnCommunicationMatrix.Name;

                // Current value of the matrix variable, passed to the strip together with the
                // matrix name as its text.
                double layoutVal = LayoutHelper.GetCommMatrixVarValue(m_BnCommunicationMatrix);

                Instruments.InstrumentRow instDetails = null;

                if (!string.IsNullOrEmpty(trcPath))
                {
                    // Any exception in this method, including from the lookups, is recorded as a
                    // single Layout Name error.
                    InstrumentManager instrumentManagerInstance = GetCustomInstruments(trcPath, displayText, "Ebnable_Multistate", out instDetails);
                    instrumentManagerInstance.CreateLayoutStrip(m_TXStatusLayout, instDetails, layoutVal, 2);
                }
                else
                {
                    LayoutHelper.AppendError("Layout Name: TRC Information is not present in configuration file." + Environment.NewLine);
                }
            }
            catch
            {
                LayoutHelper.AppendError("Layout Name: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        /// <summary>
        /// Returns respective inctruments details for the instrumentUniqueName.
        /// </summary>
        /// <param name="trcPath"></param>
        /// <param name="displayText"></param>
        /// <param name="instUniqueName"></param>
        /// <param name="instDetails"></param>
        /// <returns></returns>
        private InstrumentManager GetCustomInstruments(string trcPath, string displayText, string instUniqueName, out Instruments.InstrumentRow instDetails)
        {
            instDetails = null;
            instDetails = TXStatusLayoutInstrument.instance.GetTXStatusInstrumentDetail(instUniqueName);
            // Every call produces a new ID, so each instrument normally gets its own manager.
            string instrumentID = GetInstrumentID(instDetails.ID);
            return GetInstrumentManager(instrumentID, trcPath, displayText);
        }

        private string GetLayoutNamePath()
        {
            return LayoutHelper.GetCommMatrixTRCPathInfo(m_BnCommunicationMatrix, "VAR");
        }
        #endregion


        #region CreateMessageInstruments
        /// <summary>
        /// Creates the message instruments for Tx netowrkNode.
        /// </summary>
        /// <param name="networkNode"></param>
        /// <returns></returns>
        private bool CreateMessageInstruments(IBnNetworkNode networkNode)
        {
            bool isMsgInstCreated = false;
            // Rows count per node, but channelFirstRow lets each channel decide separately whether
            // it used a column.
            m_lastRow = 0;
            try
            {
                for (int chanIndex = 0; chanIndex < networkNode.Channels.Count; chanIndex++)
                {
                    IBnChannel channel = networkNode.Channels.Item(chanIndex);
                    int channelFirstRow = m_lastRow;
                    for (int busMsgIndex = 0; busMsgIndex < channel.BusMessages.Count; busMsgIndex++)
                    {
                        IBnMessage message = channel.BusMessages.Item(busMsgIndex) as IBnMessage;

                        // Filters out received and On_Line messages and those without
                        // TXVariableInfo. The Configured flag is not checked here.
                        if (message != null && message.Direction != dSPACE.BusNavigator.Automation.Direction.RX
                            && (message.MessageType != dSPACE.BusNavigator.Automation.MessageType.On_Line)
                            && ((message as IBnCANMessage).TXVariableInfo != null))
                        {
                            IBnVariable enVarInfo = ((message as IBnCANMessage).TXVariableInfo as IBnMessageVariableInfo).En;

                            if (enVarInfo != null)
                            {
                                if (!string.IsNullOrEmpty(enVarInfo.TrcPath))
                                {
                                    // Each checkbutton is one row. The column is taken from
                                    // m_lastColumn when the row is placed.
                                    CreateMessageEnableInstrument(message as IBnCANMessage, true);
                                    m_lastRow++;
                                    isMsgInstCreated = true;
                                }
                                else
                                {
                                    LayoutHelper.AppendMessageTRCError(enVarInfo);
                                }
                            }
                        }
                    }

                    // A channel whose messages produced no checkbutton does not use a column.
                    if (m_lastRow > channelFirstRow)
                        m_lastColumn++;
                }

                if (m_MaxRow < m_lastRow)
                    m_MaxRow = m_lastRow;
            }
            catch
            {
                // An exception stops the remaining channels of this node, and no column or row
                // updates happen for them. The method then returns whatever was created so far.
                LayoutHelper.AppendError(networkNode.Name + " Message Instruments: Error occured while generating instrument." + Environment.NewLine);
            }

            return isMsgInstCreated;
        }

        /// <summary>
        /// Creates Message Checkbutton with Caption.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="isInitPos"></param>
        private void CreateMessageEnableInstrument(IBnCANMessage message, bool isInitPos)
        {
            // The node pass places each checkbutton at the current column's left edge and steps 30
            // down afterwards. The settings pass leaves the position untouched.
            if (isInitPos)
            {
                LayoutHelper.InitHorizontalPosition();
                SetHorizontalPosition();
            }

            IBnVariable enVarInfo = (message.TXVariableInfo as IBnMessageVariableInfo).En;

            if (!string.IsNullOrEmpty(enVarInfo.TrcPath))
            {
                // The label is the message ID and name, built by GetMessageEnableInstrumentText.
                CreateMessageEnableInstrument(enVarInfo.TrcPath, "_contains16bit_Checkbutton", GetMessageEnableInstrumentText((message as IBnMessage).Name, (message as IBnMessage).ID));
            }
            else
            {
                LayoutHelper.AppendMessageTRCError(enVarInfo);
            }

            if (isInitPos)
            {
                LayoutHelper.UpdateVerticalPosition(Convert.ToInt16(VerticalOffset.Thirty));
            }
        }

        private void CreateMessageEnableInstrument(string trcPath, string instUniqueName, string displayText)
        {
            Instruments.InstrumentRow instDetails = TXStatusLayoutInstrument.instance.GetTXStatusInstrumentDetail(instUniqueName);
            string instrumentID = GetInstrumentID(instDetails.ID);

            // A non-empty text replaces the default label of the instrument detail row.
            if (!string.IsNullOrEmpty(displayText))
                instDetails.DisplayLabel = displayText;

            InstrumentManager instrumentManagerInstance = GetInstrumentManager(instrumentID, trcPath, displayText);
            instrumentManagerInstance.CreateInstrument(m_TXStatusLayout, instDetails);
        }

        private void AddNetworkNodeInstr(IBnNetworkNode networkNode)
        {
            try
            {
                // Three cases. An ECU enable variable named "En" (any case) gets a checkbutton
                // labelled with the node name. An ECU enable with any other name gets nothing. A
                // node without ECU enable gets a plain text with the node name.
                if (IsECUEnableValid(networkNode))
                {
                    if (string.Compare(networkNode.VariableInfo.ECUEnable.Name, STR_EN, true) == 0)
                    {
                        string trcPath = networkNode.VariableInfo.ECUEnable.TrcPath;

                        if (!string.IsNullOrEmpty(trcPath))
                        {
                            AddInstrument(trcPath, "ECU_checkbutton", networkNode.Name);
                        }
                        else
                        {
                            LayoutHelper.AppendError("NetowrkNode Enable: TRC Information is not present in configuration file for" + networkNode.Name + Environment.NewLine);
                        }
                    }
                }
                else
                {
                    AddInstrument(string.Empty, "ECU_Text", networkNode.Name);
                }
            }
            catch
            {
                LayoutHelper.AppendError("NetowrkNode Enable: Error occured while generating instrument." + Environment.NewLine);
            }
        }

        private bool IsECUEnableValid(IBnNetworkNode networkNode)
        {
            return (networkNode.VariableInfo != null && null != networkNode.VariableInfo.ECUEnable);
        }
        #endregion

        #region CodeSnippets
        private void UpdateFinalLayoutDetails()
        {
            short staLayoutWidth = 0;
            short staLayoutHeight = 0;

            LayoutHelper.GetFinalLayoutArea(out staLayoutWidth, out staLayoutHeight);

            // Width and height only ever grow here. They keep the SetLayoutDimensions values when
            // those are larger.
            if (m_TXStatusLayout.Width < staLayoutWidth)
            {
                m_TXStatusLayout.Width = staLayoutWidth;
            }

            if (m_TXStatusLayout.Height < staLayoutHeight)
            {
                m_TXStatusLayout.Height = staLayoutHeight;
            }

            m_TXStatusLayout.Top = 0;
            m_TXStatusLayout.Left = 0;

            Document doc = (Document)m_TXStatusLayout;
            // The layout document is marked temporary after its position is reset to the top-left
            // corner.
            doc.Temporary = true;

            // A window in normal state is minimized and then restored. Other window states are
            // left as they are.
            if (m_TXStatusLayout.WindowState == CDWindowState.cdWindowStateNormal)
            {
                m_TXStatusLayout.WindowState = CDWindowState.cdWindowStateMinimized;
                m_TXStatusLayout.WindowState = CDWindowState.cdWindowStateNormal;
            }
        }

        private string GetMessageEnableInstrumentText(string messageName, int messageID)
        {
            // Uses invariant upper-case hex. Example: ID 419 and name "Msg1" give "0X1A3_Msg1".
            String instrumentText = "0X" + messageID.ToString("X", System.Globalization.NumberFormatInfo.InvariantInfo);
            instrumentText = instrumentText + "_" + messageName;

            return instrumentText;
        }

        private void AddInstrument(string trcPath, string instUniqueName)
        {
            Instruments.InstrumentRow instDetails = TXStatusLayoutInstrument.instance.GetTXStatusInstrumentDetail(instUniqueName);
            string instrumentID = GetInstrumentID(instDetails.ID);
            InstrumentManager instrumentManagerInstance = GetInstrumentManager(instrumentID, trcPath);
            instrumentManagerInstance.CreateInstrument(m_TXStatusLayout, instDetails);
        }

        private void AddInstrument(string trcPath, string instUniqueName, string instrumentText)
        {
            Instruments.InstrumentRow instDetails = TXStatusLayoutInstrument.instance.GetTXStatusInstrumentDetail(instUniqueName);
            string instrumentID = GetInstrumentID(instDetails.ID);
            InstrumentManager instrumentManagerInstance = GetInstrumentManager(instrumentID, trcPath, instrumentText);
            instrumentManagerInstance.CreateInstrument(m_TXStatusLayout, instDetails);
        }

        private void AddInstrument(IBnVariable variable, string instUniqueName)
        {
            Instruments.InstrumentRow instDetails = TXStatusLayoutInstrument.instance.GetTXStatusInstrumentDetail(instUniqueName);
            string instrumentID = GetInstrumentID(instDetails.ID);

            // The variable's display name, when set, replaces the default label.
            if (variable != null && !string.IsNullOrEmpty(variable.DisplayName))
                instDetails.DisplayLabel = variable.DisplayName;

            InstrumentManager instrumentManagerInstance = GetInstrumentManager(instrumentID, variable.TrcPath);
            instrumentManagerInstance.CreateInstrument(m_TXStatusLayout, instDetails);
        }

        private void AddDisplayInstrWithUnit(string unit, string trcPath, string instUniqueName)
        {
            Instruments.InstrumentRow instDetails = TXStatusLayoutInstrument.instance.GetTXStatusInstrumentDetail(instUniqueName);
            string instrumentID = GetInstrumentID(instDetails.ID);
            InstrumentManager instrumentManagerInstance = GetInstrumentManager(instrumentID, trcPath);
            instrumentManagerInstance.CreateDisplayInstrWithUnit(m_TXStatusLayout, instDetails, unit);
        }

        private string GetInstrumentID(string text)
        {
            // Example: detail ID "CB" with a counter of 4 gives "TXStatusCB5", and the counter is
            // then 5.
            return STR_Layout_Type + text + Convert.ToString(++m_InstrumentID, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        private InstrumentManager GetInstrumentManager(string instID, string trcPath)
        {
            InstrumentManager instrumentManagerInstance = null;

            // An existing key returns the stored manager, and the given trcPath and text are not
            // applied to it.
            if (m_TXStatusInstMgrCollection.ContainsKey(instID))
            {
                instrumentManagerInstance = m_TXStatusInstMgrCollection[instID];
            }
            else
            {
                instrumentManagerInstance = new InstrumentManager(trcPath, instID);
                m_TXStatusInstMgrCollection.Add(instID, instrumentManagerInstance);
            }

            return instrumentManagerInstance;
        }

        private InstrumentManager GetInstrumentManager(string instID, string trcPath, string instrumentText)
        {
            InstrumentManager instrumentManagerInstance = null;

            if (m_TXStatusInstMgrCollection.ContainsKey(instID))
            {
                instrumentManagerInstance = m_TXStatusInstMgrCollection[instID];
            }
            else
            {
                instrumentManagerInstance = new InstrumentManager(instrumentText, trcPath, instID);
                m_TXStatusInstMgrCollection.Add(instID, instrumentManagerInstance);
            }

            return instrumentManagerInstance;
        }

        bool ILayoutManager.CloseLayout()
        {
            bool isSuccess = false;
            try
            {
                // Any exception while closing is turned into a false result.
                isSuccess = LayoutHelper.CloseTxStatusLayout(m_BnCommunicationMatrix);
            }
            catch
            {
                isSuccess = false;
            }

            return isSuccess;
        }
        #endregion
    }
}
