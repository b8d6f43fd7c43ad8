using System;
using System.Globalization;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    class Utils
    {
        #region color
        internal const uint Instrumentcolor = 11184810;  //Colour for Cities in SirLib
        internal const uint Layoutcolor = 12632256;     //// 3Colour for CentralPart in SirLib
        internal const uint Motorolacolor = 8454016;     // 4Colour for WestCoast in SirLib used for Motorola Byte Order
        internal const uint Intelcolor = 16744576;       //5 Colour for EastCoast in SirLib used for Intel Byte Order
        internal const uint Modecolor = 12615808;       //6 Colour for the Background in SirLib used for ModeSignal
        /// <summary>
        /// Same value as GWFontWhiteColor.
        /// </summary>
        internal const uint Crcinstcolor = 16777215;

        // 7 Colour
        public const uint GWBackGroundColor = 14215660;
        public const uint GWDirectionColor = 16646144;
        public const uint GWFilterColor = 13160660;
        public const uint GWFontWhiteColor = 16777215;

        #endregion color

        #region strings

        /// <summary>
        /// This is a C printf-style specifier, not a .NET format string. It holds no braces, so
        /// string.Format leaves it unchanged.
        /// </summary>
        internal const string HexValue = "%#4lx";

        internal const string BOTH = "BOTH";                                // transmit and receive layouts "BOTH"
        internal const string INPORT = "INPORT";                            // receive only layout "INPORT"
        internal const string TRC = "TRC";                                  // transmit only layout "TRC"

        // Added to read the XML announcement
        internal const string InputInstrumentType = "Input";
        internal const string DisplayInstrumentType = "Display";

        // Message name
        internal const string GLOBALENABLE = "GLOBALENABLE";
        internal const string GLOBALENABLETX = "GLOBALENABLETX";

        // Names for the message layout object serial number
        internal const string GlobalEnable = "GlobalEnable";          // the essential variable for the "GlobalEnable" object
        internal const string GlobalEnableTX = "GlobalEnableTX";          // the essential variable for the "GlobalEnableTX" object

        /// <summary>
        /// The value starts with the HexPadding prefix "0X", not with "GlobalEnable".
        /// GlobalEnable_checkbutton is a separate constant with its own value.
        /// </summary>
        internal const string Str_0X7C2_checkbutton = "0X7C2_checkbutton";   // the essential variable for the "GlobalEnable_checkbutton" object
        internal const string PeriodicalOn_checkbutton = "PeriodicalOn_checkbutton";

        internal const string Timeline_Text_1 = "Timeline_Text_1";
        internal const string Timeline_Text_2 = "Timeline_Text_2";
        internal const string Timeline_Text = "Timeline_Text";

        internal const string CycleTime = "Cycle Time: ";

        /// <summary>
        /// Differs from CycleTime_Numeric only in letter case. They are two separate strings that
        /// an ordinal comparison tells apart, so neither can stand in for the other.
        /// </summary>
        internal const string Cycletime_Numeric = "Cycletime_Numeric";   // the essential variable for the "CycleTime_Numeric" object
        /// <summary>
        /// Differs from CycleTime_Display only in letter case, so the two are distinct names.
        /// </summary>
        internal const string Cycletime_Display = "Cycletime_Display";   // the essential variable for the "CycleTime_Display" object
        internal const string Kickout_Pushbutton = "Kickout_Pushbutton";   // the essential variable for the "KickOut" object
        internal const string Timeout_Numeric = "Timeout_Numeric";
        internal const string Timeout_Text = "Timeout_Text";

        internal const string DelayTime_Text = "DelayTime_Text";
        internal const string Ebnable_Multistate = "Ebnable_Multistate";

        internal const string VAR = "VAR";   			// the essential variable for the ECU ID object

        internal const string ECU_checkbutton = "ECU_checkbutton";   			// the essential variable for the ECU ID Check button object
        internal const string ECU_Text = "ECU_Text";   			// the essential variable for the ECU ID Text object

        /// <summary>
        /// The value starts with an underscore, so it can follow another name directly without
        /// UnderScore.
        /// </summary>
        internal const string contains16bit_Checkbutton = "_contains16bit_Checkbutton";   		// "_contains16bit_Checkbutton"

        // name strings for the message layout object serial number generation
        internal const string HexPadding = "0X";
        /// <summary>
        /// The .NET standard format "X" gives uppercase hex digits with no padding, e.g. 1024 gives
        /// "400".
        /// </summary>
        internal const string HexFormatter = "X";
        internal const string UnderScore = "_";
        internal const string Hash = "#";

        // UI object name and serial number
        internal const int LayoutNameMaxLength = 128;

        internal const string GlobalEnable_checkbutton = "GlobalEnable_checkbutton";    // for the "Global_Enable_checkbutton" object

        internal const string MsgECUEnable = "MsgECUEnable";   // the essential variable for the "ECUId_checkbutton" and "ECUId_Numeric" object
        internal const string Enable = "Enable";               // the essential variable for the "Enable" obejct
        internal const string Cyclic = "Cyclic";               // the essential variable for the "Cyclic" object
        internal const string KickOut = "KickOut";             // the essential variable for the "KickOut" object
        internal const string DelayTime_Numeric = "DelayTime_Numeric";   // the essential variable for the "DelayTime_Numeric" object
        internal const string Delaytime_Display = "Delaytime_Display";   // the essential variable for the "Delaytime_Display" object

        // "Cycle Timing"
        internal const string CycleTime_Text = "CycleTime_Text";   // the essential variable for the "CycleTime_Text" object
        internal const string CycleTime_Display = "CycleTime_Display";   // the essential variable for the "CycleTime_Display" object
        internal const string CycleTime_Numeric = "CycleTime_Numeric";   // the essential variable for the "CycleTime_Numeric" object

        // "Priority Adjustable Message ID"
        internal const string STDID_Text = "STDID_Text";   // the essential variable for the "STDID_Text" object
        internal const string STDID_Display = "STDID_Display";   // the essential variable for the "STDID_Display" object

        internal const string IDTRC_Text = "IDTRC_Text";
        internal const string IDTRC_Input = "IDTRC_Input";  // the essential variable for the "STDIDTRC_Input" object

        internal const string IDSwitch_Check = "IDSwitch_Check";   // the essential variable for the "IDSwitch_Check" object
        internal const string IDSwitch_Input = "IDSwitch_Input";   // the essential variable for the "IDSwitch_Input" object

        // "Message Length"
        internal const string MsgLenDISPLAY_Text = "MsgLenDISPLAY_Text";   // the essential variable for the "MsgLenTX_Text" object
        internal const string MsgLenINPUT_Text = "MsgLenINPUT_Text";   // the essential variable for the "MsgLenRX_Text" object

        // "Raw Data Byte"
        internal const string RAWswitch = "RAWswitch";   // the essential variable for the prefix "RAW"
        internal const string Byte = "Byte";             // the essential variable for the prefix "Byte"

        internal const string RAWByte_Input = "RAWByte_Input";   // the essential variable for the "RAWByte_Input" object
        internal const string RawByte_Display = "RawByte_Display";   // the essential variable for the RawByte_Display" object

        // "Rx Counter"
        internal const string RXTime_Text = "RXTime_Text";
        internal const string RXTime_Display = "RXTime_Display";
        internal const string RXDeltaTime_Text = "RXDeltaTime_Text";
        internal const string RXDeltaTime_Display = "RXDeltaTime_Display";

        // "Message Content"
        internal const string SignalName_Column = "SignalName_Column";   // the essential variable for the "SignalName_Column" object
        internal const string Constant_Column = "Constant_Column";   // the essential variable for the "Constant_Column" object
        internal const string SignalValue_Column = "SignalValue_Column";   // the essential variable for the "SignalValue_Column" object

        // "VNP Maximum Delay Time"
        internal const string VNPCheckButton = "VNPCheckButton";
        internal const string VNPNumericInput = "VNPNumericInput";
        internal const string VNPDisplay_0 = "VNPDisplay_0";

        // "Mode"
        internal const string ModeManager = "ModeManager";
        internal const string ModeInDependent = "ModeInDependent";
        internal const string ModeDependent = "ModeDependent";   // the essential variable for the "Mode_Dependent" object

        // Key Words
        internal const string Headline = "Headline";   // the essential variable for the Headline object
        internal const string RAWSWITCH = "RAWSWITCH";   // the essential variable for the Indicator object

        // Rx Counter
        internal const string Timeline_RX = "Timeline_RX";
        internal const string Time_RX = "Time_RX";
        internal const string DTime = "DTime";
        internal const string Timeline_delta = "Timeline_delta";
        internal const string RXCounterStaticText = "RXCounterStaticText";   // the essential variable for the RXCounterStaticText" object
        internal const string RXCounterDisplay = "RXCounterDisplay";   // the essential variable for the "RXCounterDisplay" object

        // "Priority Adjustable ID"
        internal const string PrioAdjustableIDText = "PrioAdjustableIDText";   // the essential variable for the "PrioAdjustableIDText" object
        internal const string PrioAdjustableIDDisplay = "PrioAdjustableIDDisplay";   // the essential variable for the "PrioAdjustableIDDisplay" object

        // "Data Page Protection Field"
        internal const string DPPFAdjustableIDText = "DPPFAdjustableIDText";      //"DPPFAdjustableIDText"
        internal const string DPPFAdjustableIDDisplay = "DPPFAdjustableIDDisplay";// "DPPFAdjustableIDDisplay"

        // "Parameter Specific"
        internal const string PSAdjustableIDText = "PSAdjustableIDText";          // "PSAdjustableIDText"
        internal const string PSAdjustableIDDisplay = "PSAdjustableIDDisplay";    // "PSAdjustableIDDisplay"

        // "Source Address Adjustable"
        internal const string SAAdjustableIDText = "SAAdjustableIDText";          // "SAAdjustableIDText"
        internal const string SAAdjustableIDDisplay = "SAAdjustableIDDisplay";    // "SAAdjustableIDDisplay"

        internal const string StdIDAdjustableIDText = "StdIDAdjustableIDText";    // "StdIDAdjustableIDText"
        internal const string StdIDAdjustableIDDisplay = "StdIDAdjustableIDDisplay";    // "StdIDAdjustableIDDisplay"

        // "Adjustable Message Length"
        internal const string LenAdjustableMsgLengthText = "LenAdjustableMsgLengthText";          // "LenAdjustableMsgLengthText"
        internal const string LenAdjustableMsgLengthdisplay = "LenAdjustableMsgLengthdisplay";    // "LenAdjustableMsgLengthdisplay"

        // "Raw Data Bytes"
        internal const string RawDataByteDisplay = "RawDataByteDisplay";

        // "Msg_Static"
        internal const string message_1 = "message_1";   // the essential variable for the "message_1" object
        internal const string message_2 = "message_2";   // the essential variable for the "message_2" object
        internal const string display_1 = "display_1";   // the essential variable for the "display_1" object

        // "ModeSignal"
        internal const string ModeSignal = "ModeSignal";   // For the "GlobalADVCounterDisplay" object

        internal const string MESSAGE_ColonChar = "MESSAGE : ";

        #region HwAdapterDBC
        // "CRC"
        internal const string StaticText_4 = "StaticText_4";
        internal const string CRC_StaticText = "CRC_StaticText";

        // "Multistate"
        internal const string multistateLed_1 = "multistateLed_1";

        // "Background_1" not used in the Layout File Generation
        #endregion HwAdapterDBC

        // "Byte"
        internal const string Data_Byte = "Data_Byte";   // The essential variable for the "Data_Byte" object

        internal const string Raw_Data = "Raw_Data";   // The essential variable for the "Raw_Data" object
        internal const string Signal_Name = "Signal_Name";   // The essential variable for the "Signal_Name" object
        internal const string Signal_Value = "Signal_Value";   // The essential variable for the "Signal_Value" object

        /// <summary>
        /// A C# identifier cannot start with a digit, so the constant is spelled One_ while its
        /// value begins with "1".
        /// </summary>
        internal const string One_Message1_prio_selectionbox = "1_Message1_prio_selectionbox";   // The essential variable for the "1_Message1_prio_selectionbox" object
        internal const string One_Message1_src_selectionBox = "1_Message1_src_selectionBox";   // The essential variable for the "1_Message1_src_selectionBox" object
        internal const string One_Message1_pdu_s_selectionBox = "1_Message1_pdu_s_selectionBox";   // The essential variable for the "1_Message1_pdu_s_selectionBox" object

        internal const string checkbutton = "checkbutton";   // The essential variable for the "GlobalEnable_checkbutton" object
        internal const string numericinput = "numericinput";   // The essential variable for the "DelayTime_Numeric" object
        internal const string pushbutton = "pushbutton";   // The essential variable for the "KickOut" object
        internal const string statictext = "statictext";   // The essential variable for the "Cycle Time" object
        internal const string display = "display";           // The essential variable for the "CycleTime_Display" object
        internal const string idinput = "idinput";   // The essential variable for the "STDIDTRC_Input" object
        internal const string byteinput = "byteinput";   // The essential variable for the "RAWByte_Input" object
        internal const string bytedisplay = "bytedisplay";   // The essential variable for the "RawByte_Display" object
        internal const string multistateled = "multistateled";   // The essential variable for the "Ebnable_Multistate" object
        internal const string input = "input";        // The essential variable for the "MsgLenINPUT" object
        internal const string message = "message";    // The essential variable for the "Mode_Dependent" object
        internal const string selectionbox = "selectionbox";   // The essential variable forr the "VNPSelection" object
        internal const string VNPSelection = "VNPSelection";
        internal const string ErrorLED = "ErrorLED";        // The essential variable forr the "Dyn_TimeOut" object
        internal const string Dyn_TimeOut = "Dyn_TimeOut";     // "Dyn_TimeOut"

        // "Dyn_ErrorVal"
        internal const string Dyn_ErrorVal = "Dyn_ErrorVal";

        internal const string CCp = "CCp";
        internal const string CCa = "CCa";
        internal const string CS = "CS";
        internal const string CRCSw = "CRCSw";

        // QAC change
        internal const string CRCAlg_Text = "CRCAlg_Text";
        internal const string CRCAlg_Select = "CRCAlg_Select";
        internal const string CRCDyCnt_selectionbox = "CRCDyCnt_selectionbox";
        internal const string CRCDyCnt_Numeric = "CRCDyCnt_Numeric";
        internal const string CRCDyCnt_Text = "CRCDyCnt_Text";

        #region Simplified Layout strings
        internal const string BaseUpdateTime_Text = "BaseUpdateTime_Text";   // the essential variable for the "BaseUpdateTime_Text" object
        internal const string BaseUpdateTime_Numeric = "BaseUpdateTime_Numeric";   // the essential variable for the "BaseUpdateTime_Numeric" object
        internal const string BaseUpdateTimeU_Text = "BaseUpdateTimeU_Text";   // the essential variable for the "BaseUpdateTimeU_Text" object
        internal const string BaseUpdateTimeU_Numeric = "BaseUpdateTimeU_Numeric";   // the essential variable for the "BaseUpdateTimeU_Numeric" object
        internal const string BaseUpdateTimeN_Display = "BaseUpdateTimeN_Display";   // the essential variable for the "BaseUpdateTimeN_Display" object
        internal const string BaseUpdateTimeN_Numeric = "BaseUpdateTimeN_Numeric";   // the essential variable for the "BaseUpdateTimeN_Numeric" object
        internal const string AdjustPrioBoth_Check = "AdjustPrioBoth_Check";   // the essential variable for the "AdjustPrioBoth_Check" object
        internal const string AdjustPrioBoth_Text = "AdjustPrioBoth_Text";     // the essential variable for the "AdjustPrioBoth_Text" object
        internal const string AdjustPrioBoth_Input = "AdjustPrioBoth_Input";   // the essential variable for the "AdjustPrioBoth_Input" object
        internal const string AdjustPrioInport_Text = "AdjustPrioInport_Text";   // the essential variable for the "AdjustPrioInport_Text" object
        internal const string AdjustPrioInport_Display = "AdjustPrioInport_Display";   // the essential variable for the "AdjustPrioInport_Display" object
        internal const string AdjustPrioTRC_Text = "AdjustPrioTRC_Text";  // the essential variable for the "AdjustPrioTRC_Text" object
        internal const string AdjustPrioTRC_Input = "AdjustPrioTRC_Input";// the essential variable for the "AdjustPrioTRC_Input" object
        internal const string IDSwitchBoth_Check = "IDSwitchBoth_Check";  // the essential variable for the "IDSwitchBoth_Check" object
        internal const string DPPFBoth_Text = "DPPFBoth_Text";            // the essential variable for the "DPPFBoth_Text" object
        internal const string DPPFBoth_Display = "DPPFBoth_Display";      // the essential variable for the "DPPFBoth_Display" object
        internal const string PSBoth_Text = "PSBoth_Text";                // the essential variable for the "PSBoth_Text" object
        internal const string PSBoth_Display = "PSBoth_Display";          // the essential variable for the "PSBoth_Display" object
        internal const string PSBoth_Input = "PSBoth_Input";              // the essential variable for the "PSBoth_Input" object
        internal const string SABoth_Text = "SABoth_Text";                // the essential variable for the "SABoth_Text" object
        internal const string SABoth_Input = "SABoth_Input";              // the essential variable for the "SABoth_Input" object
        internal const string SABoth_Display = "SABoth_Display";          // the essential variable for the "SABoth_Display" object
        internal const string MsgLenDISPLAY_Display = "MsgLenDISPLAY_Display";   // the essential variable for the "MsgLenTX_Display" object
        internal const string MsgLenINPUT_Input = "MsgLenINPUT_Input";   // the essential variable for the "MsgLenRX_Input" object
        internal const string MsgLenDynValCD_Text = "MsgLenDynValCD_Text";     // the essential variable for the "MsgLenDynValCD_Text" object
        internal const string MsgLenDynValCD_Numeric = "MsgLenDynValCD_Numeric";   // the essential variable for the "MsgLenDynValCD_Numeric" object
        internal const string MsgLenDynVal_Text = "MsgLenDynVal_Text";     // the essential variable for the "MsgLenDynVal_Text" object
        internal const string MsgLenDynVal_Numeric = "MsgLenDynVal_Numeric";   // the essential variable for the "MsgLenDynVal_Numeric" object
        internal const string VarSwitchINPUT_Text = "VarSwitchINPUT_Text";     // the essential variable for the "VarSwitchINPUT_Text" object
        internal const string VarSwitchDISPLAY_Text = "VarSwitchDISPLAY_Text";   // the essential variable for the "VarSwitchDISPLAY_Text" object
        internal const string VarSwitchINPUT_Message = "VarSwitchINPUT_Message";   // the essential variable for the "VarSwitchINPUT_Message" object
        internal const string VarSwitchDISPLAY_Selection = "VarSwitchDISPLAY_Selection";   // the essential variable for the "VarSwitchDISPLAY_Selection" object
        #endregion Simplified Layout strings

        // Column Information
        internal const string DataByte_Column = "DataByte_Column";
        internal const string Source_Column = "Source_Column";
        internal const string RawData_Column = "RawData_Column";
        internal const string Gateway_Column = "Gateway_Column";
        internal const string GatewaySource_Column = "GatewaySource_Column";
        internal const string Error_Column = "Error_Column";
        internal const string DynCntdown_Column = "DynCntdown_Column";
        internal const string DynError_Column = "DynError_Column";

        internal const string VNPMessage_1 = "VNPMessage_1";
        internal const string GatewayRadio = "GatewayRadio";
        internal const string GatewaySelection = "GatewaySelection";
        internal const string Source_SelectionBox = "Source_SelectionBox";
        /// <summary>
        /// Unlike the PascalCase constant name, the value is lowercase, like checkbutton,
        /// pushbutton and the other type keywords.
        /// </summary>
        internal const string RadioButton = "radiobutton";
        internal const string MESSAGEENABLE = "MESSAGEENABLE";

        internal const string UNSPECIFIED = "unspecified";
        #endregion strings

        #region //////Create LIN TX Message
        internal const string LINMsgLengthText = "LINMsgLengthText";              // * The real message length
        internal const string LINMsgLengthDisplay = "LINMsgLengthDisplay";        // * THe message length ( with optimized length, I mean It may differ from frame length )
        /// <summary>
        /// The value "checksum" does not follow the constant name. Renaming the constant leaves the
        /// generated text alone, while editing the value changes it.
        /// </summary>
        internal const string LINCheckSumDisplay = "checksum";
        internal const string CheckSumManipulation_Text = "CheckSumManipulation_Text";
        internal const string CheckSumManipulation_Numeric = "CheckSumManipulation_Numeric";

        internal const string FrameLength_Text = "FrameLength_Text";              //"FrameLength_Text" object
        internal const string FrameLength_Input = "FrameLength_Input";            //"FrameLength_Input" object
        internal const string CountDown_Text = "CountDown_Text";               //"CountDown_Text" object
        internal const string DynLength_Input = "DynLength_Input";               //"DynLength_Input" object  
        internal const string DynLength_Text = "DynLength_Text";                //"DynLength_Text" object  
        internal const string ConstNumeric_Input = "ConstNumeric_Input";            //"ConstNumeric_Input" object
        internal const string SignalValue_Display = "SignalValue_Display";           //"SignalValue_Display"
        /// <summary>
        /// The values of this constant and the next do not echo their constant names. Only the
        /// values reach the output.
        /// </summary>
        internal const string LIN_DLC_SetPoint_Text = "Length_setpoint_text";
        internal const string LIN_DLC_SetPoint_Display = "Length_setpoint_display";
        #endregion //////Create LIN TX Message

        #region Warning messages
        //Warning message if TRC information is not present
        internal const string STR_TRC_INFO_NOT_PRESENT = ": TRC Information is not present in configuration file.";
        /// <summary>
        /// Every warning here starts with ": " so it can follow a name directly. This one ends in
        /// "for" with no trailing space, as does STR_ERROR_GENERATING_INSTRUMENT_FOR, so whatever
        /// is appended must bring its own leading space.
        /// </summary>
        internal const string STR_SIGNAL_TRC_INFO_NOT_PRESENT = ": TRC Information is not present in configuration file for";
        internal const string STR_ERROR_GENERATING_INSTRUMENT = ": Error occured while generating instrument.";
        internal const string STR_ERROR_GENERATING_INSTRUMENT_FOR = ": Error occured while generating instrument for";
        internal const string STR_ERROR_SETTING_INSTRUMENT_CONNECTION = ": Error occured while setting instrument connection.";
        /// <summary>
        /// Unlike the other "for" messages, this one already ends in a space, so a name can be
        /// appended as is.
        /// </summary>
        internal const string STR_ERROR_GENERATING_SIGNAL_INSTRUMENT = ": Error occured while generating signal instrument for ";
        #endregion Warning messages
        #region Layout specific strings
        internal const string STR_TX_LAYOUT = "TX Layout";
        internal const string STR_RX_LAYOUT = "RX Layout";
        internal const string STR_STATUS_LAYOUT = "Status Layout";
        internal const string STR_GATEWAY_LAYOUT = "Gateway Layout";
        #endregion Layout specific strings

        #region const strings
        internal const string STR_IDMSG = "ID_MSG";
        /// <summary>
        /// Example: STR_Controller + "C1" + STR_Database + "D1" gives "Controller: C1 Database:
        /// D1". The leading space of STR_Database is the only separator.
        /// </summary>
        internal const string STR_Controller = "Controller: ";
        internal const string STR_Database = " Database: ";
        /// <summary>
        /// The brackets carry their own spaces: " [ " + "X" + " ]" gives " [ X ]".
        /// </summary>
        internal const string OPEN_SQR_BRCKT = " [ ";
        internal const string CLOSE_SQR_BRCKT = " ]";
        internal const string STR_LAYOUT = "Layout: ";
        internal const string SEMICOLON = ";";
        #endregion const strings
        #region Functions

        internal static string MsgLayoutCaptionName(string messageName, int messageID)
        {
            string messageIdentifier = GetMessageIdentifierString(messageName, messageID);
            // Example: messageName "EngineData" with messageID 0x123 gives "MESSAGE : EngineData
            // ID : 0x123", with four spaces before "ID".
            return MESSAGE_ColonChar + messageName + "    ID : " + messageIdentifier;
        }
        internal static string LINMsgLayoutCaptionName(string messageName, int messageID)
        {
            string messageIdentifier = GetMessageIdentifierString(messageName, messageID);
            // Same layout as MsgLayoutCaptionName, but starts with "Frame : " instead of
            // MESSAGE_ColonChar. For example, "F1" with ID 16 gives "Frame : F1    ID : 0x10".
            return "Frame : " + messageName + "    ID : " + messageIdentifier;
        } 
        /// <summary>
        /// The result depends on messageID alone. The prefix is a lowercase "0x" even though the
        /// digits are uppercase.
        /// </summary>
        internal static string GetMessageIdentifierString(string messageName, int messageID)
        {
            // Formatting uses the invariant culture, so the digits do not depend on the user's
            // locale. "X" gives uppercase hex with no leading zeros. A negative ID prints as its
            // 32-bit two's complement: 1024 gives "0x400" and -2 gives "0xFFFFFFFE".
            return "0x" + messageID.ToString("X", NumberFormatInfo.InvariantInfo);// To Fix Id is printed as 0xFFFFFFE/0x400
        }
        #endregion Functions
    }

    /// <summary>
    /// Mutable struct. Reading it from a List&lt;T&gt; indexer or a property yields a copy, so
    /// setting a property on that copy leaves the stored value unchanged. The variable fields are
    /// references, so copies share the same IBnGWVariable objects. A default instance has every
    /// field null.
    /// </summary>
    struct GWFilterInfo
    {
        string m_MessageName;
        dSPACE.BusNavigator.Automation.Internal.IBnGWVariable m_MessageIDVariable;
        dSPACE.BusNavigator.Automation.Internal.IBnGWVariable m_FilterMaskVariable;
        dSPACE.BusNavigator.Automation.Internal.IBnGWVariable m_HitCounterVariable;
        dSPACE.BusNavigator.Automation.Internal.IBnGWVariable m_EnableSwitchVariable;
        dSPACE.BusNavigator.Automation.Internal.IBnGWVariable m_PDUSVariable;
        dSPACE.BusNavigator.Automation.Internal.IBnGWVariable m_SourceVariable;
        dSPACE.BusNavigator.Automation.Internal.IBnGWVariable m_PriorityVariable;
        string m_PDUFormat;
        public string PDUFormat
        {
            get { return m_PDUFormat; }
            set { m_PDUFormat = value; }
        }

        public string MessageName
        {
            get { return m_MessageName; }
            set { m_MessageName = value; }
        }

        public dSPACE.BusNavigator.Automation.Internal.IBnGWVariable MessageIDVariable
        {
            get { return m_MessageIDVariable; }
            set { m_MessageIDVariable = value; }
        }

        public dSPACE.BusNavigator.Automation.Internal.IBnGWVariable FilterMaskVariable
        {
            get { return m_FilterMaskVariable; }
            set { m_FilterMaskVariable = value; }
        }

        public dSPACE.BusNavigator.Automation.Internal.IBnGWVariable HitCounterVariable
        {
            get { return m_HitCounterVariable; }
            set { m_HitCounterVariable = value; }
        }

        public dSPACE.BusNavigator.Automation.Internal.IBnGWVariable EnableSwitchVariable
        {
            get { return m_EnableSwitchVariable; }
            set { m_EnableSwitchVariable = value; }
        }

        public dSPACE.BusNavigator.Automation.Internal.IBnGWVariable PDUSVariable
        {
            get { return m_PDUSVariable; }
            set { m_PDUSVariable = value; }
        }

        public dSPACE.BusNavigator.Automation.Internal.IBnGWVariable SourceVariable
        {
            get { return m_SourceVariable; }
            set { m_SourceVariable = value; }
        }

        public dSPACE.BusNavigator.Automation.Internal.IBnGWVariable PriorityVariable
        {
            get { return m_PriorityVariable; }
            set { m_PriorityVariable = value; }
        }
    }

    /// <summary>
    /// Also a mutable struct with copy semantics. default(MessageDetails) leaves all five strings
    /// null, so readers must expect null for any field that was never set.
    /// </summary>
    struct MessageDetails
    {
        string m_MessageName;
        /// <summary>
        /// This string corresponds to message name
        /// </summary>
        public string MessageName
        {
            get { return m_MessageName; }
            set { m_MessageName = value; }
        }
        string m_NWNodeName;
        /// <summary>
        /// Network node name of the message
        /// </summary>
        public string NWNodeName
        {
            get { return m_NWNodeName; }
            set { m_NWNodeName = value; }
        }
        string m_CommMatrixName;
        /// <summary>
        /// Comm matrix the message is associated to
        /// </summary>
        public string CommMatrixName
        {
            get { return m_CommMatrixName; }
            set { m_CommMatrixName = value; }
        }
        string m_DBCName;
        /// <summary>
        /// Database the message is associated to
        /// </summary>
        public string DBCName
        {
            get { return m_DBCName; }
            set { m_DBCName = value; }
        }
        string m_ControllerName;
        /// <summary>
        /// Controller the message is associated to
        /// </summary>
        public string ControllerName
        {
            get { return m_ControllerName; }
            set { m_ControllerName = value; }
        }
    }
}
