/*
 * Defines an in-memory data set with one table, GWInstrument, whose thirteen typed columns
 * describe one gateway instrument per row. The table makes its rows as GWInstrumentRow objects,
 * whose properties unbox those columns into typed values, so callers read rows without casting
 * cells themselves.
 */
using System;
using System.Data;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// Typed data set of the instrument rows that the gateway layouts are built from
    /// (one table "GWInstrument", read from <see cref="Messages.GWInstruments"/>).
    /// </summary>
    internal class GWInstruments : DataSet
    {
        /// <summary>
        /// Created once in the constructor and added to Tables; the GWInstrument property returns
        /// this same instance.
        /// </summary>
        private GWInstrumentDataTable m_GWInstrumentTable;

        /// <summary>
        /// Creates the data set with its empty instrument table.
        /// </summary>
        public GWInstruments()
        {
            // Also the root element name when the data set is written as XML.
            DataSetName = "GWInstruments";
            m_GWInstrumentTable = new GWInstrumentDataTable();
            Tables.Add(m_GWInstrumentTable);
        }

        /// <summary>
        /// The gateway instrument table.
        /// </summary>
        internal GWInstrumentDataTable GWInstrument
        {
            get { return m_GWInstrumentTable; }
        }

        /// <summary>
        /// Table of gateway instrument rows.
        /// </summary>
        internal class GWInstrumentDataTable : DataTable
        {
            /// <summary>
            /// The table name is also the element name of each row in the data set's XML.
            /// </summary>
            internal GWInstrumentDataTable() : base("GWInstrument")
            {
                Columns.Add("UniqueName", typeof(string));
                Columns.Add("ID", typeof(string));
                Columns.Add("InstrumentType", typeof(string));
                Columns.Add("DisplayLabel", typeof(string));
                // The column types fix the boxed types the row properties unbox, so Width and
                // Height must stay Int16 and Color UInt32 to match their casts.
                Columns.Add("Width", typeof(short));
                Columns.Add("Height", typeof(short));
                Columns.Add("Color", typeof(uint));
                Columns.Add("HasWhitecolor", typeof(bool));
                Columns.Add("InstBoldCheck", typeof(bool));
                Columns.Add("EnableStatus", typeof(bool));
                Columns.Add("InstStyle", typeof(int));
                Columns.Add("InstMin", typeof(double));
                Columns.Add("StepSize", typeof(double));
            }

            /// <summary>
            /// Together with NewRowFromBuilder this makes every row of the table a GWInstrumentRow,
            /// so casting its rows to that type works.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(GWInstrumentRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new GWInstrumentRow(builder);
            }
        }

        /// <summary>
        /// Look of one gateway instrument, found by its unique name.
        /// </summary>
        internal class GWInstrumentRow : DataRow
        {
            internal GWInstrumentRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Each getter casts the cell directly, so a DBNull cell throws InvalidCastException.
            /// </summary>
            internal string UniqueName { get { return (string)this["UniqueName"]; } }
            internal string ID { get { return (string)this["ID"]; } }
            internal string InstrumentType { get { return (string)this["InstrumentType"]; } }
            /// <summary>
            /// DisplayLabel is the only property with a setter.
            /// </summary>
            internal string DisplayLabel { get { return (string)this["DisplayLabel"]; } set { this["DisplayLabel"] = value; } }
            internal short Width { get { return (short)this["Width"]; } }
            internal short Height { get { return (short)this["Height"]; } }
            internal uint Color { get { return (uint)this["Color"]; } }
            internal bool HasWhitecolor { get { return (bool)this["HasWhitecolor"]; } }
            internal bool InstBoldCheck { get { return (bool)this["InstBoldCheck"]; } }
            internal bool EnableStatus { get { return (bool)this["EnableStatus"]; } }
            internal int InstStyle { get { return (int)this["InstStyle"]; } }
            internal double InstMin { get { return (double)this["InstMin"]; } }
            internal double StepSize { get { return (double)this["StepSize"]; } }
        }
    }
}
