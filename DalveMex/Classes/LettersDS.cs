/*
 * Typed DataSet with a single table whose ten columns are created in a fixed order. AddLettersRow
 * fills a row by position in that same order, so the column order and the argument order must stay
 * in step. The table's three overrides make every row it creates a LettersRow, and copies of the
 * table are LettersDataTable too. LettersRow reads Attachments and Scoring through DataColumn
 * references that the table keeps, not through column names.
 */
using System;
using System.Data;

namespace DalveMex.Classes
{
    /// <summary>
    /// Typed DataSet behind the search results grid: one table, Letters, with a row per found mail.
    /// </summary>
    [Serializable]
    internal class LettersDS : DataSet
    {
        /// <summary>
        /// The same instance is added to Tables in the constructor and returned by Letters.
        /// </summary>
        private LettersDataTable tableLetters;

        public LettersDS()
        {
            this.DataSetName = "LettersDS";
            // The table is built with all its columns before it joins the DataSet.
            this.tableLetters = new LettersDataTable();
            this.Tables.Add(this.tableLetters);
        }

        public LettersDataTable Letters
        {
            get { return this.tableLetters; }
        }

        internal class LettersDataTable : DataTable
        {
            /// <summary>
            /// The column references are kept so that row accessors can index by DataColumn rather
            /// than by name.
            /// </summary>
            private DataColumn columnSubject;
            private DataColumn columnDate;
            private DataColumn columnFrom;
            private DataColumn columnAttachmentNames;
            private DataColumn columnLocation;
            private DataColumn columnAttachments;
            private DataColumn columnFullPath;
            private DataColumn columnIndexLocation;
            private DataColumn columnScoring;
            private DataColumn columnContent;

            public LettersDataTable()
                : base("Letters")
            {
                // The order of these Add calls sets each column's ItemArray position (Subject 0
                // through Content 9), and AddLettersRow relies on that order.
                this.columnSubject = this.Columns.Add("Subject", typeof(string));
                this.columnDate = this.Columns.Add("Date", typeof(DateTime));
                this.columnFrom = this.Columns.Add("From", typeof(string));
                this.columnAttachmentNames = this.Columns.Add("AttachmentNames", typeof(string));
                this.columnLocation = this.Columns.Add("Location", typeof(string));
                this.columnAttachments = this.Columns.Add("Attachments", typeof(int));
                this.columnFullPath = this.Columns.Add("FullPath", typeof(string));
                this.columnIndexLocation = this.Columns.Add("IndexLocation", typeof(string));
                this.columnScoring = this.Columns.Add("Scoring", typeof(int));
                this.columnContent = this.Columns.Add("Content", typeof(string));
            }

            internal DataColumn AttachmentsColumn
            {
                get { return this.columnAttachments; }
            }

            internal DataColumn ScoringColumn
            {
                get { return this.columnScoring; }
            }

            public LettersRow AddLettersRow(string Subject, DateTime Date, string From, string AttachmentNames, string Location, int Attachments, string FullPath, string IndexLocation, int Scoring, string Content)
            {
                // This cast succeeds only because NewRowFromBuilder below returns a LettersRow.
                LettersRow rowLettersRow = (LettersRow)this.NewRow();
                // Values are assigned by position; for example, Attachments is element 5 and lands
                // in the sixth column added, "Attachments", which is typed int.
                rowLettersRow.ItemArray = new object[] { Subject, Date, From, AttachmentNames, Location, Attachments, FullPath, IndexLocation, Scoring, Content };
                // The returned row is the same instance that now sits in Rows.
                this.Rows.Add(rowLettersRow);
                return rowLettersRow;
            }

            /// <summary>
            /// DataTable.Clone and Copy call this, so copies keep the typed row factory.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new LettersDataTable();
            }

            protected override Type GetRowType()
            {
                return typeof(LettersRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LettersRow(builder);
            }
        }

        internal class LettersRow : DataRow
        {
            private LettersDataTable tableLetters;

            internal LettersRow(DataRowBuilder rb)
                : base(rb)
            {
                // The owning table is cached once as LettersDataTable, so every accessor can reach
                // its column fields.
                this.tableLetters = (LettersDataTable)this.Table;
            }

            public int Attachments
            {
                // Unboxing to int throws InvalidCastException when the cell holds DBNull, so call
                // IsAttachmentsNull first where the value can be missing.
                get { return (int)this[this.tableLetters.AttachmentsColumn]; }
            }

            public int Scoring
            {
                // Unboxing fails on DBNull in the same way as Attachments.
                get { return (int)this[this.tableLetters.ScoringColumn]; }
            }

            public bool IsAttachmentsNull()
            {
                return this.IsNull(this.tableLetters.AttachmentsColumn);
            }
        }
    }
}
