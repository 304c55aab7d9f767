using System;
using System.Data;
using System.Reflection;

namespace EvteNix.XMLSchema
{
    /// <summary>
    /// Typed DataSet of the signed-in user's contacts, their devices and groups, held in memory by
    /// DataSetAPI. A string set to null is stored as DBNull and read back as null.
    /// </summary>
    public class DsSylelor : DataSet
    {
        public DsSylelor()
        {
            DataSetName = "DsSylelor";
            Tables.Add(GroupTable = new GroupTableDataTable());
            Tables.Add(GroupAndContact = new GroupAndContactDataTable());
            Tables.Add(ZgClientTable = new ZgClientTableDataTable());
            Tables.Add(ZgClientAndDevice = new ZgClientAndDeviceDataTable());
            Tables.Add(DeviceTable = new DeviceTableDataTable());
        }

        public GroupTableDataTable GroupTable { get; private set; }
        public GroupAndContactDataTable GroupAndContact { get; private set; }
        public ZgClientTableDataTable ZgClientTable { get; private set; }
        public ZgClientAndDeviceDataTable ZgClientAndDevice { get; private set; }
        public DeviceTableDataTable DeviceTable { get; private set; }

        /// <summary>A table of rows of type TRow; columns are given as name, type pairs.</summary>
        public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
        {
            protected TypedTable(string name, string[] key, params object[] columns) : base(name)
            {
                for (int i = 0; i < columns.Length; i += 2)
                {
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
                }
                PrimaryKey = Array.ConvertAll(key, column => Columns[column]);
            }

            protected override Type GetRowType()
            {
                return typeof(TRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { builder }, null);
            }

            protected TRow Find(params object[] key)
            {
                return (TRow)Rows.Find(key);
            }
        }

        public abstract class TypedRow : DataRow
        {
            protected TypedRow(DataRowBuilder builder) : base(builder)
            {
            }

            protected T Get<T>(string column)
            {
                return IsNull(column) ? default(T) : (T)this[column];
            }

            protected void Set(string column, object value)
            {
                this[column] = value ?? DBNull.Value;
            }
        }

        public class GroupTableDataTable : TypedTable<GroupTableRow>
        {
            public GroupTableDataTable() : base("GroupTable", new[] { "GroupID" }, "GroupID", typeof(int), "GroupName", typeof(string)) { }
            public GroupTableRow NewGroupTableRow() { return (GroupTableRow)NewRow(); }
            public void AddGroupTableRow(GroupTableRow row) { Rows.Add(row); }
        }

        public class GroupTableRow : TypedRow
        {
            internal GroupTableRow(DataRowBuilder builder) : base(builder) { }
            public int GroupID { get { return Get<int>("GroupID"); } set { Set("GroupID", value); } }
            public string GroupName { get { return Get<string>("GroupName"); } set { Set("GroupName", value); } }
        }

        public class GroupAndContactDataTable : TypedTable<GroupAndContactRow>
        {
            public GroupAndContactDataTable() : base("GroupAndContact", new string[0], "UserEmail", typeof(string), "GroupID", typeof(int)) { }
            public GroupAndContactRow NewGroupAndContactRow() { return (GroupAndContactRow)NewRow(); }
            public void AddGroupAndContactRow(GroupAndContactRow row) { Rows.Add(row); }
        }

        public class GroupAndContactRow : TypedRow
        {
            internal GroupAndContactRow(DataRowBuilder builder) : base(builder) { }
            public string UserEmail { get { return Get<string>("UserEmail"); } set { Set("UserEmail", value); } }
            public int GroupID { get { return Get<int>("GroupID"); } set { Set("GroupID", value); } }
        }

        public class ZgClientTableDataTable : TypedTable<ZgClientTableRow>
        {
            public ZgClientTableDataTable() : base("ZgClientTable", new[] { "UserEmail" }, "ZgClientID", typeof(int), "UserName", typeof(string),
                "IsRegistered", typeof(bool), "UserEmail", typeof(string), "IsLogin", typeof(bool), "GroupID", typeof(int),
                "IsBlock", typeof(bool), "Isvisible", typeof(bool), "RecordIndex", typeof(int)) { }
            public ZgClientTableRow NewZgClientTableRow() { return (ZgClientTableRow)NewRow(); }
            public void AddZgClientTableRow(ZgClientTableRow row) { Rows.Add(row); }
            public ZgClientTableRow FindByUserEmail(string UserEmail) { return Find(UserEmail); }
        }

        public class ZgClientTableRow : TypedRow
        {
            internal ZgClientTableRow(DataRowBuilder builder) : base(builder) { }
            public int ZgClientID { get { return Get<int>("ZgClientID"); } set { Set("ZgClientID", value); } }
            public string UserName { get { return Get<string>("UserName"); } set { Set("UserName", value); } }
            public bool IsRegistered { get { return Get<bool>("IsRegistered"); } set { Set("IsRegistered", value); } }
            public string UserEmail { get { return Get<string>("UserEmail"); } set { Set("UserEmail", value); } }
            public bool IsLogin { get { return Get<bool>("IsLogin"); } set { Set("IsLogin", value); } }
            public int GroupID { get { return Get<int>("GroupID"); } set { Set("GroupID", value); } }
            public bool IsBlock { get { return Get<bool>("IsBlock"); } set { Set("IsBlock", value); } }
            public bool Isvisible { get { return Get<bool>("Isvisible"); } set { Set("Isvisible", value); } }
            public int RecordIndex { get { return Get<int>("RecordIndex"); } set { Set("RecordIndex", value); } }
        }

        public class ZgClientAndDeviceDataTable : TypedTable<ZgClientAndDeviceRow>
        {
            public ZgClientAndDeviceDataTable() : base("ZgClientAndDevice", new[] { "UserEmail", "DeviceCode" }, "UserEmail", typeof(string),
                "DeviceCode", typeof(string), "LastUpdate", typeof(DateTime), "PublicIpAddress", typeof(string),
                "PrivateIpAddress", typeof(string), "PingIpAddress", typeof(string)) { }
            public ZgClientAndDeviceRow NewZgClientAndDeviceRow() { return (ZgClientAndDeviceRow)NewRow(); }
            public void AddZgClientAndDeviceRow(ZgClientAndDeviceRow row) { Rows.Add(row); }
            public ZgClientAndDeviceRow FindByUserEmailDeviceCode(string UserEmail, string DeviceCode) { return Find(UserEmail, DeviceCode); }
        }

        public class ZgClientAndDeviceRow : TypedRow
        {
            internal ZgClientAndDeviceRow(DataRowBuilder builder) : base(builder) { }
            public string UserEmail { get { return Get<string>("UserEmail"); } set { Set("UserEmail", value); } }
            public string DeviceCode { get { return Get<string>("DeviceCode"); } set { Set("DeviceCode", value); } }
            public DateTime LastUpdate { get { return Get<DateTime>("LastUpdate"); } set { Set("LastUpdate", value); } }
            public string PublicIpAddress { get { return Get<string>("PublicIpAddress"); } set { Set("PublicIpAddress", value); } }
            public string PrivateIpAddress { get { return Get<string>("PrivateIpAddress"); } set { Set("PrivateIpAddress", value); } }
            public string PingIpAddress { get { return Get<string>("PingIpAddress"); } set { Set("PingIpAddress", value); } }
        }

        public class DeviceTableDataTable : TypedTable<DeviceTableRow>
        {
            public DeviceTableDataTable() : base("DeviceTable", new[] { "DeviceCode" }, "DeviceCode", typeof(string), "IsLogin", typeof(bool),
                "PublicKey", typeof(string), "PublicIpAddress", typeof(string), "PrivateIpAddress", typeof(string),
                "RecordIndex", typeof(int), "NewFilesForMe", typeof(int), "LastNewFilesForMe", typeof(DateTime), "DeviceName", typeof(string)) { }
            public DeviceTableRow NewDeviceTableRow() { return (DeviceTableRow)NewRow(); }
            public void AddDeviceTableRow(DeviceTableRow row) { Rows.Add(row); }
            public DeviceTableRow FindByDeviceCode(string DeviceCode) { return Find(DeviceCode); }
        }

        public class DeviceTableRow : TypedRow
        {
            internal DeviceTableRow(DataRowBuilder builder) : base(builder) { }
            public string DeviceCode { get { return Get<string>("DeviceCode"); } set { Set("DeviceCode", value); } }
            public bool IsLogin { get { return Get<bool>("IsLogin"); } set { Set("IsLogin", value); } }
            public string PublicKey { get { return Get<string>("PublicKey"); } set { Set("PublicKey", value); } }
            public string PublicIpAddress { get { return Get<string>("PublicIpAddress"); } set { Set("PublicIpAddress", value); } }
            public string PrivateIpAddress { get { return Get<string>("PrivateIpAddress"); } set { Set("PrivateIpAddress", value); } }
            public int RecordIndex { get { return Get<int>("RecordIndex"); } set { Set("RecordIndex", value); } }
            public int NewFilesForMe { get { return Get<int>("NewFilesForMe"); } set { Set("NewFilesForMe", value); } }
            public DateTime LastNewFilesForMe { get { return Get<DateTime>("LastNewFilesForMe"); } set { Set("LastNewFilesForMe", value); } }
            public string DeviceName { get { return Get<string>("DeviceName"); } set { Set("DeviceName", value); } }
        }
    }
}
