/*
 * Creates Display instruments on a layout and binds each one to a variable path. Every overload
 * works in the same order. It adds the instrument under "Display" plus the ID, then connects that
 * name's Value to the path with System:Poll polling. It then looks the instrument up by the name
 * Add returned and styles its caption and borders. The overloads differ in the row type that
 * supplies size and color, in how the instrument is placed, and in whether borders are set by size
 * or by turning bevels off.
 */
using System;
using DisplayLib;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    class DisplayInstrument
    {
        /// <summary>
        /// All three overloads share this field and overwrite it on each call, so it holds only the
        /// last instrument built. A caller that needs an earlier instrument must keep the value
        /// that was returned to it.
        /// </summary>
        static Display m_Display;

        /// <summary>
        /// This function creates the Display Instrument and set the properties.
        /// </summary>
        /// <param name="displayText">Message that needs to be shown in Dislay.</param>
        /// <param name="layout">Layout to added the instrument.</param>
        /// <param name="trcPath">Selected TRC Path.</param>
        /// <param name="instDetails">Instrument Details.</param>
        /// <param name="instID">Instrument ID.</param>
        /// <returns>Returns the Display Instrument.</returns>
        internal static Display GetDisplayInstrument(String displayText, dSPACE.InstrumentationAutomation.Layout layout,
                                    String trcPath, Instruments.InstrumentRow instDetails, String instID)
        {
            String addedInstrumentName = "";
            try
            {
                // The position comes from the shared LayoutHelper cursor. The caller must move
                // that cursor between calls, or two instruments get the same position. Width and
                // height come from the instrument row.
                addedInstrumentName = layout.Instruments.Add("Virtual Instruments:Display", "Display" + instID,
                                                            LayoutHelper.InstPositionH, LayoutHelper.InstPositionV,
                                                            instDetails.Width, instDetails.Height);
                // The connection is keyed by the name built from the ID, not by the name Add
                // returned. Each remaining option is an empty string, and the SDF file path comes
                // from LayoutHelper.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath,
                                                layout.Name, "Display" + instID + ":Value", "",
                                                "System:Poll", "", "", "");

                // The layout is searched with the name Add actually returned. The cast throws if
                // that item is not a Display.
                m_Display = (Display)layout.Instruments.Item(addedInstrumentName);

                m_Display.OffSegmentsVisible = false;
                m_Display.Background.Color = instDetails.Color;
                // Caption 0 carries the label. Auto sizing is turned off so that the fixed 8 point
                // font and the border sizes set below decide its space.
                m_Display.Captions.Item(0).Text = displayText;
                m_Display.Captions.Item(0).AutoSizeEnabled = false;
                ((stdole.Font)m_Display.Captions.Item(0).Font).Size = 8;
                // Only two borders are nonzero: 520 on the caption's left and 480 on the operating
                // element's right. Every other side is set to zero.
                m_Display.Captions.Item(0).Borders.Left.Size = 520;
                m_Display.Captions.Item(0).Borders.Top.Size = 0;
                m_Display.Captions.Item(0).Borders.Bottom.Size = 0;
                m_Display.Captions.Item(0).Borders.Right.Size = 0;
                m_Display.OpElt.Borders.Right.Size = 480;
                m_Display.OpElt.Borders.Top.Size = 0;
                m_Display.OpElt.Borders.Bottom.Size = 0;
                m_Display.OpElt.Borders.Left.Size = 0;
            }
            catch
            {
                // Rethrows unchanged, so a failure while adding, connecting, fetching or styling
                // reaches the caller. Nothing added to the layout before the failure is removed
                // here.
                throw;
            }
            return m_Display;
        }

        /// <summary>
        /// This function gets the Display Instrument for Gateway.
        /// </summary>
        /// <param name="displayText">Text to be shown in Display.</param>
        /// <param name="layout">Gateway Layout.</param>
        /// <param name="trcPath">Trace Path.</param>
        /// <param name="instDetails">Gateway Instrument Details.</param>
        /// <param name="instID">Instrument ID.</param>
        /// <returns>Returns Display Instrument.</returns>
        internal static Display GetDisplayInstrument(String displayText, dSPACE.InstrumentationAutomation.Layout layout,
                                    String trcPath, GWInstruments.GWInstrumentRow instDetails, String instID)
        {
            String addedInstrumentName = "";
            try
            {
                // This overload is placed from the shared cursor like the first one, but it is
                // sized and colored by a gateway instrument row.
                addedInstrumentName = layout.Instruments.Add("Virtual Instruments:Display", "Display" + instID,
                                                            LayoutHelper.InstPositionH, LayoutHelper.InstPositionV,
                                                            instDetails.Width, instDetails.Height);
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath,
                                                layout.Name, "Display" + instID + ":Value", "",
                                                "System:Poll", "", "", "");

                m_Display = (Display)layout.Instruments.Item(addedInstrumentName);

                m_Display.OffSegmentsVisible = false;
                m_Display.Background.Color = instDetails.Color;
                m_Display.Captions.Item(0).Text = displayText;
                m_Display.Captions.Item(0).AutoSizeEnabled = false;
                ((stdole.Font)m_Display.Captions.Item(0).Font).Size = 8;
                // This gateway variant sets no border sizes. It only turns off both bevels.
                m_Display.Border.BevelInnerStyle = BevelStyleConstants.BevelStyleNoBorder;
                m_Display.Border.BevelOuterStyle = BevelStyleConstants.BevelStyleNoBorder;
            }
            catch
            {
                throw;
            }
            return m_Display;
        }

        /// <summary>
        /// This function gets the Display Instrument for Gateway.
        /// </summary>
        /// <param name="displayText">Text to be shown in Display.</param>
        /// <param name="layout">Gateway Layout.</param>
        /// <param name="trcPath">Trace Path.</param>
        /// <param name="instDetails">Gateway Instrument Details.</param>
        /// <param name="instID">Instrument ID.</param>
        /// <param name="custPosH">Custom Position H-Offset</param>
        /// <param name="custPosV">Custom Position V-Offset</param>  
        /// <returns>Returns Display Instrument.</returns>
        internal static Display GetDisplayInstrument(String displayText, dSPACE.InstrumentationAutomation.Layout layout,
                                    String trcPath, GWInstruments.GWInstrumentRow instDetails, String instID, short custPosH, short custPosV)
        {
            String addedInstrumentName = "";
            try
            {
                // The caller's coordinates are used, so this overload neither reads nor changes
                // the shared LayoutHelper cursor.
                addedInstrumentName = layout.Instruments.Add("Virtual Instruments:Display", "Display" + instID,
                                                            custPosH, custPosV, 
                                                            instDetails.Width, instDetails.Height);
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath,
                                                layout.Name, "Display" + instID + ":Value", "",
                                                "System:Poll", "", "", "");

                m_Display = (Display)layout.Instruments.Item(addedInstrumentName);

                // The styling is the same as in the previous overload; only the placement differs.
                m_Display.OffSegmentsVisible = false;
                m_Display.Background.Color = instDetails.Color;
                m_Display.Captions.Item(0).Text = displayText;
                m_Display.Captions.Item(0).AutoSizeEnabled = false;
                ((stdole.Font)m_Display.Captions.Item(0).Font).Size = 8;
                m_Display.Border.BevelInnerStyle = BevelStyleConstants.BevelStyleNoBorder;
                m_Display.Border.BevelOuterStyle = BevelStyleConstants.BevelStyleNoBorder;
            }
            catch
            {
                throw;
            }
            return m_Display;
        }

    }
}
