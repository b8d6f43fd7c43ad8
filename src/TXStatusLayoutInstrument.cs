using System.Collections.Generic;
using System.IO;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This classs holds and provides all important informations that populates in every layout tXStatus 
    /// like the Symbolname if provided by the user,
    /// </summary>
    internal class TXStatusLayoutInstrument
    {
        #region members

        /// <summary>
        /// instance of the Instruments dataset class 
        /// </summary>
        private Instruments m_TXStatusLayoutInstruments;

        /// <summary>
        /// instance of the instrument(datatable) class 
        /// </summary>
        private Instruments.InstrumentDataTable m_TXStatusInstrTable;

        /// <summary>
        /// dictionary collection of tx status instrument's row
        /// </summary>
        private Dictionary<string, Instruments.InstrumentRow> m_TXStatusInstrCollection;

        #endregion
        //Singleton instance declared
        internal static readonly TXStatusLayoutInstrument instance = new TXStatusLayoutInstrument();

        #region constructor

        /// <summary>
        /// private constructor
        /// </summary>
        private TXStatusLayoutInstrument()
        {
            // Runs once, when the static instance field is first initialized; every layout manager
            // shares the rows loaded here.
            InitTXStatusLayoutInstruments();
        }

        #endregion 

        #region public methods

        /// <summary>
        /// Gets the TxStatus instrument details
        /// </summary>
        /// <param name="instrumentName">name of the instrument</param>
        /// <returns>InstrumentRow instance</returns>
        internal Instruments.InstrumentRow GetTXStatusInstrumentDetail (string instrumentName)
        {
            // gets the instrumentrow of the tx status layout
            return GetTXStatusInstrRow (instrumentName);

        }
        #endregion


        #region private methods

        /// <summary>
        /// set the datatable
        /// </summary>
        private void InitTXStatusLayoutInstruments()
        {
            // Any failure while reading or filling is discarded; the lookup dictionary exists only
            // if filling began.
            try
            {
                // The instrument templates come from the TXStatusLayout resource string, parsed as
                // XML into the typed dataset.
                StringReader reader = new StringReader(Messages.TXStatusLayout);
                m_TXStatusLayoutInstruments = new Instruments();

                m_TXStatusLayoutInstruments.ReadXml(reader);

                //fill the rows
                InitializeInstData ();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Intializes the related data
        /// </summary>
        private void InitializeInstData()
        {
            if (CanInitInstData())
            {
                //sets the instance of datatable
                InitData();

                //Links the intrument row
                FillTXStatusInstrRows();
            }

        }

        /// <summary>
        /// check whether instruments datatable is avaliable
        /// </summary>
        /// <returns></returns>
        private bool CanInitInstData()
        {
            // An absent or empty Instrument table skips InitData, so the lookup dictionary is
            // never created and no row can be found.
            return (m_TXStatusLayoutInstruments.Instrument != null && m_TXStatusLayoutInstruments.Instrument.Rows.Count > 0);
        }

        /// <summary>
        /// initialize instance
        /// </summary>
        private void InitData()
        {
            m_TXStatusInstrTable = m_TXStatusLayoutInstruments.Instrument;

            // Created only after the table check passes, so no lookup can succeed before this
            // point.
            m_TXStatusInstrCollection = new Dictionary<string, Instruments.InstrumentRow>();
        }

        /// <summary>
        /// gets the instrument row represented as uniquename
        /// </summary>
        private void FillTXStatusInstrRows()
        {
            foreach (Instruments.InstrumentRow row in m_TXStatusInstrTable.Rows) 
            {
                if (row != null)
                {
                    AddTXStatusInstrRow (row);
                }
            }
        }

        #region adding instrument and relation row

        /// <summary>
        /// Adds the rows in the instrument collection
        /// </summary>
        /// <param name="row">instrument row</param>
        private void AddTXStatusInstrRow(Instruments.InstrumentRow row)
        {
            string instRef = row.UniqueName;

            // Rows are keyed by UniqueName; on a duplicate the later row replaces the earlier one,
            // so only the last definition of a name is kept.
            if (m_TXStatusInstrCollection.ContainsKey(instRef))
            {
                m_TXStatusInstrCollection.Remove(instRef);
            }
            m_TXStatusInstrCollection.Add(instRef, row);
        }

        #endregion

        #endregion

        # region private procedures

        /// <summary>
        /// Gets the instrument row based on its unique name
        /// </summary>
        /// <param name="instUniqueName">Unique name of the instrument</param>
        /// <returns>Instrument row</returns>
        private Instruments.InstrumentRow GetTXStatusInstrRow(string instUniqueName)
        {            
            //instance of the row
            if (!m_TXStatusInstrCollection.ContainsKey(instUniqueName))
            {
                // Unknown names yield null instead of throwing, so callers must handle a null row.
                return null;
            }

            return m_TXStatusInstrCollection[instUniqueName];
        }

        #endregion
    }
}
