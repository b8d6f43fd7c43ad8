/*
 * Builds ControlDesk instruments on a layout from instrument rows and passes each row's width on
 * for placement. Each Create method hands the row to a private Add method. That method calls the
 * matching static factory, such as SelectionBoxInstrument or DisplayInstrument, with the stored
 * TRC path and instrument ID, and the Create method then passes the row's Width to LayoutHelper.
 * The plain Add methods clear their instrument field right after creation. The Exp variants keep
 * the instrument and return it so the caller can store it in an InstrumentDetails or
 * DynMsgInstDetail object. The On...Interaction methods wrap a changed value in
 * InstrumentEventArgs and raise InstrumentValueChangeEvent.
 */
using System;
using dSPACE.InstrumentationAutomation;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    partial class InstrumentManager
    {
        /// <summary>
        /// The TRC path and instrument ID are set once by the constructor and passed unchanged to
        /// every factory call; the selection box factory builds the instrument name from the ID.
        /// </summary>
        private string m_TRCPath;
        private string m_InstrumentID;
        /// <summary>
        /// Label used by the byte input, LED, layout strip, ID input and byte display factories,
        /// and as the fallback label for static text.
        /// </summary>
        private string m_DisplayText;

        /// <summary>
        /// Holds the latest instrument of each kind. The plain Add methods set their field to null
        /// straight after the factory call, so only the Exp methods leave a reference here, and
        /// each later call overwrites it. The event handlers send these fields as the sender.
        /// </summary>
        private CheckButtonLib.CheckButton m_CheckButton;
        private MultiStateLEDLib.MultiStateLED m_MultiStateLED;
        private SelectionBoxLib.SelectionBox m_SelectionBox;
        private ButtonInstrumentsLib.DSIPushButton m_PushButton;
        private StaticTextLib.StaticText m_StaticText;
        private MessageLib.Message m_Message;
        private NumericInputLib.NumericInput m_NumericInput;
        private DisplayLib.Display m_Display;
        private ButtonInstrumentsLib.DSIRadioButton m_RadioButton;

        /// <summary>
        /// Subscribers receive one of the instrument fields as sender and an InstrumentEventArgs
        /// carrying the new value, the instrument type and, for some check buttons, a name tag.
        /// </summary>
        internal delegate void InstrumentValueChanged(object sender, InstrumentEventArgs e);
        internal event InstrumentValueChanged InstrumentValueChangeEvent;

        /// <summary>
        /// Use this constructor when the instruments need the shared label held in m_DisplayText.
        /// </summary>
        public InstrumentManager(string displayText, string trcPath, string instrumentID)
        {
            m_TRCPath = trcPath;
            m_InstrumentID = instrumentID;
            m_DisplayText = displayText;
        }

        /// <summary>
        /// Leaves m_DisplayText null, so the factories that take it receive null, and the static
        /// text fallback also yields null.
        /// </summary>
        public InstrumentManager(string trcPath, string instrumentID)
        {
            m_TRCPath = trcPath;
            m_InstrumentID = instrumentID;
        }

        /// <summary>
        /// AddInstrument dispatches on the row's InstrumentType. The width is still passed on when
        /// the type is empty or unknown and nothing was added.
        /// </summary>
        internal void CreateInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            try
            {
                AddInstrument(layout, instDetails);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                // Rethrows the original exception with its stack, and the width update above is
                // skipped when creation fails.
                throw;
            }
        }


        /// <summary>
        /// Chooses a message or selection box instrument by InstrumentType. sourceNames holds the
        /// item texts and sourceValues the item values, matched by index.
        /// </summary>
        internal void CreateSelectionBoxInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, System.Collections.ArrayList sourceNames, System.Collections.ArrayList sourceValues)
        {
            try
            {
                AddSelectionInstrument(layout, instDetails, sourceNames, sourceValues);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a selection box directly, whatever the row's InstrumentType says; the returned
        /// box is not kept.
        /// </summary>
        internal void CreateSelectionBoxInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, System.Collections.ArrayList sourceNames, System.Collections.ArrayList sourceValues, bool isEnabled)
        {
            try
            {
                m_SelectionBox = ControlDesk.BusNavigatorInterfacesCD.SelectionBoxInstrument.GetSelectionBoxInstrument(layout, m_TRCPath, instDetails, m_InstrumentID, sourceNames, sourceValues);
                m_SelectionBox = null;
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
        {
                throw;
            }

        }

        /// <summary>
        /// instActive and mode are passed unchanged to GetCustomMultiStateLEDInstrument.
        /// </summary>
        internal void CreateMultiStateLEDInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double instActive, uint mode)
        {
            try
            {
                AddMultiStateLED(layout, instDetails, instActive, mode);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards the range, the range flag and the step size to the AddNumericInput overload
        /// that takes them.
        /// </summary>
        internal void CreateNumericInput(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max, bool isRangeRequired, double stepsize)
        {
            try
            {
                AddNumericInput(layout, instDetails,  min,  max,  isRangeRequired, stepsize);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The byte input is labeled with m_DisplayText and limited by min and max; the reference
        /// is not kept.
        /// </summary>
        internal void CreateByteInputInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max)
        {
            try
            {
                AddByteInput(layout, instDetails, min, max);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the new byte input so the caller can keep it. If the factory returns null,
        /// nothing is registered with dynMsgInstDetails, the width update is skipped and null is
        /// returned.
        /// </summary>
        internal NumericInputLib.NumericInput CreateExpByteInputInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max, DynMsgInstDetail dynMsgInstDetails)
        {
            NumericInputLib.NumericInput numInput = null;
            try
            {
                numInput = AddExpByteInput(layout, instDetails, min, max);
                if (null != numInput)
                {
                    dynMsgInstDetails.AddRawByteInstruments( numInput);
                    UpdateHorizontalPosition(instDetails.Width);
                }
            }
            catch
            {
                throw;
            }
            return numInput;
        }

        /// <summary>
        /// Has no try block, but exceptions still reach the caller unchanged. The unit string takes
        /// the label position in the display factory call.
        /// </summary>
        internal void CreateDisplayInstrWithUnit(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, string unit)
        {
            AddDisplayWithUnit(layout, instDetails, unit);
            UpdateHorizontalPosition(instDetails.Width);
        }

        /// <summary>
        /// The layout strip is built by the LED factory's GetLayoutStripInstrument and labeled with
        /// m_DisplayText.
        /// </summary>
        internal void CreateLayoutStrip(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            try
            {
                AddLayoutStrip(layout, instDetails);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The strip is labeled with m_DisplayText, not with the row's DisplayLabel.
        /// </summary>
        internal void CreateStaticTextLayoutStrip(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            try
            {
                AddStaticTextLayoutStrip(layout, instDetails);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Same as the two-argument layout strip, with instActive and mode passed on to the
        /// factory.
        /// </summary>
        internal void CreateLayoutStrip(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double instActive, uint mode)
        {
            try
            {
                AddLayoutStrip(layout, instDetails, instActive, mode);
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Every Create method calls this after its instrument is added, with the row's Width as
        /// the argument. The call is static on LayoutHelper, whose InstPositionH the selection box
        /// factory reads for placement.
        /// </summary>
        private void UpdateHorizontalPosition(short newPosition)
        {
            LayoutHelper.UpdateHorizontalPosition(newPosition);
        }

        /// <summary>
        /// Returns the raw InstrumentType; the callers handle null, empty and letter case
        /// themselves.
        /// </summary>
        private string GetInstrumentType(Instruments.InstrumentRow instDetails)
        {
            return instDetails.InstrumentType;
        }

        /// <summary>
        /// Stores the numeric input in expInstDetails.SignalConstInstrument, so that member must
        /// not be null or a NullReferenceException follows after the instrument is already on the
        /// layout.
        /// </summary>
        internal void CreateExpSigNumericInput(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max, InstrumentDetails expInstDetails,  bool isRangeRequired ,double stepsize )
        {
            try
            {
                NumericInputLib.NumericInput numInput = AddExpNumericInput(layout, instDetails, min, max,isRangeRequired ,stepsize );
                expInstDetails.SignalConstInstrument.NumericInputInstrument = numInput;
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        
        /// <summary>
        /// The check box goes into SignalConstInstrument.CheckButtonInstrument, which must exist
        /// before the call.
        /// </summary>
        internal void CreateExpSigChkBoxInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, InstrumentDetails expInstDetails)
        {
            try
            {
                CheckButtonLib.CheckButton checkBoxInstrument = AddExpCheckBox(layout, instDetails);
                expInstDetails.SignalConstInstrument.CheckButtonInstrument = checkBoxInstrument;
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The raw switch check button is stored in dynMsgInstDetails.RawSwitch.
        /// </summary>
        internal void CreateExpMsgRawSwitch(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, DynMsgInstDetail dynMsgInstDetails)
        {
            try
            {
                CheckButtonLib.CheckButton rawSwitch = AddExpRawSwitch(layout, instDetails);
                dynMsgInstDetails.RawSwitch = rawSwitch;
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// The message enable check button is stored in dynMsgInstDetails.MessageEnable.
        /// </summary>
        internal void CreateExpMsgEnable(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, DynMsgInstDetail dynMsgInstDetails)
        {
            try
            {
                CheckButtonLib.CheckButton msgEnable = AddExpMessageEnable(layout, instDetails);
                dynMsgInstDetails.MessageEnable = msgEnable;
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// The display goes into SignalPhysicalInstrument.DisplayInstrument; there is no try block,
        /// and exceptions reach the caller before the width is passed on.
        /// </summary>
        internal void CreateExpSigValInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, InstrumentDetails expInstDetails)
        {
            DisplayLib.Display physicalValue = AddExpDisplay(layout, instDetails);
            expInstDetails.SignalPhysicalInstrument.DisplayInstrument = physicalValue;
            UpdateHorizontalPosition(instDetails.Width);
        }

        /// <summary>
        /// The custom LED goes into SignalNameInstrument.MultiStateLEDInstrument.
        /// </summary>
        internal void CreateExpMultiStateLED(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double instActive, uint mode, InstrumentDetails expInstDetails)
        {
            MultiStateLEDLib.MultiStateLED multiStateLED = AddExpMultiStateLED(layout, instDetails, instActive, mode);
            expInstDetails.SignalNameInstrument.MultiStateLEDInstrument = multiStateLED;
            UpdateHorizontalPosition(instDetails.Width); 
        }

        /// <summary>
        /// The static text goes into SignalNameInstrument.StaticTextInstrument.
        /// </summary>
        internal void CreateExpStaticText(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, InstrumentDetails expInstDetails)
        {
            StaticTextLib.StaticText staticText= AddExpStaticText(layout, instDetails);
            expInstDetails.SignalNameInstrument.StaticTextInstrument = staticText;
            UpdateHorizontalPosition(instDetails.Width);
        }

        /// <summary>
        /// Unlike AddDisplay, this keeps the display in m_Display and returns it; the label is the
        /// row's DisplayLabel.
        /// </summary>
        private DisplayLib.Display AddExpDisplay(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            m_Display = ControlDesk.BusNavigatorInterfacesCD.DisplayInstrument.GetDisplayInstrument(instDetails.DisplayLabel, layout, m_TRCPath, instDetails, m_InstrumentID);
            return m_Display;
        }

        /// <summary>
        /// Makes the same factory call as AddByteInput, but keeps the instrument in m_NumericInput
        /// and returns it.
        /// </summary>
        private NumericInputLib.NumericInput AddExpByteInput(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max)
        {
            m_NumericInput = ControlDesk.BusNavigatorInterfacesCD.ByteInputInstrument.GetByteInputInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID, min, max);
            return m_NumericInput;
        }

        /// <summary>
        /// The sender is m_NumericInput, which is the last numeric input kept by an Exp method.
        /// </summary>
        private void OnExpNumericInputUserInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentType = InstrumentType.NumericInput;
            InstrumentValueChangeEvent(m_NumericInput, instrumentValue);
        }

        /// <summary>
        /// Reports a CheckBox change with no InstrumentName, sending m_CheckButton as sender.
        /// </summary>
        private void OnExpChkBoxInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentType = InstrumentType.CheckBox;
            InstrumentValueChangeEvent(m_CheckButton, instrumentValue);

        }

        /// <summary>
        /// This handler and OnExpRawSwitchInteraction both send m_CheckButton with type CheckBox.
        /// Only the InstrumentName tag lets a subscriber tell a message enable change from a raw
        /// switch change.
        /// </summary>
        private void OnExpMessageEnableInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentName = "MESSAGEENABLE";
            instrumentValue.InstrumentType = InstrumentType.CheckBox;
            InstrumentValueChangeEvent(m_CheckButton, instrumentValue);

        }

        /// <summary>
        /// Tagged RAWSWITCH so subscribers can tell it apart from the MESSAGEENABLE change.
        /// </summary>
        private void OnExpRawSwitchInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentName = "RAWSWITCH";
            instrumentValue.InstrumentType = InstrumentType.CheckBox;
            InstrumentValueChangeEvent(m_CheckButton, instrumentValue);
        }

        /// <summary>
        /// Same factory call as the four-argument AddMultiStateLED, but the LED is kept and
        /// returned.
        /// </summary>
        private MultiStateLEDLib.MultiStateLED AddExpMultiStateLED(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails , double instActive , uint mode)
        {
            m_MultiStateLED =ControlDesk.BusNavigatorInterfacesCD.MultiStateLEDInstrument.GetCustomMultiStateLEDInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID ,instActive ,mode);
            return m_MultiStateLED;
        }

        /// <summary>
        /// The label falls back to m_DisplayText when DisplayLabel is null or empty. For example,
        /// an empty DisplayLabel with m_DisplayText "Speed" gives the label "Speed".
        /// </summary>
        private StaticTextLib.StaticText AddExpStaticText(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            string displayText = instDetails.DisplayLabel;
            if (string.IsNullOrEmpty(displayText))
            {
                displayText = m_DisplayText;
            }

            m_StaticText = ControlDesk.BusNavigatorInterfacesCD.StaticTextInstrument.GetStaticTextInstrument(displayText, layout, m_TRCPath,   instDetails, m_InstrumentID);
            return m_StaticText;
        }

        /// <summary>
        /// Lower-cases the type before matching, so "CheckButton" and "checkbutton" both pick
        /// AddCheckBox.
        /// </summary>
        private void AddInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            string instrumentType = GetInstrumentType(instDetails);

            // A null or empty type returns without adding anything, though the calling Create
            // method still passes the width on.
            if (string.IsNullOrEmpty(instrumentType))
            {
                return;
            }

            switch (instrumentType.ToLower())
            {
                case "checkbutton":
                    AddCheckBox(layout, instDetails);
                    break;
                case "numericinput":
                    AddNumericInput(layout, instDetails);
                    break;
                case "pushbutton":
                    AddPushButtonInstrument(layout, instDetails);
                    break;
                case "statictext":
                    AddStaticText(layout, instDetails);
                    break;
                case "display":
                    AddDisplay(layout, instDetails);
                    break;
                // "idinput" and "input" both create an ID input.
                case "idinput":
                    AddIdInputInstrument(layout, instDetails);
                    break;
                // Matched on purpose so that nothing is added for this type.
                case "byteinput":
                    break;
                case "bytedisplay":
                    AddByteDisplayInstrument(layout, instDetails);
                    break;
                case "multistateled":
                    AddMultiStateLED(layout, instDetails);
                    break;
                case "input":
                    AddIdInputInstrument(layout, instDetails);
                    break;
                case "radiobutton":
                    AddRadioButton(layout, instDetails);
                    break;
                default:
                //Do Nothing
                    break;
            }
        }

        /// <summary>
        /// Matches "message" or "selectionbox" without regard to case; any other type adds nothing.
        /// </summary>
        private void AddSelectionInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, System.Collections.ArrayList sourceNames, System.Collections.ArrayList sourceValues)
        {
            string strInstrumentType = GetInstrumentType(instDetails);
            if (string.IsNullOrEmpty(strInstrumentType))
            {
                return;
            }

            if (0 == string.Compare(strInstrumentType, "message", true))
            {
                AddMessage(layout, instDetails, sourceNames, sourceValues);
            }
            else if (0 == string.Compare(strInstrumentType, "selectionbox", true))
            {
                AddSelectionBox(layout, instDetails, sourceNames, sourceValues);
            }

        }

        /// <summary>
        /// The message instrument is created and the reference dropped.
        /// </summary>
        private void AddMessage(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, System.Collections.ArrayList sourceNames, System.Collections.ArrayList sourceValues)
        {
            m_Message = ControlDesk.BusNavigatorInterfacesCD.MessageInstrument.GetMessageInstrument(layout, m_TRCPath, instDetails, m_InstrumentID, sourceNames, sourceValues);
            m_Message = null;
        }

        private void AddMultiStateLED(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {

            // Uses the standard LED factory with m_DisplayText; the reference is dropped.
            m_MultiStateLED = ControlDesk.BusNavigatorInterfacesCD.MultiStateLEDInstrument.GetMultiStateLEDInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_MultiStateLED = null;
        }

        private void AddMultiStateLED(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double instActive, uint mode)
        {

            m_MultiStateLED = ControlDesk.BusNavigatorInterfacesCD.MultiStateLEDInstrument.GetCustomMultiStateLEDInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID ,instActive ,mode);
            m_MultiStateLED = null;
        }

        private void AddLayoutStrip(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {

            m_MultiStateLED = ControlDesk.BusNavigatorInterfacesCD.MultiStateLEDInstrument.GetLayoutStripInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_MultiStateLED = null;
        }

        private void AddStaticTextLayoutStrip(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            m_StaticText = ControlDesk.BusNavigatorInterfacesCD.StaticTextInstrument.GetStaticTextLayoutStrip(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_StaticText = null;
        }

        private void AddLayoutStrip(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double instActive, uint mode)
        {

            m_MultiStateLED = ControlDesk.BusNavigatorInterfacesCD.MultiStateLEDInstrument.GetLayoutStripInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID,  instActive,  mode );
            m_MultiStateLED = null;
        }

        /// <summary>
        /// Uses the same label fallback as AddExpStaticText, but the reference is dropped.
        /// </summary>
        private void AddStaticText(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            string strDisplayText = instDetails.DisplayLabel;
            if (string.IsNullOrEmpty(strDisplayText))
            {
                strDisplayText = m_DisplayText;
            }

            m_StaticText = ControlDesk.BusNavigatorInterfacesCD.StaticTextInstrument.GetStaticTextInstrument(strDisplayText, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_StaticText = null;
        }

        private void AddPushButtonInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            // Uses DisplayLabel directly, with no fallback to m_DisplayText.
            m_PushButton = ControlDesk.BusNavigatorInterfacesCD.PushButtonInstrument.GetPushButtonInstrument(instDetails.DisplayLabel, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_PushButton = null;
        }

        private void AddDisplay(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            m_Display = ControlDesk.BusNavigatorInterfacesCD.DisplayInstrument.GetDisplayInstrument(instDetails.DisplayLabel, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_Display = null;
        }

        private void AddDisplayWithUnit(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, string unit)
        {
            // The unit string is passed as the display label.
            m_Display = ControlDesk.BusNavigatorInterfacesCD.DisplayInstrument.GetDisplayInstrument(unit, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_Display = null;
        }

        private void AddByteInput(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails, double min, double max)
        {
            m_NumericInput = ControlDesk.BusNavigatorInterfacesCD.ByteInputInstrument.GetByteInputInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID, min, max);
            m_NumericInput = null;
        }

        private void AddByteDisplayInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            m_Display = ControlDesk.BusNavigatorInterfacesCD.ByteDisplayInstrument.GetByteDisplayInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_Display = null;
        }

        private void AddIdInputInstrument(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            // The ID input shares the m_NumericInput field, which is cleared afterwards.
            m_NumericInput = ControlDesk.BusNavigatorInterfacesCD.IDInputInstrument.GetIDInputInstrument(m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_NumericInput = null;
        }

        private void AddRadioButton(dSPACE.InstrumentationAutomation.Layout layout, Instruments.InstrumentRow instDetails)
        {
            // Passes an empty label rather than DisplayLabel or m_DisplayText.
            m_RadioButton = ControlDesk.BusNavigatorInterfacesCD.RadioButtonInstrument.GetRadioButton( string.Empty, layout, m_TRCPath, instDetails, m_InstrumentID);
            m_RadioButton = null;
        }

        private void OnCheckButtonUserInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentType = InstrumentType.CheckBox;
            InstrumentValueChangeEvent(m_CheckButton, instrumentValue);
        }

        /// <summary>
        /// Reports a SelectionBox change with m_Message as sender.
        /// </summary>
        private void OnSelectionBoxUserInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentType = InstrumentType.SelectionBox;
            InstrumentValueChangeEvent(m_Message, instrumentValue);
        }

        /// <summary>
        /// Reports an IntNumericInput change; the sender is also m_Message.
        /// </summary>
        private void OnIntNumericInputUserInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentType = InstrumentType.IntNumericInput;
            this.InstrumentValueChangeEvent( m_Message, instrumentValue);
        }

        /// <summary>
        /// Reports a NumericInput change with m_Message as sender, unlike the Exp handler, which
        /// sends m_NumericInput.
        /// </summary>
        private void OnNumericInputUserInteraction(int dispId, object value, int eventId)
        {
            InstrumentEventArgs instrumentValue = new InstrumentEventArgs();
            instrumentValue.ChangedValue = value;
            instrumentValue.InstrumentType = InstrumentType.NumericInput;
            InstrumentValueChangeEvent(m_Message, instrumentValue);
        }
        
    }
}
