using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This class Manages the mapping of instruments from the valid to tool layout
    /// </summary>
    sealed class RXLayoutInstrument
    {
        #region DataMember declarations
            private Instruments m_RXLayoutInstruments;

            private Instruments.InstrumentDataTable m_RXInstrumentTable;
            private Dictionary <string, Instruments.InstrumentRow> m_RXInstrumentCollection;

            /// <summary>
            /// Created once, when the class is first used, so the XML is read a single time and
            /// every layout manager shares the same rows. A change one caller makes to a row is
            /// seen by every later lookup of that row.
            /// </summary>
            internal static readonly RXLayoutInstrument rxMessageInstance = new RXLayoutInstrument();
        #endregion

        /// <summary>
        /// Singleton class responsible for managing the Instruments on the valid to tool layout.
        /// </summary>
        private RXLayoutInstrument()
        {
            InitRXLayoutInstruments();
        }

        internal Instruments.InstrumentRow GetInstrumentDetail(string instrumentName)
        {
            // Returns null for an unknown name, for a null name, or when loading failed and the
            // lookup collection was never built. Callers must expect null.
            Instruments.InstrumentRow retInstrument = null;
            try
            {
                retInstrument = GetRxInstrumentRow(instrumentName);
            }
            catch (Exception)
            {

            }
            return retInstrument;
        }

        /// <summary>
        /// Initializes the valid to tool layout instrument.
        /// </summary>
        private void InitRXLayoutInstruments()
        {
            try
            {
                // The instrument definitions come from the embedded XML text. Any read or fill
                // failure is only traced, which leaves the collection null or only partly filled.
                TextReader reader = new StringReader(Messages.RXLayoutInstrument);
                m_RXLayoutInstruments = new Instruments();
                m_RXLayoutInstruments.ReadXml(reader);
                InitializeInstData();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// API to intialize the valid to tool instrument.
        /// </summary>
        private void InitializeInstData()
        {
            // With no Instrument table, or a table with no rows, the collection stays null and
            // every later lookup yields null.
            if (CanInitInstData())
            {
                InitData();
                FillRXInstrumentRows();
            }
        }

        /// <summary>
        /// Checks whether the valid to tool layout contains the instruments inside the table.
        /// </summary>
        /// <returns>Returns true if the instrument exists on the layout. Otherwise it returns false.</returns>
        private bool CanInitInstData()
        {
            return (null != m_RXLayoutInstruments.Instrument) &&
                          (m_RXLayoutInstruments.Instrument.Rows.Count > 0);
        }

        /// <summary>
        /// Initializes the valid to tool instrument.
        /// </summary>
        private void InitData()
        {
            m_RXInstrumentTable = m_RXLayoutInstruments.Instrument;
            m_RXInstrumentCollection = new Dictionary<string, Instruments.InstrumentRow>();
        }

        /// <summary>
        /// Fills the valid to tool instrument rows.
        /// </summary>
        private void FillRXInstrumentRows()
        {
            foreach (Instruments.InstrumentRow instrRow in m_RXInstrumentTable.Rows)
            {
                if (null != instrRow)
                {
                    AddRXInstrumentRow(instrRow);
                }
            }
        }

        /// <summary>
        /// Adds the valid to tool instrument row.
        /// </summary>
        /// <param name="instrRow">It is of type Instruments.InstrumentRow and holds the instrument data.</param>
        private void AddRXInstrumentRow(Instruments.InstrumentRow instrRow)
        {
            string strUniqueName = instrRow.UniqueName;
            // When unique names repeat, the later row replaces the earlier one. A null name
            // throws, which ends the fill at that row.
            if (m_RXInstrumentCollection.ContainsKey(strUniqueName))
            {
                m_RXInstrumentCollection.Remove(strUniqueName);
            }
            m_RXInstrumentCollection.Add(strUniqueName, instrRow);
        }

        /// <summary>
        /// Retrieves the instrument details from the instrument collection.
        /// </summary>
        /// <param name="instrUniqueName">It is of type string and holds the unique name of the instrument.</param>
        /// <returns>It is of type Instruments.InstrumentRow and holds the instrument data.</returns>
        private Instruments.InstrumentRow GetRxInstrumentRow(string instrUniqueName)
        {
            // Keys use the dictionary's default, case-sensitive comparison.
            if (!m_RXInstrumentCollection.ContainsKey(instrUniqueName))
            {
                return null;
            }
            return m_RXInstrumentCollection[instrUniqueName];
        }

    }
}
