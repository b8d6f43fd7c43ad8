using System.Collections.Generic;
using System.IO;
using System;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Read the different instruments to be added form the tx layout xml.
    /// This class has all method to read a instrument form the dataset read from tx layout xml.
    /// </summary>
    internal sealed class TXLayoutInstrument
    {
        /// <summary>
        /// Built once on first use of the class. The embedded XML is parsed in the constructor, so
        /// every caller shares the same row objects, and a change made to a row is seen by all of
        /// them.
        /// </summary>
        public static readonly TXLayoutInstrument instance = new TXLayoutInstrument();

        private Instruments m_TXLayoutInstruments;
        private Instruments.InstrumentDataTable m_InstrumentsTable;
        /// <summary>
        /// Keyed by UniqueName with the default comparer, so lookups are case-sensitive.
        /// </summary>
        private Dictionary<string, Instruments.InstrumentRow> m_InstrumentCollection;

        /// <summary>
        /// Private constructor.
        /// Intialize all members.
        /// </summary>
        private TXLayoutInstrument()
        {
            // Init the instruments
            InitTXLayoutInstruments();
        }

        /// <summary>
        /// Get instrument detail row for given instrument unique name.
        /// </summary>
        /// <param name="instrumentName">Name of the instrument.</param>
        /// <returns>Instrument detail row corresponding to an instrument.</returns>
        internal Instruments.InstrumentRow GetInstrumentDetail(string instrumentName)
        {
            Instruments.InstrumentRow instrumentRow = null;

            try
            {
                // Any exception during the lookup is swallowed and null is returned. This includes
                // the case where the XML gave no rows, because the dictionary is then never
                // created.
                instrumentRow = GetInstrumentRow(instrumentName);
            }
            catch (Exception)
            {
            }

            return instrumentRow;
        }

        /// <summary>
        /// Parse instrument names to be added form the given xml.
        /// </summary>		
        private void InitTXLayoutInstruments()
        {
            // A failure to read or parse the XML is swallowed and leaves the dictionary null.
            // Later lookups then return null instead of throwing.
            try
            {
                // Read xml into dataset
                StringReader stringReader = new StringReader(Messages.TXLayoutInstrument);

                // Intialize dataset
                m_TXLayoutInstruments = new Instruments();

                // Read xml into dataset using string reader
                m_TXLayoutInstruments.ReadXml(stringReader);

                // Initialize instrument data
                InitializeInstData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Initialize the instrument table and instrument data collection.
        /// </summary>
        private void InitializeInstData()
        {
            // Check whether data can be intialized
            if (CanInitInstData())
            {
                // Initialize instrument datatable and instrument collection
                InitData();

                // Fill instrument rows
                FillInstrumentRows();
            }
        }

        /// <summary>
        /// Check whether instrument table and instruments row collection 
        /// is valid for intialization.
        /// </summary>
        /// <returns>True if initialization is valid, otherwise false.</returns>
        private bool CanInitInstData()
        {
            // A missing or empty Instrument table skips initialization, so the dictionary stays
            // null.
            return (m_TXLayoutInstruments.Instrument != null
                && this.m_TXLayoutInstruments.Instrument.Rows.Count > 0);
        }

        /// <summary>
        /// Initialize the instrument table and instrument data collection.
        /// </summary>
        private void InitData()
        {
            m_InstrumentsTable = m_TXLayoutInstruments.Instrument;

            m_InstrumentCollection = new Dictionary<string, Instruments.InstrumentRow>();
        }

        /// <summary>
        /// Fill the instrument rows.
        /// </summary>
        private void FillInstrumentRows()
        {
            // Rows are added in table order; when unique names repeat, the last row wins.
            foreach (Instruments.InstrumentRow instrumentRow in m_InstrumentsTable.Rows)
            {
                if (null != instrumentRow)
                {
                    // Add instrument row
                    AddInstrumentRow(instrumentRow);
                }
            }
        }

        /// <summary>
        /// Add instrument row to instrument collection.
        /// </summary>
        /// <param name="row">Instrument data row.</param>
        private void AddInstrumentRow(Instruments.InstrumentRow row)
        {
            // instrument key
            string instName = row.UniqueName;

            //check whether instrument is already there
            if (m_InstrumentCollection.ContainsKey(instName))
            {
                // remove instrument from collection - so that next time we get new one with same id
                m_InstrumentCollection.Remove(instName);
            }

            // Add instrument to collection
            m_InstrumentCollection.Add(instName, row);            
        }

        /// <summary>
        /// Get the instrument row of a instrument.
        /// </summary>
        /// <param name="instUniqueName">Name of instrument.</param>
        /// <returns>Instrument row.</returns>
        private Instruments.InstrumentRow GetInstrumentRow(string instUniqueName)
        {
            //check whether instrument is already there
            if (!m_InstrumentCollection.ContainsKey(instUniqueName))
            {                
                // Unknown names give null rather than throwing.
                return null;
            }

            // Return instrument details
            return m_InstrumentCollection[instUniqueName];            
        }
    }
}
