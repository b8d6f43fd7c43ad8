using System.Collections;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Virtual Message instrument generation: a selection box whose items are the name-value pairs of a variable.
    /// </summary>
    class MessageInstrument
    {
        /// <summary>
        /// Shared by all calls; each call overwrites it with its own result.
        /// </summary>
        static MessageLib.Message m_Message;

        internal static MessageLib.Message GetMessageInstrument(dSPACE.InstrumentationAutomation.Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID, ArrayList instMessages, ArrayList instValues)
        {
            SelectionBoxLib.SelectionBox selectionBox = SelectionBoxInstrument.GetSelectionBoxInstrument(layout, trcPath, instDetails, instID, instMessages, instValues);
            // The as-cast gives null when the created selection box is not a Message, and that
            // null is returned.
            m_Message = selectionBox as MessageLib.Message;
            return m_Message;
        }
    }
}
