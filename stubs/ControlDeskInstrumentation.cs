// Stand-in for dSPACE ControlDesk's instrumentation automation (COM interop: dSPACE.InstrumentationAutomation,
// dSPACE.Swamp, stdole, MessageLib): not the real library; just enough for the layout generator to run on this
// machine. Layouts live in memory, are saved as XML and read back from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

namespace stdole
{
    /// <summary>
    /// An instrument's font.
    /// </summary>
    public interface Font
    {
        /// <summary>
        /// Unlike this stub, which keeps only Bold and Size, the stdole Font interface also has
        /// Name, Italic, Underline, Strikethrough, Weight and Charset.
        /// </summary>
        bool Bold { get; set; }

        decimal Size { get; set; }
    }

    /// <summary>
    /// A font that only stores its values.
    /// </summary>
    public class StdFont : Font
    {
        public StdFont()
        {
            Size = 8;
        }

        public bool Bold { get; set; }

        public decimal Size { get; set; }
    }
}

namespace MessageLib
{
    /// <summary>
    /// The message instrument (no members are used). The stand-in's selection box implements it.
    /// </summary>
    public interface Message
    {
    }
}

namespace dSPACE.Swamp
{
    using dSPACE.InstrumentationAutomation;

    /// <summary>
    /// The ControlDesk application.
    /// </summary>
    public interface _Application
    {
        object get_GetComponent(string componentName);
    }

    /// <summary>
    /// A ControlDesk component.
    /// </summary>
    public interface DSIComponent
    {
        object GetComponentInterfaceByString(string interfaceId);
    }

    /// <summary>
    /// The data kernel's connection controller.
    /// </summary>
    public interface DSIConnectionController
    {
        short AddConnection(string srcFile, string srcElem, string destFile, string destElem, string readEventFile, string readEventElem, string writeEventFile, string writeEventElem, string dataGroup);
    }

    /// <summary>
    /// The stand-in application the host creates with <c>new</c> and hands to the plug-in.
    /// </summary>
    public class ControlDeskApplication : _Application
    {
        public const string InstrumentationComponentName = "Instrumentation.Component";

        private InstrumentationComponent m_Component;

        public ControlDeskApplication()
        {
            m_Component = new InstrumentationComponent(new ControlDeskInstrumentation());
        }

        /// <summary>
        /// The instrumentation the plug-in reaches through the component.
        /// </summary>
        public ControlDeskInstrumentation Instrumentation
        {
            get
            {
                return m_Component.Instrumentation;
            }
        }

        public object get_GetComponent(string componentName)
        {
            if (componentName != InstrumentationComponentName)
            {
                throw new ArgumentException("Unknown component: " + componentName);
            }
            return m_Component;
        }
    }

    /// <summary>
    /// The instrumentation component.
    /// </summary>
    public class InstrumentationComponent : DSIComponent
    {
        public const string InstrumentationInterfaceId = "{E9014B14-91C0-11D3-9BB5-00104B6A208F}";

        private ControlDeskInstrumentation m_Instrumentation;

        public InstrumentationComponent(ControlDeskInstrumentation instrumentation)
        {
            m_Instrumentation = instrumentation;
        }

        public ControlDeskInstrumentation Instrumentation
        {
            get
            {
                return m_Instrumentation;
            }
        }

        public object GetComponentInterfaceByString(string interfaceId)
        {
            if (string.Compare(interfaceId, InstrumentationInterfaceId, StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new ArgumentException("Unknown interface: " + interfaceId);
            }
            return m_Instrumentation;
        }
    }

    /// <summary>
    /// One connection between a variable and an instrument, as the plug-in asked for it.
    /// </summary>
    public class RecordedConnection
    {
        public string SourceFile { get; set; }

        public string SourceElement { get; set; }

        public string DestinationFile { get; set; }

        public string DestinationElement { get; set; }

        public string ReadEventFile { get; set; }

        public string ReadEventElement { get; set; }

        public string WriteEventFile { get; set; }

        public string WriteEventElement { get; set; }

        public string DataGroup { get; set; }

        public override string ToString()
        {
            return SourceFile + " | " + SourceElement + " -> " + DestinationFile + " | " + DestinationElement;
        }
    }

    /// <summary>
    /// The data kernel: records every connection. A layout's connections (destination file = layout name)
    /// are removed when it closes and added again when it is opened from a file.
    /// </summary>
    public class ConnectionRecorder : DSIConnectionController
    {
        private List<RecordedConnection> m_Connections = new List<RecordedConnection>();

        /// <summary>
        /// The recorded connections, in the order they were added.
        /// </summary>
        public IList<RecordedConnection> Connections
        {
            get
            {
                return m_Connections.AsReadOnly();
            }
        }

        public short AddConnection(string srcFile, string srcElem, string destFile, string destElem, string readEventFile, string readEventElem, string writeEventFile, string writeEventElem, string dataGroup)
        {
            RecordedConnection connection = new RecordedConnection();
            connection.SourceFile = srcFile;
            connection.SourceElement = srcElem;
            connection.DestinationFile = destFile;
            connection.DestinationElement = destElem;
            connection.ReadEventFile = readEventFile;
            connection.ReadEventElement = readEventElem;
            connection.WriteEventFile = writeEventFile;
            connection.WriteEventElement = writeEventElem;
            connection.DataGroup = dataGroup;
            m_Connections.Add(connection);
            return 1;
        }

        /// <summary>
        /// The connections whose destination file is the given layout name.
        /// </summary>
        public List<RecordedConnection> GetConnections(string layoutName)
        {
            return m_Connections.FindAll(c => IsForLayout(c, layoutName));
        }

        internal void Add(RecordedConnection connection)
        {
            m_Connections.Add(connection);
        }

        internal void RemoveConnections(string layoutName)
        {
            m_Connections.RemoveAll(c => IsForLayout(c, layoutName));
        }

        private static bool IsForLayout(RecordedConnection connection, string layoutName)
        {
            return string.Compare(connection.DestinationFile, layoutName, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}

namespace dSPACE.InstrumentationAutomation
{
    using dSPACE.Swamp;

    /// <summary>
    /// A layout window's state.
    /// </summary>
    public enum CDWindowState
    {
        cdWindowStateNormal = 0,
        cdWindowStateMinimized = 1,
        cdWindowStateMaximized = 2
    }

    /// <summary>
    /// Whether the instruments are animated (connected to the running target).
    /// </summary>
    public enum CDAnimationMode
    {
        cdAnimationModeStopped = 0,
        cdAnimationModeStarted = 1
    }

    /// <summary>
    /// A ControlDesk document.
    /// </summary>
    public interface Document
    {
        bool Temporary { get; set; }
    }

    /// <summary>
    /// A layout (a window holding instruments).
    /// </summary>
    public interface Layout : Document
    {
        string Name { get; }

        LayoutInstruments Instruments { get; }

        short Width { get; set; }

        short Height { get; set; }

        int Left { get; set; }

        int Top { get; set; }

        int GridWidth { get; set; }

        int GridHeight { get; set; }

        uint AmbientBackColor { get; set; }

        CDWindowState WindowState { get; set; }

        bool Active { get; set; }

        void Close();

        void Save(string layFilePath);
    }

    /// <summary>
    /// The instruments of one layout.
    /// </summary>
    public interface LayoutInstruments : IEnumerable<InstrumentBase>
    {
        int Count { get; }

        [IndexerName("ItemIndexer")]
        object this[string name] { get; }

        string Add(string progId, string name, short left, short top, short width, short height);

        object Item(string name);
    }

    /// <summary>
    /// The open layouts.
    /// </summary>
    public interface Layouts : IEnumerable<Layout>
    {
        int Count { get; }

        Layout Add(string name);

        Layout Item(string name);

        Layout Open(string layFilePath);
    }

    /// <summary>
    /// ControlDesk's instrumentation.
    /// </summary>
    public interface Instrumentation
    {
        CDAnimationMode AnimationMode { get; }

        object DataKernel { get; }

        Layouts Layouts { get; }
    }

    /// <summary>
    /// The stand-in instrumentation: layouts, data kernel and animation mode (settable by the host).
    /// </summary>
    public class ControlDeskInstrumentation : Instrumentation
    {
        private ConnectionRecorder m_ConnectionRecorder;
        private LayoutsCollection m_Layouts;

        public ControlDeskInstrumentation()
        {
            m_ConnectionRecorder = new ConnectionRecorder();
            m_Layouts = new LayoutsCollection(m_ConnectionRecorder);
            AnimationMode = CDAnimationMode.cdAnimationModeStopped;
        }

        public CDAnimationMode AnimationMode { get; set; }

        public object DataKernel
        {
            get
            {
                return m_ConnectionRecorder;
            }
        }

        /// <summary>
        /// The data kernel with the recorded connections.
        /// </summary>
        public ConnectionRecorder ConnectionRecorder
        {
            get
            {
                return m_ConnectionRecorder;
            }
        }

        public Layouts Layouts
        {
            get
            {
                return m_Layouts;
            }
        }
    }

    /// <summary>
    /// The open layouts of the stand-in. Layout names are compared without case, as on Windows.
    /// </summary>
    public class LayoutsCollection : Layouts
    {
        private List<LayoutWindow> m_Layouts = new List<LayoutWindow>();
        private ConnectionRecorder m_ConnectionRecorder;

        public LayoutsCollection(ConnectionRecorder connectionRecorder)
        {
            m_ConnectionRecorder = connectionRecorder;
        }

        public int Count
        {
            get
            {
                return m_Layouts.Count;
            }
        }

        public Layout Add(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A layout needs a name.");
            }
            if (Item(name) != null)
            {
                throw new InvalidOperationException("A layout named '" + name + "' is already open.");
            }
            LayoutWindow layout = new LayoutWindow(name, this);
            m_Layouts.Add(layout);
            return layout;
        }

        public Layout Item(string name)
        {
            return m_Layouts.Find(l => string.Compare(l.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Reads a saved layout file into an open layout. If a layout of that name is already open, returns it.
        /// </summary>
        public Layout Open(string layFilePath)
        {
            XmlDocument document = new XmlDocument();
            using (FileStream stream = new FileStream(layFilePath, FileMode.Open, FileAccess.Read))
            {
                document.Load(stream);
            }
            XmlElement root = document.DocumentElement;
            if (root == null || root.Name != LayoutWindow.LayoutElement || string.IsNullOrEmpty(root.GetAttribute("Name")))
            {
                throw new InvalidDataException("Not a layout file: " + layFilePath);
            }
            string name = root.GetAttribute("Name");
            Layout open = Item(name);
            if (open != null)
            {
                return open;
            }
            LayoutWindow layout = new LayoutWindow(name, this);
            layout.Read(root);
            m_Layouts.Add(layout);
            foreach (XmlElement element in root.GetElementsByTagName(LayoutWindow.ConnectionElement))
            {
                m_ConnectionRecorder.Add(LayoutWindow.ReadConnection(element));
            }
            return layout;
        }

        public IEnumerator<Layout> GetEnumerator()
        {
            return new List<Layout>(m_Layouts).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal ConnectionRecorder ConnectionRecorder
        {
            get
            {
                return m_ConnectionRecorder;
            }
        }

        internal void Remove(LayoutWindow layout)
        {
            if (m_Layouts.Remove(layout))
            {
                m_ConnectionRecorder.RemoveConnections(layout.Name);
            }
        }
    }

    /// <summary>
    /// A layout of the stand-in.
    /// </summary>
    public class LayoutWindow : Layout
    {
        internal const string LayoutElement = "Layout";
        internal const string InstrumentElement = "Instrument";
        internal const string TextElement = "Text";
        internal const string ValueElement = "Value";
        internal const string ConnectionElement = "Connection";

        private string m_Name;
        private LayoutsCollection m_Owner;
        private InstrumentsCollection m_Instruments;

        internal LayoutWindow(string name, LayoutsCollection owner)
        {
            m_Name = name;
            m_Owner = owner;
            m_Instruments = new InstrumentsCollection();
            Width = 640;
            Height = 480;
            GridWidth = 5;
            GridHeight = 5;
            WindowState = CDWindowState.cdWindowStateNormal;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public LayoutInstruments Instruments
        {
            get
            {
                return m_Instruments;
            }
        }

        public short Width { get; set; }

        public short Height { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int GridWidth { get; set; }

        public int GridHeight { get; set; }

        public uint AmbientBackColor { get; set; }

        public CDWindowState WindowState { get; set; }

        public bool Active { get; set; }

        public bool Temporary { get; set; }

        /// <summary>
        /// Removes the layout (and its connections) from the open layouts.
        /// </summary>
        public void Close()
        {
            m_Owner.Remove(this);
        }

        /// <summary>
        /// Writes the layout, its instruments and its connections as XML.
        /// </summary>
        public void Save(string layFilePath)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (FileStream stream = new FileStream(layFilePath, FileMode.Create, FileAccess.Write))
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartElement(LayoutElement);
                writer.WriteAttributeString("Name", m_Name);
                writer.WriteAttributeString("Left", Convert.ToString(Left, CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Top", Convert.ToString(Top, CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Width", Convert.ToString(Width, CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Height", Convert.ToString(Height, CultureInfo.InvariantCulture));
                foreach (InstrumentBase instrument in m_Instruments)
                {
                    WriteInstrument(writer, instrument);
                }
                foreach (RecordedConnection connection in m_Owner.ConnectionRecorder.GetConnections(m_Name))
                {
                    WriteConnection(writer, connection);
                }
                writer.WriteEndElement();
            }
        }

        public override string ToString()
        {
            return m_Name;
        }

        internal void Read(XmlElement root)
        {
            Left = ReadInt(root, "Left");
            Top = ReadInt(root, "Top");
            Width = (short)ReadInt(root, "Width");
            Height = (short)ReadInt(root, "Height");
            foreach (XmlElement element in root.GetElementsByTagName(InstrumentElement))
            {
                string name = m_Instruments.Add(element.GetAttribute("Kind"), element.GetAttribute("Name"),
                    (short)ReadInt(element, "Left"), (short)ReadInt(element, "Top"),
                    (short)ReadInt(element, "Width"), (short)ReadInt(element, "Height"));
                InstrumentBase instrument = (InstrumentBase)m_Instruments.Item(name);
                List<KeyValuePair<string, string>> texts = new List<KeyValuePair<string, string>>();
                foreach (XmlElement text in element.GetElementsByTagName(TextElement))
                {
                    texts.Add(new KeyValuePair<string, string>(text.GetAttribute("Role"), text.InnerText));
                }
                instrument.SetTextEntries(texts);
                XmlElement value = element[ValueElement];
                if (value != null)
                {
                    instrument.Value = InstrumentBase.ParseValue(value.GetAttribute("Type"), value.InnerText);
                }
            }
        }

        internal static RecordedConnection ReadConnection(XmlElement element)
        {
            RecordedConnection connection = new RecordedConnection();
            connection.SourceFile = element.GetAttribute("SourceFile");
            connection.SourceElement = element.GetAttribute("SourceElement");
            connection.DestinationFile = element.GetAttribute("DestinationFile");
            connection.DestinationElement = element.GetAttribute("DestinationElement");
            connection.ReadEventFile = element.GetAttribute("ReadEventFile");
            connection.ReadEventElement = element.GetAttribute("ReadEventElement");
            connection.WriteEventFile = element.GetAttribute("WriteEventFile");
            connection.WriteEventElement = element.GetAttribute("WriteEventElement");
            connection.DataGroup = element.GetAttribute("DataGroup");
            return connection;
        }

        private static void WriteInstrument(XmlWriter writer, InstrumentBase instrument)
        {
            writer.WriteStartElement(InstrumentElement);
            writer.WriteAttributeString("Kind", instrument.Kind);
            writer.WriteAttributeString("Name", instrument.Name);
            writer.WriteAttributeString("Left", Convert.ToString(instrument.Left, CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Top", Convert.ToString(instrument.Top, CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Width", Convert.ToString(instrument.Width, CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Height", Convert.ToString(instrument.Height, CultureInfo.InvariantCulture));
            foreach (KeyValuePair<string, string> text in instrument.GetTextEntries())
            {
                writer.WriteStartElement(TextElement);
                writer.WriteAttributeString("Role", text.Key);
                writer.WriteString(text.Value ?? string.Empty);
                writer.WriteEndElement();
            }
            if (instrument.Value != null)
            {
                writer.WriteStartElement(ValueElement);
                writer.WriteAttributeString("Type", instrument.Value.GetType().FullName);
                writer.WriteString(instrument.GetValueText());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteConnection(XmlWriter writer, RecordedConnection connection)
        {
            writer.WriteStartElement(ConnectionElement);
            writer.WriteAttributeString("SourceFile", connection.SourceFile ?? string.Empty);
            writer.WriteAttributeString("SourceElement", connection.SourceElement ?? string.Empty);
            writer.WriteAttributeString("DestinationFile", connection.DestinationFile ?? string.Empty);
            writer.WriteAttributeString("DestinationElement", connection.DestinationElement ?? string.Empty);
            writer.WriteAttributeString("ReadEventFile", connection.ReadEventFile ?? string.Empty);
            writer.WriteAttributeString("ReadEventElement", connection.ReadEventElement ?? string.Empty);
            writer.WriteAttributeString("WriteEventFile", connection.WriteEventFile ?? string.Empty);
            writer.WriteAttributeString("WriteEventElement", connection.WriteEventElement ?? string.Empty);
            writer.WriteAttributeString("DataGroup", connection.DataGroup ?? string.Empty);
            writer.WriteEndElement();
        }

        private static int ReadInt(XmlElement element, string attribute)
        {
            return int.Parse(element.GetAttribute(attribute), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The instruments of one layout of the stand-in. Instrument names are compared without case.
    /// </summary>
    public class InstrumentsCollection : LayoutInstruments
    {
        public const string ProgIdPrefix = "Virtual Instruments:";

        private List<InstrumentBase> m_Instruments = new List<InstrumentBase>();

        public int Count
        {
            get
            {
                return m_Instruments.Count;
            }
        }

        [IndexerName("ItemIndexer")]
        public object this[string name]
        {
            get
            {
                return Item(name);
            }
        }

        /// <summary>
        /// Creates an instrument; returns its name, made unique within the layout by appending _1, _2, ...
        /// </summary>
        public string Add(string progId, string name, short left, short top, short width, short height)
        {
            InstrumentBase instrument = Create(progId);
            string baseName = string.IsNullOrEmpty(name) ? progId.Substring(ProgIdPrefix.Length) : name;
            string uniqueName = baseName;
            for (int suffix = 1; Item(uniqueName) != null; suffix++)
            {
                uniqueName = baseName + "_" + suffix.ToString(CultureInfo.InvariantCulture);
            }
            instrument.Name = uniqueName;
            instrument.Left = left;
            instrument.Top = top;
            instrument.Width = width;
            instrument.Height = height;
            m_Instruments.Add(instrument);
            return uniqueName;
        }

        public object Item(string name)
        {
            return m_Instruments.Find(i => string.Compare(i.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public IEnumerator<InstrumentBase> GetEnumerator()
        {
            return new List<InstrumentBase>(m_Instruments).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private static InstrumentBase Create(string progId)
        {
            switch (progId)
            {
                case ProgIdPrefix + "Display":
                    return new DisplayLib.VirtualDisplay();
                case ProgIdPrefix + "NumericInput":
                    return new NumericInputLib.VirtualNumericInput();
                case ProgIdPrefix + "StaticText":
                    return new StaticTextLib.VirtualStaticText();
                case ProgIdPrefix + "CheckButton":
                    return new CheckButtonLib.VirtualCheckButton();
                case ProgIdPrefix + "PushButton":
                    return new ButtonInstrumentsLib.VirtualPushButton();
                case ProgIdPrefix + "SelectionBox":
                    return new SelectionBoxLib.VirtualSelectionBox();
                case ProgIdPrefix + "MultiStateLED":
                    return new MultiStateLEDLib.VirtualMultiStateLED();
                case ProgIdPrefix + "RadioButton":
                    return new ButtonInstrumentsLib.VirtualRadioButton();
                default:
                    throw new ArgumentException("Unknown instrument kind: " + progId);
            }
        }
    }

    /// <summary>
    /// Base of every stand-in instrument: kind (progId), name, position, size, value, visible texts.
    /// </summary>
    public abstract class InstrumentBase
    {
        private string m_Kind;

        protected InstrumentBase(string kind)
        {
            m_Kind = InstrumentsCollection.ProgIdPrefix + kind;
        }

        /// <summary>
        /// The progId, e.g. "Virtual Instruments:Display".
        /// </summary>
        public string Kind
        {
            get
            {
                return m_Kind;
            }
        }

        public string Name { get; internal set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// The instrument's current value (what its connection shows or writes).
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The texts a user sees on the instrument (captions, text, items, buttons), empty ones left out.
        /// </summary>
        public string[] GetTexts()
        {
            List<string> texts = new List<string>();
            foreach (KeyValuePair<string, string> entry in GetTextEntries())
            {
                if (entry.Key != "ItemValue" && !string.IsNullOrEmpty(entry.Value))
                {
                    texts.Add(entry.Value);
                }
            }
            return texts.ToArray();
        }

        /// <summary>
        /// The current value as invariant text, empty when there is none.
        /// </summary>
        public string GetValueText()
        {
            return FormatValue(Value);
        }

        /// <summary>
        /// One line for printing: kind, name, position, size, texts and value.
        /// </summary>
        public string Describe()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} '{1}' at ({2},{3}) size {4}x{5} texts [{6}] value '{7}'",
                m_Kind.Substring(InstrumentsCollection.ProgIdPrefix.Length), Name, Left, Top, Width, Height,
                string.Join(" | ", GetTexts()), GetValueText());
        }

        /// <summary>
        /// Sets the value as a user would on the layout, and raises the kind's UserInteraction event.
        /// </summary>
        public void ChangeValue(object value)
        {
            Value = value;
            OnUserInteraction(value);
        }

        public override string ToString()
        {
            return Describe();
        }

        /// <summary>
        /// Raises the kind's user-interaction event (kinds without one do nothing).
        /// </summary>
        protected virtual void OnUserInteraction(object value)
        {
        }

        /// <summary>
        /// The texts with their roles ("Caption", "Text", "Item", "ItemValue", "Button"), in order.
        /// </summary>
        protected internal abstract List<KeyValuePair<string, string>> GetTextEntries();

        /// <summary>
        /// Replaces the texts by those read from a file (the inverse of GetTextEntries).
        /// </summary>
        protected internal abstract void SetTextEntries(List<KeyValuePair<string, string>> entries);

        /// <summary>
        /// The texts of one role, in order.
        /// </summary>
        protected static List<string> SelectTexts(List<KeyValuePair<string, string>> entries, string role)
        {
            List<string> texts = new List<string>();
            foreach (KeyValuePair<string, string> entry in entries)
            {
                if (entry.Key == role)
                {
                    texts.Add(entry.Value);
                }
            }
            return texts;
        }

        /// <summary>
        /// Adds one entry per text, all with the given role.
        /// </summary>
        protected static void AddTexts(List<KeyValuePair<string, string>> entries, string role, IEnumerable<string> texts)
        {
            foreach (string text in texts)
            {
                entries.Add(new KeyValuePair<string, string>(role, text));
            }
        }

        internal static string FormatValue(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is double)
            {
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is float)
            {
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static object ParseValue(string typeName, string text)
        {
            Type type = Type.GetType(typeName, false);
            if (type == null || type == typeof(string))
            {
                return text;
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
