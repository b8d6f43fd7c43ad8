using System;
using System.Collections.Generic;
using System.IO;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Singleton class to to have the LIN-TX layout instruments defintion
    /// </summary>
    internal sealed class LINTXLayoutInstruments
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private LINTXLayoutInstruments()
        {
            // Runs once, when the static instance field is first initialised. Any failure leaves
            // the catalogue without entries.
            InitTXLayoutInstruments();
        }

        /// <summary>
        /// Get the instrument data by instrumentname
        /// </summary>
        /// <param name="instrumentName"></param>
        /// <returns></returns>
        internal Instruments.InstrumentRow GetInstrumentDetail(string instrumentName)
        {
            // Any failure returns null instead of throwing. This covers a catalogue that was never
            // built and a null name.
            Instruments.InstrumentRow result = null;
            try
            {
                result = GetInstrumentRow(instrumentName);
            }
            catch (Exception)
            {
            }

            return result;
        }

        #region Member Variables

        private Instruments m_TXLayoutInstruments;
        private Instruments.InstrumentDataTable m_InstrumentsTable;
        private Dictionary<string, Instruments.InstrumentRow> m_InstrumentCollection;

        #endregion

        #region Methods

        /// <summary>
        /// Initialization of instances with the value from the resource
        /// </summary>
        private void InitTXLayoutInstruments()
        {
            try
            {
                // The catalogue is parsed from the LINTXInstrument resource text. A parse failure
                // is swallowed and m_InstrumentCollection stays null.
                StringReader instReader = new StringReader(Messages.LINTXInstrument);
                m_TXLayoutInstruments = new Instruments();
                m_TXLayoutInstruments.ReadXml(instReader);
                InitializeInstData();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Intialize instrument data.
        /// </summary>
        private void InitializeInstData()
        {
            // With no Instrument table, or a table with no rows, the dictionary is never created,
            // so every lookup ends in null.
            if (CanInitInstData())
            {
                InitData();
                FillInstrumentRows();
            }
        }

        /// <summary>
        /// Method to check the data is null
        /// </summary>
        /// <returns></returns>
        private bool CanInitInstData()
        {
            if ((null != m_TXLayoutInstruments.Instrument)
                && (0 < m_TXLayoutInstruments.Instrument.Rows.Count))
                return true;
            return false;
        }

        /// <summary>
        /// Get the dataset data
        /// </summary>
        private void InitData()
        {
            m_InstrumentsTable = m_TXLayoutInstruments.Instrument;
            m_InstrumentCollection = new Dictionary<string, Instruments.InstrumentRow>();
        }

        /// <summary>
        /// Create datatable rows
        /// </summary>
        private void FillInstrumentRows()
        {
            foreach (Instruments.InstrumentRow instDetails in m_InstrumentsTable.Rows)
            {
                if (null != instDetails)
                    AddInstrumentRow(instDetails);
            }
        }

        /// <summary>
        /// Add the dataset value to collection
        /// </summary>
        /// <param name="row"></param>
        private void AddInstrumentRow(Instruments.InstrumentRow row)
        {
            string instUniqueName = row.UniqueName;
            // When UniqueName is duplicated, the later row replaces the earlier one.
            if (m_InstrumentCollection.ContainsKey(instUniqueName))
            {
                m_InstrumentCollection.Remove(instUniqueName);
            }
            m_InstrumentCollection.Add(instUniqueName, row);
        }

        /// <summary>
        /// Get the dataset values based on instrument name
        /// </summary>
        /// <param name="instUniqueName"></param>
        /// <returns></returns>
        private Instruments.InstrumentRow GetInstrumentRow(string instUniqueName)
        {
            if (!m_InstrumentCollection.ContainsKey(instUniqueName))
                return null;
            // Returns the stored row object itself, so changes a caller makes to it remain for
            // later lookups of the same name.
            return m_InstrumentCollection[instUniqueName];
        }

        #endregion

        //Singleton class
        public static readonly LINTXLayoutInstruments instance = new LINTXLayoutInstruments();
    }
}
