using System;
using System.Data;

namespace Sylelor.ContentSharing.PWSLibrary
{
    /// <summary>
    /// Typed DataSet of the list that the web server sends to a client as XML.
    /// </summary>
    public class PWSLISTDS : DataSet
    {
        private readonly ListLinksDataTable _ListLinks = new ListLinksDataTable();

        public PWSLISTDS()
        {
            // DataSetName and the table name "ListLinks" become the element names when the set is
            // written as XML.
            DataSetName = "PWSLISTDS";
            Tables.Add(_ListLinks);
        }

        public ListLinksDataTable ListLinks
        {
            get { return _ListLinks; }
        }

        public class ListLinksDataTable : DataTable
        {
            public ListLinksDataTable() : base("ListLinks")
            {
                // Thumbnail holds raw bytes, written as base64 text in XML. Status is the only
                // numeric column.
                Columns.Add("Thumbnail", typeof(byte[]));
                foreach (string name in new string[] { "DisplayName", "CallbackURL", "FileName", "Comments", "FileSize", "LastModified" })
                {
                    Columns.Add(name, typeof(string));
                }
                Columns.Add("Status", typeof(int));
            }

            public ListLinksRow NewListLinksRow()
            {
                return (ListLinksRow)NewRow();
            }

            public void AddListLinksRow(ListLinksRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// With NewRowFromBuilder this makes NewRow create a ListLinksRow, so the cast in
            /// NewListLinksRow succeeds.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(ListLinksRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ListLinksRow(builder);
            }
        }

        public class ListLinksRow : DataRow
        {
            internal ListLinksRow(DataRowBuilder builder) : base(builder)
            {
            }
        }
    }
}
