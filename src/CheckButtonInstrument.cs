using System.Collections.Generic;
using dSPACE.InstrumentationAutomation;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Class for creating CheckButton instrument
    /// </summary>
    internal class CheckButtonInstrument
    {
        /// <summary>
        /// CheckButton instrument
        /// </summary>
        private static CheckButtonLib.CheckButton m_CheckButton;

        /// <summary>
        /// Add CheckButton to layout
        /// </summary>
        /// <param name="displayText">Instrument display text</param>
        /// <param name="layout">Layout to which instrument has to be added</param>
        /// <param name="trcPath">trc file path</param>
        /// <param name="instDetails">Instrument details row</param>
        /// <param name="instID">Instrument id</param>
        internal static CheckButtonLib.CheckButton GetCheckButton(string displayText,
            dSPACE.InstrumentationAutomation.Layout layout, string trcPath,
            Instruments.InstrumentRow instDetails, string instID)
        {
            try
            {
                // Add checkbutton instrument to layout
                string instName = layout.Instruments.Add("Virtual Instruments:CheckButton",
                    "CheckButton" + instID, LayoutHelper.InstPositionH,
                    LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height);

                // Ties Value to trcPath, polled via System:Poll. The WriteData event is the write
                // path, so toggling the button changes the variable.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(
                    LayoutHelper.SDFFilePath,
                    trcPath,
                    layout.Name,
                    "CheckButton" + instID + ":Value",
                    "",
                    "System:Poll",
                    layout.Name,
                    "CheckButton" + instID + ":WriteData",
                    "");

                // Find the CheckButton instrument added to Layout
                m_CheckButton = (CheckButtonLib.CheckButton)layout.Instruments.Item(instName);

                // Set the CheckButton properties
                m_CheckButton.Captions.Remove(0);

                // The border size is taken directly from the row's InstStyle.
                m_CheckButton.OpElt.Borders.Item(
                    CheckButtonLib.BorderTypeConstants.bdrBorder).Size = instDetails.InstStyle;

                // Display text has both output and unit symbol
                if (string.IsNullOrEmpty(displayText))
                {
                    // A null or empty displayText falls back to the row's own Text.
                    m_CheckButton.Text = instDetails.Text;
                }
                else
                {
                    m_CheckButton.Text = displayText;
                }

                m_CheckButton.Background.Color = instDetails.Color;
            }
            catch
            {
                // rethrow
                throw;
            }

            // The returned reference is the shared static field, which the next call replaces.
            // Callers must keep their own reference.
            return m_CheckButton;
        }

        /// <summary>
        /// Add CheckButton to layout
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added</param>
        /// <param name="trcPath">trc file path</param>
        /// <param name="instDetails">Instrument details row</param>
        /// <param name="instID">Instrument id</param>
        internal static CheckButtonLib.CheckButton GetCheckButton(dSPACE.InstrumentationAutomation.Layout layout,
            string trcPath, GWInstruments.GWInstrumentRow instDetails, string instID)
        {
            // Here the instrument is added before the try block. A failure in Add reaches the
            // caller just like the failures rethrown inside the try.
            string instName = layout.Instruments.Add("Virtual Instruments:CheckButton",
                "CheckButton" + instID,
                LayoutHelper.InstPositionH,
                LayoutHelper.InstPositionV,
                instDetails.Width,
                instDetails.Height);

            try
            {
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(
                    LayoutHelper.SDFFilePath,
                    trcPath,
                    layout.Name,
                    "CheckButton" + instID + ":Value",
                    "",
                    "System:Poll",
                    layout.Name,
                    "CheckButton" + instID + ":WriteData",
                    "");

                // Find the CheckButton instrument added to Layout
                m_CheckButton = (CheckButtonLib.CheckButton)layout.Instruments.Item(instName);

                // Set the CheckButton properties
                m_CheckButton.Captions.Remove(0);

                // The border size is taken directly from the row's InstStyle.
                m_CheckButton.OpElt.Borders.Item(
                    CheckButtonLib.BorderTypeConstants.bdrBorder).Size = instDetails.InstStyle;


                // Display text has both output and unit symbol
                m_CheckButton.Text = instDetails.DisplayLabel;

                m_CheckButton.Background.Color = instDetails.Color;
            }
            catch
            {
                throw;
            }

            return m_CheckButton;
        }


        /// <summary>
        /// Add CheckButton to layout
        /// </summary>
        /// <param name="layout">Layout to which the instrument has to be added</param>
        /// <param name="trcPath">trc file path</param>
        /// <param name="instDetails">Instrument details row</param>
        /// <param name="instID">Instrument id</param>
        /// <param name="custPosH">H position to which the instrument has to be added</param>
        /// <param name="custPosV">V position to which the instrument has to be added</param>
        internal static CheckButtonLib.CheckButton GetCheckButton(
            dSPACE.InstrumentationAutomation.Layout layout,
            string trcPath,
            GWInstruments.GWInstrumentRow instDetails,
            string instID,
            short custPosH,
            short custPosV)
        {
            //Add Checkbutton to the layout
            try
            {
                // Uses the caller's coordinates instead of the shared LayoutHelper position, which
                // is not read here.
                string instName = layout.Instruments.Add("Virtual Instruments:CheckButton",
                    "CheckButton" + instID,
                    custPosH,
                    custPosV,
                    instDetails.Width,
                    instDetails.Height);

                // Same two-way link as the other overloads: Value is polled from trcPath, and
                // WriteData writes the user's input back.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(
                    LayoutHelper.SDFFilePath,
                    trcPath,
                    layout.Name,
                    "CheckButton" + instID + ":Value",
                    "",
                    "System:Poll",
                    layout.Name,
                    "CheckButton" + instID + ":WriteData",
                    "");

                // Find the CheckButton instrument added to Layout
                m_CheckButton = (CheckButtonLib.CheckButton)layout.Instruments.Item(instName);

                // Set the CheckButton properties
                m_CheckButton.Captions.Remove(0);

                // InstStyle is cast to int here before it is used as a border size.
                m_CheckButton.OpElt.Borders.Item(
                    CheckButtonLib.BorderTypeConstants.bdrBorder).Size = (int)(instDetails.InstStyle);

                // Display text has both output and unit symbol
                m_CheckButton.Text = instDetails.DisplayLabel;

                // This overload also clears both bevels, while the other two leave the bevel style
                // unchanged.
                m_CheckButton.Background.Color = instDetails.Color;

                //Set the border and bevel depth of instruments to zero,To hide the unwanted 
                //lines getting in the instruments
                m_CheckButton.Border.BevelInnerStyle = CheckButtonLib.BevelStyleConstants.bstNone;
                m_CheckButton.Border.BevelOuterStyle = CheckButtonLib.BevelStyleConstants.bstNone;

            }
            catch
            {
                throw;
            }

            return m_CheckButton;
        }

    }
}
