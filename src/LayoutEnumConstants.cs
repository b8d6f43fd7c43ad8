/*
 * Enumerations shared by the layout code. The gateway and sizing enums give each member its value
 * explicitly, so a name reads as its number.
 */
namespace ControlDesk.BusNavigatorInterfacesCD
{
    public enum LayoutExceptionType
    {
        /// <summary>
        /// Invalid sits below zero, so Instrument is 0, Connection 1, TRC 2 and SignalNotPresent 3.
        /// </summary>
        Invalid = -1,
        Instrument = 0,
        Connection,
        TRC,
        SignalNotPresent,
    }

    public enum LayoutType
    {
        TXLayout,
        RXLayout,
        ExperimentalRXLayout,
        ExperimentalTXLayout,
        TXStatusLayout,
        GatewayLayout,
    }

    public enum InstrumentLevel
    {
        Message = 0,
        Signal = 1,
        SignalColumn = 2
    }

    public enum InstrumentType
    {
        CheckBox,
        StaticText,
        MultiStateLED,
        SelectionBox,
        Display,
        IdDisplay,
        NumericInput,
        IntNumericInput,
        IdInput,
        ByteDisplay,
        ByteInput,
        Message,
        RadioButton,
        PushButton,
        Invalid,
    }

    internal enum GatewayLayoutType
    {
        Invalid,
        MainBlock,
        ControllerBlock
    }

    internal enum GatewayDirection
    {
        /// <summary>
        /// Invalid is 0, the default value of a GatewayDirection variable.
        /// </summary>
        Invalid = 0,
        One = 1,
        Two = 2
    }

    internal enum InstrumentWidth
    {
        Fourty = 40,
        Fifty = 50,
        Sixty = 60,
        Ninety = 90,
        Hundred = 100,
        OneTwenty = 120,
        OneFifty = 150,
        TwoFifty = 250,
        TwoFourty = 240,
        /// <summary>
        /// Used as the horizontal offset of the second gateway direction column.
        /// </summary>
        TwoSeventyFive = 275,
        OneEighty = 180,
        OneSixteen = 116,
        OneSeventy = 170,
        TwoHundred = 200,
    }

    internal enum InstrumentHeight
    {
        TwentyFive = 25,
    }

    internal enum VerticalOffset
    {
        /// <summary>
        /// Members are not in numeric order; code passes them through Convert.ToInt16, so
        /// ThirtyFive gives 35.
        /// </summary>
        ThirtyFive = 35,
        HundredFive = 105,
        OneFourty = 140,
        TwentyFive = 25,
        Twenty = 20,
        Thirty = 30,
        FourtyFive = 45,
        Hundred = 100,
        Ten = 10,
        TwoFifty = 250,
        Nintey = 90,
        FiftyFive = 55,
        TwentyTwo = 22,
        NinetyFive = 95,
        Sixty = 60,
        Fifteen = 15,
        Fourty = 40
    }

    internal enum ModeSignalType
    {
        /// <summary>
        /// ModeSignal is 0, so ModeDependent is 1 and ModeIndependent is 2.
        /// </summary>
        ModeSignal = 0,
        ModeDependent,
        ModeIndependent
    }

    internal enum MsgInstName
    {
        /// <summary>
        /// Implicit values: TX is 0, RX is 1 and RXCounter is 2.
        /// </summary>
        TX,
        RX,
        RXCounter
    }
}
