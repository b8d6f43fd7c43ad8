/*
 * Event data naming an instrument, its type and its new value; the setters are internal, so only
 * this assembly fills them.
 */
using System;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    public class InstrumentEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until a changed value is assigned.
        /// </summary>
        private object m_ChangedValue = null;
        private string m_instrumentName;
        private InstrumentType m_InstrumentType;

        internal Object ChangedValue
        {
            get { return m_ChangedValue; }
            set { m_ChangedValue = value; }
        }

        internal string InstrumentName
        {
            get { return m_instrumentName; }
            set { m_instrumentName = value; }
        }

        internal InstrumentType InstrumentType
        {
            get { return m_InstrumentType; }
            set { m_InstrumentType = value; }
        }
    }
}
