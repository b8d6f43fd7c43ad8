/*
 * Creates a NumericInput virtual instrument on a layout, links it to a trace-file element, and
 * sets it up as a hexadecimal ID entry field. Each overload adds the instrument, registers a data
 * connection for its Value, fetches the created instrument by the name the layout returns, and
 * then styles it. The first overload takes the shared LayoutHelper position and an Instruments
 * row. The second takes caller-given coordinates and a GWInstruments row, and also sets standard
 * bevels. Both store the instrument in one static field.
 */
using System;
using System.Collections.Generic;
using dSPACE.InstrumentationAutomation;
using System.Windows.Forms;
using System.Drawing;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    class IDInputInstrument
    {
        /// <summary>
        /// Each call to either overload overwrites this field, so it only ever holds the most
        /// recently created instrument; callers must keep the returned reference themselves.
        /// </summary>
        private static NumericInputLib.NumericInput m_IDInput;

        /// <summary>
        /// This method is used to get ID Input Instruments.
        /// </summary>
        /// <param name="displayText"></param>
        /// <param name="layout"></param>
        /// <param name="trcPath"></param>
        /// <param name="instDetails"></param>
        /// <param name="instID"></param>
        /// <returns></returns>
        internal static NumericInputLib.NumericInput GetIDInputInstrument(string displayText, Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID)
        {
            string instName = "";
            try
            {
                // Add returns the instrument's name on the layout, and that name is used for the
                // lookup below.
                instName = layout.Instruments.Add("Virtual Instruments:NumericInput", "NumericInput" + instID, LayoutHelper.InstPositionH, LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height);
                // The source is the trcPath element in the SDF file, and the destination is this
                // instrument's Value. Reads are triggered by System:Poll and writes by the
                // instrument's WriteData event. The outcome is not checked here; it can be read
                // afterwards through GetConnectionStatus.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath, layout.Name, "NumericInput" + instID + ":Value", "", "System:Poll", layout.Name, "NumericInput" + instID + ":WriteData", "");
                m_IDInput = (NumericInputLib.NumericInput)layout.Instruments.Item(instName);                
                m_IDInput.OpElt.Borders.Item(NumericInputLib.BorderTypeConstants.WindowsStandardBorder).Size = 0;
                m_IDInput.Range.Enabled = false;
                m_IDInput.Value = instDetails.InstMin;
                m_IDInput.SpinButton.IncrementFixed = instDetails.StepSize;
                m_IDInput.Background.Color = instDetails.Color;
                // The printf-style format shows the value as hex with a 0x prefix and a minimum
                // width of 4, so 255 displays as "0xff".
                m_IDInput.Format.SourceValue = "%#4lx";
                m_IDInput.Format.ConvertedValue = "%#4lx";
                m_IDInput.Captions.Remove(0);
                
            }

            catch
            {
                // The rethrow keeps the original stack. If a styling step fails, the instrument
                // already added on the layout is left in place.
                throw;
            }
            return m_IDInput;
        }

        /// <summary>
        /// This method is used to get the ID input instrument at a custom position.
        /// </summary>
        /// <param name="displayText"></param>
        /// <param name="layout"></param>
        /// <param name="trcPath"></param>
        /// <param name="instDetails"></param>
        /// <param name="instID"></param>
        /// <param name="custPosH"></param>
        /// <param name="custPosV"></param>
        /// <returns></returns>
        internal static NumericInputLib.NumericInput GetIDInputInstrument(string displayText, Layout layout, string trcPath, GWInstruments.GWInstrumentRow instDetails, string instID,short custPosH,short custPosV)
        {
            string instName = "";
            try
            {
                
                // This is the same sequence as the other overload, but it uses the caller's
                // position instead of LayoutHelper's.
                instName = layout.Instruments.Add("Virtual Instruments:NumericInput", "NumericInput" + instID, custPosH, custPosV, instDetails.Width,instDetails.Height);
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath, layout.Name, "NumericInput" + instID + ":Value", "", "System:Poll", layout.Name, "NumericInput" + instID + ":WriteData", "");
                m_IDInput = (NumericInputLib.NumericInput)layout.Instruments.Item(instName);
                m_IDInput.OpElt.Borders.Item(NumericInputLib.BorderTypeConstants.WindowsStandardBorder).Size = 0;
                m_IDInput.Range.Enabled = false;
                m_IDInput.Value = instDetails.InstMin;
                m_IDInput.SpinButton.IncrementFixed = instDetails.StepSize;
                m_IDInput.Background.Color = instDetails.Color;
                m_IDInput.Format.SourceValue = "%#4lx";
                m_IDInput.Format.ConvertedValue = "%#4lx";
                m_IDInput.Captions.Remove(0);
                // Only this overload sets the inner and outer bevels.
                m_IDInput.Border.BevelInnerStyle = NumericInputLib.BevelStyleConstants.cdBevelStyleStandard;
                m_IDInput.Border.BevelOuterStyle = NumericInputLib.BevelStyleConstants.cdBevelStyleStandard;

            }

            catch
            {
                throw;
            }
            return m_IDInput;
        }

    }
}
