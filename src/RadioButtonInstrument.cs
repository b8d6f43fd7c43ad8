/*
 * Adds a radio button instrument to a layout at LayoutHelper's current position, with the size
 * taken from the instrument row. It connects the instrument to the trace path through the
 * connection controller and then labels the first two buttons according to the row's mode. The
 * created instrument is also kept in a static field, which each call overwrites.
 */
using System;
using dSPACE.InstrumentationAutomation;
using ButtonInstrumentsLib;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This Class provides the services to avaiable the RadioButton Instrument Object.
    /// </summary>
    internal class RadioButtonInstrument
    {
        private static DSIRadioButton m_RadioButton;
        /// <summary>
        /// Returns the RadioButton Object.
        /// </summary>
        /// <param name="displayText">Display Text</param>
        /// <param name="layout">Layout</param>
        /// <param name="trcPath">Instrument trc path</param>
        /// <param name="instDetails">Instrument Details</param>
        /// <param name="instID">Instrument ID</param>
        internal static DSIRadioButton GetRadioButton(string displayText, Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID)
        {
            string radioInstID = "";
            try
            {
                // The name "RadioButton" plus instID must be the same in Add and in both
                // connection endpoints. For example, instID "3" gives "RadioButton3",
                // "RadioButton3:Value" and "RadioButton3:WriteData". The ID returned by Add is
                // used to fetch the instrument.
                radioInstID = layout.Instruments.Add("Virtual Instruments:RadioButton", "RadioButton" + instID, LayoutHelper.InstPositionH, LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height);
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath, layout.Name, "RadioButton" + instID + ":Value", "", "System:Poll", layout.Name, "RadioButton" + instID + ":WriteData", "");
                m_RadioButton = (DSIRadioButton)layout.Instruments[radioInstID];
                #region Set Instrument Details
                m_RadioButton.Buttons.AlignVertical = false;
                // Buttons are laid out side by side and the caption at index 0 is removed before
                // the background colour is taken from the row.
                m_RadioButton.Captions.Remove(0);
                m_RadioButton.Background.Color = instDetails.Color;

                // After a matching mode sets the texts, InstMode is set to 0, so the later checks
                // compare against 0 instead of the original mode. A mode that matches none of the
                // checks leaves the button texts unset.
                UInt32 InstMode = instDetails.Mode;

                if (InstMode == (UInt32)(InstrumentModes.ONOFFButton))
                {
                    m_RadioButton.Buttons[0].Text = "OFF";
                    m_RadioButton.Buttons[1].Text = "AUTO";
                    InstMode = 0;
                }

                if (InstMode == (UInt32)(InstrumentModes.ExecButton))
                {
                    m_RadioButton.Buttons[0].Text = "with calculation";
                    m_RadioButton.Buttons[1].Text = "without calculation";
                    InstMode = 0;
                }

                if (InstMode == (UInt32)(InstrumentModes.CalcButton))
                {
                    m_RadioButton.Buttons[0].Text = "Calc";
                    m_RadioButton.Buttons[1].Text = "Const";
                    InstMode = 0;
                }
                #endregion
            }
            catch
            {
                // Any failure while adding, connecting or styling is rethrown unchanged.
                throw;
            }
            return m_RadioButton;
        }
    }
}
