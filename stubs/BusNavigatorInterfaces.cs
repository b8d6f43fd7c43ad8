// Stand-in for dSPACE Bus Navigator's automation interfaces: not the real library. It declares only the
// types and members the plug-in uses (shared/host-api.md sections 0.1, 4 to 7 and 10), so that the plug-in
// compiles and runs against the plain classes of BusNavigatorModel.cs. The enum values are this stand-in's
// own choice; names that the plug-in uses for one meaning are aliases of one value (host-api section 6).

using System.Collections;

namespace dSPACE.Generic
{
    /// <summary>Keeps the namespace in the stand-ins' metadata (the plug-in only names it in a using line).</summary>
    public static class NamespaceAnchor
    {
    }
}

namespace dSPACE.TrcParserComponent
{
    /// <summary>Keeps the namespace in the stand-ins' metadata (the plug-in only names it in a using line).</summary>
    public static class NamespaceAnchor
    {
    }
}

namespace dSPACE.BusNavigatorInterfaces
{
    /// <summary>Keeps the namespace in the stand-ins' metadata (the plug-in only names it in a using line).</summary>
    public static class NamespaceAnchor
    {
    }
}

namespace ControlDesk.CANDataBaseInterfaceLayers
{
    /// <summary>Keeps the namespace in the stand-ins' metadata (the plug-in only names it in a using line).</summary>
    public static class NamespaceAnchor
    {
    }
}

namespace dSPACE.BusNavigator
{
    using dSPACE.BusNavigator.Internal;

    /// <summary>The Bus Navigator document; here only the error handler the host sets.</summary>
    public static class BusConfigurationDocument
    {
        /// <summary>The error handler of the bus configuration; the host sets it.</summary>
        public static IBnErrorHandler ErrorHandler { get; set; }
    }
}

namespace dSPACE.BusNavigator.Internal
{
    /// <summary>Severity of a reported error.</summary>
    public enum Severity
    {
        Error,
        Warning
    }

    /// <summary>How an error is shown.</summary>
    public enum DialogFormat
    {
        Message,
        Warning,
        Modal
    }

    /// <summary>Receives the errors the layout generator reports.</summary>
    public interface IBnErrorHandler
    {
        void Show(int errorId, Severity severity, DialogFormat format, string[] args);

        void AddToLogFile(int errorId, Severity severity, string[] args);
    }

    /// <summary>Reads and writes the target's variables by TRC path.</summary>
    public interface IBnValueAccess
    {
        bool ReadValue(out object value, string variablePath);

        void WriteValue(object value, string variablePath);
    }

    /// <summary>The ControlDesk part of the layout generator interface (implemented by the plug-in).</summary>
    public interface IControlDeskLayoutGenerator
    {
        void SaveExistingLayouts(string BusConfigurationName);

        void LoadLayoutsForConfig(string BusConfigurationName);

        void SetErrorHandler(IBnErrorHandler ErrorHandler);
    }
}

namespace dSPACE.BusNavigator.Automation
{
    /// <summary>Direction of a message. TX and RX are declared first, so that ToString gives them.</summary>
    public enum Direction
    {
        TX = 0,
        RX = 1,
        Tx = TX,
        Outbound = TX,
        Direction_Tx = TX,
        Rx = RX,
        Input = RX,
        Receive = RX,
        TxDesired = 2
    }

    /// <summary>Bus protocol of a message.</summary>
    public enum ProtocolType
    {
        CAN = 0,
        J1939 = 1,
        Lin = 2
    }

    /// <summary>Kind of a message.</summary>
    public enum MessageType
    {
        Static = 0,
        Capture = 1,
        StaticCAN_Error = 2,
        Spn = 3,
        FreeRaw = 4,
        Raw = 5,
        Receive = 6,
        Transmit = 7,
        On_Line = 8,
        SAEJ1939 = 9,
        FixedLength = 10,
        DiagnosticFrame = 11,
        LINErrorFrame = 12,
        LIN_Sporadic_Msg = 13,
        LIN_Sporadic_Event_Msg = 14,
        BnMessageTypeSent = 15,
        BnMessageTypeReceived1 = 16,
        BnMessageTypeReceived2 = 17,
        MessageType_Unknown = 18
    }
}

namespace dSPACE.BusNavigator.Automation.Internal
{
    using dSPACE.BusNavigator.Automation;

    /// <summary>The layout generator interface Bus Navigator calls (implemented by the plug-in).</summary>
    public interface IBnLayoutGenerator
    {
        void HideRXView(object Item);

        void HideTXView(object Item);

        bool HideView(object Item);

        void ShowRXView(object Item);

        void ShowTXView(object Item);

        bool ShowView(object Item);

        bool IsRXViewAvailable(object Item);

        bool IsTXViewAvailable(object Item);

        bool IsViewAvailable(object Item);

        bool IsRXViewVisible(object Item);

        bool IsTXViewVisible(object Item);

        bool IsViewVisible(object Item);

        void UpdateRXView(object Item);

        void UpdateTXView(object Item);

        bool UpdateView(object Item);
    }

    // ---- Messages ----

    /// <summary>A bus message (CAN, J1939, EX or LIN).</summary>
    public interface IBnMessage
    {
        string Name { get; }

        int ID { get; }

        MessageType MessageType { get; }

        ProtocolType ProtocolType { get; }

        Direction Direction { get; }

        bool Configured { get; }

        object Parent { get; }

        IBnPhysicalSignals PhysicalSignals { get; }

        string RXLayoutName { get; set; }

        string TXLayoutName { get; set; }

        IBnStrings SendECU { get; }

        IBnStrings RECUs { get; }

        int Length { get; }

        IBnDataSources CheckSumAlgorithm { get; }

        bool IsEnableRXReadOnlyRawBytes { get; }

        bool IsEnableTXReadOnlyRawBytes { get; }

        bool IsEnableTXReadWriteRawBytes { get; }
    }

    /// <summary>A CAN, J1939 or EX message.</summary>
    public interface IBnCANMessage : IBnMessage
    {
        IBnCANMessageVariableInfo RXVariableInfo { get; }

        IBnCANMessageVariableInfo TXVariableInfo { get; }

        IBnCANPhysicalSignal ModeSignal { get; }

        IBnVariable FreeRawMessagePath { get; }

        int J1939PDU { get; }

        string Modes { get; }

        IBnStrings VariationSwitch { get; }
    }

    /// <summary>A LIN frame.</summary>
    public interface IBnLINMessage : IBnMessage
    {
        IBnLINMessageVariableInfo RXVariableInfo { get; }

        IBnLINMessageVariableInfo TXVariableInfo { get; }

        IBnDataSources DynamicAlgorithm { get; }
    }

    /// <summary>Messages of a matrix or channel.</summary>
    public interface IBnMessages : IEnumerable
    {
        int Count { get; }

        object Item(int index);
    }

    /// <summary>A raw signal of a message.</summary>
    public interface IBnMessageRawSignal
    {
        object Parent { get; }
    }

    // ---- Message variable infos ----

    /// <summary>Variables of a message common to CAN and LIN.</summary>
    public interface IBnMessageVariableInfo
    {
        IBnVariable CRC { get; }

        IBnVariable CRCAlg { get; }

        IBnVariable CRCDyAlg { get; }

        IBnVariable CRCDyCnt { get; }

        IBnVariable CRCSw { get; }

        IBnVariable DeltaTime { get; }

        IBnVariable En { get; }

        IBnVariable MsgLen { get; }

        IBnVariable MsgLenDynCd { get; }

        IBnVariable MsgLenDynVal { get; }

        IBnVariables RawBytes { get; }

        IBnVariable Switch { get; }

        IBnVariable Time { get; }

        IBnVariable Tout { get; }
    }

    /// <summary>Variables of a CAN message.</summary>
    public interface IBnCANMessageVariableInfo : IBnMessageVariableInfo
    {
        IBnVariable AdjustPrio { get; }

        IBnVariable AdjustPrioSwitch { get; }

        IBnVariable BaseTime { get; }

        IBnVariable CCPostCRC { get; }

        IBnVariable CCPreCRC { get; }

        IBnVariable CEn { get; }

        IBnVariable Counter { get; }

        IBnVariable CycleTime { get; }

        IBnVariable Cyclic { get; }

        IBnVariable DNIDX { get; }

        IBnVariable DPPF { get; }

        IBnVariable Delay { get; }

        IBnVariable ID { get; }

        IBnVariable IDSwitch { get; }

        IBnVariable Kout { get; }

        IBnVariable MessageECUEnable { get; }

        IBnVariable PGN { get; }

        IBnVariable PS { get; }

        IBnVariable Prio { get; }

        IBnVariable SA { get; }

        IBnVariable SNIDX { get; }

        IBnVariable StdID { get; }

        IBnVariable UTime { get; }

        IBnVariable UTimeNum { get; }

        IBnVariable Var { get; }
    }

    /// <summary>Variables of a LIN frame.</summary>
    public interface IBnLINMessageVariableInfo : IBnMessageVariableInfo
    {
        IBnVariable DLCSetpoint { get; }
    }

    // ---- Signals ----

    /// <summary>A physical signal of a message.</summary>
    public interface IBnPhysicalSignal
    {
        string Name { get; }

        string Unit { get; }

        object Parent { get; }

        int Length { get; }

        int StartBit { get; }

        int SignalStartBit { get; }

        double Min { get; }

        double Max { get; }

        double Offset { get; }

        bool IsDatabaseInfoPresent { get; }

        bool IsConstanstInputEnabled { get; }

        bool IsDynamicValueEnabled { get; }

        bool IsErrorEnabled { get; }

        bool IsDataSourceSelectionEnabled { get; }

        IBnDataSources DataSources { get; }
    }

    /// <summary>A physical signal of a CAN message.</summary>
    public interface IBnCANPhysicalSignal : IBnPhysicalSignal
    {
        IBnCANPhysicalSignalVariableInfo RXVariableInfo { get; }

        IBnCANPhysicalSignalVariableInfo TXVariableInfo { get; }

        int Type { get; }

        int ModeIndex { get; }

        int ByteLayout { get; }

        int DataType { get; }

        double Factor { get; }

        double IniVal { get; }

        double SgnErrorValue { get; }

        double absMin { get; }

        double absMax { get; }

        bool IsCRCSignal { get; }

        bool IsGatewayEnabled { get; }

        IBnPhysicalSignalVNPairs ValueNamePairs { get; }
    }

    /// <summary>A physical signal of a LIN frame.</summary>
    public interface IBnLINPhysicalSignal : IBnPhysicalSignal
    {
        IBnPhysicalSignalVariableInfo RXVariableInfo { get; }

        IBnPhysicalSignalVariableInfo TXVariableInfo { get; }
    }

    /// <summary>Signals of a message.</summary>
    public interface IBnPhysicalSignals : IEnumerable
    {
        int Count { get; }

        object Item(int index);
    }

    /// <summary>Variables of a signal.</summary>
    public interface IBnPhysicalSignalVariableInfo
    {
        IBnVariable Constant { get; }

        IBnVariable DynamicValue { get; }

        IBnVariable DynamicValueCountdown { get; }

        IBnVariable Switch { get; }
    }

    /// <summary>Variables of a CAN signal.</summary>
    public interface IBnCANPhysicalSignalVariableInfo : IBnPhysicalSignalVariableInfo
    {
        IBnVariable GW { get; }

        IBnVariable GWSw { get; }
    }

    /// <summary>Value-name pairs of a signal.</summary>
    public interface IBnPhysicalSignalVNPairs : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>A value with a name (a signal's text table entry).</summary>
    public interface IBnPhysicalSignalVNPair
    {
        string Name { get; }

        double Value { get; }
    }

    // ---- Variables, strings, data sources ----

    /// <summary>A variable of the target.</summary>
    public interface IBnVariable
    {
        string TrcPath { get; }

        string DisplayName { get; }

        string Type { get; }

        string Name { get; }

        bool Tunable { get; }

        IBnCompuScale CompuScale { get; }
    }

    /// <summary>Limits of a variable.</summary>
    public interface IBnCompuScale
    {
        double LowerLimit { get; }

        double UpperLimit { get; }
    }

    /// <summary>A variable that holds variables (the raw bytes of a message).</summary>
    public interface IBnVariables : IBnVariable, IEnumerable
    {
        int Count { get; }

        IBnVariable Item(int index);
    }

    /// <summary>A list of strings.</summary>
    public interface IBnStrings : IEnumerable
    {
        int Count { get; }

        string Item(int index);
    }

    /// <summary>A data source (or checksum algorithm) with its value.</summary>
    public interface IBnDataSource
    {
        string Name { get; }

        double Value { get; }
    }

    /// <summary>Data sources.</summary>
    public interface IBnDataSources : IEnumerable
    {
        int Count { get; }
    }

    // ---- Topology ----

    /// <summary>A channel of a network node.</summary>
    public interface IBnChannel
    {
        object Parent { get; }

        IBnMessages BusMessages { get; }
    }

    /// <summary>Channels of a network node.</summary>
    public interface IBnChannels : IEnumerable
    {
        int Count { get; }

        IBnChannel Item(int index);
    }

    /// <summary>A network node (ECU) of a communication matrix.</summary>
    public interface IBnNetworkNode
    {
        string Name { get; }

        object Parent { get; }

        bool IsMaster { get; }

        int NetworkNodeIndex { get; }

        IBnChannels Channels { get; }

        IBnNetworkNodeVariableInfo VariableInfo { get; }
    }

    /// <summary>Variables of a network node.</summary>
    public interface IBnNetworkNodeVariableInfo
    {
        IBnVariable ECUEnable { get; }
    }

    /// <summary>Network nodes of a communication matrix.</summary>
    public interface IBnNetworkNodes : IEnumerable
    {
        int Count { get; }

        IBnNetworkNode Item(int index);
    }

    /// <summary>A communication matrix (a bus database) on a controller.</summary>
    public interface IBnCommunicationMatrix
    {
        string Name { get; }

        object Parent { get; }

        string SourceDBCFile { get; }

        string StatusLayoutName { get; set; }

        bool IsGatewayEnabled { get; }

        double VariationValue { get; }

        IBnNetworkNodes NetworkNodes { get; }

        IBnMessages BusMessages { get; }

        IBnCommunicationMatrixVariableInfo VariableInfo { get; }
    }

    /// <summary>Variables of a communication matrix.</summary>
    public interface IBnCommunicationMatrixVariableInfo
    {
        IBnVariable GlobalEnable { get; }

        IBnVariable GlobalEnableTx { get; }

        IBnVariable VariationRead { get; }
    }

    /// <summary>A bus controller.</summary>
    public interface IBnController
    {
        string Name { get; }

        int UniqueID { get; }
    }

    // ---- Gateway ----

    /// <summary>A gateway between two controllers.</summary>
    public interface IBnGateway
    {
        string Name { get; }

        string GatewayLayoutName { get; set; }

        IBnGWController GWController1 { get; }

        IBnGWController GWController2 { get; }
    }

    /// <summary>One side of a gateway.</summary>
    public interface IBnGWController
    {
        IBnGWCommunicationMatrix GWCommunicationMatrix { get; }
    }

    /// <summary>The communication matrix of one gateway side.</summary>
    public interface IBnGWCommunicationMatrix
    {
        IBnGWNetworkNodes GWNetworkNodes { get; }

        IBnCommunicationMatrix CommunicationMatrix { get; }
    }

    /// <summary>Network nodes of one gateway side.</summary>
    public interface IBnGWNetworkNodes : IEnumerable
    {
    }

    /// <summary>A network node of one gateway side.</summary>
    public interface IBnGWNetworkNode
    {
        string Name { get; }

        int Address { get; }

        IBnGWFilters GWFilters { get; }
    }

    /// <summary>Filters of a gateway network node: IBnGWCANFilter or IBnGWJ1939Filter items.</summary>
    public interface IBnGWFilters
    {
        int Count { get; }

        object Item(int index);
    }

    /// <summary>A CAN gateway filter.</summary>
    public interface IBnGWCANFilter
    {
        string MessageName { get; }

        IBnGWVariable EnableSwitchVariable { get; }

        IBnGWVariable FilterMaskVariable { get; }

        IBnGWVariable HitCounterVariable { get; }

        IBnGWVariable MessageIDVariable { get; }
    }

    /// <summary>A J1939 gateway filter.</summary>
    public interface IBnGWJ1939Filter
    {
        string MessageName { get; }

        string PDUFormat { get; }

        IBnGWVariable EnableSwitchVariable { get; }

        IBnGWVariable FilterMaskVariable { get; }

        IBnGWVariable HitCounterVariable { get; }

        IBnGWVariable MessageIDVariable { get; }

        IBnGWVariable PDU_SVariable { get; }

        IBnGWVariable PriorityVariable { get; }

        IBnGWVariable SourceVariable { get; }
    }

    /// <summary>A gateway variable.</summary>
    public interface IBnGWVariable
    {
        string Name { get; }

        string TRCPath { get; }
    }
}
