/*
 * Builds ControlDesk virtual instruments on a layout and gives out unique layout names for bus
 * messages. Each instrument factory adds an instrument by type string to layout.Instruments,
 * fetches it back by the name Add returns, and sets its look from an instrument row. The push
 * button and numeric input factories also register a connection through the shared connection
 * controller; it names trcPath, the instrument's :Value and :WriteData items and System:Poll. Each
 * factory keeps the instrument it built last in a static field that the next call overwrites, so
 * callers must hold on to the returned object. LayoutUniqueIDGenerator is a single shared map from
 * a message trace key to a "name#N" layout name: open requests add to it and query requests only
 * read it.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Text;
using dSPACE.InstrumentationAutomation;
using StaticTextLib;
using ButtonInstrumentsLib;
using NumericInputLib;
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;
#endregion

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal class StaticTextInstrument
    {
        /// <summary>
        /// Shared by every method of this class and replaced on each call, so reading it later
        /// gives whatever the latest call built, not a particular instrument.
        /// </summary>
        private static StaticTextLib.StaticText m_StaticText;

        /// <summary>
        /// Adds a centred, bold, 10-point static text at InstPositionH/InstPositionV, sized and
        /// coloured from the row, and returns it. The text is requested as "Text"+instID but looked
        /// up by the name Add returns.
        /// </summary>
        internal static StaticTextLib.StaticText GetStaticTextInstrument(string displayText, Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID)
        {

            try
            {
                string textInstName = layout.Instruments.Add("Virtual Instruments:StaticText",
                "Text" + instID, LayoutHelper.InstPositionH, LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height);
                m_StaticText = (StaticTextLib.StaticText)layout.Instruments.Item(textInstName);
                m_StaticText.HAlignment = StaticTextLib.AlignmentHorizontalConstants.AlignmentHorizontalCenter;
                m_StaticText.VAlignment = StaticTextLib.AlignmentVerticalConstants.AlignmentVerticalCenter;
                m_StaticText.Value = displayText;
                m_StaticText.Font.Bold = true;
                m_StaticText.Font.Size = 10;
                m_StaticText.Background.Color = instDetails.Color;
            }
            catch
            {
                throw;
            }
            return m_StaticText;
        }

        /// <summary>
        /// Variant for GW rows: 8-point text, bold only when the row's InstBoldCheck is set, no
        /// inner or outer bevel, centred at the standard instrument position.
        /// </summary>
        internal static StaticTextLib.StaticText GetStaticTextInstrument(string displayText, Layout layout, string trcPath, GWInstruments.GWInstrumentRow instDetails, string instID, bool hasWhiteColor)
        {

            try
            {
                string textInstName = layout.Instruments.Add("Virtual Instruments:StaticText",
                "Text" + instID, LayoutHelper.InstPositionH, LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height);
                m_StaticText = (StaticTextLib.StaticText)layout.Instruments.Item(textInstName);
                m_StaticText.HAlignment = StaticTextLib.AlignmentHorizontalConstants.AlignmentHorizontalCenter;
                m_StaticText.VAlignment = StaticTextLib.AlignmentVerticalConstants.AlignmentVerticalCenter;
                m_StaticText.Value = displayText;
                m_StaticText.Font.Bold = instDetails.InstBoldCheck;
                m_StaticText.Font.Size = 8;
                // The white font is applied only when hasWhiteColor is true; otherwise the text
                // Color property is left untouched.
                if (hasWhiteColor)
                {
                    m_StaticText.Color = Utils.GWFontWhiteColor;
                }
                m_StaticText.Background.Color = instDetails.Color;
                m_StaticText.Border.BevelInnerStyle = StaticTextLib.BevelStyleConstants.BevelStyleNone;
                m_StaticText.Border.BevelOuterStyle = StaticTextLib.BevelStyleConstants.BevelStyleNone;
            }
            catch
            {
                throw;
            }
            return m_StaticText;
        }
        /// <summary>
        /// Same settings as the GW variant, but the text is placed at the caller's
        /// custPosH/custPosV instead of the standard position, and it is left-aligned instead of
        /// centred.
        /// </summary>
        internal static StaticTextLib.StaticText GetStaticTextInstrument(string displayText, Layout layout,string trcPath, GWInstruments.GWInstrumentRow instDetails, string instID, bool hasWhiteColor, short custPosH,short custPosV)
        {

            try
            {
                string textInstName = layout.Instruments.Add("Virtual Instruments:StaticText",
                "Text" + instID, custPosH, custPosV, instDetails.Width, instDetails.Height);
                m_StaticText = (StaticTextLib.StaticText)layout.Instruments.Item(textInstName);
                m_StaticText.HAlignment = StaticTextLib.AlignmentHorizontalConstants.AlignmentHorizontalLeft;
                m_StaticText.VAlignment = StaticTextLib.AlignmentVerticalConstants.AlignmentVerticalCenter;
                m_StaticText.Value = displayText;
                m_StaticText.Font.Bold = instDetails.InstBoldCheck;
                m_StaticText.Font.Size = 8;
                if (hasWhiteColor)
                {
                    m_StaticText.Color =Utils.GWFontWhiteColor;
                }
                m_StaticText.Background.Color = instDetails.Color;
                m_StaticText.Border.BevelInnerStyle = StaticTextLib.BevelStyleConstants.BevelStyleNone;
                m_StaticText.Border.BevelOuterStyle = StaticTextLib.BevelStyleConstants.BevelStyleNone;
            }
            catch
            {
                throw;
            }
            return m_StaticText;
        }

        /// <summary>
        /// Same look as the first overload, but anchored at LayoutHelper.FrameSizeH/FramesizeV
        /// instead of InstPositionH/InstPositionV.
        /// </summary>
        internal static StaticTextLib.StaticText GetStaticTextLayoutStrip(string displayText, Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID)
        {

            try
            {
                string textInstName = layout.Instruments.Add("Virtual Instruments:StaticText",
                "Text" + instID, LayoutHelper.FrameSizeH, LayoutHelper.FramesizeV, instDetails.Width, instDetails.Height);
                m_StaticText = (StaticTextLib.StaticText)layout.Instruments.Item(textInstName);
                m_StaticText.HAlignment = StaticTextLib.AlignmentHorizontalConstants.AlignmentHorizontalCenter;
                m_StaticText.VAlignment = StaticTextLib.AlignmentVerticalConstants.AlignmentVerticalCenter;
                m_StaticText.Value = displayText;
                m_StaticText.Font.Bold = true;
                m_StaticText.Font.Size = 10;
                m_StaticText.Background.Color = instDetails.Color;
            }
            catch
            {
                throw;
            }
            return m_StaticText;
        }
    }
    /// <summary>
    /// Virtual PushButton instrument generation
    /// </summary>
    internal class PushButtonInstrument
    {
        /// <summary>
        /// Holds the push button built last and is overwritten by each call.
        /// </summary>
        private static ButtonInstrumentsLib.DSIPushButton m_PushButton;

        /// <summary>
        /// Adds a push button, registers its connection, and reduces it to a single button labelled
        /// displayText whose Value is 1.
        /// </summary>
        internal static ButtonInstrumentsLib.DSIPushButton GetPushButtonInstrument(string displayText, Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID)
        {
            string pushBtnInstName = "";
            try
            {
                pushBtnInstName = layout.Instruments.Add("Virtual Instruments:PushButton",
                                                           "PushButton" + instID,
                                                           LayoutHelper.InstPositionH,
                                                           LayoutHelper.InstPositionV,
                                                           instDetails.Width,
                                                           instDetails.Height);

                //AddConnection method use for add connections between pushbutton and other instrument in the layout. 
                //In this case establish connection between asociated variable of pushbutton and virtual variable in the TRC path.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath,
                                                                                        trcPath,
                                                                                        layout.Name,
                                                                                        "PushButton" + instID + ":Value",
                                                                                        "",
                                                                                        "System:Poll",
                                                                                        layout.Name,
                                                                                        "PushButton" + instID + ":WriteData",
                                                                                        "");

                // The connection above uses the requested name "PushButton"+instID, while the
                // object is fetched below by the name that Add returned.
                m_PushButton = (ButtonInstrumentsLib.DSIPushButton)layout.Instruments.Item(pushBtnInstName);
                // This removes the caption at index 0 and then the button at index 1. After that
                // the remaining button sits at index 0, which the following lines label and set.
                m_PushButton.Captions.Remove(0);
                m_PushButton.Buttons.Remove(1);
                m_PushButton.OpElt.Borders.Item(ButtonInstrumentsLib.BorderTypeConstants.BorderType3D).Size = 0;
                m_PushButton.Buttons.Item(0).Text = displayText;
                m_PushButton.Buttons.Item(0).Value = 1;
            }
            catch
            {
                throw;
            }
            return m_PushButton;
        }
    }
    /// <summary>
    /// Virtual NumericInput instrument generation
    /// </summary>
    internal class NumericInputInstrument
    {
        /// <summary>
        /// Shared by GetNumericInput and GetCustomNumericInput and replaced on every call, so it
        /// holds only the numeric input built last.
        /// </summary>
        private static NumericInputLib.NumericInput m_NumericInput;

        /// <summary>
        /// Adds a numeric input and registers its connection. It then takes the range mode, limits,
        /// step size and colour from the row. The value starts at the lower limit.
        /// </summary>
        internal static NumericInputLib.NumericInput GetNumericInput(Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID)
        {
            string numInstName = "";
            try
            {
                numInstName = layout.Instruments.Add("Virtual Instruments:NumericInput",
                                                            "NumericInput" + instID,
                                                            LayoutHelper.InstPositionH,
                                                            LayoutHelper.InstPositionV,
                                                            instDetails.Width,
                                                            instDetails.Height);

                
                //AddConnection method use for add connections between NumericInput and other instrument in the layout. 
                //In this case establish connection between asociated variable of NumericInput and virtual variable in the TRC path.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath,
                                                                                        trcPath,
                                                                                        layout.Name,
                                                                                        "NumericInput" + instID + ":Value",
                                                                                        "",
                                                                                        "System:Poll",
                                                                                        layout.Name,
                                                                                        "NumericInput" + instID + ":WriteData",
                                                                                        "");
               
                m_NumericInput = (NumericInputLib.NumericInput)layout.Instruments.Item(numInstName);
                m_NumericInput.OpElt.Borders.Item(NumericInputLib.BorderTypeConstants.BorderType3D).Size = 0;
                // The row values are copied to locals so that the swap below can reorder the
                // limits without writing to the row.
                int nLimitsOn = instDetails.LimitsOn;
                Double dInstMin = instDetails.InstMin;
                Double dInstMax = instDetails.InstMax;

                //Get the value of limitsOn according to that 
                //range mode of the numeric input instrument must be set.
                //If check box 'Limits on' is not checked then,
                //set the range mode as 'Limits and wraparound'.
                //If check box is checked then set the range mode as 'No wraparound'.
                if (nLimitsOn == 1)
                {
                    //RangeMode constatnt = '0' means RangeCheck is set as 'No wraparound'.
                    m_NumericInput.Range.Mode = NumericInputLib.RangeCheckModeConstants.RangeCheckModeNone;
                }
                else
                {
                    //RangeMode constatnt = '2' means RangeCheck is set as 'Limits and Wraparound'.
                    m_NumericInput.Range.Mode = NumericInputLib.RangeCheckModeConstants.RangeCheckModeBoth;
                }
                //If Minimum value is greater than max value, assign the minimum value to the maximum of the 
                //the numeric input and assign the maximum value to the minimum of the numeric input. 
                if (dInstMax < dInstMin)
                {
                    // Example: InstMin 10 and InstMax 5 give a Range of 5..10 and an initial Value
                    // of 5. Equal limits are left as they are.
                    Double temp = dInstMax;
                    dInstMax = dInstMin;
                    dInstMin = temp;
                }
                //By default numeric input max and min values are proper. 
                m_NumericInput.Range.Max = dInstMax;
                m_NumericInput.Range.Min = dInstMin;
                // The value is set from the lower limit after the swap, so the instrument starts
                // on the lower edge of its range.
                m_NumericInput.Value = dInstMin;
                // The step size is taken straight from the row; it is not compared with the width
                // of the range.
                m_NumericInput.SpinButton.IncrementFixed = instDetails.StepSize;
                m_NumericInput.Background.Color = instDetails.Color;
                // Removes the first caption, leaving the instrument without that caption text.
                m_NumericInput.Captions.Remove(0);
            }
            catch
            {
                throw;
            }
            return m_NumericInput;
        }

        /// <summary>
        /// Works like GetNumericInput, but the limits, the step size and whether range checking is
        /// enabled come from the arguments. The row still supplies size, colour and LimitsOn.
        /// </summary>
        internal static NumericInputLib.NumericInput GetCustomNumericInput(Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID, Double min, Double max, bool isRangeRequired,Double stepsize)
        {
            string numInstName = "";
            try
            {
                numInstName = layout.Instruments.Add("Virtual Instruments:NumericInput",
                                                            "NumericInput" + instID,
                                                            LayoutHelper.InstPositionH,
                                                            LayoutHelper.InstPositionV,
                                                            instDetails.Width,
                                                            instDetails.Height);

                
                //AddConnection method use for add connections between NumericInput and other instrument in the layout. 
                //In this case establish connection between asociated variable of NumericInput and virtual variable in the TRC path.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath,
                                                                                        trcPath,
                                                                                        layout.Name,
                                                                                        "NumericInput" + instID + ":Value",
                                                                                        "",
                                                                                        "System:Poll",
                                                                                        layout.Name,
                                                                                        "NumericInput" + instID + ":WriteData",
                                                                                        "");
                // As in GetNumericInput, the connection names "NumericInput"+instID, while the
                // fetch uses the name that Add returned.
                m_NumericInput = (NumericInputLib.NumericInput)layout.Instruments.Item(numInstName);
                m_NumericInput.OpElt.Borders.Item(NumericInputLib.BorderTypeConstants.BorderType3D).Size = 0;
                int nLimitsOn = instDetails.LimitsOn;

                //Get the value of limitsOn according to that 
                //range mode of the numeric input instrument must be set.
                //If check box 'Limits on' is not checked then,
                //set the range mode as 'Limits and wraparound'.
                //If check box is checked then set the range mode as 'No wraparound'.
                if (nLimitsOn ==1)
                {
                    m_NumericInput.Range.Mode = NumericInputLib.RangeCheckModeConstants.RangeCheckModeNone;
                }
                else
                {
                    m_NumericInput.Range.Mode = NumericInputLib.RangeCheckModeConstants.RangeCheckModeBoth;
                }
               
                // Reversed arguments are swapped in place. For example, min 3 and max -3 become a
                // range of -3..3 with an initial Value of -3.
                if (max < min)
                {
                    double temp = max;
                    max = min;
                    min = temp;
                }
                //By default numeric input max and min values are proper. 
                m_NumericInput.Range.Max = max;
                m_NumericInput.Range.Min = min;
                // Range.Enabled is set here from isRangeRequired; GetNumericInput does not set it.
                m_NumericInput.Range.Enabled =isRangeRequired;
                m_NumericInput.Value = min;
                m_NumericInput.SpinButton.IncrementFixed = stepsize;
                m_NumericInput.Background.Color = instDetails.Color;
                m_NumericInput.Captions.Remove(0);
            }
            catch
            {
                throw;
            }
            return m_NumericInput;
        }
    }
    /// <summary>
    /// To generete max layout ID
    /// </summary>
    internal class LayoutUniqueIDGenerator
    {
        /// <summary>
        /// Maps a message trace key, built by GetMessageTraceString, to the layout name given out
        /// for it. New names are checked case-insensitively against all stored values.
        /// </summary>
        private Dictionary<string, string> m_ObjectTraceVsUniqueName;

        #region Constructor
        /// <summary>
        /// The constructor is private, so the static instance below is the only generator and all
        /// callers share one map.
        /// </summary>
        private LayoutUniqueIDGenerator()
        {
            m_ObjectTraceVsUniqueName = new Dictionary<string, string>();
        }
        #endregion

        /// <summary>
        /// Provides the layoutname for open/query  
        /// </summary>
        /// <param name="bnMessage"></param>
        /// <param name="direction"></param>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        internal string GetMessageLayoutID(IBnMessage bnMessage, Direction direction, bool isOpen)
        {
            // A null message yields an empty string instead of a name. Otherwise isOpen decides
            // whether the name is recorded (open) or only computed (query).
            string strMessageLayoutID = System.String.Empty;
            if (null != bnMessage)
            {
                strMessageLayoutID = GetMessageLayoutUniqueID(bnMessage, direction, isOpen);
            }

            return strMessageLayoutID;
        }
        #region Internal Methods

        /// <summary>
        /// Created once when the type is first used, and holds the map for the rest of the program
        /// run.
        /// </summary>
        public static readonly LayoutUniqueIDGenerator instance = new LayoutUniqueIDGenerator();

        /// <summary>
        /// Removes all stored layout names
        /// </summary>
        internal void Clear()
        {
            // After clearing, numbering starts again at #1 for every base name, so names given out
            // earlier can be given out again.
            m_ObjectTraceVsUniqueName.Clear();
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Provides the unique layout name of the message for open/query
        /// </summary>
        /// <param name="bnMessage"></param>
        /// <param name="direction"></param>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        private string GetMessageLayoutUniqueID(IBnMessage bnMessage, Direction direction, bool isOpen)
        {
            string resultLayoutName = System.String.Empty;
            // The trace key identifies the message by direction, name, ID and, where found, its
            // owning matrix and controller. The base layout name comes from LayoutHelper, and the
            // #N suffix is added to it.
            string messageObjectTrace = GetMessageTraceString(bnMessage, direction);
            string layoutName = LayoutHelper.GetLayoutName(bnMessage, direction);
            if (!isOpen)
            {
                resultLayoutName = GetLayoutNameForQuery(messageObjectTrace, layoutName);
            }
            else
            {
                resultLayoutName = GetLayoutNameForOpen(messageObjectTrace, layoutName);
            }

            return resultLayoutName;
        }

        /// <summary>
        /// Provides the layout name if it is for query
        /// </summary>
        /// <param name="messageObjectTrace"></param>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        private string GetLayoutNameForQuery(string messageObjectTrace, string layoutName)
        {
            // A query never records anything. An unknown message gets the same name an open would
            // create at that moment, as long as nothing is stored in between. Two queries for
            // different unknown messages with the same base name therefore both get the same name.
            string resultLayoutName = System.String.Empty;
            if (m_ObjectTraceVsUniqueName.ContainsKey(messageObjectTrace))
            {
                resultLayoutName = m_ObjectTraceVsUniqueName[messageObjectTrace];

            }
            else
            {
                // Since this is a query, we will not store it in the dictionary.
                // Just return the unique id for the given message.
                resultLayoutName = CreateUniqueLayoutName(layoutName);

            }

            return resultLayoutName;
        }
        /// <summary>
        /// Provides the layout name if it is for Open
        /// </summary>
        /// <param name="messageObjectTrace"></param>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        private string GetLayoutNameForOpen(string messageObjectTrace, string layoutName)
        {
            // Open keeps one name per trace key. An existing entry is reused while its base still
            // matches the message's current layout name. It is replaced by a fresh, recorded name
            // when the base from LayoutHelper has changed.
            string resultLayoutName = System.String.Empty;
            // Check if the messageObjectTrace already exists
            if (m_ObjectTraceVsUniqueName.ContainsKey(messageObjectTrace))
            {
                // Check if this is a unique name for this message.
                if (!CheckLayoutEntryUniqueness(m_ObjectTraceVsUniqueName[messageObjectTrace], layoutName))
                {
                    // this is not a unique name for this message. Generate a new one.
                    m_ObjectTraceVsUniqueName[messageObjectTrace] = resultLayoutName = CreateUniqueLayoutName(layoutName);
                }
                else
                {
                    // use the existing name.
                    resultLayoutName = m_ObjectTraceVsUniqueName[messageObjectTrace];
                }
            }
            else
            {
                // If this string is not already present in the collection, then we will add it to the 
                // Dictionary along with its uniqueString.
                resultLayoutName = CreateUniqueLayoutName(layoutName);

                // The ContainsKey check above means this key is new here, so Add does not meet a
                // duplicate key.
                m_ObjectTraceVsUniqueName.Add(messageObjectTrace, resultLayoutName);
            }

            return resultLayoutName;
        }
        /// <summary>
        /// Check for the length of layout name 
        /// </summary>
        /// <param name="messageLayoutName"></param>
        /// <returns></returns>
        private string GetUpdateMsgLayoutNameOnLength(string messageLayoutName)
        {
            // Shortens a "base#N" name to Utils.LayoutNameMaxLength by cutting the base and
            // keeping everything from the first '#'. Example with a limit of 10: "EngineData#12"
            // (13 chars) keeps "#12", takes the first 7 chars "EngineD" and returns "EngineD#12".
            // A '#' inside the base moves the cut to that earlier '#'.
            string strResult = String.Empty;
            if (messageLayoutName.Length > Utils.LayoutNameMaxLength)
            {
                // The only caller is GetLayoutString, which always inserts a '#', so IndexOf finds
                // one here and does not return -1.
                int dIndex = messageLayoutName.IndexOf("#");
                string strSegmentTwo = messageLayoutName.Substring(dIndex);
                // The suffix must be shorter than the limit. Otherwise the length passed to
                // Substring is negative and it throws ArgumentOutOfRangeException.
                strResult = messageLayoutName.Substring(0, Utils.LayoutNameMaxLength - strSegmentTwo.Length);
                strResult += strSegmentTwo;
            }
            else
            {
                strResult = messageLayoutName;
            }
            return strResult;
        }
        /// <summary>
        /// Compare the unique layoutname with previous one 
        /// </summary>
        /// <param name="collectionEntry"></param>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        private bool CheckLayoutEntryUniqueness(string collectionEntry, string layoutName)
        {
            // Returns true when the part of the stored name before its first '#' equals, ignoring
            // case, the same part of a freshly generated name for layoutName. The fresh name is
            // built only to get the base as GetLayoutString would shape it, length cut included.
            // Example: stored "Msg#2" with base "Msg" compares "Msg" to "Msg" and gives true. If
            // the base is now "Msg2", the parts differ and the caller assigns a new name.
            string strCollectionEntryDim = collectionEntry.Substring(0, collectionEntry.IndexOf("#"));
            string layoutNameFromDict = CreateUniqueLayoutName(layoutName);
            layoutNameFromDict = layoutNameFromDict.Substring(0, layoutNameFromDict.IndexOf("#"));

            return (0 == String.Compare(strCollectionEntryDim, layoutNameFromDict, true));
        }
        /// <summary>
        /// Provides Message TraceString
        /// </summary>
        /// <param name="bnMessage"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        private string GetMessageTraceString(IBnMessage bnMessage, Direction direction)
        {
            // Builds the key "direction_name_ID", then adds "_matrixName" and
            // "_controllerUniqueID" when they can be found. Example: a message EngineData with ID
            // 256 under matrix M1, whose controller has UniqueID 3, gives the direction name
            // followed by "_EngineData_256_M1_3".
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(Convert.ToString(direction));
            strBuilder.Append("_" + bnMessage.Name);
            // Invariant formatting keeps the numeric part of the key the same whatever the current
            // culture is.
            strBuilder.Append("_" + Convert.ToString(bnMessage.ID,
                                                            System.Globalization.NumberFormatInfo.InvariantInfo));

            dSPACE.BusNavigator.Automation.Internal.IBnCommunicationMatrix com = null;
            IBnController controller = null;

            // The matrix is either the message's parent itself or, for a message under a channel,
            // the parent of that channel's network node. Messages with no parent, or with another
            // kind of parent, keep the short key, so two of them with equal direction, name and ID
            // share one entry.
            if (null != bnMessage.Parent)
            {
                if (bnMessage.Parent is IBnCommunicationMatrix)
                {
                    com = bnMessage.Parent as IBnCommunicationMatrix;
                }
                if (bnMessage.Parent is IBnChannel)
                {
                    IBnChannel channel = bnMessage.Parent as IBnChannel;
                    if (null != channel)
                    {
                        dSPACE.BusNavigator.Automation.Internal.IBnNetworkNode node = channel.Parent as dSPACE.BusNavigator.Automation.Internal.IBnNetworkNode;
                        if (null != node)
                        {
                            com = node.Parent as IBnCommunicationMatrix;
                        }
                    }
                }

                if (null != com)
                {
                    strBuilder.Append("_" + Convert.ToString(com.Name));

                    // The controller UniqueID is appended only when the matrix's parent is a
                    // controller; otherwise the key ends with the matrix name.
                    controller = com.Parent as IBnController;
                    if (null != controller)
                    {
                        strBuilder.Append("_" + Convert.ToString(
                                                               controller.UniqueID,
                                                               System.Globalization.NumberFormatInfo.InvariantInfo));
                    }
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Generate the Unique layout name.
        /// </summary>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        private string CreateUniqueLayoutName(string layoutName)
        {

            // Tries suffixes 1, 2, 3 and so on until GetLayoutString yields a name that is not
            // among the stored values (compared case-insensitively). Example: with "Msg#1" and
            // "Msg#2" stored, base "Msg" gives "Msg#3". When the counter reaches 65535 it resets
            // to 1, so 65535 itself is never produced.
            ushort layoutUniqueID = 1;
            while (HasValue(this.GetLayoutString(layoutName, layoutUniqueID)))
            {
                layoutUniqueID++;
                if (layoutUniqueID == 65535)
                {
                    layoutUniqueID = 1;
                }
            }

            // Rebuilds the name for the first number the loop found free. The result equals the
            // last string that HasValue checked.
            return this.GetLayoutString(layoutName, layoutUniqueID);
        }
        /// <summary>
        /// To append # with unique number till layoutname.
        /// </summary>
        /// <param name="layoutName"></param>
        /// <param name="layoutUniqueID"></param>
        /// <returns></returns>
        private string GetLayoutString(string layoutName, ushort layoutUniqueID)
        {
            // Appends "#" and the number in invariant form, then applies the length cut. Every
            // generated name therefore keeps its full "#N" suffix, and only the base is shortened.
            string resultLayoutName = layoutName + "#";
            resultLayoutName += Convert.ToString(layoutUniqueID, System.Globalization.NumberFormatInfo.InvariantInfo);

            resultLayoutName = GetUpdateMsgLayoutNameOnLength(resultLayoutName);

            return resultLayoutName;
        }
        /// <summary>
        /// Checks whether already that value is exist in the dictionary or not.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool HasValue(string value)
        {
            // Scans the stored values, not the keys, and stops at the first case-insensitive
            // match. The cost grows with the number of stored names, and CreateUniqueLayoutName
            // pays it once for each number it tries.
            bool checkResult = false;

            foreach (string key in m_ObjectTraceVsUniqueName.Keys)
            {
                if (0 == String.Compare(m_ObjectTraceVsUniqueName[key], value, true))
                {
                    checkResult = true;
                    break;
                }
            }
            return checkResult;
        }
        #endregion Private Methods
    }
    internal class IntNumericInputInstrument
    {
        /// <summary>
        /// Holds the integer numeric input built last and is overwritten by each call.
        /// </summary>
        private static NumericInputLib.NumericInput m_IntNumericInput;

        /// <summary>
        /// Numeric input variant that always enables range checking. It takes the limits from the
        /// row as given, without the swap GetNumericInput does, and it does not set Range.Mode. Its
        /// value starts at InstMin, and its converted-value format is set to "%3.f".
        /// </summary>
        internal static NumericInputLib.NumericInput GetIntNumericInputInstrument(string displayText, Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID)
        {
            string numInstName = "";
            try
            {
                numInstName = layout.Instruments.Add("Virtual Instruments:NumericInput",
                                                            "NumericInput" + instID,
                                                            LayoutHelper.InstPositionH,
                                                            LayoutHelper.InstPositionV,
                                                            instDetails.Width,
                                                            instDetails.Height);

                
                //AddConnection method use for add connections between NumericInput and other instrument in the layout. 
                //In this case establish connection between asociated variable of NumericInput and virtual variable in the TRC path.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath,
                                                                                        trcPath,
                                                                                        layout.Name,
                                                                                        "NumericInput" + instID + ":Value",
                                                                                        "",
                                                                                        "System:Poll",
                                                                                        layout.Name,
                                                                                        "NumericInput" + instID + ":WriteData",
                                                                                        "");
                m_IntNumericInput = (NumericInputLib.NumericInput)layout.Instruments.Item(numInstName);
                m_IntNumericInput.OpElt.Borders.Item(NumericInputLib.BorderTypeConstants.BorderType3D).Size = 0;
                m_IntNumericInput.Range.Enabled = true;
                m_IntNumericInput.Range.Max = instDetails.InstMax;
                m_IntNumericInput.Range.Min = instDetails.InstMin;
                m_IntNumericInput.Value = instDetails.InstMin;
                m_IntNumericInput.SpinButton.IncrementFixed = instDetails.StepSize;
                m_IntNumericInput.Background.Color = instDetails.Color;
                m_IntNumericInput.Captions.Remove(0);
                m_IntNumericInput.Format.ConvertedValue = "%3.f";
            }
            catch
            {
                throw;
            }
            return m_IntNumericInput;
        }
    }
}
