using System.Collections;
using dSPACE.InstrumentationAutomation;
using dSPACE.BusNavigatorInterfaces;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Instrument manager used for g/w ECU instruments creation.
    /// This class handles all instrument processing.
    /// </summary>
    internal class GWInstrumentManager
    {
        #region private member

        // Selection Box
        private const string Selectionbox = "selectionbox";

        // trc file name
        private string m_TRCPath;

        // instrument id
        private string m_InstrumentID;

        // Display Text   [UI API]
        private string m_DisplayText;

        // checkbutton
        private CheckButtonLib.CheckButton m_CheckButton;
        // static text
        private StaticTextLib.StaticText m_StaticText;
        // display
        private DisplayLib.Display m_DisplayInstr;
        // SelectionBox  [UI API]
        private SelectionBoxLib.SelectionBox m_SelectionBox;
        // Numeric input
        private NumericInputLib.NumericInput m_NumericInput;
        #endregion

        #region constructor

        /// <summary>
        /// Initialize a new instance of GWInstrumentManager class.
        /// </summary>
        /// <param name="displayText">DisplayText for the instrument to be added.</param>
        /// <param name="trcPath">Target.trc file path.</param>
        /// <param name="instrumentID">Unique instrument ID.</param>
        public GWInstrumentManager(string displayText, string trcPath, string instrumentID)
        {
            // These values are kept for every instrument this manager creates. The display text
            // may later be replaced by a row's DisplayLabel in the static text paths.
            m_TRCPath = trcPath;
            m_InstrumentID = instrumentID;
            m_DisplayText = displayText;
        }

        /// <summary>
        /// Initialize a new instance of GWInstrumentManager class.
        /// </summary>
        /// <param name="trcPath">Target.trc file path.</param>
        /// <param name="instrumentID">Unique instrument id.</param>
        public GWInstrumentManager(string trcPath, string instrumentID)
        {
            // Here m_DisplayText stays null until a static text row with a non-empty DisplayLabel
            // sets it. Until then, display and numeric input instruments receive null text.
            m_TRCPath = trcPath;
            m_InstrumentID = instrumentID;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Creates a Instrument.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        internal void CreateInstrument(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails)
        {
            // Catching LayoutException and rethrowing leaves it unchanged. Any exception from
            // adding skips the position update below.
            try
            {
                AddInstrument(layout, instDetails);

                // The horizontal cursor advances by the row's width after every call. This also
                // happens when the type is empty or unmatched and nothing was drawn. It is skipped
                // only when adding throws.
                UpdateHorizontalPosition(instDetails.Width);

            }
            catch (LayoutException)
            {
                // rethrow layout exception    
                throw;
            }
        }

        /// <summary>
        /// Creates a Instrument.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="custPosH">H position value for the instrument to be added.</param>
        /// <param name="custPosV">V position value for the instrument to be added.</param>
        internal void CreateInstrument(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, short custPosH, short custPosV)
        {
            // Instruments placed at explicit coordinates do not move the horizontal layout cursor,
            // unlike the overload without positions.
            AddCustInstrument(layout, instDetails, custPosH, custPosV);
        }

        /// <summary>
        /// Creates a Instrument.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="custPosH">H position value for the instrument to be added.</param>
        /// <param name="custPosV">V position value for the instrument to be added.</param>
        /// <param name="arrListECUName">List of ECU Names.</param>
        /// <param name="arrListECUAddress">List of ECU Addresses.</param>
        internal void CreateInstrument(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, short custPosH, short custPosV,
            ArrayList arrListECUName, ArrayList arrListECUAddress)
        {
            string instAbbreviatedName = string.Empty;

            try
            {
                instAbbreviatedName = GetInstrumentType(instDetails);

                // Only a selection box row is handled here, matched ignoring case. Any other type
                // passes through without adding an instrument or moving the cursor.
                if ((false == string.IsNullOrEmpty(instAbbreviatedName)) &&
                    (0 == string.Compare(instAbbreviatedName, Selectionbox, true)))
                {
                    CreateSelectionBoxInstrument(layout, instDetails, arrListECUName, arrListECUAddress,
                        instDetails.EnableStatus, custPosH, custPosV);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a selection box instrument.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="arrListECUName">List of ECU Names.</param>
        /// <param name="arrListECUAddress">List of ECU Addresses.</param>
        /// <param name="enableStatus">Enable status for selection box.</param>
        /// <param name="custPosH">H position value for the instrument to be added.</param>
        /// <param name="custPosV">V position value for the instrument to be added.</param>
        private void CreateSelectionBoxInstrument(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, ArrayList arrListECUName, ArrayList arrListECUAddress,
            bool enableStatus, short custPosH, short custPosV)
        {
            try
            {
                AddCustSelectionBoxInstrument(layout, instDetails, arrListECUName, arrListECUAddress,
                    enableStatus, custPosH, custPosV);

                // The cursor advances only after the selection box was added, so a failure leaves
                // it unchanged.
                UpdateHorizontalPosition(instDetails.Width);
            }
            catch
            {
                // rethrow
                throw;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Get the type information of the instrument to be added.
        /// </summary>
        /// <param name="instDetails">Instrument details row.</param>
        /// <returns>Returns the instrument type.</returns>
        private string GetInstrumentType(GWInstruments.GWInstrumentRow instDetails)
        {
            // The raw column value is returned. Callers treat a null or empty type as "add
            // nothing", and a DBNull cell throws in the row getter.
            return instDetails.InstrumentType;
        }

        /// <summary>
        /// Update instrument position in layout.
        /// </summary>
        /// <param name="newPosition">current position of instrument.</param>
        private void UpdateHorizontalPosition(short newPosition)
        {
            // Check instrument alignment horizontal/vertical
            LayoutHelper.UpdateHorizontalPosition(newPosition);
        }

        /// <summary>
        /// Add instrument to given layout.
        /// </summary>
        /// <param name="layout">Layout of the instrument.</param>
        /// <param name="instDetails">Instrument details row.</param>
        private void AddInstrument(dSPACE.InstrumentationAutomation.Layout layout, GWInstruments.GWInstrumentRow instDetails)
        {
            string type = GetInstrumentType(instDetails);

            if (string.IsNullOrEmpty(type))
            {
                return;
            }

            // The switch compares case-sensitively, so row types must match these lowercase names
            // exactly. Unmatched types, including "NumericInput", add nothing but still move the
            // cursor in the caller.
            switch (type)
            {
                case "statictext":
                    AddStaticText(layout, instDetails);
                    break;
                case "display":
                    AddDisplay(layout, instDetails);
                    break;
                case "checkbutton":
                    AddCheckButton(layout, instDetails);
                    break;
                case "NumericInput":

                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Add instrument to given layout at a specified position.
        /// </summary>
        /// <param name="layout">Layout of the instrument.</param>
        /// <param name="instDetails">Instrument details row.</param>
        /// <param name="custPosH">H position of instrument.</param>
        /// <param name="custPosV">V position of instrument.</param>
        private void AddCustInstrument(dSPACE.InstrumentationAutomation.Layout layout, GWInstruments.GWInstrumentRow instDetails,
            short custPosH, short custPosV)
        {
            string instType = GetInstrumentType(instDetails);

            if (string.IsNullOrEmpty(instType))
            {
                return;
            }

            // Numeric input is selected by the type "input" here. A selection box row falls
            // through, because selection boxes are built only by the overload that receives the
            // ECU name and address lists.
            switch (instType)
            {
                case "statictext":
                    AddCustStaticText(layout, instDetails, custPosH, custPosV);
                    break;
                case "display":
                    AddCustDisplay(layout, instDetails, custPosH, custPosV);
                    break;
                case "checkbutton":
                    AddCustCheckButton(layout, instDetails, custPosH, custPosV);
                    break;
                case "input":
                    AddCustNumericInput(layout, instDetails, custPosH, custPosV);
                    break;
                //[UI API]We should be adding static text,display and checkButton only based on generic instrument type
                case Selectionbox:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Add StaticText to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="custPosH">HPosition to which the instrument has to be added.</param>
        /// <param name="custPosV">VPosition to which the instrument has to be added.</param>		
        private void AddCustStaticText(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, short custPosH, short custPosV)
        {
            // Display text has both output and unit symbol                
            if (!string.IsNullOrEmpty(instDetails.DisplayLabel))
            {
                // A non-empty row label overwrites the stored text. It then wins over any text
                // passed to the constructor, and later calls on this manager see it too. A DBNull
                // label throws in the row getter rather than counting as empty.
                m_DisplayText = instDetails.DisplayLabel;
            }

            m_StaticText = StaticTextInstrument.GetStaticTextInstrument(
                m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID,
                instDetails.HasWhitecolor, custPosH, custPosV);

            // The reference is dropped right after creation, as in the other Add methods, so the
            // manager holds no instrument object between calls.
            m_StaticText = null;
        }

        /// <summary>
        /// Add StaticText to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        private void AddStaticText(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails)
        {
            // Display text has both output and unit symbol                
            if (!string.IsNullOrEmpty(instDetails.DisplayLabel))
            {
                // The same override rule applies: a non-empty row label replaces the stored text
                // for this and later calls.
                m_DisplayText = instDetails.DisplayLabel;
            }

            m_StaticText = StaticTextInstrument.GetStaticTextInstrument(
                m_DisplayText, layout, m_TRCPath, instDetails, m_InstrumentID, instDetails.HasWhitecolor);

            // Free the COM instrument object
            m_StaticText = null;
        }

        /// <summary>
        /// Add Display to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="custPosH">HPosition to which the instrument has to be added.</param>
        /// <param name="custPosV">VPosition to which the instrument has to be added.</param>		
        private void AddCustDisplay(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, short custPosH, short custPosV)
        {
            m_DisplayInstr = DisplayInstrument.GetDisplayInstrument(
                m_DisplayText,
                layout,
                m_TRCPath,
                instDetails,
                m_InstrumentID,
                custPosH,
                custPosV);

            // Free the COM instrument object
            m_DisplayInstr = null;
        }

        /// <summary>
        /// Add display to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        private void AddDisplay(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails)
        {
            m_DisplayInstr = DisplayInstrument.GetDisplayInstrument(
                m_DisplayText,
                layout,
                m_TRCPath,
                instDetails,
                m_InstrumentID);

            // Free the COM instrument object
            m_DisplayInstr = null;
        }

        /// <summary>
        /// Add CheckButton to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="custPosH">HPosition to which the instrument has to be added.</param>
        /// <param name="custPosV">VPosition to which the instrument has to be added.</param>		
        private void AddCustCheckButton(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, short custPosH, short custPosV)
        {
            m_CheckButton = CheckButtonInstrument.GetCheckButton(
                    layout,
                    m_TRCPath,
                    instDetails,
                    m_InstrumentID,
                    custPosH,
                    custPosV);

            // Free the COM instrument object
            m_CheckButton = null;
        }

        /// <summary>
        /// Add CheckButton to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        private void AddCheckButton(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails)
        {
            m_CheckButton = CheckButtonInstrument.GetCheckButton(
                    layout,
                    m_TRCPath,
                    instDetails,
                    m_InstrumentID);

            // Free the COM instrument object
            m_CheckButton = null;
        }

        /// <summary>
        /// Add numeric input instrument to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="custPosH">HPosition to which the instrument has to be added.</param>
        /// <param name="custPosV">VPosition to which the instrument has to be added.</param>
        private void AddCustNumericInput(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, short custPosH, short custPosV)
        {
            m_NumericInput = IDInputInstrument.GetIDInputInstrument(
                m_DisplayText,
                layout,
                m_TRCPath,
                instDetails,
                m_InstrumentID,
                custPosH,
                custPosV);

            //Free the com instrument object
            m_NumericInput = null;
        }

        /// <summary>
        /// Add selection box to layout.
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added.</param>
        /// <param name="instDetails">Instrument detail row.</param>
        /// <param name="arrListECUName">List of ECU Names.</param>
        /// <param name="arrListECUAddress">List of ECU Addresses.</param>
        /// <param name="enableStatus">Enable status for selection box.</param>
        /// <param name="custPosH">H position value for the instrument to be added.</param>
        /// <param name="custPosV">V position value for the instrument to be added.</param>
        private void AddCustSelectionBoxInstrument(dSPACE.InstrumentationAutomation.Layout layout,
            GWInstruments.GWInstrumentRow instDetails, ArrayList arrListECUName, ArrayList arrListECUAddress,
            bool enableStatus, short custPosH, short custPosV)
        {
            // Names and addresses are passed as given, and their order pairs each shown name with
            // its value.
            m_SelectionBox = SelectionBoxInstrument.GetGWSelectionBoxInstrument(
                layout, m_TRCPath, instDetails, m_InstrumentID,
                arrListECUName, arrListECUAddress, enableStatus, custPosH, custPosV);

            // Free the COM instrument object
            m_SelectionBox = null;
        }

        #endregion
    }
}
