using System;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Manages the hyper link Counter details used in AUTOSAR RX related instruments.
    /// </summary>
    class RXCounterVarInfo
    {
        /// <summary>
        /// Holds the last value of the counter.
        /// </summary>
        private int m_LastValue;

        /// <summary>
        /// Holds the latest value of the counter.
        /// </summary>
        private int m_CurrentValue;

        /// <summary>
        /// Holds the raw path of the variable.
        /// </summary>
        private string m_FreeRawPath;

        /// <summary>
        /// Initializes a new instance of the RXCounterVarInfo class.
        /// </summary>
        /// <param name="freeRawPath"></param>
        public RXCounterVarInfo(string freeRawPath)
        {
            m_FreeRawPath = freeRawPath;
            // Both values start at -1, so the first IsChanged call reports a change unless the
            // counter itself reads -1.
            m_LastValue = -1;
            m_CurrentValue = -1;
        }

        /// <summary>
        /// Gets the raw path of the variable.
        /// </summary>
        public string FreeRawPath
        {
            get
            {
                return m_FreeRawPath;
            }
        }

        /// <summary>
        /// Helps to check whether the value of the counter has been changed or not.
        /// </summary>
        /// <returns></returns>
        public bool IsChanged()
        {
            m_CurrentValue = GetCurrentValue();
            bool bIsChanged = (m_CurrentValue != m_LastValue);

            // Each call compares against the value read by the previous call, so an unchanged
            // counter returns true once and then false.
            m_LastValue = m_CurrentValue;

            return bIsChanged;
        }

        /// <summary>
        /// Get the value of counter.
        /// </summary>
        /// <returns></returns>
        private int GetCurrentValue()
        {
            // A failed read or a null result gives 0, so a read failure looks like a counter value
            // of 0 and can itself count as a change.
            int currentValue = 0;

            object rawData;
            if (LayoutSupportDetails.instance.ReadParameter(out rawData, m_FreeRawPath))
            {
                if (rawData != null)
                {
                    currentValue = Convert.ToInt32(rawData);
                }
            }

            return currentValue;
        }
    }
}
