/*
 * Creates a display instrument on a layout and connects its value to a variable path with polling.
 * It then styles the instrument to show that value in hexadecimal next to a caption. The
 * instrument is added at LayoutHelper's current position with the size from the detail row, and
 * its connection is registered with the shared connection controller. The new instrument is
 * fetched back by its returned ID for styling, kept in a static field, and returned.
 */
using DisplayLib;
using dSPACE.InstrumentationAutomation;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Class to handle all the common ID display instruments.
    /// </summary>
    class IDDisplayInstrument
    {
        #region Private members

        /// <summary>
        /// Shared by all calls and overwritten by each one, so it refers only to the most recently
        /// created display.
        /// </summary>
        private static Display m_Display;

        internal static DisplayLib.Display GetIDDisplayInstrument(string displayText, Layout layout,
                                               string trcPath, Instruments.InstrumentRow instDetails,
                                               string instID)
        {
            string instrumentId = "";

            try
            {
                // The instrument name is "Display" plus instID, and the connection below targets
                // that same name with ":Value" appended, so the two strings must stay in step.
                instrumentId = layout.Instruments.Add("Virtual Instruments:Display", "Display" + instID,
                                                       LayoutHelper.InstPositionH,
                                                       LayoutHelper.InstPositionV,
                                                       instDetails.Width, instDetails.Height);

                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath,
                                                                                    trcPath,
                                                                                    layout.Name,
                                                                                    "Display" + instID + ":Value",
                                                                                    "",
                                                                                    "System:Poll",
                                                                                    "", "", "");

                // The ID returned by Add, not the requested name, is used to look the instrument
                // up.
                m_Display = (Display)layout.Instruments.Item(instrumentId);
                m_Display.OffSegmentsVisible = false;
                m_Display.Background.Color = instDetails.Color;
                m_Display.Captions.Item(0).Text = displayText;
                m_Display.Captions.Item(0).AutoSizeEnabled = false;
                ((stdole.Font)m_Display.Font).Size = 8;
                // Only the caption's left border and the value element's right border get a width
                // here; all their other borders are set to zero.
                m_Display.Captions.Item(0).Borders.Left.Size = 520;
                m_Display.Captions.Item(0).Borders.Top.Size = 0;
                m_Display.Captions.Item(0).Borders.Bottom.Size = 0;
                m_Display.Captions.Item(0).Borders.Right.Size = 0;
                m_Display.OpElt.Borders.Right.Size = 480;
                m_Display.OpElt.Borders.Top.Size = 0;
                m_Display.OpElt.Borders.Bottom.Size = 0;
                m_Display.OpElt.Borders.Left.Size = 0;
                // "%#4lx" is a printf-style format: hexadecimal with a 0x prefix and a minimum
                // width of 4. It is applied to both the raw and the converted value.
                m_Display.Format.SourceValue = "%#4lx";
                m_Display.Format.ConvertedValue = "%#4lx";
            }
            catch
            {
                throw;
            }

            return m_Display;
        }
        #endregion
    }
}
