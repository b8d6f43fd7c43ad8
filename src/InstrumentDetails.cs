/*
 * Bundles the constant, physical and name signal instruments used for one signal. Each getter
 * creates its instrument on first access, and each setter can replace it or set it to null.
 * GetModeSgnType reads the name instrument without creating it. Dispose deinitialises each
 * instrument that exists and clears the reference, so a getter called after Dispose creates a new
 * instance.
 */
using System;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This Class contains the DataRow of the Instrument Objects.
    /// </summary>
    internal class InstrumentDetails:IDisposable
    {
        private SignalConstantInstrument m_sigConstInst;
        private SignalPhysicalInstrument m_sigPhysicalInst;
        private SignalNameInstrument m_sigNameInst;

        /// <summary>
        /// Signal Physical Instrument Object. 
        /// </summary>
        internal SignalPhysicalInstrument SignalPhysicalInstrument
        {
            get
            {
                // Lazy creation: the first read creates the instrument, so the getter never
                // returns null, even after null was assigned through the setter.
                if (m_sigPhysicalInst == null)
                {
                    m_sigPhysicalInst = new SignalPhysicalInstrument();
                }
                return m_sigPhysicalInst;
            }
            set
            {
                m_sigPhysicalInst = value;
            }
        }

        /// <summary>
        /// Signal Const Instrument Object.
        /// </summary>
        internal SignalConstantInstrument SignalConstInstrument
        {
            get
            {
                if (m_sigConstInst == null)
                {
                    m_sigConstInst = new SignalConstantInstrument();
                }
                return m_sigConstInst;
            }
            set
            {
                m_sigConstInst = value;
            }
        }

        /// <summary>
        /// Signal Name Instrument Object.
        /// </summary>
        internal SignalNameInstrument SignalNameInstrument
        {
            get
            {
                if (m_sigNameInst == null)
                {
                    m_sigNameInst = new SignalNameInstrument();
                }
                return m_sigNameInst;
            }
            set
            {
                m_sigNameInst = value;
            }
        }

        /// <summary>
        /// Reads the field directly instead of the property, so no name instrument is created. When
        /// none exists the mode is ModeIndependent.
        /// </summary>
        internal ModeSignalType GetModeSgnType()
        {
            if (m_sigNameInst == null)
            {
                return ModeSignalType.ModeIndependent;
            }
            return m_sigNameInst.ModeSgnType;
        }

        #region IDisposable Members
        /// <summary>
        /// Only instruments that exist are deinitialised, and each reference is cleared so that a
        /// second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_sigConstInst != null)
            {
                m_sigConstInst.DeInitialize();
                m_sigConstInst = null;
            }

            if (m_sigPhysicalInst != null)
            {
                m_sigPhysicalInst.DeInitialize();
                m_sigPhysicalInst = null;
            }

            if (m_sigNameInst != null)
            {
                m_sigNameInst.DeInitialize();
                m_sigNameInst = null;
            }
        }
        #endregion
    }
}
