/*
 * Creates a numeric-input instrument on a layout, wires it to a TRC variable and styles it as a
 * bounded hexadecimal byte editor. The instrument is added first and its connection registered
 * next. Only then is it fetched by the name the add call returned and configured: range, caption,
 * borders, start value, step, color and display format. The last created instrument is kept in one
 * static field shared by all calls, and that field is returned.
 */
using System;
using NumericInputLib;
using dSPACE.InstrumentationAutomation;
using dSPACE.BusNavigator.Automation.Internal;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal class ByteInputInstrument
    {
        /// <summary>
        /// Overwritten by every call, so it refers to the most recently created instrument.
        /// </summary>
        private static NumericInput m_NumericInput;

        internal static NumericInput GetByteInputInstrument(string displayLabel, Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID,double min,double max)
        {
            string instName = "";
            const short CAP_ZERO = 0;     
            try       
            {
                // The name this call returns is the one the Item lookup below uses.
                instName = layout.Instruments.Add("Virtual Instruments:NumericInput",
                                                     "NumericInput" + instID,
                                                     LayoutHelper.InstPositionH,
                                                     LayoutHelper.InstPositionV,
                                                     instDetails.Width,
                                                     instDetails.Height);

                // Registers a connection between the TRC variable and the instrument's Value and
                // WriteData endpoints, with System:Poll as the source, on the same layout.
                LayoutSupportDetails.instance.DsiConnectionController.AddConnection(LayoutHelper.SDFFilePath, trcPath,
                                                                layout.Name, "NumericInput" + instID + ":Value", "",
                                                                "System:Poll", layout.Name, "NumericInput" + instID + ":WriteData",
                                                                "");

                m_NumericInput = (NumericInput)layout.Instruments.Item(instName);
                m_NumericInput.OpElt.Borders.Item(BorderTypeConstants.bsStandard).Size = 0;
                m_NumericInput.Range.Enabled = true;
                // The swap below orders the bounds whatever order min and max arrive in. For
                // example, min 0 and max 255 give upper 0 and lower 255; since 0 < 255 they are
                // swapped to 255 and 0.
                double upperLimit = min;
                double lowerLimit = max;
                if (upperLimit < lowerLimit)
                {
                    double tempValue = upperLimit;
                    upperLimit = lowerLimit;
                    lowerLimit = tempValue;
                }
                m_NumericInput.Range.Max = upperLimit;
                m_NumericInput.Range.Min = lowerLimit;

                 m_NumericInput.Captions.Item(CAP_ZERO).Text = displayLabel;
                 m_NumericInput.Captions.Item(CAP_ZERO).AutoSizeEnabled = false;
                 ((stdole.Font)m_NumericInput.Captions.Item(CAP_ZERO).Font).Size = 8;
                 m_NumericInput.Captions.Item(CAP_ZERO).Borders.Left.Size = 0;
                 m_NumericInput.Captions.Item(CAP_ZERO).Borders.Top.Size = 0;
                 m_NumericInput.Captions.Item(CAP_ZERO).Borders.Bottom.Size = 550;
                 m_NumericInput.Captions.Item(CAP_ZERO).Borders.Right.Size = 0;
                 

                m_NumericInput.OpElt.Borders.Right.Size = 0;
                m_NumericInput.OpElt.Borders.Top.Size = 450;
                m_NumericInput.OpElt.Borders.Bottom.Size = 0;
                m_NumericInput.OpElt.Borders.Left.Size = 0;

                // Starts at the smaller bound, so the initial value lies inside the range.
                m_NumericInput.Value = lowerLimit;

                m_NumericInput.SpinButton.IncrementFixed = instDetails.StepSize;
                m_NumericInput.Background.Color = instDetails.Color;

                // A printf-style hexadecimal format with a 0x prefix and width 4, set for both the
                // source and the converted value.
                m_NumericInput.Format.SourceValue = @"%#4lx";
                m_NumericInput.Format.ConvertedValue = @"%#4lx";
            }
            catch
            {
                throw;
            }
            return m_NumericInput;
        }
    }
}
