/*
 * Wraps one Display instrument for a signal, holding the signal's name and value name and exposing
 * the display's value as text. Value reads and writes go through the DSIDisplay cast of the stored
 * instrument, so DisplayInstrument must be set before Value is used. DeInitialize releases the COM
 * reference.
 */
using dSPACE.Swamp;
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace ControlDesk.BusNavigatorInterfacesCD
{
    class SignalPhysicalInstrument
    {
        private string m_signalValueName;

        /// <summary>
        /// Signal Value Name used for definition of signal
        /// </summary>
        public string SignalValueName
        {
            get { return m_signalValueName; }
            set { m_signalValueName = value; }
        }

        private string signalName = string.Empty;

        //reference of physical instrument
        private DisplayLib.Display displayInstrument = null;

        /// <summary>
        /// Display Instrument
        /// </summary>
        public DisplayLib.Display DisplayInstrument
        {

            set { displayInstrument = value; }
        }

        /// <summary>
        /// Value of the Display instrument
        /// </summary>
        public string Value
        {
            get 
            {
                
                // The invariant culture keeps the decimal point fixed, so 1.5 reads as "1.5" in
                // every locale.
                return Convert.ToString(((DisplayLib.DSIDisplay)displayInstrument).Value, CultureInfo.InvariantCulture);
                
            }
            set 
            {

                 
                            ((DisplayLib.DSIDisplay)displayInstrument).Value = value;
                     
                
            }
        }

        public string SignalName
        {
            get { return signalName; }
            set { signalName = value; }
        }

        /// <summary>
        /// After release the field is null, so Value cannot be used again until a new instrument is
        /// assigned.
        /// </summary>
        internal void DeInitialize()
        {
            if (displayInstrument != null)
            {
                if (Marshal.IsComObject(displayInstrument))
                    Marshal.ReleaseComObject(displayInstrument);
                displayInstrument = null;
            }
        }
    }
}
