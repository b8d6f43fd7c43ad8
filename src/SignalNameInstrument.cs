/*
 * Keeps a signal name, a list of mode strings and two instrument objects (a static text and a
 * multi-state LED) for one signal. AddModesInfo fills the list, splitting on commas only when the
 * signal is mode dependent. SetModeDependentColor checks a value against the first stored mode and
 * writes one of two colours into the LED. DeInitialize releases both instrument objects and
 * empties the list, so the object can be filled again.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MultiStateLEDLib;
using StaticTextLib;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal class SignalNameInstrument
    {
        #region LEDColorDefinition

        /// <summary>
        /// SetModeDependentColor writes one of these two values into LED state 0:
        /// grassGreenInstColor when the value matches the first mode, redInstColor otherwise.
        /// </summary>
        private const uint redInstColor = 0x8080C0;
        private const uint grassGreenInstColor = 0x80C080;

        #endregion

        #region MemberDeclaration

        private StaticText staticTextInst = null;
        private MultiStateLED multiStateLEDInst = null;

        public SignalNameInstrument()
        {
            // Created here and only cleared in DeInitialize, so AddModesInfo, IsModeValExist and
            // DeInitialize never see a null list.
            modelist = new List<string>();
        }

        public StaticText StaticTextInstrument
        {
            set { staticTextInst = value; }
        }

        public MultiStateLED MultiStateLEDInstrument
        {
            set { multiStateLEDInst = value; }
        }

        /// <summary>
        /// AddModesInfo reads this to decide whether to split. Set it before adding modes, because
        /// entries already in the list are not split again.
        /// </summary>
        internal ModeSignalType ModeSgnType
        {
            get => modeSgnType;
            set => modeSgnType = value;
        }

        private ModeSignalType modeSgnType = ModeSignalType.ModeIndependent;

        public string SignalName
        {
            get => signalName;
            set => signalName = value;
        }

        private string signalName = string.Empty;

        private List<string> modelist = null;

        #endregion

        /// <summary>
        /// Gets the modes info.
        /// </summary>
        /// <returns></returns>
        internal List<string> GetModesInfo()
        {
            return modelist;
        }

        /// <summary>
        /// Addes the modes info.
        /// </summary>
        /// <param name="modes">The modes.</param>
        internal void AddModesInfo(string modes)
        {
            // Null or empty input adds nothing, in either mode.
            if (string.IsNullOrEmpty(modes))
                return;

            // Example: "A,B,,C" becomes the three entries A, B and C when the signal is mode
            // dependent. Otherwise the whole string "A,B,,C" is stored as one entry.
            if (modeSgnType == ModeSignalType.ModeDependent)
                SplitAndAddModes(modes);
            else
                modelist.Add(modes);
        }

        /// <summary>
        /// Splits the and add modes info.
        /// </summary>
        /// <param name="modes">The modes.</param>
        private void SplitAndAddModes(string modes)
        {
            // RemoveEmptyEntries drops empty pieces, so a string made only of commas adds nothing.
            // Spaces are kept: "A, B" gives "A" and " B".
            string[] modevals = modes.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (modevals == null || modevals.Length < 1)
                return;

            foreach (string mode in modevals)
            {
                modelist.Add(mode);
            }
        }

        /// <summary>
        /// Determines whether if the mode val exist.
        /// </summary>
        /// <param name="modeVal">Indicates modeVal sepcifies first value in Modevals.ModeVal</param>
        /// <returns></returns>
        private bool IsModeValExist(string modeVal)
        {
            bool retVal = false;

            // With an empty list no value can match, so the result is false.
            if (modelist.Count < 1)
                return retVal;

            // Only the first stored mode is compared, using an ordinal, case-sensitive match. With
            // the list [A, B], "B" returns false.
            string firstModeVal = modelist[0];
            retVal = string.Equals(modeVal, firstModeVal);

            return retVal;
        }

        /// <summary>
        /// Sets the assocaited color based on mode val.
        /// </summary>
        /// <param name="modeVal">The mode val.</param>
        internal void SetModeDependentColor(string modeVal)
        {
            // A value that does not match, or an empty list, selects the redInstColor constant.
            if (IsModeValExist(modeVal))
                SetInstrumentColor(grassGreenInstColor);
            else
                SetInstrumentColor(redInstColor);
        }

        /// <summary>
        /// Sets the color to the corresponding instrument.
        /// </summary>
        /// <param name="multiStateLEDcolor">Indicates the multiStateLEDcolor</param>
        private void SetInstrumentColor(uint multiStateLEDcolor)
        {
            // Without an assigned LED the call does nothing.
            if (multiStateLEDInst == null)
                return;

            // Only the first LED state is recoloured. Other states keep their colours.
            multiStateLEDInst.LEDStates.Item(0).Color = multiStateLEDcolor;
        }

        /// <summary>
        /// De-Initializes this instance.
        /// </summary>
        internal void DeInitialize()
        {
            // The COM reference is released only when the object really is a COM object. The field
            // is then nulled, so a second call skips it.
            if (staticTextInst != null)
            {
                if (Marshal.IsComObject(staticTextInst))
                    Marshal.ReleaseComObject(staticTextInst);
                staticTextInst = null;
            }

            if (multiStateLEDInst != null)
            {
                if (Marshal.IsComObject(multiStateLEDInst))
                    Marshal.ReleaseComObject(multiStateLEDInst);
                multiStateLEDInst = null;
            }

            modelist.Clear();
        }
    }
}
