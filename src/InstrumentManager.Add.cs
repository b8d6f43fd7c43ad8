/*
 * Adds input instruments to a layout through the instrument factories and hooks each one's
 * UserInteraction event to a handler of this manager. Every helper passes the manager's m_TRCPath
 * and m_InstrumentID, and stores the new instrument in m_NumericInput, m_SelectionBox or
 * m_CheckButton, so each field holds the latest instrument of its kind until the next call
 * overwrites it. The ordinary methods hook the plain handlers and return nothing; the Exp methods
 * hook the Exp handlers and return the new instrument. Every check button goes through
 * AddCheckButton, and the only difference between them is the handler.
 */
using System.Collections;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Adds the input instruments (check buttons, numeric inputs, selection boxes) to a layout
    /// and subscribes their user interaction, so that a change on the layout reaches the layout manager.
    /// </summary>
    partial class InstrumentManager
    {
        #region Input instruments

        /// <summary>
        /// A check box is the same check button instrument, hooked to OnCheckButtonUserInteraction.
        /// </summary>
        private void AddCheckBox(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            AddCheckButton(layout, instDetails, OnCheckButtonUserInteraction);
        }

        /// <summary>
        /// Uses the factory's plain numeric input, without the min, max and step that the overload
        /// below passes.
        /// </summary>
        private void AddNumericInput(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            m_NumericInput = ControlDesk.BusNavigatorInterfacesCD.NumericInputInstrument.GetNumericInput(layout, m_TRCPath, instDetails, m_InstrumentID);
            m_NumericInput.UserInteraction += OnNumericInputUserInteraction;
        }

        /// <summary>
        /// The min, max, range flag and step size are handed unchanged to the custom factory.
        /// </summary>
        private void AddNumericInput(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max, bool isRangeRequired, double stepsize)
        {
            m_NumericInput = ControlDesk.BusNavigatorInterfacesCD.NumericInputInstrument.GetCustomNumericInput(layout, m_TRCPath, instDetails, m_InstrumentID, min, max, isRangeRequired, stepsize);
            m_NumericInput.UserInteraction += OnNumericInputUserInteraction;
        }

        private void AddSelectionBox(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, ArrayList sourceNames, ArrayList sourceValues)
        {
            m_SelectionBox = ControlDesk.BusNavigatorInterfacesCD.SelectionBoxInstrument.GetSelectionBoxInstrument(layout, m_TRCPath, instDetails, m_InstrumentID, sourceNames, sourceValues);
            m_SelectionBox.UserInteraction += OnSelectionBoxUserInteraction;
        }

        #endregion

        #region Instruments of messages with live values

        /// <summary>
        /// Built like the custom overload above, but hooked to the Exp handler and returned to the
        /// caller.
        /// </summary>
        private NumericInputLib.NumericInput AddExpNumericInput(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max, bool isRangeRequired, double stepsize)
        {
            m_NumericInput = ControlDesk.BusNavigatorInterfacesCD.NumericInputInstrument.GetCustomNumericInput(layout, m_TRCPath, instDetails, m_InstrumentID, min, max, isRangeRequired, stepsize);
            m_NumericInput.UserInteraction += OnExpNumericInputUserInteraction;
            return m_NumericInput;
        }

        private CheckButtonLib.CheckButton AddExpCheckBox(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            return AddCheckButton(layout, instDetails, OnExpChkBoxInteraction);
        }

        private CheckButtonLib.CheckButton AddExpRawSwitch(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            return AddCheckButton(layout, instDetails, OnExpRawSwitchInteraction);
        }

        private CheckButtonLib.CheckButton AddExpMessageEnable(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            return AddCheckButton(layout, instDetails, OnExpMessageEnableInteraction);
        }

        /// <summary>
        /// Adds a check button whose text is the display label of its row (the variable's display name),
        /// else the text the manager was created with (an empty one leaves the row's own text),
        /// and subscribes its user interaction to the given handler.
        /// </summary>
        private CheckButtonLib.CheckButton AddCheckButton(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, CheckButtonLib.UserInteractionEventHandler userInteraction)
        {
            string displayText = instDetails.DisplayLabel;
            if (string.IsNullOrEmpty(displayText))
            {
                displayText = m_DisplayText;
            }

            // The chosen text is passed separately from the row, so the factory receives the
            // fallback text when the label is empty.
            m_CheckButton = ControlDesk.BusNavigatorInterfacesCD.CheckButtonInstrument.GetCheckButton(displayText, layout, m_TRCPath, instDetails, m_InstrumentID);
            // The handler is added to the newly created instrument, so each call subscribes
            // exactly once.
            m_CheckButton.UserInteraction += userInteraction;
            return m_CheckButton;
        }

        #endregion
    }
}
