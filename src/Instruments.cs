/*
 * Defines a typed DataSet holding one table, "Instrument", whose rows describe the size, colour,
 * text, limits, step size and mode of instruments. The table's overrides make each row it creates
 * an InstrumentRow. InstrumentRow properties read the cells by column name and cast them to the
 * column types declared in the table constructor.
 */
using System;
using System.Data;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Typed data set of the instrument rows that the message, LIN and TX status layouts are built from
    /// (one table "Instrument", read from the XML resources of <see cref="Messages"/>).
    /// </summary>
    internal class Instruments : DataSet
    {
        /// <summary>
        /// Created once in the constructor and added to Tables, so Tables["Instrument"] and this
        /// field refer to the same table.
        /// </summary>
        private InstrumentDataTable m_InstrumentTable;

        /// <summary>
        /// Creates the data set with its empty instrument table.
        /// </summary>
        public Instruments()
        {
            DataSetName = "Instruments";
            m_InstrumentTable = new InstrumentDataTable();
            Tables.Add(m_InstrumentTable);
        }

        /// <summary>
        /// The instrument table.
        /// </summary>
        internal InstrumentDataTable Instrument
        {
            get { return m_InstrumentTable; }
        }

        /// <summary>
        /// Table of instrument rows.
        /// </summary>
        internal class InstrumentDataTable : DataTable
        {
            internal InstrumentDataTable() : base("Instrument")
            {
                Columns.Add("UniqueName", typeof(string));
                Columns.Add("ID", typeof(string));
                Columns.Add("InstrumentType", typeof(string));
                // Cells hold values of these types, and the InstrumentRow getters unbox them to
                // exactly these types. A column type changed here needs the matching property cast
                // changed too. An empty cell holds DBNull and makes its getter throw
                // InvalidCastException.
                Columns.Add("Width", typeof(short));
                Columns.Add("Height", typeof(short));
                Columns.Add("Color", typeof(uint));
                Columns.Add("DisplayLabel", typeof(string));
                Columns.Add("Text", typeof(string));
                Columns.Add("InstStyle", typeof(int));
                Columns.Add("InstMin", typeof(double));
                Columns.Add("InstMax", typeof(double));
                Columns.Add("StepSize", typeof(double));
                Columns.Add("LimitsOn", typeof(int));
                Columns.Add("InstActive", typeof(double));
                Columns.Add("Mode", typeof(uint));
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes NewRow and the rows loaded into this
            /// table InstrumentRow objects, so casting such a row to InstrumentRow succeeds.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(InstrumentRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new InstrumentRow(builder);
            }
        }

        /// <summary>
        /// Look and limits of one instrument, found by its unique name.
        /// </summary>
        internal class InstrumentRow : DataRow
        {
            internal InstrumentRow(DataRowBuilder builder) : base(builder)
            {
            }

            internal string UniqueName { get { return (string)this["UniqueName"]; } }
            internal string ID { get { return (string)this["ID"]; } }
            internal string InstrumentType { get { return (string)this["InstrumentType"]; } }
            internal short Width { get { return (short)this["Width"]; } }
            internal short Height { get { return (short)this["Height"]; } }
            internal uint Color { get { return (uint)this["Color"]; } }
            /// <summary>
            /// DisplayLabel is the only property with a setter. The write goes through the DataRow
            /// indexer, so it changes the row's RowState like any other edit.
            /// </summary>
            internal string DisplayLabel { get { return (string)this["DisplayLabel"]; } set { this["DisplayLabel"] = value; } }
            internal string Text { get { return (string)this["Text"]; } }
            internal int InstStyle { get { return (int)this["InstStyle"]; } }
            internal double InstMin { get { return (double)this["InstMin"]; } }
            internal double InstMax { get { return (double)this["InstMax"]; } }
            internal double StepSize { get { return (double)this["StepSize"]; } }
            internal int LimitsOn { get { return (int)this["LimitsOn"]; } }
            internal double InstActive { get { return (double)this["InstActive"]; } }
            internal uint Mode { get { return (uint)this["Mode"]; } }
        }
    }
}
