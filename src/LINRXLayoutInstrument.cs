using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Class to handle all the RX messages layout instruments.
    /// </summary>
    sealed class LINRXLayoutInstrument
    {
        #region Private Members

        /// <summary>
        /// Collection of Instrumnets.
        /// </summary>
        private Instruments m_RXLayoutInstruments;

        /// <summary>
        /// Table containing instruments table.
        /// </summary>
        private Instruments.InstrumentDataTable m_RXInstrumentTable;

        /// <summary>
        /// Initializes a new instance of the LINRXLayoutInstrument class.
        /// </summary>
        private LINRXLayoutInstrument()
        {
            // The constructor is private. The only instance is rxMessageInstance, so the XML is
            // read once.
            InitRXLayoutInstruments();
        }

        /// <summary>
        /// Structure to hold the actual RX instruments information.
        /// </summary>
        private Dictionary<string, Instruments.InstrumentRow> m_RXInstrumentCollection;

        #endregion

        #region Internal Members

        /// <summary>
        /// Returns null for an unknown or null name. It also returns null when loading failed or
        /// found no rows: the collection then stays null, and the exception is swallowed here.
        /// </summary>
        internal Instruments.InstrumentRow GetInstrumentDetail(string instrumentName)
        {
            Instruments.InstrumentRow instrRow = null;

            try
            {
                instrRow = GetRxInstrumentRow(instrumentName);
            }
            catch (Exception)
            {
            }

            return instrRow;
        }

            #endregion

        #region Private Members

        /// <summary>
        /// Initiate the XML content to internal embedded resource.
        /// </summary>
        private void InitRXLayoutInstruments()
        {
            try
            {
                // The layout XML is a string resource, not a file.
                StringReader reader = new StringReader(Messages.LINRXLayoutInstrument);
                m_RXLayoutInstruments = new Instruments();

                m_RXLayoutInstruments.ReadXml(reader);

                InitializeInstData();
            }
            catch (Exception exception)
            {
                // Load errors are only traced. The instance is still created, and every later
                // lookup returns null.
                Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Populates the instrument structures.
        /// </summary>
        private void InitializeInstData()
        {
            // The table and dictionary are set up only when the XML gave at least one row.
            if (CanInitInstData())
            {
                InitData();
                FillRXInstrumentRows();
            }
        }

        /// <summary>
        /// Helps to validate whether instrument data can be populated or not.
        /// </summary>
        /// <returns>Is instrument data population possible.</returns>
        private bool CanInitInstData()
        {
            return ((m_RXLayoutInstruments.Instrument != null) &&
                    (m_RXLayoutInstruments.Instrument.Rows.Count > 0));
        }

        /// <summary>
        /// Initialize the required data.
        /// </summary>
        private void InitData()
        {
            m_RXInstrumentTable = m_RXLayoutInstruments.Instrument;
            m_RXInstrumentCollection = new Dictionary<string, Instruments.InstrumentRow>();
        }

        /// <summary>
        /// Fills the Instruments rows.
        /// </summary>
        private void FillRXInstrumentRows()
        {
            // Loop for Instruments 
            foreach (Instruments.InstrumentRow instrumentRow in m_RXInstrumentTable.Rows)
            {
                if (instrumentRow != null)
                {
                    AddRXInstrumentRow(instrumentRow);
                }
            }
        }

        /// <summary>
        /// Adds instrument row to collection.
        /// </summary>
        /// <param name="instrRow"></param>
        private void AddRXInstrumentRow(Instruments.InstrumentRow instrRow)
        {
            string instrumentName = instrRow.UniqueName;
            // With a duplicate UniqueName, the later row in the XML replaces the earlier one.
            if (m_RXInstrumentCollection.ContainsKey(instrumentName))
            {
                m_RXInstrumentCollection.Remove(instrumentName);
            }

            m_RXInstrumentCollection.Add(instrumentName, instrRow);
        }

        /// <summary>
        /// Gets RX instrument details.
        /// </summary>
        /// <returns>RX instrument details.</returns>
        private Instruments.InstrumentRow GetRxInstrumentRow(string instrUniqueName)
        {
            if (!m_RXInstrumentCollection.ContainsKey(instrUniqueName))
            {
                return null;
            }

            return m_RXInstrumentCollection[instrUniqueName];
        }

        /// <summary>
        /// Built the first time the class is used, which reads and parses the XML once for all
        /// callers.
        /// </summary>
        internal static readonly LINRXLayoutInstrument rxMessageInstance = new LINRXLayoutInstrument();

        #endregion
    }
}
