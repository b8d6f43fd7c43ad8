namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Modes of a radio button instrument (column Mode of an instrument row): the texts of its two buttons.
    /// </summary>
    internal enum InstrumentModes : uint
    {
        /// <summary>
        /// The values match the uint Mode column of an instrument row.
        /// </summary>
        ONOFFButton = 1,
        ExecButton = 2,
        CalcButton = 3
    }
}
