// Stand-in for the objects dSPACE Bus Navigator hands to the layout generator: not the real library.
// Plain classes implementing the interfaces of BusNavigatorInterfaces.cs, filled by a host from a bus
// description file: BusDescription.Load(path) reads the file with XmlSerializer and sets the Parent links
// from the nesting. Public properties are what the file holds (concrete classes, List<T>); interface
// members of other types are implemented explicitly on top of them. Also here: VariableStore (the target's
// variables, IBnValueAccess) and ConsoleErrorHandler (IBnErrorHandler).

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Internal;

namespace HostStandIns.BusModel
{
    // ---- Root and loader ----

    /// <summary>Root of a bus description file: the controllers and the gateways.</summary>
    [XmlRoot("BusDescription")]
    public class BusDescription
    {
        [XmlElement("Controller")]
        public List<BnController> Controllers { get; set; } = new List<BnController>();

        [XmlElement("Gateway")]
        public List<BnGateway> Gateways { get; set; } = new List<BnGateway>();

        /// <summary>Reads a bus description file and sets the parents (see SetParents).</summary>
        public static BusDescription Load(string path)
        {
            BusDescription description;
            using (FileStream stream = File.OpenRead(path))
            {
                description = (BusDescription)new XmlSerializer(typeof(BusDescription)).Deserialize(stream);
            }
            description.SetParents();
            return description;
        }

        /// <summary>
        /// Sets every Parent from the nesting (matrix -> controller, node -> matrix, channel -> node,
        /// message -> matrix or channel, signal -> message), checks the mode signal names and resolves each
        /// gateway matrix's CommunicationMatrixName (within ControllerName when given).
        /// </summary>
        public void SetParents()
        {
            foreach (BnController controller in Controllers)
            {
                foreach (BnCommunicationMatrix matrix in controller.CommunicationMatrices)
                {
                    matrix.Parent = controller;
                    SetMessageParents(matrix.BusMessages, matrix);
                    foreach (BnNetworkNode node in matrix.NetworkNodes)
                    {
                        node.Parent = matrix;
                        foreach (BnChannel channel in node.Channels)
                        {
                            channel.Parent = node;
                            SetMessageParents(channel.BusMessages, channel);
                        }
                    }
                }
            }
            foreach (BnGateway gateway in Gateways)
            {
                ResolveMatrix(gateway.GWController1);
                ResolveMatrix(gateway.GWController2);
            }
        }

        private static void SetMessageParents(List<BnMessage> messages, object parent)
        {
            foreach (BnMessage message in messages)
            {
                message.Parent = parent;
                foreach (BnPhysicalSignal signal in message.PhysicalSignals)
                {
                    signal.Parent = message;
                }
                BnCANMessage canMessage = message as BnCANMessage;
                if (canMessage != null && !string.IsNullOrEmpty(canMessage.ModeSignalName))
                {
                    BnPhysicalSignal modeSignal = (BnPhysicalSignal)((IBnCANMessage)canMessage).ModeSignal;
                    if (modeSignal == null)
                    {
                        throw new InvalidDataException("Message " + message.Name + ": no signal named " + canMessage.ModeSignalName);
                    }
                    modeSignal.Type = dSPACE.CanCodingLib.DBCSignals.ModeSignalType;
                }
            }
        }

        private void ResolveMatrix(BnGWController gwController)
        {
            if (gwController == null || gwController.GWCommunicationMatrix == null ||
                string.IsNullOrEmpty(gwController.GWCommunicationMatrix.CommunicationMatrixName))
            {
                return;
            }
            BnGWCommunicationMatrix gwMatrix = gwController.GWCommunicationMatrix;
            gwMatrix.CommunicationMatrix = Controllers
                .Where(c => string.IsNullOrEmpty(gwController.ControllerName) || c.Name == gwController.ControllerName)
                .SelectMany(c => c.CommunicationMatrices)
                .FirstOrDefault(m => m.Name == gwMatrix.CommunicationMatrixName);
            if (gwMatrix.CommunicationMatrix == null)
            {
                throw new InvalidDataException("Gateway: no communication matrix " + gwMatrix.CommunicationMatrixName +
                                               " on controller " + gwController.ControllerName);
            }
        }
    }

    // ---- Collections (read-only views of the lists) ----

    /// <summary>Read-only view of a list, for the collection interfaces whose items are returned as object.</summary>
    public class BnItems<T> : IBnMessages, IBnPhysicalSignals, IBnGWFilters, IBnDataSources, IBnPhysicalSignalVNPairs, IBnGWNetworkNodes
    {
        private readonly IList<T> m_items;

        public BnItems(IList<T> items)
        {
            m_items = items ?? new List<T>();
        }

        public int Count => m_items.Count;

        public object Item(int index) => m_items[index];

        public IEnumerator GetEnumerator() => m_items.GetEnumerator();

        protected T Get(int index) => m_items[index];
    }

    /// <summary>Network nodes of a matrix.</summary>
    public class BnNetworkNodeItems : BnItems<BnNetworkNode>, IBnNetworkNodes
    {
        public BnNetworkNodeItems(IList<BnNetworkNode> items) : base(items)
        {
        }

        IBnNetworkNode IBnNetworkNodes.Item(int index) => Get(index);
    }

    /// <summary>Channels of a network node.</summary>
    public class BnChannelItems : BnItems<BnChannel>, IBnChannels
    {
        public BnChannelItems(IList<BnChannel> items) : base(items)
        {
        }

        IBnChannel IBnChannels.Item(int index) => Get(index);
    }

    /// <summary>A list of strings.</summary>
    public class BnStringItems : BnItems<string>, IBnStrings
    {
        public BnStringItems(IList<string> items) : base(items)
        {
        }

        string IBnStrings.Item(int index) => Get(index);
    }

    /// <summary>The raw byte variables of a message, which is itself a variable (BnRawBytes).</summary>
    public class BnVariableItems : BnItems<BnVariable>, IBnVariables
    {
        private readonly BnRawBytes m_owner;

        public BnVariableItems(BnRawBytes owner) : base(owner.Variables)
        {
            m_owner = owner;
        }

        IBnVariable IBnVariables.Item(int index) => Get(index);

        string IBnVariable.TrcPath => m_owner.TrcPath;

        string IBnVariable.DisplayName => m_owner.DisplayName;

        string IBnVariable.Type => m_owner.Type;

        string IBnVariable.Name => m_owner.Name;

        bool IBnVariable.Tunable => m_owner.Tunable;

        IBnCompuScale IBnVariable.CompuScale => m_owner.CompuScale;
    }

    // ---- Variables ----

    /// <summary>A variable of the target.</summary>
    public class BnVariable : IBnVariable
    {
        [XmlAttribute]
        public string TrcPath { get; set; }

        [XmlAttribute]
        public string DisplayName { get; set; }

        /// <summary>"Input", "Display", "INPORT", "TRC", "BOTH" ... as the plug-in compares it.</summary>
        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool Tunable { get; set; }

        public BnCompuScale CompuScale { get; set; }

        IBnCompuScale IBnVariable.CompuScale => CompuScale;
    }

    /// <summary>Limits of a variable.</summary>
    public class BnCompuScale : IBnCompuScale
    {
        [XmlAttribute]
        public double LowerLimit { get; set; }

        [XmlAttribute]
        public double UpperLimit { get; set; }
    }

    /// <summary>The raw bytes variable of a message and its byte variables.</summary>
    public class BnRawBytes : BnVariable
    {
        [XmlElement("Variable")]
        public List<BnVariable> Variables { get; set; } = new List<BnVariable>();
    }

    /// <summary>A named value: a data source, a checksum algorithm or a signal's value-name pair.</summary>
    public class BnNameValue : IBnDataSource, IBnPhysicalSignalVNPair
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public double Value { get; set; }
    }

    // ---- Topology ----

    /// <summary>A bus controller with its communication matrices.</summary>
    public class BnController : IBnController
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int UniqueID { get; set; }

        [XmlElement("CommunicationMatrix")]
        public List<BnCommunicationMatrix> CommunicationMatrices { get; set; } = new List<BnCommunicationMatrix>();
    }

    /// <summary>A communication matrix: network nodes and messages.</summary>
    public class BnCommunicationMatrix : IBnCommunicationMatrix
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string SourceDBCFile { get; set; }

        [XmlAttribute]
        public bool IsGatewayEnabled { get; set; }

        [XmlAttribute]
        public double VariationValue { get; set; }

        /// <summary>The controller.</summary>
        [XmlIgnore]
        public object Parent { get; set; }

        [XmlIgnore]
        public string StatusLayoutName { get; set; }

        public BnCommunicationMatrixVariableInfo VariableInfo { get; set; }

        [XmlElement("NetworkNode")]
        public List<BnNetworkNode> NetworkNodes { get; set; } = new List<BnNetworkNode>();

        [XmlElement("Message", typeof(BnCANMessage))]
        [XmlElement("LINMessage", typeof(BnLINMessage))]
        public List<BnMessage> BusMessages { get; set; } = new List<BnMessage>();

        IBnNetworkNodes IBnCommunicationMatrix.NetworkNodes => new BnNetworkNodeItems(NetworkNodes);

        IBnMessages IBnCommunicationMatrix.BusMessages => new BnItems<BnMessage>(BusMessages);

        IBnCommunicationMatrixVariableInfo IBnCommunicationMatrix.VariableInfo => VariableInfo;
    }

    /// <summary>Variables of a communication matrix.</summary>
    public class BnCommunicationMatrixVariableInfo : IBnCommunicationMatrixVariableInfo
    {
        public BnVariable GlobalEnable { get; set; }

        public BnVariable GlobalEnableTx { get; set; }

        public BnVariable VariationRead { get; set; }

        IBnVariable IBnCommunicationMatrixVariableInfo.GlobalEnable => GlobalEnable;

        IBnVariable IBnCommunicationMatrixVariableInfo.GlobalEnableTx => GlobalEnableTx;

        IBnVariable IBnCommunicationMatrixVariableInfo.VariationRead => VariationRead;
    }

    /// <summary>A network node (ECU) with its channels.</summary>
    public class BnNetworkNode : IBnNetworkNode
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int NetworkNodeIndex { get; set; }

        [XmlAttribute]
        public bool IsMaster { get; set; }

        /// <summary>The communication matrix.</summary>
        [XmlIgnore]
        public object Parent { get; set; }

        public BnNetworkNodeVariableInfo VariableInfo { get; set; }

        [XmlElement("Channel")]
        public List<BnChannel> Channels { get; set; } = new List<BnChannel>();

        IBnChannels IBnNetworkNode.Channels => new BnChannelItems(Channels);

        IBnNetworkNodeVariableInfo IBnNetworkNode.VariableInfo => VariableInfo;
    }

    /// <summary>Variables of a network node.</summary>
    public class BnNetworkNodeVariableInfo : IBnNetworkNodeVariableInfo
    {
        public BnVariable ECUEnable { get; set; }

        IBnVariable IBnNetworkNodeVariableInfo.ECUEnable => ECUEnable;
    }

    /// <summary>A channel of a network node with its messages.</summary>
    public class BnChannel : IBnChannel
    {
        /// <summary>The network node.</summary>
        [XmlIgnore]
        public object Parent { get; set; }

        [XmlElement("Message", typeof(BnCANMessage))]
        [XmlElement("LINMessage", typeof(BnLINMessage))]
        public List<BnMessage> BusMessages { get; set; } = new List<BnMessage>();

        IBnMessages IBnChannel.BusMessages => new BnItems<BnMessage>(BusMessages);
    }

    // ---- Messages ----

    /// <summary>What CAN and LIN messages share.</summary>
    public abstract class BnMessage : IBnMessage
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int ID { get; set; }

        [XmlAttribute]
        public int Length { get; set; }

        [XmlAttribute]
        public MessageType MessageType { get; set; }

        [XmlAttribute]
        public ProtocolType ProtocolType { get; set; }

        [XmlAttribute]
        public Direction Direction { get; set; }

        [XmlAttribute]
        public bool Configured { get; set; } = true;

        [XmlAttribute]
        public bool IsEnableRXReadOnlyRawBytes { get; set; }

        [XmlAttribute]
        public bool IsEnableTXReadOnlyRawBytes { get; set; }

        [XmlAttribute]
        public bool IsEnableTXReadWriteRawBytes { get; set; }

        /// <summary>The communication matrix or the channel.</summary>
        [XmlIgnore]
        public object Parent { get; set; }

        [XmlIgnore]
        public string RXLayoutName { get; set; }

        [XmlIgnore]
        public string TXLayoutName { get; set; }

        [XmlArrayItem("ECU")]
        public List<string> SendECU { get; set; } = new List<string>();

        [XmlArrayItem("ECU")]
        public List<string> RECUs { get; set; } = new List<string>();

        [XmlArrayItem("Algorithm")]
        public List<BnNameValue> CheckSumAlgorithm { get; set; } = new List<BnNameValue>();

        public BnMessageVariableInfo RXVariableInfo { get; set; }

        public BnMessageVariableInfo TXVariableInfo { get; set; }

        [XmlElement("Signal")]
        public List<BnPhysicalSignal> PhysicalSignals { get; set; } = new List<BnPhysicalSignal>();

        IBnPhysicalSignals IBnMessage.PhysicalSignals => PhysicalSignals == null ? null : new BnItems<BnPhysicalSignal>(PhysicalSignals);

        IBnStrings IBnMessage.SendECU => new BnStringItems(SendECU);

        IBnStrings IBnMessage.RECUs => new BnStringItems(RECUs);

        IBnDataSources IBnMessage.CheckSumAlgorithm => new BnItems<BnNameValue>(CheckSumAlgorithm);
    }

    /// <summary>A CAN, J1939 or EX message.</summary>
    public class BnCANMessage : BnMessage, IBnCANMessage
    {
        /// <summary>Name of the signal (of this message) that selects the mode; empty when none.</summary>
        [XmlAttribute]
        public string ModeSignalName { get; set; }

        /// <summary>The mode values, separated by ','.</summary>
        [XmlAttribute]
        public string Modes { get; set; }

        [XmlAttribute]
        public int J1939PDU { get; set; }

        public BnVariable FreeRawMessagePath { get; set; }

        [XmlArrayItem("Switch")]
        public List<string> VariationSwitch { get; set; } = new List<string>();

        IBnCANMessageVariableInfo IBnCANMessage.RXVariableInfo => RXVariableInfo;

        IBnCANMessageVariableInfo IBnCANMessage.TXVariableInfo => TXVariableInfo;

        IBnCANPhysicalSignal IBnCANMessage.ModeSignal =>
            string.IsNullOrEmpty(ModeSignalName) ? null : PhysicalSignals.FirstOrDefault(s => s.Name == ModeSignalName);

        IBnVariable IBnCANMessage.FreeRawMessagePath => FreeRawMessagePath;

        IBnStrings IBnCANMessage.VariationSwitch => new BnStringItems(VariationSwitch);
    }

    /// <summary>A LIN frame.</summary>
    public class BnLINMessage : BnMessage, IBnLINMessage
    {
        [XmlArrayItem("Algorithm")]
        public List<BnNameValue> DynamicAlgorithm { get; set; } = new List<BnNameValue>();

        IBnLINMessageVariableInfo IBnLINMessage.RXVariableInfo => RXVariableInfo;

        IBnLINMessageVariableInfo IBnLINMessage.TXVariableInfo => TXVariableInfo;

        IBnDataSources IBnLINMessage.DynamicAlgorithm => new BnItems<BnNameValue>(DynamicAlgorithm);
    }

    /// <summary>The RX or TX variables of a message (CAN or LIN); absent ones are null.</summary>
    public class BnMessageVariableInfo : IBnCANMessageVariableInfo, IBnLINMessageVariableInfo
    {
        public BnVariable CRC { get; set; }

        public BnVariable CRCAlg { get; set; }

        public BnVariable CRCDyAlg { get; set; }

        public BnVariable CRCDyCnt { get; set; }

        public BnVariable CRCSw { get; set; }

        public BnVariable DeltaTime { get; set; }

        public BnVariable En { get; set; }

        public BnVariable MsgLen { get; set; }

        public BnVariable MsgLenDynCd { get; set; }

        public BnVariable MsgLenDynVal { get; set; }

        public BnRawBytes RawBytes { get; set; }

        public BnVariable Switch { get; set; }

        public BnVariable Time { get; set; }

        public BnVariable Tout { get; set; }

        public BnVariable AdjustPrio { get; set; }

        public BnVariable AdjustPrioSwitch { get; set; }

        public BnVariable BaseTime { get; set; }

        public BnVariable CCPostCRC { get; set; }

        public BnVariable CCPreCRC { get; set; }

        public BnVariable CEn { get; set; }

        public BnVariable Counter { get; set; }

        public BnVariable CycleTime { get; set; }

        public BnVariable Cyclic { get; set; }

        public BnVariable DNIDX { get; set; }

        public BnVariable DPPF { get; set; }

        public BnVariable Delay { get; set; }

        public BnVariable ID { get; set; }

        public BnVariable IDSwitch { get; set; }

        public BnVariable Kout { get; set; }

        public BnVariable MessageECUEnable { get; set; }

        public BnVariable PGN { get; set; }

        public BnVariable PS { get; set; }

        public BnVariable Prio { get; set; }

        public BnVariable SA { get; set; }

        public BnVariable SNIDX { get; set; }

        public BnVariable StdID { get; set; }

        public BnVariable UTime { get; set; }

        public BnVariable UTimeNum { get; set; }

        public BnVariable Var { get; set; }

        public BnVariable DLCSetpoint { get; set; }

        IBnVariable IBnMessageVariableInfo.CRC => CRC;

        IBnVariable IBnMessageVariableInfo.CRCAlg => CRCAlg;

        IBnVariable IBnMessageVariableInfo.CRCDyAlg => CRCDyAlg;

        IBnVariable IBnMessageVariableInfo.CRCDyCnt => CRCDyCnt;

        IBnVariable IBnMessageVariableInfo.CRCSw => CRCSw;

        IBnVariable IBnMessageVariableInfo.DeltaTime => DeltaTime;

        IBnVariable IBnMessageVariableInfo.En => En;

        IBnVariable IBnMessageVariableInfo.MsgLen => MsgLen;

        IBnVariable IBnMessageVariableInfo.MsgLenDynCd => MsgLenDynCd;

        IBnVariable IBnMessageVariableInfo.MsgLenDynVal => MsgLenDynVal;

        IBnVariables IBnMessageVariableInfo.RawBytes => RawBytes == null ? null : new BnVariableItems(RawBytes);

        IBnVariable IBnMessageVariableInfo.Switch => Switch;

        IBnVariable IBnMessageVariableInfo.Time => Time;

        IBnVariable IBnMessageVariableInfo.Tout => Tout;

        IBnVariable IBnCANMessageVariableInfo.AdjustPrio => AdjustPrio;

        IBnVariable IBnCANMessageVariableInfo.AdjustPrioSwitch => AdjustPrioSwitch;

        IBnVariable IBnCANMessageVariableInfo.BaseTime => BaseTime;

        IBnVariable IBnCANMessageVariableInfo.CCPostCRC => CCPostCRC;

        IBnVariable IBnCANMessageVariableInfo.CCPreCRC => CCPreCRC;

        IBnVariable IBnCANMessageVariableInfo.CEn => CEn;

        IBnVariable IBnCANMessageVariableInfo.Counter => Counter;

        IBnVariable IBnCANMessageVariableInfo.CycleTime => CycleTime;

        IBnVariable IBnCANMessageVariableInfo.Cyclic => Cyclic;

        IBnVariable IBnCANMessageVariableInfo.DNIDX => DNIDX;

        IBnVariable IBnCANMessageVariableInfo.DPPF => DPPF;

        IBnVariable IBnCANMessageVariableInfo.Delay => Delay;

        IBnVariable IBnCANMessageVariableInfo.ID => ID;

        IBnVariable IBnCANMessageVariableInfo.IDSwitch => IDSwitch;

        IBnVariable IBnCANMessageVariableInfo.Kout => Kout;

        IBnVariable IBnCANMessageVariableInfo.MessageECUEnable => MessageECUEnable;

        IBnVariable IBnCANMessageVariableInfo.PGN => PGN;

        IBnVariable IBnCANMessageVariableInfo.PS => PS;

        IBnVariable IBnCANMessageVariableInfo.Prio => Prio;

        IBnVariable IBnCANMessageVariableInfo.SA => SA;

        IBnVariable IBnCANMessageVariableInfo.SNIDX => SNIDX;

        IBnVariable IBnCANMessageVariableInfo.StdID => StdID;

        IBnVariable IBnCANMessageVariableInfo.UTime => UTime;

        IBnVariable IBnCANMessageVariableInfo.UTimeNum => UTimeNum;

        IBnVariable IBnCANMessageVariableInfo.Var => Var;

        IBnVariable IBnLINMessageVariableInfo.DLCSetpoint => DLCSetpoint;
    }

    // ---- Signals ----

    /// <summary>A physical signal of a CAN or LIN message.</summary>
    public class BnPhysicalSignal : IBnCANPhysicalSignal, IBnLINPhysicalSignal
    {
        private int m_signalStartBit = -1;

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        [XmlAttribute]
        public int StartBit { get; set; }

        /// <summary>The start bit the signal coder gets (DBC convention); StartBit when not set.</summary>
        [XmlAttribute]
        public int SignalStartBit
        {
            get { return m_signalStartBit < 0 ? StartBit : m_signalStartBit; }
            set { m_signalStartBit = value; }
        }

        [XmlAttribute]
        public int Length { get; set; }

        /// <summary>Byte order, as dSPACE.CanCodingLib.Constants.SignalType: 0 Motorola, 1 Intel.</summary>
        [XmlAttribute]
        public int ByteLayout { get; set; }

        /// <summary>0 unsigned, 1 signed (see CanCodingLib.cs).</summary>
        [XmlAttribute]
        public int DataType { get; set; }

        [XmlAttribute]
        public int Type { get; set; }

        [XmlAttribute]
        public double Factor { get; set; } = 1.0;

        [XmlAttribute]
        public double Offset { get; set; }

        [XmlAttribute]
        public double Min { get; set; }

        [XmlAttribute]
        public double Max { get; set; }

        [XmlAttribute]
        public double absMin { get; set; }

        [XmlAttribute]
        public double absMax { get; set; }

        [XmlAttribute]
        public double IniVal { get; set; }

        [XmlAttribute]
        public double SgnErrorValue { get; set; }

        /// <summary>-1 for a signal that does not depend on the mode.</summary>
        [XmlAttribute]
        public int ModeIndex { get; set; } = -1;

        [XmlAttribute]
        public bool IsDatabaseInfoPresent { get; set; } = true;

        [XmlAttribute]
        public bool IsConstanstInputEnabled { get; set; }

        [XmlAttribute]
        public bool IsDynamicValueEnabled { get; set; }

        [XmlAttribute]
        public bool IsErrorEnabled { get; set; }

        [XmlAttribute]
        public bool IsDataSourceSelectionEnabled { get; set; }

        [XmlAttribute]
        public bool IsGatewayEnabled { get; set; }

        [XmlAttribute]
        public bool IsCRCSignal { get; set; }

        /// <summary>The message.</summary>
        [XmlIgnore]
        public object Parent { get; set; }

        [XmlArrayItem("Source")]
        public List<BnNameValue> DataSources { get; set; } = new List<BnNameValue>();

        [XmlArrayItem("Pair")]
        public List<BnNameValue> ValueNamePairs { get; set; } = new List<BnNameValue>();

        public BnSignalVariableInfo RXVariableInfo { get; set; }

        public BnSignalVariableInfo TXVariableInfo { get; set; }

        IBnDataSources IBnPhysicalSignal.DataSources => new BnItems<BnNameValue>(DataSources);

        IBnPhysicalSignalVNPairs IBnCANPhysicalSignal.ValueNamePairs => new BnItems<BnNameValue>(ValueNamePairs);

        IBnCANPhysicalSignalVariableInfo IBnCANPhysicalSignal.RXVariableInfo => RXVariableInfo;

        IBnCANPhysicalSignalVariableInfo IBnCANPhysicalSignal.TXVariableInfo => TXVariableInfo;

        IBnPhysicalSignalVariableInfo IBnLINPhysicalSignal.RXVariableInfo => RXVariableInfo;

        IBnPhysicalSignalVariableInfo IBnLINPhysicalSignal.TXVariableInfo => TXVariableInfo;
    }

    /// <summary>The RX or TX variables of a signal; absent ones are null.</summary>
    public class BnSignalVariableInfo : IBnCANPhysicalSignalVariableInfo
    {
        public BnVariable Constant { get; set; }

        public BnVariable DynamicValue { get; set; }

        public BnVariable DynamicValueCountdown { get; set; }

        public BnVariable Switch { get; set; }

        public BnVariable GW { get; set; }

        public BnVariable GWSw { get; set; }

        IBnVariable IBnPhysicalSignalVariableInfo.Constant => Constant;

        IBnVariable IBnPhysicalSignalVariableInfo.DynamicValue => DynamicValue;

        IBnVariable IBnPhysicalSignalVariableInfo.DynamicValueCountdown => DynamicValueCountdown;

        IBnVariable IBnPhysicalSignalVariableInfo.Switch => Switch;

        IBnVariable IBnCANPhysicalSignalVariableInfo.GW => GW;

        IBnVariable IBnCANPhysicalSignalVariableInfo.GWSw => GWSw;
    }

    // ---- Gateway ----

    /// <summary>A gateway between two controllers.</summary>
    public class BnGateway : IBnGateway
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlIgnore]
        public string GatewayLayoutName { get; set; }

        public BnGWController GWController1 { get; set; }

        public BnGWController GWController2 { get; set; }

        IBnGWController IBnGateway.GWController1 => GWController1;

        IBnGWController IBnGateway.GWController2 => GWController2;
    }

    /// <summary>One side of a gateway.</summary>
    public class BnGWController : IBnGWController
    {
        /// <summary>Controller whose matrices the GW matrix's name is looked up in; any controller when empty.</summary>
        [XmlAttribute]
        public string ControllerName { get; set; }

        public BnGWCommunicationMatrix GWCommunicationMatrix { get; set; }

        IBnGWCommunicationMatrix IBnGWController.GWCommunicationMatrix => GWCommunicationMatrix;
    }

    /// <summary>The matrix of one gateway side; CommunicationMatrix is resolved from its name by SetParents.</summary>
    public class BnGWCommunicationMatrix : IBnGWCommunicationMatrix
    {
        [XmlAttribute]
        public string CommunicationMatrixName { get; set; }

        [XmlIgnore]
        public BnCommunicationMatrix CommunicationMatrix { get; set; }

        [XmlElement("GWNetworkNode")]
        public List<BnGWNetworkNode> GWNetworkNodes { get; set; } = new List<BnGWNetworkNode>();

        IBnGWNetworkNodes IBnGWCommunicationMatrix.GWNetworkNodes => new BnItems<BnGWNetworkNode>(GWNetworkNodes);

        IBnCommunicationMatrix IBnGWCommunicationMatrix.CommunicationMatrix => CommunicationMatrix;
    }

    /// <summary>A network node of one gateway side with its filters.</summary>
    public class BnGWNetworkNode : IBnGWNetworkNode
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int Address { get; set; }

        [XmlElement("CANFilter", typeof(BnGWCANFilter))]
        [XmlElement("J1939Filter", typeof(BnGWJ1939Filter))]
        public List<BnGWFilter> GWFilters { get; set; } = new List<BnGWFilter>();

        IBnGWFilters IBnGWNetworkNode.GWFilters => new BnItems<BnGWFilter>(GWFilters);
    }

    /// <summary>What CAN and J1939 gateway filters share.</summary>
    public abstract class BnGWFilter
    {
        [XmlAttribute]
        public string MessageName { get; set; }

        public BnGWVariable EnableSwitchVariable { get; set; }

        public BnGWVariable FilterMaskVariable { get; set; }

        public BnGWVariable HitCounterVariable { get; set; }

        public BnGWVariable MessageIDVariable { get; set; }
    }

    /// <summary>A CAN gateway filter.</summary>
    public class BnGWCANFilter : BnGWFilter, IBnGWCANFilter
    {
        IBnGWVariable IBnGWCANFilter.EnableSwitchVariable => EnableSwitchVariable;

        IBnGWVariable IBnGWCANFilter.FilterMaskVariable => FilterMaskVariable;

        IBnGWVariable IBnGWCANFilter.HitCounterVariable => HitCounterVariable;

        IBnGWVariable IBnGWCANFilter.MessageIDVariable => MessageIDVariable;
    }

    /// <summary>A J1939 gateway filter.</summary>
    public class BnGWJ1939Filter : BnGWFilter, IBnGWJ1939Filter
    {
        /// <summary>"PDU1" or "PDU2".</summary>
        [XmlAttribute]
        public string PDUFormat { get; set; }

        public BnGWVariable PDU_SVariable { get; set; }

        public BnGWVariable PriorityVariable { get; set; }

        public BnGWVariable SourceVariable { get; set; }

        IBnGWVariable IBnGWJ1939Filter.EnableSwitchVariable => EnableSwitchVariable;

        IBnGWVariable IBnGWJ1939Filter.FilterMaskVariable => FilterMaskVariable;

        IBnGWVariable IBnGWJ1939Filter.HitCounterVariable => HitCounterVariable;

        IBnGWVariable IBnGWJ1939Filter.MessageIDVariable => MessageIDVariable;

        IBnGWVariable IBnGWJ1939Filter.PDU_SVariable => PDU_SVariable;

        IBnGWVariable IBnGWJ1939Filter.PriorityVariable => PriorityVariable;

        IBnGWVariable IBnGWJ1939Filter.SourceVariable => SourceVariable;
    }

    /// <summary>A gateway variable.</summary>
    public class BnGWVariable : IBnGWVariable
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string TRCPath { get; set; }
    }

    // ---- Target and error handler ----

    /// <summary>
    /// The target's variables in memory, by TRC path. ReadValue of a never written path gives true and null
    /// (the plug-in reads null as 0).
    /// </summary>
    public class VariableStore : IBnValueAccess
    {
        private readonly SortedDictionary<string, object> m_values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public bool ReadValue(out object value, string variablePath)
        {
            value = null;
            if (variablePath != null)
            {
                m_values.TryGetValue(variablePath, out value);
            }
            return true;
        }

        public void WriteValue(object value, string variablePath)
        {
            m_values[variablePath] = value;
        }

        /// <summary>Sets a variable as the target would change it.</summary>
        public void SetValue(string variablePath, object value)
        {
            m_values[variablePath] = value;
        }

        /// <summary>The value of a variable; null when never written.</summary>
        public object GetValue(string variablePath)
        {
            object value;
            ReadValue(out value, variablePath);
            return value;
        }

        /// <summary>All variables, sorted by path (ordinal).</summary>
        public List<KeyValuePair<string, object>> GetVariables()
        {
            return m_values.ToList();
        }
    }

    /// <summary>Prints each error it gets to Console.Out and keeps the printed lines in Messages.</summary>
    public class ConsoleErrorHandler : IBnErrorHandler
    {
        public List<string> Messages { get; } = new List<string>();

        public void Show(int errorId, Severity severity, DialogFormat format, string[] args)
        {
            Report("Show " + format, errorId, severity, args);
        }

        public void AddToLogFile(int errorId, Severity severity, string[] args)
        {
            Report("Log", errorId, severity, args);
        }

        private void Report(string kind, int errorId, Severity severity, string[] args)
        {
            string line = kind + ": error " + errorId + " (" + severity + "): " +
                          string.Join(" | ", args ?? new string[0]);
            Messages.Add(line);
            Console.Out.WriteLine(line);
        }
    }
}
