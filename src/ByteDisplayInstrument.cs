using System;
using DisplayLib;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This class handles the Byte Display Instrument.
    /// This creates display Instrument with some change in the border size.
    /// </summary>
    class ByteDisplayInstrument
    {
        /// <summary>
        /// Shared by every call. Each call overwrites it, so callers must keep the returned
        /// reference to reach earlier instruments.
        /// </summary>
        static Display m_ByteDisplay;

        /// <summary>
        /// This function creates the Display Instrument and set the properties.
        /// </summary>
        /// <param name="displayText">Message that needs to be shown in ByteDislay.</param>
        /// <param name="layout">Layout to added the instrument.</param>
        /// <param name="trcPath">Selected TRC Path.</param>
        /// <param name="instDetails">Instrument Details.</param>
        /// <param name="instID">Instrument ID.</param>
        /// <returns>Returns the Display Instrument.</returns>
        internal static Display GetByteDisplayInstrument(String displayText, dSPACE.InstrumentationAutomation.Layout layout,
                                    String trcPath, Instruments.InstrumentRow instDetails, String instID)
        {
            String addedInstrumentName = "";
            int index = 0;
            try
            {
                addedInstrumentName = layout.Instruments.Add("Virtual Instruments:Display", "Display" + instID,
                                                            LayoutHelper.InstPositionH, LayoutHelper.InstPositionV,
                                                            instDetails.Width, instDetails.Height);
                // The variable name is built from instID, so it has to match the name passed to
                // Add above. It is polled by the system.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath,
                                                layout.Name, "Display" + instID + ":Value", "",
                                                "System:Poll", "", "", "");

                // Looks the instrument up by the name Add returned.
                m_ByteDisplay = (Display)layout.Instruments.Item(addedInstrumentName);

                m_ByteDisplay.OffSegmentsVisible = false;
                m_ByteDisplay.Background.Color = instDetails.Color;
                m_ByteDisplay.Captions.Item(index).Text = displayText;
                m_ByteDisplay.Captions.Item(index).AutoSizeEnabled = false;
                ((stdole.Font)m_ByteDisplay.Captions.Item(index).Font).Size = 8;
                m_ByteDisplay.Captions.Item(index).Borders.Left.Size = 0;
                m_ByteDisplay.Captions.Item(index).Borders.Top.Size = 0;
                // The caption's bottom border (550) and the display's top border (450) are the
                // only non-zero borders.
                m_ByteDisplay.Captions.Item(index).Borders.Bottom.Size = 550;
                m_ByteDisplay.Captions.Item(index).Borders.Right.Size = 0;
                m_ByteDisplay.OpElt.Borders.Right.Size = 0;
                m_ByteDisplay.OpElt.Borders.Top.Size = 450;
                m_ByteDisplay.OpElt.Borders.Bottom.Size = 0;
                m_ByteDisplay.OpElt.Borders.Left.Size = 0;
                m_ByteDisplay.DigitCount = 4;
                // printf-style hex with a 0x prefix and a minimum width of 4, e.g. 10 shows as "
                // 0xa".
                m_ByteDisplay.Format.SourceValue = "%#4lx";
                m_ByteDisplay.Format.ConvertedValue = "%#4lx";
            }
            catch
            {
                throw;
            }
            return m_ByteDisplay;
        }

    }
}
