// Stand-in for dSPACE ControlDesk's virtual instrument libraries (COM interop: StaticTextLib, NumericInputLib,
// DisplayLib, SelectionBoxLib, MultiStateLEDLib, CheckButtonLib, ButtonInstrumentsLib): not the real libraries;
// just enough for the layout generator to run on this machine. The instruments are plain objects that store what
// the plug-in sets; the kinds the plug-in listens to raise UserInteraction from InstrumentBase.ChangeValue.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using dSPACE.InstrumentationAutomation;

namespace dSPACE.InstrumentationAutomation
{
    // The parts the instrument libraries have in common. The plug-in never names these types, it only reaches them
    // through the instruments' members. They carry the prefix Vi because the plug-in's files import System.Drawing
    // and System.Windows.Forms together with this namespace.

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class ViBorderSide
    {
        public int Size { get; set; }
    }

    /// <summary>
    /// The borders of an element: one per side.
    /// </summary>
    public class ViBorders
    {
        private ViBorderSide m_Left = new ViBorderSide();
        private ViBorderSide m_Right = new ViBorderSide();
        private ViBorderSide m_Top = new ViBorderSide();
        private ViBorderSide m_Bottom = new ViBorderSide();

        public ViBorderSide Left
        {
            get
            {
                return m_Left;
            }
        }

        public ViBorderSide Right
        {
            get
            {
                return m_Right;
            }
        }

        public ViBorderSide Top
        {
            get
            {
                return m_Top;
            }
        }

        public ViBorderSide Bottom
        {
            get
            {
                return m_Bottom;
            }
        }
    }

    /// <summary>
    /// The borders of an element: one per side and one per border kind of the library.
    /// </summary>
    public class ViBorders<TBorderType> : ViBorders
    {
        private Dictionary<TBorderType, ViBorderSide> m_Types = new Dictionary<TBorderType, ViBorderSide>();

        public ViBorderSide Item(TBorderType index)
        {
            ViBorderSide side;
            if (!m_Types.TryGetValue(index, out side))
            {
                side = new ViBorderSide();
                m_Types.Add(index, side);
            }
            return side;
        }
    }

    /// <summary>
    /// The operating element.
    /// </summary>
    public class ViOpElt<TBorders>
        where TBorders : ViBorders, new()
    {
        private TBorders m_Borders = new TBorders();

        public TBorders Borders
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
    public class ViBackground
    {
        public uint Color { get; set; }
    }

    /// <summary>
    /// The instrument's border, with the bevel styles of its library.
    /// </summary>
    public class ViBevelBorder<TBevelStyle>
    {
        public TBevelStyle BevelInnerStyle { get; set; }

        public TBevelStyle BevelOuterStyle { get; set; }
    }

    /// <summary>
    /// The number format.
    /// </summary>
    public class ViFormat
    {
        public string SourceValue { get; set; }

        public string ConvertedValue { get; set; }
    }

    /// <summary>
    /// An element that shows a text (a caption, a button).
    /// </summary>
    public class ViTextItem
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// A caption.
    /// </summary>
    public class ViCaption : ViTextItem
    {
        private stdole.StdFont m_Font = new stdole.StdFont();
        private ViBorders m_Borders = new ViBorders();

        public bool AutoSizeEnabled { get; set; }

        public stdole.Font Font
        {
            get
            {
                return m_Font;
            }
        }

        public ViBorders Borders
        {
            get
            {
                return m_Borders;
            }
        }
    }

    /// <summary>
    /// A collection of an instrument's elements, reached by index.
    /// </summary>
    public class ViCollection<T>
        where T : new()
    {
        private List<T> m_Elements = new List<T>();

        /// <summary>
        /// Creates the collection with the given number of new elements.
        /// </summary>
        public ViCollection(int count)
        {
            for (int i = 0; i < count; i++)
            {
                m_Elements.Add(new T());
            }
        }

        public int Count
        {
            get
            {
                return m_Elements.Count;
            }
        }

        public T Item(int index)
        {
            return m_Elements[index];
        }

        /// <summary>
        /// Appends a new element; it is then reached with Item.
        /// </summary>
        public void Add()
        {
            m_Elements.Add(new T());
        }

        public void Remove(int index)
        {
            m_Elements.RemoveAt(index);
        }

        /// <summary>
        /// The elements themselves.
        /// </summary>
        protected List<T> Elements
        {
            get
            {
                return m_Elements;
            }
        }
    }

    /// <summary>
    /// A collection of elements that show a text; the texts are what is saved and read back.
    /// </summary>
    public class ViTextCollection<T> : ViCollection<T>
        where T : ViTextItem, new()
    {
        public ViTextCollection(int count)
            : base(count)
        {
        }

        internal List<string> GetTexts()
        {
            return Elements.ConvertAll(e => e.Text ?? string.Empty);
        }

        /// <summary>
        /// Replaces the elements by new ones with the given texts.
        /// </summary>
        internal void SetTexts(List<string> texts)
        {
            Elements.Clear();
            foreach (string text in texts)
            {
                T element = new T();
                element.Text = text;
                Elements.Add(element);
            }
        }
    }

    /// <summary>
    /// The captions (one, empty, at first).
    /// </summary>
    public class ViCaptions : ViTextCollection<ViCaption>
    {
        public ViCaptions()
            : base(1)
        {
        }
    }

    /// <summary>
    /// Base of the stand-in instruments with captions. The captions are saved first, as texts of role "Caption";
    /// a kind with more texts adds them in AddOtherTextEntries and reads them in SetOtherTextEntries.
    /// </summary>
    public abstract class ViCaptionedInstrument : InstrumentBase
    {
        private ViCaptions m_Captions = new ViCaptions();

        protected ViCaptionedInstrument(string kind)
            : base(kind)
        {
        }

        public ViCaptions Captions
        {
            get
            {
                return m_Captions;
            }
        }

        protected internal override List<KeyValuePair<string, string>> GetTextEntries()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            AddTexts(entries, "Caption", m_Captions.GetTexts());
            AddOtherTextEntries(entries);
            return entries;
        }

        protected internal override void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Captions.SetTexts(SelectTexts(entries, "Caption"));
            SetOtherTextEntries(entries);
        }

        /// <summary>
        /// Adds the texts after the captions (none by default).
        /// </summary>
        protected virtual void AddOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
        }

        /// <summary>
        /// Reads the texts after the captions (none by default).
        /// </summary>
        protected virtual void SetOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
        }
    }

    /// <summary>
    /// Base of the stand-in instruments with captions, an operating element and a border of their library's types.
    /// </summary>
    public abstract class ViFramedInstrument<TBorders, TBorder> : ViCaptionedInstrument
        where TBorders : ViBorders, new()
        where TBorder : new()
    {
        private ViOpElt<TBorders> m_OpElt = new ViOpElt<TBorders>();
        private TBorder m_Border = new TBorder();

        protected ViFramedInstrument(string kind)
            : base(kind)
        {
        }

        public ViOpElt<TBorders> OpElt
        {
            get
            {
                return m_OpElt;
            }
        }

        public TBorder Border
        {
            get
            {
                return m_Border;
            }
        }
    }
}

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
    /// The static text instrument.
    /// </summary>
    public interface StaticText
    {
        string Value { set; }

        AlignmentHorizontalConstants HAlignment { get; set; }

        AlignmentVerticalConstants VAlignment { get; set; }

        stdole.Font Font { get; }

        uint Color { get; set; }

        ViBackground Background { get; }

        ViBevelBorder<BevelStyleConstants> Border { get; }
    }

    /// <summary>
    /// Stand-in static text ("Virtual Instruments:StaticText"); its text is its Value.
    /// </summary>
    public class VirtualStaticText : InstrumentBase, StaticText
    {
        private stdole.StdFont m_Font = new stdole.StdFont();
        private ViBackground m_Background = new ViBackground();
        private ViBevelBorder<BevelStyleConstants> m_Border = new ViBevelBorder<BevelStyleConstants>();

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

        public ViBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        public ViBevelBorder<BevelStyleConstants> Border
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
    /// The numeric input instrument.
    /// </summary>
    public interface NumericInput
    {
        event UserInteractionEventHandler UserInteraction;

        ViOpElt<ViBorders<BorderTypeConstants>> OpElt { get; }

        NiRange Range { get; }

        object Value { get; set; }

        NiSpinButton SpinButton { get; }

        ViBackground Background { get; }

        ViCaptions Captions { get; }

        ViFormat Format { get; }

        ViBevelBorder<BevelStyleConstants> Border { get; }

        bool ReadOnly { get; set; }
    }

    /// <summary>
    /// Stand-in numeric input ("Virtual Instruments:NumericInput").
    /// </summary>
    public class VirtualNumericInput : ViFramedInstrument<ViBorders<BorderTypeConstants>, ViBevelBorder<BevelStyleConstants>>, NumericInput
    {
        private NiRange m_Range = new NiRange();
        private NiSpinButton m_SpinButton = new NiSpinButton();
        private ViBackground m_Background = new ViBackground();
        private ViFormat m_Format = new ViFormat();

        public VirtualNumericInput()
            : base("NumericInput")
        {
        }

        public event UserInteractionEventHandler UserInteraction;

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

        public ViBackground Background
        {
            get
            {
                return m_Background;
            }
        }

        public ViFormat Format
        {
            get
            {
                return m_Format;
            }
        }

        public bool ReadOnly { get; set; }

        protected override void OnUserInteraction(object value)
        {
            UserInteraction?.Invoke(0, value, 0);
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

        ViBackground Background { get; }

        ViCaptions Captions { get; }

        ViOpElt<ViBorders> OpElt { get; }

        ViBevelBorder<BevelStyleConstants> Border { get; }

        object Font { get; }

        int DigitCount { get; set; }

        ViFormat Format { get; }
    }

    /// <summary>
    /// Stand-in display ("Virtual Instruments:Display"); also a DSIDisplay.
    /// </summary>
    public class VirtualDisplay : ViFramedInstrument<ViBorders, ViBevelBorder<BevelStyleConstants>>, Display, DSIDisplay
    {
        private ViBackground m_Background = new ViBackground();
        private stdole.StdFont m_Font = new stdole.StdFont();
        private ViFormat m_Format = new ViFormat();

        public VirtualDisplay()
            : base("Display")
        {
        }

        public bool OffSegmentsVisible { get; set; }

        public ViBackground Background
        {
            get
            {
                return m_Background;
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

        public ViFormat Format
        {
            get
            {
                return m_Format;
            }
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
    public class SbItems : ViCollection<SbItem>
    {
        public SbItems()
            : base(0)
        {
        }

        internal void AddTextEntries(List<KeyValuePair<string, string>> entries)
        {
            foreach (SbItem item in Elements)
            {
                entries.Add(new KeyValuePair<string, string>("Item", item.Text ?? string.Empty));
                entries.Add(new KeyValuePair<string, string>("ItemValue", InstrumentBase.FormatValue(item.Value)));
            }
        }

        internal void SetTextEntries(List<KeyValuePair<string, string>> entries)
        {
            Elements.Clear();
            foreach (KeyValuePair<string, string> entry in entries)
            {
                if (entry.Key == "Item")
                {
                    SbItem item = new SbItem();
                    item.Text = entry.Value;
                    Elements.Add(item);
                }
                else if (entry.Key == "ItemValue" && Elements.Count > 0 && entry.Value.Length > 0)
                {
                    Elements[Elements.Count - 1].Value = InstrumentBase.ParseValue(typeof(double).FullName, entry.Value);
                }
            }
        }
    }

    /// <summary>
    /// The selection box instrument.
    /// </summary>
    public interface SelectionBox
    {
        event UserInteractionEventHandler UserInteraction;

        ViCaptions Captions { get; }

        ViOpElt<ViBorders<BorderTypeConstants>> OpElt { get; }

        object Value { get; set; }

        SbItems Items { get; }

        ViBevelBorder<BevelStyleConstants> Border { get; }

        bool ReadOnly { get; set; }
    }

    /// <summary>
    /// Stand-in selection box ("Virtual Instruments:SelectionBox"); also serves as the message instrument.
    /// </summary>
    public class VirtualSelectionBox : ViFramedInstrument<ViBorders<BorderTypeConstants>, ViBevelBorder<BevelStyleConstants>>, SelectionBox, MessageLib.Message
    {
        private SbItems m_Items = new SbItems();

        public VirtualSelectionBox()
            : base("SelectionBox")
        {
        }

        public event UserInteractionEventHandler UserInteraction;

        public SbItems Items
        {
            get
            {
                return m_Items;
            }
        }

        public bool ReadOnly { get; set; }

        protected override void OnUserInteraction(object value)
        {
            UserInteraction?.Invoke(0, value, 0);
        }

        protected override void AddOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Items.AddTextEntries(entries);
        }

        protected override void SetOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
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
    /// The instrument's border.
    /// </summary>
    public class MlBorder
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The multi-state LED instrument.
    /// </summary>
    public interface MultiStateLED
    {
        ViCollection<MlLEDState> LEDStates { get; }

        ViCaptions Captions { get; }

        ViOpElt<ViBorders> OpElt { get; }

        MlBorder Border { get; }

        LEDStyleConstants LedStyle { get; set; }

        bool ShowReflection { get; set; }

        ViBackground Background { get; }
    }

    /// <summary>
    /// Stand-in multi-state LED ("Virtual Instruments:MultiStateLED"); it has one LED state at first.
    /// </summary>
    public class VirtualMultiStateLED : ViFramedInstrument<ViBorders, MlBorder>, MultiStateLED
    {
        private ViCollection<MlLEDState> m_LEDStates = new ViCollection<MlLEDState>(1);
        private ViBackground m_Background = new ViBackground();

        public VirtualMultiStateLED()
            : base("MultiStateLED")
        {
        }

        public ViCollection<MlLEDState> LEDStates
        {
            get
            {
                return m_LEDStates;
            }
        }

        public LEDStyleConstants LedStyle { get; set; }

        public bool ShowReflection { get; set; }

        public ViBackground Background
        {
            get
            {
                return m_Background;
            }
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
    /// The check button instrument.
    /// </summary>
    public interface CheckButton
    {
        event UserInteractionEventHandler UserInteraction;

        ViCaptions Captions { get; }

        ViOpElt<ViBorders<BorderTypeConstants>> OpElt { get; }

        string Text { get; set; }

        ViBackground Background { get; }

        ViBevelBorder<BevelStyleConstants> Border { get; }

        CheckStateConstants CheckState { get; set; }

        object Value { get; set; }
    }

    /// <summary>
    /// Stand-in check button ("Virtual Instruments:CheckButton"); CheckState follows Value (1 = Checked).
    /// </summary>
    public class VirtualCheckButton : ViFramedInstrument<ViBorders<BorderTypeConstants>, ViBevelBorder<BevelStyleConstants>>, CheckButton
    {
        private ViBackground m_Background = new ViBackground();

        public VirtualCheckButton()
            : base("CheckButton")
        {
        }

        public event UserInteractionEventHandler UserInteraction;

        public string Text { get; set; }

        public ViBackground Background
        {
            get
            {
                return m_Background;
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
            UserInteraction?.Invoke(0, value, 0);
        }

        protected override void AddOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
            entries.Add(new KeyValuePair<string, string>("Text", Text ?? string.Empty));
        }

        protected override void SetOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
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
    public class BiButton : ViTextItem
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// The buttons of a push or radio button instrument (two at first).
    /// </summary>
    public class BiButtons : ViTextCollection<BiButton>
    {
        public BiButtons()
            : base(2)
        {
        }

        public bool AlignVertical { get; set; }

        [IndexerName("ItemIndexer")]
        public BiButton this[int index]
        {
            get
            {
                return Item(index);
            }
        }
    }

    /// <summary>
    /// The push button instrument.
    /// </summary>
    public interface DSIPushButton
    {
        ViCaptions Captions { get; }

        BiButtons Buttons { get; }

        ViOpElt<ViBorders<BorderTypeConstants>> OpElt { get; }
    }

    /// <summary>
    /// The radio button instrument.
    /// </summary>
    public interface DSIRadioButton
    {
        BiButtons Buttons { get; }

        ViCaptions Captions { get; }

        ViBackground Background { get; }
    }

    /// <summary>
    /// Base of the stand-in push and radio buttons: captions, then the buttons' texts (role "Button").
    /// </summary>
    public abstract class VirtualButtonInstrument : ViCaptionedInstrument
    {
        private BiButtons m_Buttons = new BiButtons();

        protected VirtualButtonInstrument(string kind)
            : base(kind)
        {
        }

        public BiButtons Buttons
        {
            get
            {
                return m_Buttons;
            }
        }

        protected override void AddOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
            AddTexts(entries, "Button", m_Buttons.GetTexts());
        }

        protected override void SetOtherTextEntries(List<KeyValuePair<string, string>> entries)
        {
            m_Buttons.SetTexts(SelectTexts(entries, "Button"));
        }
    }

    /// <summary>
    /// Stand-in push button ("Virtual Instruments:PushButton").
    /// </summary>
    public class VirtualPushButton : VirtualButtonInstrument, DSIPushButton
    {
        private ViOpElt<ViBorders<BorderTypeConstants>> m_OpElt = new ViOpElt<ViBorders<BorderTypeConstants>>();

        public VirtualPushButton()
            : base("PushButton")
        {
        }

        public ViOpElt<ViBorders<BorderTypeConstants>> OpElt
        {
            get
            {
                return m_OpElt;
            }
        }
    }

    /// <summary>
    /// Stand-in radio button ("Virtual Instruments:RadioButton").
    /// </summary>
    public class VirtualRadioButton : VirtualButtonInstrument, DSIRadioButton
    {
        private ViBackground m_Background = new ViBackground();

        public VirtualRadioButton()
            : base("RadioButton")
        {
        }

        public ViBackground Background
        {
            get
            {
                return m_Background;
            }
        }
    }
}
