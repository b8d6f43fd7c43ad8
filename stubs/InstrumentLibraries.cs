// Stand-in for dSPACE ControlDesk's virtual instrument libraries (COM interop: StaticTextLib, NumericInputLib,
// DisplayLib, SelectionBoxLib, MultiStateLEDLib, CheckButtonLib, ButtonInstrumentsLib): not the real libraries;
// just enough for the layout generator to run on this machine. The instruments are plain objects that store what
// the plug-in sets; the kinds the plug-in listens to raise UserInteraction from InstrumentBase.ChangeValue.
using System;
using System.Collections.Generic;
using dSPACE.InstrumentationAutomation;

namespace StaticTextLib
{
    /// <summary>
    /// Horizontal text alignment.
    /// </summary>
    public enum AlignmentHorizontalConstants
    {
        AlignmentHorizontalLeft,
        AlignmentHorizontalCenter
    }

    /// <summary>
    /// Vertical text alignment.
    /// </summary>
    public enum AlignmentVerticalConstants
    {
        AlignmentVerticalCenter
    }

    /// <summary>
    /// Bevel styles.
    /// </summary>
    public enum BevelStyleConstants
    {
        BevelStyleNone
    }

    /// <summary>
    /// A static text's background.
    /// </summary>
    public class StBackground
    {
        public uint Color { get; set; }
    }

    /// <summary>
    /// A static text's border.
    /// </summary>
    public class StBorder
    {
        public BevelStyleConstants BevelInnerStyle { get; set; }

        public BevelStyleConstants BevelOuterStyle { get; set; }
    }

    /// <summary>
    /// The static text instrument.
    /// </summary>
    public interface StaticText
    {
        string Value { set; }

        AlignmentHorizontalConstants HAlignment { get; set; }

        AlignmentVerticalConstants VAlignment { get; set; }

        stdole.Font Font { get; }

        uint Color { get; set; }

        StBackground Background { get; }

        StBorder Border { get; }
    }

    /// <summary>
    /// Stand-in static text ("Virtual Instruments:StaticText"); its text is its Value.
    /// </summary>
    public class VirtualStaticText : InstrumentBase, StaticText
    {
        private stdole.StdFont m_Font = new stdole.StdFont();
        private StBackground m_Background = new StBackground();
        private StBorder m_Border = new StBorder();

        public VirtualStaticText()
            : base("StaticText")
        {
        }

        string StaticText.Value
        {
            set
            {
                Value = value;
            }
        }

        public AlignmentHorizontalConstants HAlignment { get; set; }

        public AlignmentVerticalConstants VAlignment { get; set; }

        public stdole.Font Font
        {
            get
            {
                return m_Font;
            }
        }

        public uint Color { get; set; }

        public StBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        public StBorder Border
        {
            get
            {
                return m_Border;
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            entries.Add(new KeyValuePair<string, string>("Text", GetValueText()));
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            List<string> texts = SelectTexts(entries, "Text");
            Value = texts.Count > 0 ? texts[0] : null;
        }
    }
}

namespace NumericInputLib
{
    /// <summary>
    /// Handler of a user's change on the instrument.
    /// </summary>
    public delegate void UserInteractionEventHandler(int dispId, object value, int eventId);

    /// <summary>
    /// Border kinds.
    /// </summary>
    public enum BorderTypeConstants
    {
        BorderType3D,
        WindowsStandardBorder,
        bsStandard
    }

    /// <summary>
    /// Range check modes.
    /// </summary>
    public enum RangeCheckModeConstants
    {
        RangeCheckModeNone,
        RangeCheckModeBoth
    }

    /// <summary>
    /// Bevel styles.
    /// </summary>
    public enum BevelStyleConstants
    {
        cdBevelStyleStandard
    }

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class NiBorderSide
    {
        public int Size { get; set; }
    }

    /// <summary>
    /// The borders of an element.
    /// </summary>
    public class NiBorders
    {
        private Dictionary<BorderTypeConstants, NiBorderSide> m_Types = new Dictionary<BorderTypeConstants, NiBorderSide>();
        private NiBorderSide m_Left = new NiBorderSide();
        private NiBorderSide m_Right = new NiBorderSide();
        private NiBorderSide m_Top = new NiBorderSide();
        private NiBorderSide m_Bottom = new NiBorderSide();

        public NiBorderSide Left
        {
            get
            {
                return m_Left;
            }
        }

        public NiBorderSide Right
        {
            get
            {
                return m_Right;
            }
        }

        public NiBorderSide Top
        {
            get
            {
                return m_Top;
            }
        }

        public NiBorderSide Bottom
        {
            get
            {
                return m_Bottom;
            }
        }

        public NiBorderSide Item(BorderTypeConstants index)
        {
            NiBorderSide side;
            if (!m_Types.TryGetValue(index, out side))
            {
                side = new NiBorderSide();
                m_Types.Add(index, side);
            }
            return side;
        }
    }

    /// <summary>
    /// The operating element.
    /// </summary>
    public class NiOpElt
    {
        private NiBorders m_Borders = new NiBorders();

        public NiBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The value range.
    /// </summary>
    public class NiRange
    {
        public bool Enabled { get; set; }

        public double Min { get; set; }

        public double Max { get; set; }

        public RangeCheckModeConstants Mode { get; set; }
    }

    /// <summary>
    /// The spin button.
    /// </summary>
    public class NiSpinButton
    {
        public double IncrementFixed { get; set; }
    }

    /// <summary>
    /// The background.
    /// </summary>
    public class NiBackground
    {
        public uint Color { get; set; }
    }

    /// <summary>
    /// The number format.
    /// </summary>
    public class NiFormat
    {
        public string SourceValue { get; set; }

        public string ConvertedValue { get; set; }
    }

    /// <summary>
    /// The instrument's border.
    /// </summary>
    public class NiBorder
    {
        public BevelStyleConstants BevelInnerStyle { get; set; }

        public BevelStyleConstants BevelOuterStyle { get; set; }
    }

    /// <summary>
    /// A caption.
    /// </summary>
    public class NiCaption
    {
        private stdole.StdFont m_Font = new stdole.StdFont();
        private NiBorders m_Borders = new NiBorders();

        public string Text { get; set; }

        public bool AutoSizeEnabled { get; set; }

        public stdole.Font Font
        {
            get
            {
                return m_Font;
            }
        }

        public NiBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The captions (one, empty, at first).
    /// </summary>
    public class NiCaptions
    {
        private List<NiCaption> m_Captions = new List<NiCaption>();

        public NiCaptions()
        {
            m_Captions.Add(new NiCaption());
        }

        public int Count
        {
            get
            {
                return m_Captions.Count;
            }
        }

        public NiCaption Item(int index)
        {
            return m_Captions[index];
        }

        public void Remove(int index)
        {
            m_Captions.RemoveAt(index);
        }

        internal List<string> GetTexts()
        {
            return m_Captions.ConvertAll(c => c.Text ?? string.Empty);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Captions.Clear();
            foreach (string text in texts)
            {
                NiCaption caption = new NiCaption();
                caption.Text = text;
                m_Captions.Add(caption);
            }
        }
    }

    /// <summary>
    /// The numeric input instrument.
    /// </summary>
    public interface NumericInput
    {
        event UserInteractionEventHandler UserInteraction;

        NiOpElt OpElt { get; }

        NiRange Range { get; }

        object Value { get; set; }

        NiSpinButton SpinButton { get; }

        NiBackground Background { get; }

        NiCaptions Captions { get; }

        NiFormat Format { get; }

        NiBorder Border { get; }

        bool ReadOnly { get; set; }
    }

    /// <summary>
    /// Stand-in numeric input ("Virtual Instruments:NumericInput").
    /// </summary>
    public class VirtualNumericInput : InstrumentBase, NumericInput
    {
        private NiOpElt m_OpElt = new NiOpElt();
        private NiRange m_Range = new NiRange();
        private NiSpinButton m_SpinButton = new NiSpinButton();
        private NiBackground m_Background = new NiBackground();
        private NiCaptions m_Captions = new NiCaptions();
        private NiFormat m_Format = new NiFormat();
        private NiBorder m_Border = new NiBorder();

        public VirtualNumericInput()
            : base("NumericInput")
        {
        }

        public event UserInteractionEventHandler UserInteraction;

        public NiOpElt OpElt
        {
            get
            {
                return m_OpElt;
            }
        }

        public NiRange Range
        {
            get
            {
                return m_Range;
            }
        }

        public NiSpinButton SpinButton
        {
            get
            {
                return m_SpinButton;
            }
        }

        public NiBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        public NiCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        public NiFormat Format
        {
            get
            {
                return m_Format;
            }
        }

        public NiBorder Border
        {
            get
            {
                return m_Border;
            }
        }

        public bool ReadOnly { get; set; }

        protected override void OnUserInteraction(object value)
        {
            UserInteractionEventHandler handler = UserInteraction;
            if (handler != null)
            {
                handler(0, value, 0);
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
        }
    }
}

namespace DisplayLib
{
    /// <summary>
    /// Bevel styles.
    /// </summary>
    public enum BevelStyleConstants
    {
        BevelStyleNoBorder
    }

    /// <summary>
    /// The background.
    /// </summary>
    public class DiBackground
    {
        public uint Color { get; set; }
    }

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class DiBorderSide
    {
        public int Size { get; set; }
    }

    /// <summary>
    /// The borders of an element.
    /// </summary>
    public class DiBorders
    {
        private DiBorderSide m_Left = new DiBorderSide();
        private DiBorderSide m_Right = new DiBorderSide();
        private DiBorderSide m_Top = new DiBorderSide();
        private DiBorderSide m_Bottom = new DiBorderSide();

        public DiBorderSide Left
        {
            get
            {
                return m_Left;
            }
        }

        public DiBorderSide Right
        {
            get
            {
                return m_Right;
            }
        }

        public DiBorderSide Top
        {
            get
            {
                return m_Top;
            }
        }

        public DiBorderSide Bottom
        {
            get
            {
                return m_Bottom;
            }
        }
    }

    /// <summary>
    /// A caption.
    /// </summary>
    public class DiCaption
    {
        private stdole.StdFont m_Font = new stdole.StdFont();
        private DiBorders m_Borders = new DiBorders();

        public string Text { get; set; }

        public bool AutoSizeEnabled { get; set; }

        public stdole.Font Font
        {
            get
            {
                return m_Font;
            }
        }

        public DiBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The captions (one, empty, at first).
    /// </summary>
    public class DiCaptions
    {
        private List<DiCaption> m_Captions = new List<DiCaption>();

        public DiCaptions()
        {
            m_Captions.Add(new DiCaption());
        }

        public int Count
        {
            get
            {
                return m_Captions.Count;
            }
        }

        public DiCaption Item(int index)
        {
            return m_Captions[index];
        }

        internal List<string> GetTexts()
        {
            return m_Captions.ConvertAll(c => c.Text ?? string.Empty);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Captions.Clear();
            foreach (string text in texts)
            {
                DiCaption caption = new DiCaption();
                caption.Text = text;
                m_Captions.Add(caption);
            }
        }
    }

    /// <summary>
    /// The operating element.
    /// </summary>
    public class DiOpElt
    {
        private DiBorders m_Borders = new DiBorders();

        public DiBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The number format.
    /// </summary>
    public class DiFormat
    {
        public string SourceValue { get; set; }

        public string ConvertedValue { get; set; }
    }

    /// <summary>
    /// The instrument's border.
    /// </summary>
    public class DiBorder
    {
        public BevelStyleConstants BevelInnerStyle { get; set; }

        public BevelStyleConstants BevelOuterStyle { get; set; }
    }

    /// <summary>
    /// A display's value.
    /// </summary>
    public interface DSIDisplay
    {
        object Value { get; set; }
    }

    /// <summary>
    /// The display instrument.
    /// </summary>
    public interface Display
    {
        bool OffSegmentsVisible { get; set; }

        DiBackground Background { get; }

        DiCaptions Captions { get; }

        DiOpElt OpElt { get; }

        DiBorder Border { get; }

        object Font { get; }

        int DigitCount { get; set; }

        DiFormat Format { get; }
    }

    /// <summary>
    /// Stand-in display ("Virtual Instruments:Display"); also a DSIDisplay.
    /// </summary>
    public class VirtualDisplay : InstrumentBase, Display, DSIDisplay
    {
        private DiBackground m_Background = new DiBackground();
        private DiCaptions m_Captions = new DiCaptions();
        private DiOpElt m_OpElt = new DiOpElt();
        private DiBorder m_Border = new DiBorder();
        private stdole.StdFont m_Font = new stdole.StdFont();
        private DiFormat m_Format = new DiFormat();

        public VirtualDisplay()
            : base("Display")
        {
        }

        public bool OffSegmentsVisible { get; set; }

        public DiBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        public DiCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        public DiOpElt OpElt
        {
            get
            {
                return m_OpElt;
            }
        }

        public DiBorder Border
        {
            get
            {
                return m_Border;
            }
        }

        public object Font
        {
            get
            {
                return m_Font;
            }
        }

        public int DigitCount { get; set; }

        public DiFormat Format
        {
            get
            {
                return m_Format;
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
        }
    }
}

namespace SelectionBoxLib
{
    /// <summary>
    /// Handler of a user's change on the instrument.
    /// </summary>
    public delegate void UserInteractionEventHandler(int dispId, object value, int eventId);

    /// <summary>
    /// Border kinds.
    /// </summary>
    public enum BorderTypeConstants
    {
        bdNone
    }

    /// <summary>
    /// Bevel styles.
    /// </summary>
    public enum BevelStyleConstants
    {
        bevelLowered
    }

    /// <summary>
    /// The captions (one, empty, at first).
    /// </summary>
    public class SbCaptions
    {
        private List<string> m_Texts = new List<string>();

        public SbCaptions()
        {
            m_Texts.Add(string.Empty);
        }

        public int Count
        {
            get
            {
                return m_Texts.Count;
            }
        }

        public void Remove(int index)
        {
            m_Texts.RemoveAt(index);
        }

        internal List<string> GetTexts()
        {
            return new List<string>(m_Texts);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Texts = new List<string>(texts);
        }
    }

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class SbBorderSide
    {
        public int Size { get; set; }
    }

    /// <summary>
    /// The borders of an element.
    /// </summary>
    public class SbBorders
    {
        private Dictionary<BorderTypeConstants, SbBorderSide> m_Types = new Dictionary<BorderTypeConstants, SbBorderSide>();

        public SbBorderSide Item(BorderTypeConstants index)
        {
            SbBorderSide side;
            if (!m_Types.TryGetValue(index, out side))
            {
                side = new SbBorderSide();
                m_Types.Add(index, side);
            }
            return side;
        }
    }

    /// <summary>
    /// The operating element.
    /// </summary>
    public class SbOpElt
    {
        private SbBorders m_Borders = new SbBorders();

        public SbBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// One entry of the selection box.
    /// </summary>
    public class SbItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public bool Active { get; private set; }

        public void Activate()
        {
            Active = true;
        }
    }

    /// <summary>
    /// The entries (none at first).
    /// </summary>
    public class SbItems
    {
        private List<SbItem> m_Items = new List<SbItem>();

        public int Count
        {
            get
            {
                return m_Items.Count;
            }
        }

        public void Add()
        {
            m_Items.Add(new SbItem());
        }

        public SbItem Item(int index)
        {
            return m_Items[index];
        }

        internal void AddTextEntries(List<KeyValuePair<string, string>> entries)
        {
            foreach (SbItem item in m_Items)
            {
                entries.Add(new KeyValuePair<string, string>("Item", item.Text ?? string.Empty));
                entries.Add(new KeyValuePair<string, string>("ItemValue", InstrumentBase.FormatValue(item.Value)));
            }
        }

        internal void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Items.Clear();
            foreach (KeyValuePair<string, string> entry in entries)
            {
                if (entry.Key == "Item")
                {
                    SbItem item = new SbItem();
                    item.Text = entry.Value;
                    m_Items.Add(item);
                }
                else if (entry.Key == "ItemValue" && m_Items.Count > 0 && entry.Value.Length > 0)
                {
                    m_Items[m_Items.Count - 1].Value = InstrumentBase.ParseValue(typeof(double).FullName, entry.Value);
                }
            }
        }
    }

    /// <summary>
    /// The instrument's border.
    /// </summary>
    public class SbBorder
    {
        public BevelStyleConstants BevelInnerStyle { get; set; }

        public BevelStyleConstants BevelOuterStyle { get; set; }
    }

    /// <summary>
    /// The selection box instrument.
    /// </summary>
    public interface SelectionBox
    {
        event UserInteractionEventHandler UserInteraction;

        SbCaptions Captions { get; }

        SbOpElt OpElt { get; }

        object Value { get; set; }

        SbItems Items { get; }

        SbBorder Border { get; }

        bool ReadOnly { get; set; }
    }

    /// <summary>
    /// Stand-in selection box ("Virtual Instruments:SelectionBox"); also serves as the message instrument.
    /// </summary>
    public class VirtualSelectionBox : InstrumentBase, SelectionBox, MessageLib.Message
    {
        private SbCaptions m_Captions = new SbCaptions();
        private SbOpElt m_OpElt = new SbOpElt();
        private SbItems m_Items = new SbItems();
        private SbBorder m_Border = new SbBorder();

        public VirtualSelectionBox()
            : base("SelectionBox")
        {
        }

        public event UserInteractionEventHandler UserInteraction;

        public SbCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        public SbOpElt OpElt
        {
            get
            {
                return m_OpElt;
            }
        }

        public SbItems Items
        {
            get
            {
                return m_Items;
            }
        }

        public SbBorder Border
        {
            get
            {
                return m_Border;
            }
        }

        public bool ReadOnly { get; set; }

        protected override void OnUserInteraction(object value)
        {
            UserInteractionEventHandler handler = UserInteraction;
            if (handler != null)
            {
                handler(0, value, 0);
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            m_Items.AddTextEntries(entries);
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
            m_Items.SetTextEntries(entries);
        }
    }
}

namespace MultiStateLEDLib
{
    /// <summary>
    /// LED shapes.
    /// </summary>
    public enum LEDStyleConstants
    {
        lsCircle
    }

    /// <summary>
    /// One LED state: a value range and its colour.
    /// </summary>
    public class MlLEDState
    {
        public double Min { get; set; }

        public double Max { get; set; }

        public bool MinIncluded { get; set; }

        public bool MaxIncluded { get; set; }

        public uint Color { get; set; }
    }

    /// <summary>
    /// The LED states (one at first).
    /// </summary>
    public class MlLEDStates
    {
        private List<MlLEDState> m_States = new List<MlLEDState>();

        public MlLEDStates()
        {
            m_States.Add(new MlLEDState());
        }

        public int Count
        {
            get
            {
                return m_States.Count;
            }
        }

        public MlLEDState Item(int index)
        {
            return m_States[index];
        }

        public void Add()
        {
            m_States.Add(new MlLEDState());
        }
    }

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class MlBorderSide
    {
        public int Size { get; set; }
    }

    /// <summary>
    /// The borders of an element.
    /// </summary>
    public class MlBorders
    {
        private MlBorderSide m_Left = new MlBorderSide();
        private MlBorderSide m_Right = new MlBorderSide();
        private MlBorderSide m_Top = new MlBorderSide();
        private MlBorderSide m_Bottom = new MlBorderSide();

        public MlBorderSide Left
        {
            get
            {
                return m_Left;
            }
        }

        public MlBorderSide Right
        {
            get
            {
                return m_Right;
            }
        }

        public MlBorderSide Top
        {
            get
            {
                return m_Top;
            }
        }

        public MlBorderSide Bottom
        {
            get
            {
                return m_Bottom;
            }
        }
    }

    /// <summary>
    /// A caption.
    /// </summary>
    public class MlCaption
    {
        private stdole.StdFont m_Font = new stdole.StdFont();
        private MlBorders m_Borders = new MlBorders();

        public string Text { get; set; }

        public bool AutoSizeEnabled { get; set; }

        public stdole.Font Font
        {
            get
            {
                return m_Font;
            }
        }

        public MlBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The captions (one, empty, at first).
    /// </summary>
    public class MlCaptions
    {
        private List<MlCaption> m_Captions = new List<MlCaption>();

        public MlCaptions()
        {
            m_Captions.Add(new MlCaption());
        }

        public int Count
        {
            get
            {
                return m_Captions.Count;
            }
        }

        public MlCaption Item(int index)
        {
            return m_Captions[index];
        }

        public void Remove(int index)
        {
            m_Captions.RemoveAt(index);
        }

        internal List<string> GetTexts()
        {
            return m_Captions.ConvertAll(c => c.Text ?? string.Empty);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Captions.Clear();
            foreach (string text in texts)
            {
                MlCaption caption = new MlCaption();
                caption.Text = text;
                m_Captions.Add(caption);
            }
        }
    }

    /// <summary>
    /// The operating element.
    /// </summary>
    public class MlOpElt
    {
        private MlBorders m_Borders = new MlBorders();

        public MlBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The instrument's border.
    /// </summary>
    public class MlBorder
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The background.
    /// </summary>
    public class MlBackground
    {
        public uint Color { get; set; }
    }

    /// <summary>
    /// The multi-state LED instrument.
    /// </summary>
    public interface MultiStateLED
    {
        MlLEDStates LEDStates { get; }

        MlCaptions Captions { get; }

        MlOpElt OpElt { get; }

        MlBorder Border { get; }

        LEDStyleConstants LedStyle { get; set; }

        bool ShowReflection { get; set; }

        MlBackground Background { get; }
    }

    /// <summary>
    /// Stand-in multi-state LED ("Virtual Instruments:MultiStateLED").
    /// </summary>
    public class VirtualMultiStateLED : InstrumentBase, MultiStateLED
    {
        private MlLEDStates m_LEDStates = new MlLEDStates();
        private MlCaptions m_Captions = new MlCaptions();
        private MlOpElt m_OpElt = new MlOpElt();
        private MlBorder m_Border = new MlBorder();
        private MlBackground m_Background = new MlBackground();

        public VirtualMultiStateLED()
            : base("MultiStateLED")
        {
        }

        public MlLEDStates LEDStates
        {
            get
            {
                return m_LEDStates;
            }
        }

        public MlCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        public MlOpElt OpElt
        {
            get
            {
                return m_OpElt;
            }
        }

        public MlBorder Border
        {
            get
            {
                return m_Border;
            }
        }

        public LEDStyleConstants LedStyle { get; set; }

        public bool ShowReflection { get; set; }

        public MlBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
        }
    }
}

namespace CheckButtonLib
{
    /// <summary>
    /// Handler of a user's change on the instrument.
    /// </summary>
    public delegate void UserInteractionEventHandler(int dispId, object value, int eventId);

    /// <summary>
    /// Check states; the value is the button's Value.
    /// </summary>
    public enum CheckStateConstants
    {
        Unchecked = 0,
        Checked = 1
    }

    /// <summary>
    /// Border kinds.
    /// </summary>
    public enum BorderTypeConstants
    {
        bdrBorder
    }

    /// <summary>
    /// Bevel styles.
    /// </summary>
    public enum BevelStyleConstants
    {
        bstNone
    }

    /// <summary>
    /// The captions (one, empty, at first).
    /// </summary>
    public class CbCaptions
    {
        private List<string> m_Texts = new List<string>();

        public CbCaptions()
        {
            m_Texts.Add(string.Empty);
        }

        public int Count
        {
            get
            {
                return m_Texts.Count;
            }
        }

        public void Remove(int index)
        {
            m_Texts.RemoveAt(index);
        }

        internal List<string> GetTexts()
        {
            return new List<string>(m_Texts);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Texts = new List<string>(texts);
        }
    }

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class CbBorderSide
    {
        public int Size { get; set; }
    }

    /// <summary>
    /// The borders of an element.
    /// </summary>
    public class CbBorders
    {
        private Dictionary<BorderTypeConstants, CbBorderSide> m_Types = new Dictionary<BorderTypeConstants, CbBorderSide>();

        public CbBorderSide Item(BorderTypeConstants index)
        {
            CbBorderSide side;
            if (!m_Types.TryGetValue(index, out side))
            {
                side = new CbBorderSide();
                m_Types.Add(index, side);
            }
            return side;
        }
    }

    /// <summary>
    /// The operating element.
    /// </summary>
    public class CbOpElt
    {
        private CbBorders m_Borders = new CbBorders();

        public CbBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The background.
    /// </summary>
    public class CbBackground
    {
        public uint Color { get; set; }
    }

    /// <summary>
    /// The instrument's border.
    /// </summary>
    public class CbBorder
    {
        public BevelStyleConstants BevelInnerStyle { get; set; }

        public BevelStyleConstants BevelOuterStyle { get; set; }
    }

    /// <summary>
    /// The check button instrument.
    /// </summary>
    public interface CheckButton
    {
        event UserInteractionEventHandler UserInteraction;

        CbCaptions Captions { get; }

        CbOpElt OpElt { get; }

        string Text { get; set; }

        CbBackground Background { get; }

        CbBorder Border { get; }

        CheckStateConstants CheckState { get; set; }

        object Value { get; set; }
    }

    /// <summary>
    /// Stand-in check button ("Virtual Instruments:CheckButton"); CheckState follows Value (1 = Checked).
    /// </summary>
    public class VirtualCheckButton : InstrumentBase, CheckButton
    {
        private CbCaptions m_Captions = new CbCaptions();
        private CbOpElt m_OpElt = new CbOpElt();
        private CbBackground m_Background = new CbBackground();
        private CbBorder m_Border = new CbBorder();

        public VirtualCheckButton()
            : base("CheckButton")
        {
        }

        public event UserInteractionEventHandler UserInteraction;

        public CbCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        public CbOpElt OpElt
        {
            get
            {
                return m_OpElt;
            }
        }

        public string Text { get; set; }

        public CbBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        public CbBorder Border
        {
            get
            {
                return m_Border;
            }
        }

        public CheckStateConstants CheckState
        {
            get
            {
                if (Value != null && Convert.ToInt32(Value, System.Globalization.CultureInfo.InvariantCulture) == (int)CheckStateConstants.Checked)
                {
                    return CheckStateConstants.Checked;
                }
                return CheckStateConstants.Unchecked;
            }
            set
            {
                Value = (int)value;
            }
        }

        protected override void OnUserInteraction(object value)
        {
            UserInteractionEventHandler handler = UserInteraction;
            if (handler != null)
            {
                handler(0, value, 0);
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            entries.Add(new KeyValuePair<string, string>("Text", Text ?? string.Empty));
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
            List<string> texts = SelectTexts(entries, "Text");
            Text = texts.Count > 0 ? texts[0] : null;
        }
    }
}

namespace ButtonInstrumentsLib
{
    /// <summary>
    /// Border kinds.
    /// </summary>
    public enum BorderTypeConstants
    {
        BorderType3D
    }

    /// <summary>
    /// One button of a push or radio button instrument.
    /// </summary>
    public class BiButton
    {
        public string Text { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// The buttons of a push button instrument (two at first).
    /// </summary>
    public class BiPushButtons
    {
        private List<BiButton> m_Buttons = new List<BiButton>();

        public BiPushButtons()
        {
            m_Buttons.Add(new BiButton());
            m_Buttons.Add(new BiButton());
        }

        public int Count
        {
            get
            {
                return m_Buttons.Count;
            }
        }

        public BiButton Item(int index)
        {
            return m_Buttons[index];
        }

        public void Remove(int index)
        {
            m_Buttons.RemoveAt(index);
        }

        internal List<string> GetTexts()
        {
            return m_Buttons.ConvertAll(b => b.Text ?? string.Empty);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Buttons.Clear();
            foreach (string text in texts)
            {
                BiButton button = new BiButton();
                button.Text = text;
                m_Buttons.Add(button);
            }
        }
    }

    /// <summary>
    /// The buttons of a radio button instrument (two at first).
    /// </summary>
    public class BiRadioButtons
    {
        private List<BiButton> m_Buttons = new List<BiButton>();

        public BiRadioButtons()
        {
            m_Buttons.Add(new BiButton());
            m_Buttons.Add(new BiButton());
        }

        public bool AlignVertical { get; set; }

        public int Count
        {
            get
            {
                return m_Buttons.Count;
            }
        }

        public BiButton this[int index]
        {
            get
            {
                return m_Buttons[index];
            }
        }

        internal List<string> GetTexts()
        {
            return m_Buttons.ConvertAll(b => b.Text ?? string.Empty);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Buttons.Clear();
            foreach (string text in texts)
            {
                BiButton button = new BiButton();
                button.Text = text;
                m_Buttons.Add(button);
            }
        }
    }

    /// <summary>
    /// The captions (one, empty, at first).
    /// </summary>
    public class BiCaptions
    {
        private List<string> m_Texts = new List<string>();

        public BiCaptions()
        {
            m_Texts.Add(string.Empty);
        }

        public int Count
        {
            get
            {
                return m_Texts.Count;
            }
        }

        public void Remove(int index)
        {
            m_Texts.RemoveAt(index);
        }

        internal List<string> GetTexts()
        {
            return new List<string>(m_Texts);
        }

        internal void SetTexts(List<string> texts)
        {
            m_Texts = new List<string>(texts);
        }
    }

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class BiBorderSide
    {
        public int Size { get; set; }
    }

    /// <summary>
    /// The borders of an element.
    /// </summary>
    public class BiBorders
    {
        private Dictionary<BorderTypeConstants, BiBorderSide> m_Types = new Dictionary<BorderTypeConstants, BiBorderSide>();

        public BiBorderSide Item(BorderTypeConstants index)
        {
            BiBorderSide side;
            if (!m_Types.TryGetValue(index, out side))
            {
                side = new BiBorderSide();
                m_Types.Add(index, side);
            }
            return side;
        }
    }

    /// <summary>
    /// The operating element.
    /// </summary>
    public class BiOpElt
    {
        private BiBorders m_Borders = new BiBorders();

        public BiBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// The background.
    /// </summary>
    public class BiBackground
    {
        public uint Color { get; set; }
    }

    /// <summary>
    /// The push button instrument.
    /// </summary>
    public interface DSIPushButton
    {
        BiCaptions Captions { get; }

        BiPushButtons Buttons { get; }

        BiOpElt OpElt { get; }
    }

    /// <summary>
    /// The radio button instrument.
    /// </summary>
    public interface DSIRadioButton
    {
        BiRadioButtons Buttons { get; }

        BiCaptions Captions { get; }

        BiBackground Background { get; }
    }

    /// <summary>
    /// Stand-in push button ("Virtual Instruments:PushButton").
    /// </summary>
    public class VirtualPushButton : InstrumentBase, DSIPushButton
    {
        private BiCaptions m_Captions = new BiCaptions();
        private BiPushButtons m_Buttons = new BiPushButtons();
        private BiOpElt m_OpElt = new BiOpElt();

        public VirtualPushButton()
            : base("PushButton")
        {
        }

        public BiCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        public BiPushButtons Buttons
        {
            get
            {
                return m_Buttons;
            }
        }

        public BiOpElt OpElt
        {
            get
            {
                return m_OpElt;
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            AddTexts(entries, "Button", m_Buttons.GetTexts());
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
            m_Buttons.SetTexts(SelectTexts(entries, "Button"));
        }
    }

    /// <summary>
    /// Stand-in radio button ("Virtual Instruments:RadioButton").
    /// </summary>
    public class VirtualRadioButton : InstrumentBase, DSIRadioButton
    {
        private BiRadioButtons m_Buttons = new BiRadioButtons();
        private BiCaptions m_Captions = new BiCaptions();
        private BiBackground m_Background = new BiBackground();

        public VirtualRadioButton()
            : base("RadioButton")
        {
        }

        public BiRadioButtons Buttons
        {
            get
            {
                return m_Buttons;
            }
        }

        public BiCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        public BiBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            AddTexts(entries, "Button", m_Buttons.GetTexts());
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
            m_Buttons.SetTexts(SelectTexts(entries, "Button"));
        }
    }
}
