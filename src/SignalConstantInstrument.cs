using dSPACE.Swamp;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Holds the constant input of one signal, either a numeric input or a check button. When both
    /// are set, the numeric input takes precedence in Value and in SetInitialValue.
    /// </summary>
    class SignalConstantInstrument
    {
        private NumericInputLib.NumericInput numericInputInstrument = null;       
        
        private CheckButtonLib.CheckButton checkButton = null;

        private ModeSignalType modeSgnType = ModeSignalType.ModeIndependent;

        private string signalName = string.Empty;



        /// <summary>
        /// Numeric input instrument
        /// </summary>
        public NumericInputLib.NumericInput NumericInputInstrument
        {
            set { numericInputInstrument = value; }
        }

        /// <summary>
        /// Check box Button Instrument
        /// </summary>
        public CheckButtonLib.CheckButton CheckButtonInstrument
        {
            set { checkButton = value; }
        }

        /// <summary>
        /// Value of the signal constant
        /// </summary>
        public string Value
        {
            get 
            {  
                // An empty string means no instrument is attached. "0" means an instrument is
                // attached but reports no value.
                if (numericInputInstrument == null && checkButton == null)
                {
                    return string.Empty;
                }

                object value = (numericInputInstrument != null) ? numericInputInstrument.Value : checkButton.Value;

                if (value == null)
                {
                    return "0";
                }

                return value.ToString();
            }
        }

        internal ModeSignalType ModeSgnType
        {
            get { return modeSgnType; }
            set { modeSgnType = value; }
        }

        public string SignalName
        {
            get { return signalName; }
            set { signalName = value;}
        }

        /// <summary>
        /// Set the initial value of the signal constant by the given value parameter
        /// </summary>
        /// <param name="value"> initial value </param>
        public void SetInitialValue(double value)
        {
            if (numericInputInstrument == null && checkButton == null)
                return;

            // if instrument is a numeric input 
            if(numericInputInstrument != null)
            {
               // InstrumentAutomation uses object for initial value. It could be anything for NI.
               // But for checkbutton its closed list, which uses only 0 and 1 - false and true.
               

            
                        numericInputInstrument.Value = value;
                        return;
                
            }

            // The button is ticked only on an exact match with the Checked constant. The raw value
            // is written in every case.
            if(value == (int)CheckButtonLib.CheckStateConstants.Checked)
                    checkButton.CheckState = CheckButtonLib.CheckStateConstants.Checked;

            checkButton.Value = value;
        }

        /// <summary>
        /// Releases the COM references and clears them. After this call Value returns an empty
        /// string and SetInitialValue does nothing.
        /// </summary>
        internal void DeInitialize()
        {
            if (numericInputInstrument != null)
            {
                if (Marshal.IsComObject(numericInputInstrument))
                    Marshal.ReleaseComObject(numericInputInstrument);
                numericInputInstrument = null;                
            }

            if (checkButton != null)
            {
                if (Marshal.IsComObject(checkButton))
                    Marshal.ReleaseComObject(checkButton);
                checkButton = null;
            }
        }
    }
}
