/*
 * A hand-built typed data set that holds terms in one table. The table's row factory produces
 * TermRow objects, whose typed properties read and write the columns and which can copy any Term
 * into themselves. Nullable text columns map null to DBNull and back.
 */
using System;
using System.Data;
using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract.Store.DataSets
{
    /// <summary>
    /// Typed data set of the term cache: one Term table keyed by Id; the location is kept as its
    /// URI.
    /// </summary>
    public class DataSet1 : DataSet
    {
        public DataSet1()
        {
            DataSetName = "DataSet1";
            Term = new TermDataTable();
            Tables.Add(Term);
        }

        public TermDataTable Term { get; private set; }

        public class TermDataTable : DataTable
        {
            public TermDataTable() : base("Term")
            {
                // Id is the primary key, which makes it required and unique and lets FindById use
                // Rows.Find; adding a second row with the same Id throws a ConstraintException.
                PrimaryKey = new[] { Columns.Add("Id", typeof(string)) };
                Columns.Add("ParentId", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Description", typeof(string));
                Columns.Add("Level", typeof(int));
                Columns.Add("LocationUri", typeof(string));
            }

            public TermRow FindById(string id)
            {
                // Returns null when no row has this id.
                return (TermRow)Rows.Find(id);
            }

            public void AddTermRow(TermRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(TermRow);
            }

            /// <summary>
            /// Together with GetRowType, this makes NewRow return a TermRow, which the cast in
            /// FindById relies on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TermRow(builder);
            }
        }

        public class TermRow : DataRow, Term
        {
            internal TermRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Id
            {
                // Id and Level are cast directly, so a DBNull in either column throws
                // InvalidCastException, unlike the text columns below, which read DBNull as null.
                get { return (string)this["Id"]; }
                set { this["Id"] = value; }
            }

            public string ParentId
            {
                get { return this["ParentId"] as string; }
                set { this["ParentId"] = (object)value ?? DBNull.Value; }
            }

            public string Name
            {
                get { return this["Name"] as string; }
                set { this["Name"] = (object)value ?? DBNull.Value; }
            }

            public string Description
            {
                get { return this["Description"] as string; }
                set { this["Description"] = (object)value ?? DBNull.Value; }
            }

            public int Level
            {
                get { return (int)this["Level"]; }
                set { this["Level"] = value; }
            }

            public Location Location
            {
                // A new Location is built from the stored URI on every read; setting null throws,
                // because value.Uri is read.
                get { return new Uri((string)this["LocationUri"]).ToLocation(); }
                set { this["LocationUri"] = value.Uri.ToString(); }
            }

            /// <summary>
            /// Copies all six Term members, so the row matches the source afterwards; the source's
            /// Location must not be null.
            /// </summary>
            public void CopyFrom(Term term)
            {
                Id = term.Id;
                ParentId = term.ParentId;
                Name = term.Name;
                Description = term.Description;
                Level = term.Level;
                Location = term.Location;
            }
        }
    }
}
