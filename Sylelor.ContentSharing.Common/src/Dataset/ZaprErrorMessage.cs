using System;
using System.Data;

namespace Sylelor.ContentSharing.Common.Dataset
{
    /// <summary>
    /// Typed DataSet over the message table that ErrorMessages loads from Files.ZaprErrorMessage.
    /// </summary>
    public class ZaprErrorMessage : DataSet
    {
        private ZaprErrorMessagesDataTable _ZaprErrorMessages;

        public ZaprErrorMessage()
        {
            DataSetName = "ZaprErrorMessage";
            _ZaprErrorMessages = new ZaprErrorMessagesDataTable();
            // The table becomes part of this DataSet under the name "ZaprErrorMessages".
            Tables.Add(_ZaprErrorMessages);
        }

        public ZaprErrorMessagesDataTable ZaprErrorMessages
        {
            get { return _ZaprErrorMessages; }
        }

        public class ZaprErrorMessagesDataTable : DataTable
        {
            public ZaprErrorMessagesDataTable() : base("ZaprErrorMessages")
            {
                DataColumn errorCode = Columns.Add("ErrorCode", typeof(int));
                foreach (string name in new string[] { "MessageText", "Titile", "HelpLink", "Caption", "CheckBoxMessage", "ButtonType" })
                {
                    Columns.Add(name, typeof(string));
                }
                // ErrorCode as primary key keeps codes unique, so adding a second row with the
                // same code throws ConstraintException. Rows.Find relies on this key.
                PrimaryKey = new DataColumn[] { errorCode };
            }

            public ZaprErrorMessagesRow FindByErrorCode(int errorCode)
            {
                // Returns null when no row has that code.
                return (ZaprErrorMessagesRow)Rows.Find(errorCode);
            }

            /// <summary>
            /// GetRowType and NewRowFromBuilder together make new rows ZaprErrorMessagesRow, which
            /// is what lets FindByErrorCode cast the found row.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(ZaprErrorMessagesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ZaprErrorMessagesRow(builder);
            }
        }

        public class ZaprErrorMessagesRow : DataRow
        {
            internal ZaprErrorMessagesRow(DataRowBuilder builder) : base(builder)
            {
            }

            private string Text(string column)
            {
                // A DBNull text column comes back as null instead of failing the string cast.
                return IsNull(column) ? null : (string)this[column];
            }

            /// <summary>
            /// Primary key columns do not allow DBNull, so this cast needs no null check.
            /// </summary>
            public int ErrorCode { get { return (int)this["ErrorCode"]; } }
            public string MessageText { get { return Text("MessageText"); } }
            public string Titile { get { return Text("Titile"); } }
            public string HelpLink { get { return Text("HelpLink"); } }
            public string Caption { get { return Text("Caption"); } }
            public string CheckBoxMessage { get { return Text("CheckBoxMessage"); } }
            public string ButtonType { get { return Text("ButtonType"); } }
        }
    }
}
