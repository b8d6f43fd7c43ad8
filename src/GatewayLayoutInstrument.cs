/*
 * Loads the gateway instrument definitions once, from the XML text in the Messages.GWInstruments
 * resource, into a typed dataset. It indexes the rows by UniqueName so that GetInstrumentDetail
 * can look up an instrument by name. Loading happens in the private constructor of the single
 * static instance. Any load error is swallowed, and an empty or missing table skips the indexing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This Class provides the services to access the Instruments information from InstrumentsXML.
    /// </summary>
    internal class GatewayLayoutInstrument
    {
        /// <summary>
        /// Eagerly created shared instance; the private constructor ensures the XML is parsed only
        /// here.
        /// </summary>
        internal static readonly GatewayLayoutInstrument gatewayInstance = new GatewayLayoutInstrument();
        private GWInstruments m_GWLayoutInstruments;
        private GWInstruments.GWInstrumentDataTable m_GWInstrumentsTable;
        private Dictionary<string, GWInstruments.GWInstrumentRow> m_GWInstrumentCollection;

        private GatewayLayoutInstrument()
        {
            InitGatewayLayoutInstrument();
        }

        private void InitGatewayLayoutInstrument()
        {
            try
            {
                // The resource string is read as dataset XML; InitializeInstData then builds the
                // index only if rows were loaded.
                StringReader rdr = new StringReader(Messages.GWInstruments);
                m_GWLayoutInstruments = new GWInstruments();
                m_GWLayoutInstruments.ReadXml(rdr);
                InitializeInstData();
            }
            catch (Exception )
            {

            }
        }

        private void InitializeInstData()
        {
            if (!CanInitInstData())
            {
                return;
            }
            InitData();
            FillInstrumentRows();
        }

        /// <summary>
        /// Returns false when the table is missing or has no rows, and in that case neither the
        /// table reference nor the dictionary is created.
        /// </summary>
        private bool CanInitInstData()
        {
            if (m_GWLayoutInstruments.GWInstrument == null || m_GWLayoutInstruments.GWInstrument.Rows.Count <= 0)
            {
                return false;
            }
            return true;
        }

        private void InitData()
        {
            m_GWInstrumentsTable = m_GWLayoutInstruments.GWInstrument;
            m_GWInstrumentCollection = new Dictionary<string, GWInstruments.GWInstrumentRow>();
        }

        private void FillInstrumentRows()
        {
            foreach (GWInstruments.GWInstrumentRow instRow in m_GWInstrumentsTable.Rows)
            {
                if (instRow == null)
                {
                    continue;
                }
                AddInstrumentRow(instRow);
            }
        }

        /// <summary>
        /// When two rows share a UniqueName, the later row replaces the earlier one. For example,
        /// rows "A", "B", "A" leave two entries, and "A" points to the third row.
        /// </summary>
        private void AddInstrumentRow(GWInstruments.GWInstrumentRow instRow)
        {
            string instUniqueName = instRow.UniqueName;
            if (m_GWInstrumentCollection.ContainsKey(instUniqueName))
            {
                m_GWInstrumentCollection.Remove(instUniqueName);
            }
            m_GWInstrumentCollection.Add(instUniqueName, instRow);
        }

        /// <summary>
        /// Returns null for a name that is not in the index instead of throwing.
        /// </summary>
        private GWInstruments.GWInstrumentRow GetInstrumentRow(string uniqueName)
        {
            if (!m_GWInstrumentCollection.ContainsKey(uniqueName))
            {
                return null;
            }
            return m_GWInstrumentCollection[uniqueName];
        }

        /// <summary>
        /// Exceptions from the lookup are rethrown unchanged; an unknown name yields null.
        /// </summary>
        internal GWInstruments.GWInstrumentRow GetInstrumentDetail(string instrumentName)
        {
            GWInstruments.GWInstrumentRow dataRow = null;
            try
            {
                dataRow = GetInstrumentRow(instrumentName);
            }
            catch (Exception )
            {
                throw;
            }
            return dataRow;
        }
    }
}
