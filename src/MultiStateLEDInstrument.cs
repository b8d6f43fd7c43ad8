/*
 * Creates Multistate LED instruments on a ControlDesk layout, links each one to a variable in a
 * TRC file, and sets it up as a three-range indicator around one "active" value. Each public
 * method follows the same steps: add the instrument to the layout, register a polled connection
 * for its Value, get the instrument back by the key that Add returned, and then set its LED
 * states, caption, borders and background. The methods differ in two ways: where the instrument is
 * placed (instrument position or frame size), and whether the active value and mode come from the
 * InstrumentRow or are passed in. All of them store the instrument in one static field and return
 * it.
 */
using System;
using System.Collections.Generic;
using static ControlDesk.BusNavigatorInterfacesCD.Instruments;
namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This class cocntains the methods which are declared for Multistate LED instrument.
    /// </summary>
    class MultiStateLEDInstrument
    {
        /// <summary>
        /// Shared by all four methods and reassigned on every call, so after a call it holds the
        /// instrument that call created. The value each method returns is this same reference.
        /// </summary>
        static MultiStateLEDLib.MultiStateLED m_MultiStateLED; //declaration of Multistate LED variable
        /// <summary>
        /// The below functions take the displayText,layout,instDetails,instID as a input and gives the Multistate LED instrument as a output.
        /// </summary>
        /// <param name="layout"></param>
        /// <param name="instDetails"></param>
        /// <param name="instID"></param>
        /// <returns>Multistate LED instrument</returns>
        internal static MultiStateLEDLib.MultiStateLED GetMultiStateLEDInstrument(string displayText, dSPACE.InstrumentationAutomation.Layout layout, string trcPath, InstrumentRow instDetails, string instID)
        {
            // Reads the active value and mode from instDetails and places the instrument at
            // LayoutHelper.InstPositionH/InstPositionV. displayText is used only when mode is 2 or
            // higher.
            string key = "";
            // Passed to Layout.Instruments.Add as the type of instrument to create. The display
            // name plus instID becomes the instrument's name on the layout.
            string instrumentName = "Virtual Instruments:MultiStateLED"; //Name of the instrument
            string instrumentDisplayName = "MultistateLED"; //Displays the name of the instrument
            try
            {

                // Add must run before AddConnection and Item. It returns the key that is later
                // used to get the instrument back. The position comes from LayoutHelper, and the
                // width and height come from the InstrumentRow.
                key = layout.Instruments.Add(instrumentName, instrumentDisplayName + instID, LayoutHelper.InstPositionH, LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height); //To position and size the Multistate LED instrument depending upon the Instruments table
                // The connection target is the instrument name used in Add followed by ":Value",
                // so both calls must build the name from the same instrumentDisplayName and
                // instID. The "System:Poll" argument makes the instrument read the variable at
                // trcPath by polling.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath, layout.Name, instrumentDisplayName + instID + ":Value", String.Empty, "System:Poll", String.Empty, String.Empty, String.Empty);//To create connection the Multistate LED instrument with the required trc file
                // Gets the instrument just added by its key and casts it to the library type, so
                // that its LED states and captions can be set.
                m_MultiStateLED = ((MultiStateLEDLib.MultiStateLED)(layout.Instruments.Item((key)))); // Get the Multistate LED instrument from the layout
                double activeValue = instDetails.InstActive;
                // These are the outer ends of the value range. maxValue is a long, and it is
                // converted when it is assigned to a state's Max further down.
                double minValue = -10000000;
                long maxValue = 10000000;
                int ledIndex = 0;
                uint mode = instDetails.Mode;
                // The code assumes the new instrument already has a state at index 0. This state
                // covers values strictly between -10,000,000 and the active value, with both ends
                // excluded.
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = activeValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = false;
                // Color for values below the active value. Mode 0 and mode 2 each have their own
                // color. Any other mode, including 1 and 3 or higher, uses the color in the else
                // branch.
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // Appends the state that becomes index 1. It must be added before index 1 is
                // configured, or Item(1) would not refer to a new state.
                m_MultiStateLED.LEDStates.Add();
                ///Adding new MultiState LED State based on the active and inactive value
                ledIndex = ledIndex + 1;
                // Index 1 matches only the active value itself, with both ends included. Example:
                // with active value 5, only an input of exactly 5 falls here.
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = activeValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = activeValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = true;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                // In each mode this color differs from the one used for states 0 and 2, so the LED
                // shows a different color only at the active value.
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 65280;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8437888;
                }

                ///Adding new MultiState LED State based on the active value and maxvalue
                ledIndex = ledIndex + 1;
                // The third range starts at the active value, so minValue is moved there before
                // index 2 is configured.
                minValue = activeValue;
                // Appends the state that becomes index 2. Add and the index increment must both
                // happen before the next Item call.
                m_MultiStateLED.LEDStates.Add();
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = maxValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                // Index 2 covers values above the active value up to 10,000,000, with the lower
                // end excluded and the upper end included. Example with active value 5: an input
                // of 4.9 uses state 0, 5 uses state 1, and 5.1 uses state 2.
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // A further state is appended here, and none of its properties are set by this
                // method.
                m_MultiStateLED.LEDStates.Add();

                /// if the mode is normal mode, the captions are removed and the opElt left and right size is made to 200(0-1000)
                /// if the mode is inverse gear mode or above, then the captions are enabled, font is changed and the opElt left and right size is made to 0 and  Border is turned off and autoSizeEnabled is made false,
                /// LEDstyle circle , reflection is deactivated
                if (mode == 0)
                {
                    // Mode 0 removes the caption at index 0 and sets the left and right borders of
                    // the operating element to 200. Mode 1 matches neither branch, so the caption
                    // and these borders stay as the library created them.
                    m_MultiStateLED.Captions.Remove(0);
                    m_MultiStateLED.OpElt.Borders.Left.Size = 200;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 200;
                }
                else if (mode >= 2)
                {
                    // Mode 2 and above keep caption 0 and set its text, font and border sizes, and
                    // also change the LED style and reflection. Modes 3 and above therefore get
                    // this styling together with the colors from the else branches above.
                    m_MultiStateLED.Captions.Item(0).AutoSizeEnabled = false;
                    m_MultiStateLED.Captions.Item(0).Text = displayText;
                    m_MultiStateLED.Border.Enabled = false;
                    m_MultiStateLED.Captions.Item(0).Font.Size = 10;
                    m_MultiStateLED.Captions.Item(0).Font.Bold = true;
                    m_MultiStateLED.OpElt.Borders.Left.Size = 0;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Bottom.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Top.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Left.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Right.Size = 0;
                    m_MultiStateLED.LedStyle = MultiStateLEDLib.LEDStyleConstants.lsCircle;
                    m_MultiStateLED.ShowReflection = false;
                }
                // This applies to every mode, after the mode-specific branches.
                m_MultiStateLED.OpElt.Borders.Top.Size = 0;
                m_MultiStateLED.OpElt.Borders.Bottom.Size = 0;
                // The background color comes from the InstrumentRow in every mode.
                m_MultiStateLED.Background.Color = instDetails.Color;
            }
            catch
            {
                throw;
            }
            // Returns the instrument stored in the shared field. The same object can also be
            // reached through that field until the next call replaces it.
            return m_MultiStateLED;

        }
        /// <summary>
        /// The below functions take the layout,instDetails,instID and instActive and mode as a input and gives the Multistate LED instrument as a output.
        /// </summary>
        /// <param name="layout"></param>
        /// <param name="instDetails"></param>
        /// <param name="instID"></param>
        /// <returns>Multistate LED instrument</returns>
        internal static MultiStateLEDLib.MultiStateLED GetCustomMultiStateLEDInstrument(string displayText, dSPACE.InstrumentationAutomation.Layout layout, string trcPath, InstrumentRow instDetails, string instID, double instActive, uint mode)
        {
            // Works like GetMultiStateLEDInstrument, but takes the active value and mode as
            // parameters instead of reading InstActive and Mode from instDetails. instDetails
            // still supplies the width, height and background color. The instrument name and
            // connection suffix are written here as literals and must match each other.
            string key = "";

            try
            {

                key = layout.Instruments.Add("Virtual Instruments:MultiStateLED", "MultistateLED" + instID, LayoutHelper.InstPositionH, LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height);
                // The connection name is the same "MultistateLED" + instID string that was passed
                // to Add, followed by ":Value".
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath, layout.Name, "MultistateLED" + instID + ":Value", "", "System:Poll", "", "", "");
                m_MultiStateLED = ((MultiStateLEDLib.MultiStateLED)(layout.Instruments.Item((key))));
                double minValue = -10000000;

                long maxValue = 10000000;
                int ledIndex = 0;

                // The three ranges are built around instActive in the same way as in
                // GetMultiStateLEDInstrument: below it exclusive, exactly equal, then above it up
                // to 10,000,000.
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = instActive;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = false;
                // The colors depend on the mode parameter: 0, 2, or any other value.
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // The state must be appended before ledIndex moves to 1 and that state is
                // configured.
                m_MultiStateLED.LEDStates.Add();
                ledIndex = ledIndex + 1;
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = instActive;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = instActive;
                // Both ends are included, so only an input exactly equal to instActive selects
                // this state.
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = true;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 65280;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8437888;
                }

                ledIndex = ledIndex + 1;
                // The upper range begins just above instActive, because MinIncluded is set to
                // false below.
                minValue = instActive;
                // Appends the state that becomes index 2.
                m_MultiStateLED.LEDStates.Add();
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = maxValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // Another state is appended after index 2, and this method sets none of its
                // properties.
                m_MultiStateLED.LEDStates.Add();
                // Same caption and border handling as above: mode 0 drops the caption, mode 2 or
                // higher styles it, and mode 1 leaves it unchanged.
                if (mode == 0)
                {
                    m_MultiStateLED.Captions.Remove(0);
                    m_MultiStateLED.OpElt.Borders.Left.Size = 200;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 200;
                }
                else if (mode >= 2)
                {
                    m_MultiStateLED.Captions.Item(0).AutoSizeEnabled = false;
                    // Only in this branch is displayText shown as the caption text.
                    m_MultiStateLED.Captions.Item(0).Text = displayText;
                    m_MultiStateLED.Border.Enabled = false;
                    m_MultiStateLED.Captions.Item(0).Font.Size = 10;
                    m_MultiStateLED.Captions.Item(0).Font.Bold = true;
                    m_MultiStateLED.OpElt.Borders.Left.Size = 0;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Bottom.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Top.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Left.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Right.Size = 0;
                    m_MultiStateLED.LedStyle = MultiStateLEDLib.LEDStyleConstants.lsCircle;
                    m_MultiStateLED.ShowReflection = false;
                }
                // The top and bottom borders are set to 0 in every mode.
                m_MultiStateLED.OpElt.Borders.Top.Size = 0;
                m_MultiStateLED.OpElt.Borders.Bottom.Size = 0;
                m_MultiStateLED.Background.Color = instDetails.Color;
            }
            catch
            {
                throw;
            }
            // Returns the shared static instrument reference.
            return m_MultiStateLED;

        }
        /// <summary>
        /// The below functions take the layout,instDetails,instID as a input and gives the Multistate LED instrument as a output.
        /// </summary>
        /// <param name="layout"></param>
        /// <param name="instDetails"></param>
        /// <param name="instID"></param>
        /// <returns>Multistate LED instrument</returns>
        internal static MultiStateLEDLib.MultiStateLED GetLayoutStripInstrument(string displayText, dSPACE.InstrumentationAutomation.Layout layout, string trcPath, InstrumentRow instDetails, string instID)
        {
            // Same setup as GetMultiStateLEDInstrument, with the active value and mode read from
            // instDetails. The difference is the position: the instrument is placed at
            // LayoutHelper.FrameSizeH and LayoutHelper.FramesizeV instead of the instrument
            // position values.
            string key = "";
            try
            {
                // FrameSizeH and FramesizeV are passed as the horizontal and vertical position
                // arguments of Add. The width and height still come from the InstrumentRow.
                key = layout.Instruments.Add("Virtual Instruments:MultiStateLED", "MultistateLED" + instID, LayoutHelper.FrameSizeH, LayoutHelper.FramesizeV, instDetails.Width, instDetails.Height);
                // The connection name must match the name given to Add, followed by ":Value", so
                // that the polled variable drives this instrument.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath, layout.Name, "MultistateLED" + instID + ":Value", "", "System:Poll", "", "", "");
                m_MultiStateLED = ((MultiStateLEDLib.MultiStateLED)(layout.Instruments.Item((key))));
                double activeValue = instDetails.InstActive;
                // Outer limits of the first and last LED ranges, as in the other methods.
                double minValue = -10000000;
                long maxValue = 10000000;
                int ledIndex = 0;
                uint mode = instDetails.Mode;
                // State 0 is assumed to exist already. It covers values below the active value,
                // with both ends excluded.
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = activeValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = false;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // Appends index 1, which must exist before the next Item call.
                m_MultiStateLED.LEDStates.Add();
                ledIndex = ledIndex + 1;
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = activeValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = activeValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = true;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                // The colors of the middle state depend on the mode: 0, 2, or any other value.
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 65280;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8437888;
                }

                ledIndex = ledIndex + 1;
                // Moves the lower bound to the active value for the third range.
                minValue = activeValue;
                m_MultiStateLED.LEDStates.Add();
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = maxValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                // The upper bound of 10,000,000 is included and the active value is excluded.
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // One more state is appended after the three configured ones and left unset.
                m_MultiStateLED.LEDStates.Add();
                // Mode 0 removes the caption and widens the side borders. Mode 2 or higher formats
                // the caption with displayText. Mode 1 does neither.
                if (mode == 0)
                {
                    m_MultiStateLED.Captions.Remove(0);
                    m_MultiStateLED.OpElt.Borders.Left.Size = 200;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 200;
                }
                else if (mode >= 2)
                {
                    m_MultiStateLED.Captions.Item(0).AutoSizeEnabled = false;
                    m_MultiStateLED.Captions.Item(0).Text = displayText;
                    m_MultiStateLED.Border.Enabled = false;
                    m_MultiStateLED.Captions.Item(0).Font.Size = 10;
                    m_MultiStateLED.Captions.Item(0).Font.Bold = true;
                    m_MultiStateLED.OpElt.Borders.Left.Size = 0;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Bottom.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Top.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Left.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Right.Size = 0;
                    m_MultiStateLED.LedStyle = MultiStateLEDLib.LEDStyleConstants.lsCircle;
                    m_MultiStateLED.ShowReflection = false;
                }
                m_MultiStateLED.OpElt.Borders.Top.Size = 0;
                m_MultiStateLED.OpElt.Borders.Bottom.Size = 0;
                // The background color comes from instDetails in every mode.
                m_MultiStateLED.Background.Color = instDetails.Color;
            }
            catch
            {
                throw;
            }
            return m_MultiStateLED;
        }
        /// <summary>
        /// The below functions take the layout,instDetails,instID and instActive and mode as a input and gives the Multistate LED instrument as a output.
        /// </summary>
        /// <param name="layout"></param>
        /// <param name="instDetails"></param>
        /// <param name="instID"></param>
        /// <returns>Multistate LED instrument</returns>
        internal static MultiStateLEDLib.MultiStateLED GetLayoutStripInstrument(string displayText, dSPACE.InstrumentationAutomation.Layout layout, string trcPath, InstrumentRow instDetails, string instID, double instActive, uint mode)
        {
            // Overload of GetLayoutStripInstrument that takes the active value and mode as
            // parameters instead of reading them from instDetails. Like the other strip variant,
            // it places the instrument at the frame-size coordinates.
            string key = "";

            try
            {
                // Same placement as the other strip overload. The width and height come from
                // instDetails.
                key = layout.Instruments.Add("Virtual Instruments:MultiStateLED", "MultistateLED" + instID, LayoutHelper.FrameSizeH, LayoutHelper.FramesizeV, instDetails.Width, instDetails.Height);
                // The connection target name must match the name given to Add, followed by
                // ":Value".
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath, layout.Name, "MultistateLED" + instID + ":Value", "", "System:Poll", "", "", "");
                m_MultiStateLED = ((MultiStateLEDLib.MultiStateLED)(layout.Instruments.Item((key))));
                double minValue = -10000000;
                long maxValue = 10000000;
                int ledIndex = 0;
                // The ranges are built around the instActive parameter: below it exclusive,
                // exactly equal, then above it up to 10,000,000.
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = instActive;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = false;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // The state must be appended before ledIndex becomes 1 and that state is
                // configured.
                m_MultiStateLED.LEDStates.Add();
                ledIndex = ledIndex + 1;
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = instActive;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = instActive;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = true;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 65280;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8437888;
                }

                ledIndex = ledIndex + 1;
                // The third range starts just above instActive.
                minValue = instActive;
                m_MultiStateLED.LEDStates.Add();
                m_MultiStateLED.LEDStates.Item(ledIndex).Min = minValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).Max = maxValue;
                m_MultiStateLED.LEDStates.Item(ledIndex).MinIncluded = false;
                m_MultiStateLED.LEDStates.Item(ledIndex).MaxIncluded = true;
                if (mode == 0)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 0;
                }
                else if (mode == 2)
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 255;
                }
                else
                {
                    m_MultiStateLED.LEDStates.Item(ledIndex).Color = 8421568;
                }
                // A fourth state is appended here, and its properties are not set by this method.
                m_MultiStateLED.LEDStates.Add();
                // Mode-dependent caption handling. Mode 1 keeps the library's default caption and
                // side borders.
                if (mode == 0)
                {
                    m_MultiStateLED.Captions.Remove(0);
                    m_MultiStateLED.OpElt.Borders.Left.Size = 200;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 200;
                }
                else if (mode >= 2)
                {
                    m_MultiStateLED.Captions.Item(0).AutoSizeEnabled = false;
                    m_MultiStateLED.Captions.Item(0).Text = displayText;
                    m_MultiStateLED.Border.Enabled = false;
                    m_MultiStateLED.Captions.Item(0).Font.Size = 10;
                    m_MultiStateLED.Captions.Item(0).Font.Bold = true;
                    m_MultiStateLED.OpElt.Borders.Left.Size = 0;
                    m_MultiStateLED.OpElt.Borders.Right.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Bottom.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Top.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Left.Size = 0;
                    m_MultiStateLED.Captions.Item(0).Borders.Right.Size = 0;
                    m_MultiStateLED.LedStyle = MultiStateLEDLib.LEDStyleConstants.lsCircle;
                    m_MultiStateLED.ShowReflection = false;
                }
                m_MultiStateLED.OpElt.Borders.Top.Size = 0;
                m_MultiStateLED.OpElt.Borders.Bottom.Size = 0;
                // Applied in every mode. The method returns the shared field that was assigned
                // above.
                m_MultiStateLED.Background.Color = instDetails.Color;
            }
            catch
            {
                throw;
            }
            return m_MultiStateLED;
        }
    }
}
