/*
 * Supports building instrument layouts for bus messages, communication matrices and gateways. It
 * finds each one's communication matrix, channel, sending node and variables by walking Parent
 * links upward, and names layouts from a configured macro or a default pattern. All state is
 * static and shared by every caller: the instrument cursor, frame size, widest extent, SDF path,
 * name macros and an error buffer. A layout run calls InitCoOrdinateDetails before moving the
 * cursor and before GetFinalLayoutArea. It calls InitErrorBuilder before collecting errors with
 * the Append methods, then one of the Show methods to report them.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using dSPACE.InstrumentationAutomation;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Internal;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal partial class LayoutHelper
    {
        #region private members

        //strings used in normal layout generation
        const string _allMsg_ = "_all_msg_";
        
        //Identifier strings
        private const string DynamicValue = "DynValue";
        /// <summary>
        /// GetErrorSource compares this name against data source names, ignoring case.
        /// </summary>
        private const string Error = "Error";
        private const string INPUT_GATEWAY = "Input/Gateway";
        private const string CONSTANT_GATEWAY = "Constant/Gateway";

        //Config Parameter names
        const string ControllerConfigParamName = "%controller";
        /// <summary>
        /// These placeholders, along with %controller above, are looked for in the lowercased
        /// layout name macro by GetMessageConfiguredLayoutName. Because the macro is lowered before
        /// the search, a placeholder typed in any case in the configuration still matches.
        /// </summary>
        const string BusConfigParamName = "%bus";
        const string ECUConfigParamName = "%ecu";
        const string MsgConfigParamName = "%msgname";
        const string MsgIdConfigParamName = "%msgid";
        
        public const string BACKSLASH = @"\";
        public const string DOT = ".";

        //Positioning Instruments
        private static short m_FrameSizeH;
        /// <summary>
        /// InitCoOrdinateDetails sets both frame sizes to 10. The two InstPosition fields are the
        /// running cursor where the next instrument goes; the Update, Set and Init position methods
        /// move it.
        /// </summary>
        private static short m_FramesizeV;
        private static short m_InstPositionH;
        private static short m_InstPositionV;
        /// <summary>
        /// Written only by SetSDFFilePath and read through the SDFFilePath property.
        /// </summary>
        private static string m_SDFFilePath;

        // maximum horizontal extent reached so far during layout generation
        private static short m_MaxPositionH;

        // maximum layout size
        private static readonly short m_MaxLayoutWidth = 900;
        /// <summary>
        /// GetFinalLayoutArea clamps the computed layout width and height to these two limits.
        /// </summary>
        private static readonly short m_MaxLayoutHeight = 700;

        /// <summary>
        /// Separator placed between the parts of both default and configured layout names.
        /// GetMessageConfiguredLayoutName also trims it from the start of its result.
        /// </summary>
        private static string UnderScore = "_";

        // layout name
        private static string m_TXLayoutNameMacro = string.Empty;
        /// <summary>
        /// An empty macro means GetLayoutRemainingString uses the default naming pattern; the TX/RX
        /// properties set these from the configuration.
        /// </summary>
        private static string m_RXLayoutNameMacro = string.Empty;

        // error builder
        static StringBuilder m_LayoutErrorBuilder = new StringBuilder();

        #endregion

        #region internal members

        /// <summary>
        /// Adds a layout with zero position and size, a 5 by 5 grid and the shared background
        /// color. Any exception from Add or from a property assignment makes the method return
        /// null, so callers must check the result.
        /// </summary>
        internal static Layout AddNewLayout(string layoutName)
        {
            Layout newLayout = null;

            try
            {
                newLayout = LayoutSupportDetails.instance.LayoutCollection.Add(layoutName);
                newLayout.Height = 0;
                newLayout.Width = 0;
                newLayout.Left = 0;
                newLayout.Top = 0;
                newLayout.GridHeight = 5;
                newLayout.GridWidth = 5;
                newLayout.AmbientBackColor = Utils.Layoutcolor;
            }
            catch (Exception)
            {
                newLayout = null;
            }

            return newLayout;
        }

        /// <summary>
        /// A lookup that throws counts as not open, the same as a null result.
        /// </summary>
        internal static bool IsLayoutOpen(string layoutName)
        {
            Layout newLayout = null;
            try
            {
                newLayout = LayoutSupportDetails.instance.LayoutCollection.Item(layoutName);
            }
            catch (Exception)
            {
                newLayout = null;
            }

            return (newLayout != null);
        }

        /// <summary>
        /// A null message gives false without a lookup. Otherwise the layout ID comes from the
        /// generator for the given direction and is checked with IsLayoutOpen.
        /// </summary>
        internal static bool IsMessageViewVisible(IBnMessage bnMessage, Direction direction)
        {
            bool layoutOpen = false;
            string strLayoutName = string.Empty;
            if (bnMessage != null)
            {
                strLayoutName = LayoutUniqueIDGenerator.instance.GetMessageLayoutID(bnMessage, direction, false);
                layoutOpen = LayoutHelper.IsLayoutOpen(strLayoutName);
            }

            return layoutOpen;
        }
        
        /// <summary>
        /// A communication matrix is checked under its status layout name, for example matrix
        /// "Body" gives "_all_msg_Body". A gateway is checked under its own name. Any other object
        /// gives false.
        /// </summary>
        internal static bool IsViewVisible(object item)
        {
            string layoutName = string.Empty;
            bool layoutOpen = false;
            if (item is IBnCommunicationMatrix)
            {
                IBnCommunicationMatrix commMatrix = item as IBnCommunicationMatrix;
                layoutName = GetTXStatusLayoutCaptionName(commMatrix.Name);
                layoutOpen = LayoutHelper.IsLayoutOpen(layoutName);
            }
            else if (item is IBnGateway)
            {
                IBnGateway bnGateway = item as IBnGateway;
                layoutOpen = LayoutHelper.IsLayoutOpen(bnGateway.Name);
            }
            return layoutOpen;
        }

        /// <summary>
        /// Unlike IsLayoutOpen there is no try block here, so an exception from the collection
        /// lookup reaches the caller. A null lookup returns false.
        /// </summary>
        internal static bool ActivateLayout(string layoutName)
        {
            bool isActive = false;
            Layout targetLayout = LayoutSupportDetails.instance.LayoutCollection.Item(layoutName);

            if (targetLayout != null)
            {
                targetLayout.Active = true;
                isActive = true;
            }

            targetLayout = null;

            return isActive;
        }


        internal static string GetMessageLayoutCaptionName(string messageName, int messageID)
        {
            return Utils.MsgLayoutCaptionName(messageName, messageID);
        }

        /// <summary>
        /// Sets both frame sizes to 10, puts the vertical cursor at 10 + 35 = 45 and the horizontal
        /// cursor at 10, and resets the widest extent to 10. Call it before each generation run,
        /// because the Update methods only add offsets to these values.
        /// </summary>
        internal static void InitCoOrdinateDetails()
        {
            m_FrameSizeH = 10;
            m_FramesizeV = 10;

            m_InstPositionV = Convert.ToInt16(m_FramesizeV + 35);
            m_InstPositionH = m_FrameSizeH;
            m_MaxPositionH = LayoutHelper.m_InstPositionH;
        }

        internal static string GetTXStatusLayoutCaptionName(string databaseName)
        {
            return _allMsg_ + databaseName;
        }
        
        /// <summary>
        /// Adds an offset rather than setting a position. The short cast is unchecked by default,
        /// so a sum above 32767 wraps to a negative value.
        /// </summary>
        internal static void UpdateVerticalPosition(short newPosition)
        {
            m_InstPositionV = (short)(m_InstPositionV + newPosition);
        }

        /// <summary>
        /// Besides moving the cursor, records the widest position reached so far. A row that ends
        /// further right therefore still counts after InitHorizontalPosition returns to the left
        /// edge. Example: cursor 10 plus 200 gives 210 and the maximum becomes 210; resetting to 10
        /// leaves the maximum at 210.
        /// </summary>
        internal static void UpdateHorizontalPosition(short newPosition)
        {
            m_InstPositionH = (short)(m_InstPositionH + newPosition);
            if (m_MaxPositionH < LayoutHelper.m_InstPositionH)
            {
                m_MaxPositionH = LayoutHelper.m_InstPositionH;
            }
        }

        /// <summary>
        /// Returns the cursor to the left frame edge for a new row without touching the recorded
        /// maximum.
        /// </summary>
        internal static void InitHorizontalPosition()
        {
            m_InstPositionH = LayoutHelper.m_FrameSizeH;
        }

        /// <summary>
        /// An absolute set that, unlike UpdateHorizontalPosition, does not update the widest extent
        /// used by GetFinalLayoutArea.
        /// </summary>
        internal static void SetHorizontalPosition(short newPosition)
        {
            m_InstPositionH = newPosition;
        }

        internal static void SetVerticalPosition(short newPosition)
        {
            m_InstPositionV = newPosition;
        }


        internal static void SetSDFFilePath(string sdfFilePath)
        {
            m_SDFFilePath = sdfFilePath;
        }

        /// <summary>
        /// The working folder is the text before the last backslash, so "proj\\a.sdf" gives "proj".
        /// A path with no backslash makes LastIndexOf return -1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static void InitLayFileManager(string sdfFilePath)
        {
            LayFileManager.instance.InitLayLookUp();
            LayFileManager.instance.SetWorkingFolder(sdfFilePath.Substring(0, sdfFilePath.LastIndexOf(@"\")));
        }

        internal static void DisposeLayFileManager()
        {
            LayFileManager.instance.Dispose();
        }

        /// <summary>
        /// Height is frame height + vertical cursor + 32, and width is frame width + widest extent
        /// + 13. Example: cursor 300 and extent 950 give height 342 and width 973. The width is
        /// clamped to 900 and the height grows to 358, which stays under 700. Each clamp adds 16 to
        /// the other dimension, and the width check runs first.
        /// </summary>
        internal static void GetFinalLayoutArea(out short width, out short height)
        {
            height = (short)(LayoutHelper.FramesizeV + m_InstPositionV + 32);
            width = (short)(LayoutHelper.FrameSizeH + m_MaxPositionH + 13);

            // restrict layout to maximum size
            if (width > m_MaxLayoutWidth)
            {
                width = m_MaxLayoutWidth;
                height = (short)(height + 16);      //write 16 pixels bigger
            }

            if (height > m_MaxLayoutHeight)
            {
                height = m_MaxLayoutHeight;
                width = (short)(width + 16);        // write 16 pixels bigger
            }
        }

        /// <summary>
        /// Only the name "VAR" (any case) gives a result: the TrcPath of the matrix's VariationRead
        /// variable. Any other name, missing variable information, or any exception, including one
        /// from a null matrix, gives an empty string.
        /// </summary>
        internal static string GetControllerTRCPathInfo(IBnMessage bnMessage, string instName)
        {
            string trcPath =string.Empty;
            IBnCommunicationMatrix bnCommMatrix = null;

            try
            {
                bnCommMatrix = GetMessageCommMatrix(bnMessage);
                if (string.Compare(instName, "VAR", true) == 0 &&
                    bnCommMatrix.VariableInfo != null &&
                    bnCommMatrix.VariableInfo.VariationRead != null)
                {
                    trcPath = bnCommMatrix.VariableInfo.VariationRead.TrcPath;
                }
            }
            catch
            {
            }
            return trcPath;
        }
        
        /// <summary>
        /// Returns -1 when no matrix is found. The value is boxed and converted with the invariant
        /// culture, so a textual value is read with '.' as the decimal separator whatever the
        /// machine locale.
        /// </summary>
        internal static double GetCommMatrixVarValue(IBnMessage bnMessage)
        {
            double variationValue = -1;
            IBnCommunicationMatrix bnCommMatrix = null;

            bnCommMatrix = GetMessageCommMatrix(bnMessage);
            if (bnCommMatrix != null)
            {
                variationValue = Convert.ToDouble((object)bnCommMatrix.VariationValue, CultureInfo.InvariantCulture);
            }

            return variationValue;
        }

        /// <summary>
        /// Same conversion as the message overload, applied to a matrix the caller already holds; a
        /// null matrix gives -1.
        /// </summary>
        internal static double GetCommMatrixVarValue(IBnCommunicationMatrix bnCommunicationMatrix)
        {
            double variationValue = -1;
            if (bnCommunicationMatrix != null)
            {
                variationValue = Convert.ToDouble((object)bnCommunicationMatrix.VariationValue,CultureInfo.InvariantCulture);
            }

            return variationValue;
        }
        
        /// <summary>
        /// Resolves the matrix through the general Parent walk, not GetMessageCommMatrix, and then
        /// picks the variable by name. Any exception along the way gives null.
        /// </summary>
        internal static IBnVariable GetCommMatrixTRCPathInfo(IBnMessage bnMessage, string instName)
        {
            IBnVariable commMatrixVar = null;

            try
            {
                IBnCommunicationMatrix bnCommMatrix = GetCommunicationMatrix(bnMessage);
                if (bnCommMatrix != null)
                {
                    commMatrixVar = GetCommMatrixVarInfo(bnCommMatrix, instName);
                }
            }
            catch (Exception)
            {
                commMatrixVar = null;
            }

            return commMatrixVar;
        }

        /// <summary>
        /// Climbs step by step. A physical signal is replaced by its parent, and a raw signal by
        /// its own, so a physical signal under a raw signal climbs twice. A network node's parent
        /// is returned. A message's parent is used directly if it is a matrix; if it is a channel,
        /// the matrix comes from channel to node to matrix. Any other object goes through
        /// GetNetworkNode. The final cast yields null if the object found is not a matrix.
        /// </summary>
        internal static IBnCommunicationMatrix GetCommunicationMatrix(object objToSearch)
        {
            object commMatrix = null;

            if (objToSearch is IBnPhysicalSignal)
            {
                objToSearch = (objToSearch as IBnPhysicalSignal).Parent;
            }

            if (objToSearch is IBnMessageRawSignal)
            {
                objToSearch = (objToSearch as IBnMessageRawSignal).Parent;
            }

            if (objToSearch is IBnNetworkNode)
            {
                commMatrix = (objToSearch as IBnNetworkNode).Parent;
            }
            else if (objToSearch is IBnMessage)
            {
                objToSearch = (objToSearch as IBnMessage).Parent;

                if (objToSearch is IBnCommunicationMatrix)
                {
                    commMatrix = objToSearch;
                }
                else if (objToSearch is IBnChannel)
                {
                    IBnNetworkNode networkNode = GetNetworkNode(objToSearch as IBnChannel);
                    if (networkNode != null)
                    {
                        commMatrix = networkNode.Parent;
                    }
                }
            }
            else
            {
                IBnNetworkNode networkNode = GetNetworkNode(objToSearch);
                if (networkNode != null)
                {
                    commMatrix = networkNode.Parent;
                }
            }

            return commMatrix as IBnCommunicationMatrix;
        }

        /// <summary>
        /// A channel's parent is taken directly; for any other object the channel is first found
        /// through GetChannel. The result is null wherever a parent is not of the expected type.
        /// </summary>
        public static IBnNetworkNode GetNetworkNode(object objToSearch)
        {
            IBnNetworkNode networkNode = null;
            if (objToSearch is IBnChannel)
            {
                networkNode = (objToSearch as IBnChannel).Parent as IBnNetworkNode;
            }
            else
            {
                IBnChannel bnChannel = GetChannel(objToSearch);
                if (bnChannel != null)
                {
                    networkNode = bnChannel.Parent as IBnNetworkNode;
                }
            }

            return networkNode;
        }

        /// <summary>
        /// A message is used as given. Signals are lifted to their message by GetMessage, and the
        /// message's parent becomes the channel only if it actually is one.
        /// </summary>
        private static IBnChannel GetChannel(object objToSearch)
        {
            IBnChannel channel = null;
            IBnMessage message = null;

            if (!(objToSearch is IBnMessage))
            {
                message = GetMessage(objToSearch);
            }
            else
            {
                message = objToSearch as IBnMessage;
            }

            if (message != null)
            {
                channel = message.Parent as IBnChannel;
            }
            return channel;
        }

        /// <summary>
        /// Climbs exactly one level, and only from physical or raw signals; every other input, or a
        /// parent that is not a message, gives null.
        /// </summary>
        private static IBnMessage GetMessage(object objToSearch)
        {
            object parent = null;
            if (objToSearch is IBnPhysicalSignal)
            {
                parent = (objToSearch as IBnPhysicalSignal).Parent;
            }
            else if (objToSearch is IBnMessageRawSignal)
            {
                parent = (objToSearch as IBnMessageRawSignal).Parent;
            }

            return parent as IBnMessage;
        }

        /// <summary>
        /// The name is uppercased with the current culture before matching, so only GLOBALENABLE,
        /// GLOBALENABLETX and VAR in any case select a variable. Other names, or a matrix without
        /// variable information, give null. A null name throws from ToUpper.
        /// </summary>
        internal static IBnVariable GetCommMatrixVarInfo(IBnCommunicationMatrix bnCommMatrix, string instName)
        {
            IBnVariable bnVariable = null;

            if (bnCommMatrix.VariableInfo == null)
            {
                return bnVariable;
            }

            switch (instName.ToUpper())
            {
                case "GLOBALENABLE":
                    if (bnCommMatrix.VariableInfo.GlobalEnable != null)
                    {
                        bnVariable = bnCommMatrix.VariableInfo.GlobalEnable;
                    }
                    break;
                case "GLOBALENABLETX":
                    if (bnCommMatrix.VariableInfo.GlobalEnableTx != null)
                    {
                        bnVariable = bnCommMatrix.VariableInfo.GlobalEnableTx;
                    }
                    break;
                case "VAR":
                    if (bnCommMatrix.VariableInfo.VariationRead != null)
                    {
                        bnVariable = bnCommMatrix.VariableInfo.VariationRead;
                    }
                    break;
            }
            return bnVariable;
        }

        /// <summary>
        /// Same name matching as GetCommMatrixVarInfo, but returns the chosen variable's TrcPath.
        /// Anything unmatched or missing gives an empty string.
        /// </summary>
        internal static string GetCommMatrixTRCPathInfo(IBnCommunicationMatrix bnCommMatrix, string instName)
        {
            string trcPath = string.Empty;

            if (bnCommMatrix.VariableInfo == null)
            {
                return trcPath;
            }

            switch (instName.ToUpper())
            {
                case "GLOBALENABLE":
                    if (bnCommMatrix.VariableInfo.GlobalEnable != null)
                    {
                        trcPath = bnCommMatrix.VariableInfo.GlobalEnable.TrcPath;
                    }
                    break;
                case "GLOBALENABLETX":
                    if (bnCommMatrix.VariableInfo.GlobalEnableTx != null)
                    {
                        trcPath = bnCommMatrix.VariableInfo.GlobalEnableTx.TrcPath;
                    }
                    break;
                case "VAR":
                    if (bnCommMatrix.VariableInfo != null &&
                        bnCommMatrix.VariableInfo.VariationRead != null)
                    {
                        trcPath = bnCommMatrix.VariableInfo.VariationRead.TrcPath;
                    }
                    break;
            }
            return trcPath;
        }

        /// <summary>
        /// Stops at the first signal with constant input enabled. A null or empty collection gives
        /// false. The next three methods follow the same pattern for dynamic value, error and data
        /// source selection.
        /// </summary>
        internal static bool IsConstPresent(IBnPhysicalSignals physicalSignals)
        {
            if (physicalSignals == null)
            {
                return false;
            }

            foreach (IBnPhysicalSignal phySignal in physicalSignals)
            {
                if (phySignal.IsConstanstInputEnabled)
                    return true;                
            }

            return false;
        }

        /// <summary>
        /// True as soon as one signal has dynamic value enabled.
        /// </summary>
        internal static bool IsDynValPresent(IBnPhysicalSignals physicalSignals)
        {
            if (physicalSignals == null)
            {
                return false;
            }

            foreach (IBnPhysicalSignal phySignal in physicalSignals)
            {
                if (phySignal.IsDynamicValueEnabled)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True as soon as one signal has error enabled.
        /// </summary>
        internal static bool IsErrPresent(IBnPhysicalSignals physicalSignals)
        {
            if (physicalSignals == null)
            {
                return false;
            }

            foreach (IBnPhysicalSignal phySignal in physicalSignals)
            {
                if (phySignal.IsErrorEnabled)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True as soon as one signal has data source selection enabled.
        /// </summary>
        internal static bool IsDataSourcePresent(IBnPhysicalSignals physicalSignals)
        {
            if (physicalSignals == null)
            {
                return false;
            }

            foreach (IBnPhysicalSignal phySignal in physicalSignals)
            {
                if (phySignal.IsDataSourceSelectionEnabled)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Expects every signal to be a CAN physical signal. The 'as' cast yields null for any
        /// other kind, and reading IsGatewayEnabled on null then throws.
        /// </summary>
        internal static bool IsGatewayPresent(IBnPhysicalSignals physicalSignals)
        {
            if (physicalSignals == null)
            {
                return false;
            }

            foreach (IBnPhysicalSignal phySignal in physicalSignals)
            {
                if ((phySignal as IBnCANPhysicalSignal).IsGatewayEnabled)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only Tx and Rx produce a name; any other direction value returns an empty string.
        /// </summary>
        internal static string GetLayoutName(IBnMessage bnMessage, Direction messageDirection)
        {
            string layoutName = string.Empty;
            if (messageDirection == Direction.Tx)
            {
                layoutName = GetTXLayoutName(bnMessage);
            }

            if (messageDirection == Direction.Rx)
            {
                layoutName = GetRXLayoutName(bnMessage);
            }
            return layoutName;
        }

        private static string GetTXLayoutName(IBnMessage bnMessage)
        {
            return GetLayoutRemainingString(bnMessage, Direction.Tx);
        }

        private static string GetRXLayoutName(IBnMessage bnMessage)
        {
            return GetLayoutRemainingString(bnMessage, Direction.Rx);
        }

        /// <summary>
        /// Tries the configured macro for the direction first. An empty macro, or one that expands
        /// to nothing, falls back to the default pattern using the lowercased direction name, "tx"
        /// or "rx".
        /// </summary>
        private static string GetLayoutRemainingString(IBnMessage bnMessage, Direction direction)
        {
            string remString = string.Empty;
            string layoutName = GetMessageLayoutNameMacro(direction);
            
            // Is layout macro in config file empty or not ?
            if (!string.IsNullOrEmpty(layoutName))
            {
                remString = GetMessageConfiguredLayoutName(layoutName, bnMessage);
            }

            // If layout macro is empty -(or)- if the user configures the filename incorrectly , 
            // then default layout name is used
            if (string.IsNullOrEmpty(remString))
            {
                remString = GetLayoutRemainingString(bnMessage, Convert.ToString(direction).ToLower());
            }

            return remString;
        }

        /// <summary>
        /// Builds direction_identifier_name and then appends _matrix when a matrix is found.
        /// Example: "tx", identifier X, message "Speed", matrix "Body" gives "tx_X_Speed_Body".
        /// Without a matrix it gives "tx_X_Speed".
        /// </summary>
        private static string GetLayoutRemainingString(IBnMessage bnMessage, string directionString)
        {
            string remString = string.Empty;
            IBnCommunicationMatrix commMatrix = null;

            remString = directionString;
            remString = remString + UnderScore + Utils.GetMessageIdentifierString(bnMessage.Name, bnMessage.ID);
            remString = remString + UnderScore + bnMessage.Name;
            commMatrix = GetMessageCommMatrix(bnMessage);
            if (commMatrix != null)
            {
                remString = remString + UnderScore + commMatrix.Name;
            }

            return remString;
        }

        /// <summary>
        /// The catch only rethrows, so any close failure reaches the caller, unlike CloseLayout
        /// below.
        /// </summary>
        internal static void CloseMessageLayout(string layoutName)
        {
            try
            {
                LayoutSupportDetails.instance.CloseLayout(layoutName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Closes the matrix's status layout only when it is open. It returns true only when the
        /// close call itself returned without throwing; any exception gives false.
        /// </summary>
        internal static bool CloseTxStatusLayout(IBnCommunicationMatrix commMatrix)
        {
            bool isLayoutClosed = false;
            try
            {
                string layoutName = GetTXStatusLayoutCaptionName(commMatrix.Name);

                if (LayoutHelper.IsLayoutOpen(layoutName))
                {
                    LayoutSupportDetails.instance.CloseLayout(layoutName);
                    isLayoutClosed = true;
                }
            }
            catch
            {
                //not a big issue
            }

            return isLayoutClosed;
        }

        /// <summary>
        /// Exceptions from removing the stored layout details reach the caller.
        /// </summary>
        private static void RemoveExMsgLayoutDetails(string layoutName)
        {
            try
            {
                SignalProcess.instance.RemoveLayoutDetails(layoutName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Any exception from closing is swallowed, so callers cannot tell whether the layout was
        /// closed.
        /// </summary>
        internal static void CloseLayout(string layoutName)
        {
            try
            {
                LayoutSupportDetails.instance.CloseLayout(layoutName);
            }
            catch
            {
                //not a big issue
            }
        }

        /// <summary>
        /// Works on a lowercased copy of the macro. Each placeholder it contains is replaced by "_"
        /// plus the value, or removed when the value cannot be found, and leading underscores are
        /// then trimmed. Example: "%bus%msgname" with matrix "Body" and message "Speed" becomes
        /// "_Body_Speed" and then "Body_Speed". Inserted names keep their case, but literal text in
        /// the macro comes out lowercase.
        /// </summary>
        static string GetMessageConfiguredLayoutName(string layoutName, IBnMessage bnMessage)
        {
            string originalLayoutName = layoutName.ToLower();
            string remString = layoutName.ToLower();
            IBnController bnController;
            IBnCommunicationMatrix commMatrix;

            if (originalLayoutName.Contains(ControllerConfigParamName))
            {
                bnController = GetController(bnMessage);
                if (bnController != null)
                {
                    remString = remString.Replace(ControllerConfigParamName, UnderScore + bnController.Name);
                }
                else
                {
                    remString = remString.Replace(ControllerConfigParamName, string.Empty);
                }
            }

            if (originalLayoutName.Contains(BusConfigParamName))
            {
                commMatrix = GetMessageCommMatrix(bnMessage);
                if (commMatrix != null)
                {
                    remString = remString.Replace(BusConfigParamName, UnderScore + commMatrix.Name);
                }
                else
                {
                    remString = remString.Replace(BusConfigParamName, string.Empty);
                }
            }

            if (originalLayoutName.Contains(ECUConfigParamName))
            {
                IBnNetworkNode bnNetworkNode = GetSendingNetworkNode(bnMessage);
                if (bnNetworkNode != null)
                {
                    remString = remString.Replace(ECUConfigParamName, UnderScore + bnNetworkNode.Name);
                }
                else
                {
                    remString = remString.Replace(ECUConfigParamName, string.Empty);
                }
            }

            if (originalLayoutName.Contains(MsgConfigParamName))
            {
                remString = remString.Replace(MsgConfigParamName, UnderScore + bnMessage.Name);
            }

            if (originalLayoutName.Contains(MsgIdConfigParamName))
            {
                remString = remString.Replace(MsgIdConfigParamName, UnderScore + Utils.GetMessageIdentifierString(bnMessage.Name, bnMessage.ID));
            }

            char[] delimiter = new char[1];
            delimiter[0] = Convert.ToChar(UnderScore);
            remString = remString.TrimStart(delimiter);

            return remString;
        }


        /// <summary>
        /// Returns the TX or RX macro; any other direction gives an empty string.
        /// </summary>
        static string GetMessageLayoutNameMacro(Direction direction)
        {
            string layoutName = string.Empty;

            if (direction == Direction.Tx)
            {
                layoutName = m_TXLayoutNameMacro;
            }

            if (direction == Direction.Rx)
            {
                layoutName = m_RXLayoutNameMacro;
            }

            return layoutName;
        }

        /// <summary>
        /// A null message gives null. Capture messages are matched only when their direct parent is
        /// a matrix; all other message types use the general Parent walk.
        /// </summary>
        static IBnCommunicationMatrix GetMessageCommMatrix(IBnMessage bnMessage)
        {
            IBnCommunicationMatrix commMatrix = null;

            if (bnMessage != null)
            {
                if (bnMessage.MessageType == MessageType.Capture)
                {
                    commMatrix = GetCommMatrixForCaptureMsg(bnMessage);
                }
                else
                {
                    commMatrix = LayoutHelper.GetCommunicationMatrix(bnMessage);
                }
            }

            return commMatrix;
        }

        /// <summary>
        /// Only Receive and Transmit messages are searched; other types return null. It finds the
        /// matrix through channel, node and matrix, or the direct parent, and expects one to be
        /// found, because its NetworkNodes is read without a check. It returns the first node named
        /// like the sending ECU, ignoring case, that has a channel carrying a message equal to this
        /// one by IsMessageValidforSendECU.
        /// </summary>
        public static IBnNetworkNode GetSendingNetworkNode(IBnMessage bnMessage)
        {
            IBnCommunicationMatrix commMatrix;
            IBnChannel bnChannel = null;
            IBnNetworkNode bnNetworkNode;
            string sendECUName;
            IBnNetworkNodes bnNetworkNodes;

            if (bnMessage.MessageType == MessageType.Receive || bnMessage.MessageType == MessageType.Transmit)
            {
                commMatrix = null;
                if (bnMessage.Parent is IBnChannel)
                {
                    bnChannel = bnMessage.Parent as IBnChannel;
                    if (bnChannel.Parent is IBnNetworkNode)
                    {
                        bnNetworkNode = bnChannel.Parent as IBnNetworkNode;
                        if (bnNetworkNode.Parent is IBnCommunicationMatrix)
                        {
                            commMatrix = bnNetworkNode.Parent as IBnCommunicationMatrix;
                        }
                    }
                }
                else if (bnMessage.Parent is IBnCommunicationMatrix)
                {
                    commMatrix = bnMessage.Parent as IBnCommunicationMatrix;
                }

                // The name comes from the message's SendECU list, or from the master node for CAN
                // messages with several senders.
                sendECUName = GetSendECUName(bnMessage);

                bnNetworkNodes = commMatrix.NetworkNodes;
                foreach (IBnNetworkNode networkNode in bnNetworkNodes)
                {
                    if (string.Compare(sendECUName, networkNode.Name, true) == 0)
                    {
                        foreach (IBnChannel channel in networkNode.Channels)
                        {
                            foreach (object msg in (channel.BusMessages))
                            {
                                if (IsMessageValidforSendECU(bnMessage, msg as IBnMessage))
                                    return networkNode;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// One listed sender is used directly. With several senders, only CAN messages get a name:
        /// that of the first master node in the matrix. Any other case returns an empty string.
        /// </summary>
        private static string GetSendECUName(IBnMessage bnMessage)
        {
            string sendECUName = string.Empty;

            if (bnMessage.SendECU != null &&
                bnMessage.SendECU.Count > 0)
            {
                if (bnMessage.SendECU.Count == 1)
                {
                    sendECUName = bnMessage.SendECU.Item(0);
                }
                else if (bnMessage.SendECU.Count > 1 &&
                    bnMessage.ProtocolType == ProtocolType.CAN)
                {
                    IBnCommunicationMatrix commMatrix = bnMessage.Parent as IBnCommunicationMatrix;
                    if (commMatrix == null && bnMessage.Parent is IBnChannel)
                    {
                        // A channel parent is expected to sit under a network node; otherwise the
                        // 'as' cast gives null and reading its Parent throws.
                        commMatrix = (((bnMessage.Parent as IBnChannel).Parent as IBnNetworkNode).Parent as IBnCommunicationMatrix);
                    }

                    if (commMatrix != null)
                    {
                        foreach (IBnNetworkNode networkNode in commMatrix.NetworkNodes)
                        {
                            if (networkNode.IsMaster)
                            {
                                sendECUName = networkNode.Name;
                                break;
                            }
                        }
                    }
                }
            }
            return sendECUName;
        }

        /// <summary>
        /// Name is compared ignoring case and ID exactly. The direction check is on the first
        /// message, so a message that is neither Tx nor TxDesired never matches any candidate.
        /// </summary>
        private static bool IsMessageValidforSendECU(IBnMessage bnMessage, IBnMessage message)
        {
            return ((string.Compare(bnMessage.Name, message.Name,true) == 0) &&
                (bnMessage.ID == message.ID) &&
                (bnMessage.Direction == Direction.Tx || bnMessage.Direction == Direction.TxDesired));
        }


        /// <summary>
        /// Only a matrix that is the message's direct parent is returned; a message under a channel
        /// gives null.
        /// </summary>
        private static IBnCommunicationMatrix GetCommMatrixForCaptureMsg(IBnMessage bnMessage)
        {
            IBnCommunicationMatrix commMatrix = null;
            if (bnMessage.Parent is IBnCommunicationMatrix)
            {
                commMatrix = bnMessage.Parent as IBnCommunicationMatrix;
            }

            return commMatrix;
        }

        /// <summary>
        /// Any exception from encoding is swallowed and gives null, so callers must check the
        /// result.
        /// </summary>
        internal static dSPACE.CanCodingLib.DBCMessage CreateDBCMessage(IBnMessage bnMessage)
        {
            dSPACE.CanCodingLib.DBCMessage encodedMessage = null;
            try
            {
                encodedMessage = CanCodingLibAdapter.GetEncodedMessage(bnMessage);
            }
            catch
            {
                //not a big issue
            }
            return encodedMessage;
        }

        /// <summary>
        /// Always returns a new MessageDetails, filling only the fields whose source objects are
        /// found. The network node name is looked up only for Receive and Transmit messages, the
        /// same types GetSendingNetworkNode searches.
        /// </summary>
        internal static void GetMessageDetails(IBnMessage bnMessage, out MessageDetails msgDetails)
        {
            msgDetails = new MessageDetails();

            IBnCommunicationMatrix commMatrix = GetCommunicationMatrix(bnMessage);
            if (commMatrix != null)
            {
                msgDetails.CommMatrixName = commMatrix.Name;
                msgDetails.DBCName = commMatrix.SourceDBCFile;
            }

            IBnController bnController = GetController(bnMessage);
            if (bnController != null)
            {
                msgDetails.ControllerName = bnController.Name;
            }

            if (bnMessage.MessageType == MessageType.Receive ||
                bnMessage.MessageType == MessageType.Transmit)
            {
                IBnNetworkNode networkNode = GetSendingNetworkNode(bnMessage);
                if (networkNode != null)
                {
                    msgDetails.NWNodeName = networkNode.Name;
                }
            }

            msgDetails.MessageName = bnMessage.Name;
        }

        /// <summary>
        /// False when no matrix is found; otherwise the matrix's own gateway flag.
        /// </summary>
        internal static bool IsGatewaySourcePresent(IBnMessage bnMessage)
        {
            bool isGWPresent = false;
            IBnCommunicationMatrix commMatrix = GetCommunicationMatrix(bnMessage);
            if (commMatrix == null)
            {
                return isGWPresent;
            }

            isGWPresent = commMatrix.IsGatewayEnabled;
            return isGWPresent;
        }

        internal static IBnDataSource GetErrorSource(IBnDataSources iBnDataSources)
        {
            return LayoutHelper.GetDataSource(iBnDataSources, LayoutHelper.Error);
        }

        /// <summary>
        /// The loop has no break, so when several sources share the name, ignoring case, the last
        /// one wins; no match gives null.
        /// </summary>
        private static IBnDataSource GetDataSource(IBnDataSources iBnDataSources, string sourceName)
        {
            IBnDataSource dataSource = null;
            foreach (IBnDataSource source in iBnDataSources)
            {
                if (string.Compare(source.Name, sourceName, true) == 0)
                {
                    dataSource = source;
                }
            }
            return dataSource;
        }

        /// <summary>
        /// Direction One reads controller 1's network nodes and Two reads controller 2's; any other
        /// value gives null.
        /// </summary>
        internal static IBnGWNetworkNodes GetNWNodesOnDirection(GatewayDirection direction, IBnGateway bnGateway)
        {
            IBnGWNetworkNodes nwNodes = null;

            if (direction == GatewayDirection.One)
            {
                nwNodes = bnGateway.GWController1.GWCommunicationMatrix.GWNetworkNodes;
            }

            if (direction == GatewayDirection.Two)
            {
                nwNodes = bnGateway.GWController2.GWCommunicationMatrix.GWNetworkNodes;
            }

            return nwNodes;
        }

        /// <summary>
        /// A signal is valid for Capture and Raw messages regardless of database info; for other
        /// types it needs database info.
        /// </summary>
        internal static bool IsInvalidSignal(IBnPhysicalSignal phySignal, IBnMessage bnMessage)
        {
            return !(bnMessage.MessageType == MessageType.Capture ||
                     bnMessage.MessageType == MessageType.Raw ||
                     phySignal.IsDatabaseInfoPresent);

        }

        /// <summary>
        /// Allows 8 per character plus 20, so "Speed" (5 characters) gives 60. Null or empty text
        /// gives null. Convert.ToInt16 throws OverflowException for text longer than 4093
        /// characters.
        /// </summary>
        internal static short? GetInstWidth(string displayText)
        {
            short? instWidth = null;
            if (!string.IsNullOrEmpty(displayText))
            {
                instWidth = Convert.ToInt16((displayText.Length * 8) + 20);
            }
            return instWidth;
        }

        /// <summary>
        /// Does nothing while the error buffer is empty. Otherwise the first text goes to the log
        /// view, and the second goes to the log file together with the whole buffer, both as
        /// warnings.
        /// </summary>
        internal static void ShowIfInstrErrorExists(string errorMessage1, string errorMessage2)
        {
            if (m_LayoutErrorBuilder.Length > 0)
            {
                BusNavigatorErrorHandlerCD.AddToLogView(14008, Severity.Warning, errorMessage1);

                BusNavigatorErrorHandlerCD.AddToLogFile(14009, Severity.Warning, errorMessage2, m_LayoutErrorBuilder.ToString());
            }
        }

        /// <summary>
        /// Example text: "Speed [ Layout: TX Layout;Controller: C1; Database: Body ]". The same
        /// text is passed for both the log view and the log file.
        /// </summary>
        internal static void ShowMessageLayoutError(IBnMessage message, Direction layoutDirection)
        {
            if (m_LayoutErrorBuilder.Length > 0)
            {
                StringBuilder str = new StringBuilder();
                str.Append(message.Name);
                str.Append(" [ ");
                str.Append("Layout: ");
                if (layoutDirection == Direction.Tx)
                {
                    str.Append("TX Layout;");
                }
                else if (layoutDirection == Direction.Rx)
                {
                    str.Append("RX Layout;");
                }

                IBnController bnController = LayoutHelper.GetController(message);
                if (bnController != null)
                {
                    str.Append("Controller: ");
                    str.Append(bnController.Name + ";");
                }

                IBnCommunicationMatrix commMatrix = GetCommunicationMatrix(message);
                if (commMatrix != null)
                {
                    str.Append(" Database: ");
                    str.Append(commMatrix.Name);
                }

                str.Append(" ]");

                string formattedMsg = str.ToString();

                LayoutHelper.ShowIfInstrErrorExists(formattedMsg, formattedMsg);
            }
        }

        /// <summary>
        /// Reports only when errors were collected, and only for matrix or gateway objects; other
        /// objects are ignored.
        /// </summary>
        internal static void ShowLayoutError(object layoutObject)
        {
            if (m_LayoutErrorBuilder.Length > 0)
            {
                if (layoutObject is IBnCommunicationMatrix)
                {
                    ShowCommMatrixError(layoutObject as IBnCommunicationMatrix);
                }
                else if (layoutObject is IBnGateway)
                {
                    ShowGatewayError(layoutObject as IBnGateway);
                }
            }
        }

        /// <summary>
        /// Example text: "Body [ Layout: Status Layout;Controller: C1 ]"; without a controller the
        /// part after the semicolon is left out.
        /// </summary>
        private static void ShowCommMatrixError(IBnCommunicationMatrix commMatrix)
        {
            StringBuilder str = new StringBuilder();
            str.Append(commMatrix.Name);
            str.Append(" [ ");
            str.Append("Layout: Status Layout");

            IBnController bnController = LayoutHelper.GetController(commMatrix);
            if (bnController != null)
            {
                str.Append(";");
                str.Append("Controller: ");
                str.Append(bnController.Name);
            }

            str.Append(" ]");

            string formattedMsg = str.ToString();

            LayoutHelper.ShowIfInstrErrorExists(formattedMsg, formattedMsg);
        }

        /// <summary>
        /// Example text: "GW1 [ Layout: Gateway Layout ]".
        /// </summary>
        private static void ShowGatewayError(IBnGateway gateway)
        {
            StringBuilder str = new StringBuilder();
            str.Append(gateway.Name);
            str.Append(" [ ");
            str.Append("Layout: Gateway Layout");

            str.Append(" ]");

            string formattedMsg = str.ToString();

            LayoutHelper.ShowIfInstrErrorExists(formattedMsg, formattedMsg);
        }


        /// <summary>
        /// Appends the text exactly as given, with no newline added, unlike the other Append
        /// methods.
        /// </summary>
        internal static void AppendError(string errorString)
        {
            m_LayoutErrorBuilder.Append(errorString);
        }

        /// <summary>
        /// A null variable adds nothing; otherwise one line naming the variable's display name.
        /// </summary>
        internal static void AppendMessageTRCError(IBnVariable variable)
        {
            if (variable != null)
            {
                string errorString = variable.DisplayName + ": TRC Information is not present in configuration file." + Environment.NewLine;
                m_LayoutErrorBuilder.Append(errorString);
            }
        }

        internal static void AppendSignalTRCError(string signalname, string signalColumn)
        {
            string errorString = signalname + ": TRC Information is not present in configuration file for" + signalColumn + Environment.NewLine;
            m_LayoutErrorBuilder.Append(errorString);
        }

        internal static void AppendSignalInstError(string signalname, string signalColumn)
        {
            string errorString = signalname + ": Error occured while generating signal instrument for " + signalColumn + Environment.NewLine;
            m_LayoutErrorBuilder.Append(errorString);
        }

        internal static void AppendInstError(IBnVariable variable)
        {
            if (variable != null)
            {
                string errorString = variable.DisplayName + ": Error occured while generating instrument." + Environment.NewLine;
                m_LayoutErrorBuilder.Append(errorString);
            }
        }

        /// <summary>
        /// Empties the shared buffer so the Show methods report only errors collected after this
        /// call; call it at the start of each generation run.
        /// </summary>
        internal static void InitErrorBuilder()
        {
            if (m_LayoutErrorBuilder.Length > 0)
            {
                m_LayoutErrorBuilder.Remove(0, m_LayoutErrorBuilder.Length);
            }
        }



        internal static string SDFFilePath
        {
            get { return m_SDFFilePath; }
        }

        internal static short InstPositionH
        {
            get { return LayoutHelper.m_InstPositionH; }
        }

        internal static short InstPositionV
        {
            get { return LayoutHelper.m_InstPositionV; }
        }

        /// <summary>
        /// Sender names come first, then receiver names, with duplicates kept. When both lists are
        /// null the result is an empty list, not null.
        /// </summary>
        internal static ArrayList GetECUs(IBnMessage bnMessage)
        {
            ArrayList ecuNames = new ArrayList();

            IBnStrings sendECUs = bnMessage.SendECU;
            IBnStrings receiveECUs = bnMessage.RECUs;

            if (sendECUs != null || receiveECUs != null)
            {
                if (sendECUs != null)
                {
                    foreach (string name in sendECUs)
                    {
                        ecuNames.Add(name);
                    }
                }

                if (receiveECUs != null)
                {
                    foreach (string name in receiveECUs)
                    {
                        ecuNames.Add(name);
                    }
                }
            }

            return ecuNames;
        }

        /// <summary>
        /// Both outputs stay null when no matrix or no network node is found. Otherwise the two
        /// lists run in parallel: entry i of the names matches entry i of the node indexes, which
        /// are stored as doubles, and null nodes are skipped in both lists.
        /// </summary>
        public static void GetECUInfo(IBnMessage bnMessage, out ArrayList ecuNames, out ArrayList ecuValues)
        {
            ecuNames = null;
            ecuValues = null;

            IBnCommunicationMatrix commMatrix = GetCommunicationMatrix(bnMessage);

            if (commMatrix != null && commMatrix.NetworkNodes != null && commMatrix.NetworkNodes.Count > 0)
            {
                ecuNames = new ArrayList();
                ecuValues = new ArrayList();

                IBnNetworkNodes networkNodes = commMatrix.NetworkNodes;

                double nodeIndex;

                foreach (IBnNetworkNode node in networkNodes)
                {
                    if (node != null)
                    {
                        nodeIndex = Convert.ToDouble(node.NetworkNodeIndex);

                        ecuNames.Add(node.Name);
                        ecuValues.Add(nodeIndex);
                    }
                }
            }
        }

        internal static short FramesizeV { get { return m_FramesizeV; } }
        internal static short FrameSizeH { get { return m_FrameSizeH; } }

        //Configured layout name macro in XML file.
        internal static string TXLayoutNameMacro 
        { 
            get { return m_TXLayoutNameMacro; }
            set { m_TXLayoutNameMacro = value; }
        }

        //Configured layout name macro in XML file.
        internal static string RXLayoutNameMacro
        {
            get { return m_RXLayoutNameMacro; }
            set { m_RXLayoutNameMacro = value; }
        }


        /// <summary>
        /// Returns 1.0 to count as boxed doubles, so 3 gives 1.0, 2.0 and 3.0. A count below 1
        /// gives null rather than an empty list.
        /// </summary>
        internal static ArrayList GetSourceValues(int sourceMessageCount)
        {
            if (sourceMessageCount < 1)
                return null;
            
            ArrayList sourceValues = new ArrayList();
            for (int i = 0; i < sourceMessageCount; i++)
            {
                sourceValues.Add(i + 1.0);
            }

            return sourceValues;
        }

        #endregion
    }
}
