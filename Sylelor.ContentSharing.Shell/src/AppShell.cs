using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;

namespace Sylelor.ContentSharing.Shell
{
    /// <summary>
    /// What AddLinks and AddDirectory return instead of a local key when a quota is reached.
    /// </summary>
    public enum SaveLinkResult
    {
        /// <summary>
        /// Both values are negative, so a caller can tell them apart from the keys that AddLink
        /// returns.
        /// </summary>
        UserQuotaExceed = -2,
        TotalQuotaExceed = -3
    }

    /// <summary>
    /// The client's local store: properties, contacts, groups, shared links and mime types in the
    /// SQLite file at ZaprSettings.LocalDBPath. Lists come back as text: records joined by
    /// Library.RecordSplitCharacter, columns by Library.ColumnSplitCharacter, a header before the
    /// last Library.MetaSplitCharacter, and "(null)" for an empty value.
    /// </summary>
    public class AppShell
    {
        /// <summary>Largest number of links one user may share; unset means no limit.</summary>
        public static readonly string UserLinkQuota = "UserLinkQuota";
        /// <summary>Largest number of links in the store; unset means no limit.</summary>
        public static readonly string TotalLinkQuota = "TotalLinkQuota";

        private const string ContactColumns = "RecordID, Owner, DisplayName, ContactUserID, ZWSRecordID, Email, BlockNotification, Status, PublicKey, DeviceGUID, PublicIP, Port, NetManagerIP, NetManagerPort, LastVisit, IsRegistered, IsOnline, PrivateIP, DeviceName";
        /// <summary>
        /// The CASE sends a 0/1 flag for the thumbnail instead of the blob, which would not survive
        /// the text joining in Records.
        /// </summary>
        private const string LinkColumns = "LocalPath, HashCode, DisplayName, Owner, Modified, Created, FileSize, Comment, CASE WHEN Thumbnail IS NULL THEN 0 ELSE 1 END, IsFolder, LocalKey, Security";
        private const string NullText = "(null)";

        private static AppShell _Instance;
        private static readonly object InstanceLock = new object();
        private readonly SqliteConnection _Connection;

        private AppShell(string path)
        {
            // The settings keep the path with backslashes, which SQLite itself does not map.
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            // SQLite creates the database file but not its folders. This call does nothing when
            // the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            _Connection = new SqliteConnection("Data Source=" + path + ";Version=3");
            _Connection.Open();
            // The schema is applied only when the Links table is missing.
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'Links'")) == 0)
            {
                using (StreamReader schema = new StreamReader(typeof(AppShell).Assembly.GetManifestResourceStream("Sylelor.ContentSharing.Shell.Schema.sql")))
                {
                    Execute(schema.ReadToEnd());
                }
            }
        }

        public static AppShell GetAppShellInstance()
        {
            // The lock keeps two first callers from opening two connections.
            lock (InstanceLock)
            {
                if (_Instance == null)
                {
                    // The path is read only once, on the first call. Later changes to LocalDBPath
                    // do not reach the open connection.
                    _Instance = new AppShell(ZaprSettings.GetInstance().LocalDBPath);
                }
                return _Instance;
            }
        }

        #region Properties

        public string GetPropertyValue(string key)
        {
            object value = Scalar("SELECT Value FROM Properties WHERE Key = @p0", key);
            return value == null || value is DBNull ? null : (string)value;
        }

        public void SetPropertyValue(string key, string value)
        {
            // A null value stores SQL NULL, which GetPropertyValue reads back as null, the same as
            // a missing key.
            Execute("INSERT OR REPLACE INTO Properties (Key, Value) VALUES (@p0, @p1)", key, value);
        }

        public void SetDeviceID(string deviceID)
        {
            SetPropertyValue(Library.SylelorUserDeviceGUID, deviceID);
        }

        #endregion

        #region Contacts and groups

        private static object[] ContactValues(ObjectContactDevice contact)
        {
            // The order must match ContactColumns after RecordID, since AddContacts and
            // ModifyContact pair values and columns by position.
            return new object[] { contact.SylelorUserID, contact.SylelorContactDisplayName, contact.SylelorContactUserID,
                contact.ZWSContactRecordID, contact.EmailAddress, contact.BlockNotification, contact.ContactStatus,
                contact.ContactPubKey, contact.ContactDevGUID, contact.ContactPublicIP, contact.ContactPort,
                contact.NetManagerIP, contact.NetManagerPort, contact.LastVisitDateTime, contact.IsRegistered,
                contact.IsOnline, contact.ContactPrivateIP, contact.DeviceFriendlyName };
        }

        public void AddContacts(ObjectContactDevice contact)
        {
            object[] values = ContactValues(contact);
            for (int i = 0; i < values.Length; i++)
            {
                if (string.IsNullOrEmpty((string)values[i])) values[i] = NullText;
            }
            // Dropping the leading "RecordID, " leaves the 18 columns that line up with @p0 to
            // @p17 and the 18 values.
            Execute("INSERT INTO Contacts (" + ContactColumns.Substring("RecordID, ".Length) + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17)", values);
        }

        /// <summary>Changes the contact of SylelorUserRecordID; a null or "(null)" value leaves its column.</summary>
        public void ModifyContact(ObjectContactDevice contact)
        {
            string[] columns = ContactColumns.Split(new string[] { ", " }, StringSplitOptions.None);
            object[] values = ContactValues(contact);
            List<string> sets = new List<string>();
            List<object> parameters = new List<object>();
            for (int i = 0; i < values.Length; i++)
            {
                // Only null and "(null)" leave a column as it is; an empty string is still
                // written.
                if (values[i] != null && (string)values[i] != NullText)
                {
                    // Names start at index 1 because ContactColumns begins with RecordID, which
                    // ContactValues does not supply. Parameters are numbered by parameters.Count,
                    // so they stay contiguous over skipped columns: with only DisplayName and
                    // Email set this builds "DisplayName = @p0, Email = @p1", and the record ID
                    // becomes @p2.
                    sets.Add(columns[i + 1] + " = @p" + parameters.Count);
                    parameters.Add(values[i]);
                }
            }
            // With nothing to change the statement is skipped, since "UPDATE Contacts SET  WHERE
            // ..." would not parse.
            if (sets.Count == 0) return;
            parameters.Add(contact.SylelorUserRecordID);
            Execute("UPDATE Contacts SET " + string.Join(", ", sets.ToArray()) + " WHERE RecordID = @p" + (parameters.Count - 1), parameters.ToArray());
        }

        public string GetContactNames(string userName)
        {
            return string.Join(Library.RecordSplitCharacter, Records("SELECT " + ContactColumns + " FROM Contacts WHERE Owner = @p0 ORDER BY RecordID", userName));
        }

        public string GetSingleContactUser(string userName, string contactUserID, string deviceCode)
        {
            return SingleContact("ContactUserID", userName, contactUserID, deviceCode);
        }

        public string GetSingleContactEmail(string userName, string contactEmail, string deviceCode)
        {
            return SingleContact("Email", userName, contactEmail, deviceCode);
        }

        /// <summary>The contact's record, or null; a device code of "(null)" matches any device.</summary>
        private string SingleContact(string column, string userName, string value, string deviceCode)
        {
            // A null device code is passed as "(null)" and so matches any device. The same @p2
            // value serves both tests.
            List<string> records = Records("SELECT " + ContactColumns + " FROM Contacts WHERE Owner = @p0 AND " + column + " = @p1 AND (@p2 = '(null)' OR DeviceGUID = @p2) ORDER BY RecordID LIMIT 1", userName, value, deviceCode ?? NullText);
            return records.Count == 0 ? null : records[0];
        }

        public string GetContactStatus(string userName, string contactUserID)
        {
            return (string)Scalar("SELECT Status FROM Contacts WHERE Owner = @p0 AND ContactUserID = @p1", userName, contactUserID);
        }

        public string GetContactStatusEmail(string userName, string contactEmail)
        {
            return (string)Scalar("SELECT Status FROM Contacts WHERE Owner = @p0 AND Email = @p1", userName, contactEmail);
        }

        public string GetGroupsByOwner(string userName)
        {
            return string.Join(Library.RecordSplitCharacter, Records("SELECT GroupID, Owner, GroupName FROM Groups WHERE Owner = @p0 ORDER BY GroupID", userName));
        }

        public string GetContactsInGroup(string userName, int groupID)
        {
            return string.Join(Library.RecordSplitCharacter, Records("SELECT " + ContactColumns + " FROM Contacts WHERE Owner = @p0 AND RecordID IN (SELECT ContactRecordID FROM GroupContacts WHERE GroupID = @p1) ORDER BY RecordID", userName, groupID));
        }

        public string GetContactsNoInGroup(string userName)
        {
            // A contact that is in any group, whatever that group's owner, is left out.
            return string.Join(Library.RecordSplitCharacter, Records("SELECT " + ContactColumns + " FROM Contacts WHERE Owner = @p0 AND RecordID NOT IN (SELECT ContactRecordID FROM GroupContacts) ORDER BY RecordID", userName));
        }

        public string GetSingleContactGroup(string userName, string contactID, string groupID)
        {
            // The join on Groups limits matches to groups that the given user owns.
            List<string> records = Records("SELECT g.GroupID, g.ContactRecordID FROM GroupContacts g JOIN Groups o ON o.GroupID = g.GroupID WHERE o.Owner = @p0 AND g.ContactRecordID = @p1 AND g.GroupID = @p2", userName, contactID, groupID);
            return records.Count == 0 ? null : records[0];
        }

        #endregion

        #region Links

        public int AddLinks(ObjectLink link)
        {
            return AddLink(link, 0);
        }

        public int AddDirectory(ObjectLink link)
        {
            return AddLink(link, 1);
        }

        /// <summary>Saves the link and returns its local key, or a SaveLinkResult past a quota.</summary>
        private int AddLink(ObjectLink link, int isFolder)
        {
            int quota;
            // An unset or non-numeric quota fails TryParse and means no limit. The check is ">=",
            // so a quota of 5 with 5 links already stored turns away the sixth.
            if (int.TryParse(GetPropertyValue(UserLinkQuota), out quota)
                && Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Links WHERE Owner = @p0", link.SylelorUserName)) >= quota)
            {
                return (int)SaveLinkResult.UserQuotaExceed;
            }
            if (int.TryParse(GetPropertyValue(TotalLinkQuota), out quota)
                && Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Links")) >= quota)
            {
                return (int)SaveLinkResult.TotalQuotaExceed;
            }
            // The insert and last_insert_rowid run under one lock so no other command on the
            // shared connection can slip between them and change the returned key. The lock is
            // reentrant, so the locks inside Execute and Scalar do not block it.
            lock (_Connection)
            {
                Execute("INSERT INTO Links (LocalPath, HashCode, DisplayName, Owner, Modified, Created, FileSize, Comment, IsFolder, Security) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    link.LocalPath, link.FileHashCode, link.DisplayName ?? NullText, link.SylelorUserName, link.DateModified.Ticks,
                    link.DateCreated.Ticks, link.FileSize, link.Comment ?? NullText, isFolder, (int)link.Security);
                // last_insert_rowid returns a 64-bit value, which is narrowed here to int.
                return Convert.ToInt32(Scalar("SELECT last_insert_rowid()"));
            }
        }

        public void SetThumbNail(int localDBKey, byte[] thumbnail)
        {
            Execute("UPDATE Links SET Thumbnail = @p0 WHERE LocalKey = @p1", thumbnail, localDBKey);
        }

        public byte[] GetThumbNail(string hashCode)
        {
            return Scalar("SELECT Thumbnail FROM Links WHERE HashCode = @p0", hashCode) as byte[];
        }

        /// <summary>-1 for an unknown hash, 0 for a file, 1 for a folder.</summary>
        public int WhatIs(string hashCode)
        {
            object isFolder = Scalar("SELECT IsFolder FROM Links WHERE HashCode = @p0", hashCode);
            // No row, or a NULL IsFolder, reads as null and gives -1.
            return isFolder == null ? -1 : Convert.ToInt32(isFolder);
        }

        public string PathFromHash(string hashCode, string userName)
        {
            return (string)Scalar("SELECT LocalPath FROM Links WHERE HashCode = @p0 AND Owner = @p1", hashCode, userName);
        }

        public string ItemFromHash(string hashCode, string userName)
        {
            List<string> records = Records("SELECT " + LinkColumns + " FROM Links WHERE HashCode = @p0 AND Owner = @p1 LIMIT 1", hashCode, userName);
            string meta = Library.MetaSplitCharacter;
            // With no record the header still has its three fields, with 0 in place of 1 as the
            // count, so readers can split it the same way.
            return records.Count == 0 ? NullText + meta + "11" + meta + "0" + meta : "Comment" + meta + "11" + meta + "1" + meta + records[0];
        }

        /// <summary>A header, then the title and the comment of the item.</summary>
        public string CommentFromHash(string hashCode)
        {
            List<string> records = Records("SELECT DisplayName, Comment FROM Links WHERE HashCode = @p0 LIMIT 1", hashCode);
            // A missing item still yields two columns, each "(null)".
            return "Comment" + Library.MetaSplitCharacter + (records.Count == 0 ? NullText + Library.ColumnSplitCharacter + NullText : records[0]);
        }

        /// <summary>
        /// One page of the owner's links (of one link for another hash than root): breadcrumb,
        /// the column count, the total, then the records from startRecord (1-based).
        /// </summary>
        public string GetListForContact(string hashCode, string ownerUserName, string requesterUserName, string sortOrder, int startRecord, int pageSize)
        {
            return ListLinks(hashCode, ownerUserName, "", startRecord, pageSize);
        }

        /// <summary>The list that another user sees: hidden links are left out.</summary>
        public string GetListForContactWithFilter(string hashCode, string ownerUserName, string requesterUserName, string sortOrder, int startRecord, int pageSize)
        {
            // The filter is built from the enum's integer value, not from a parameter.
            return ListLinks(hashCode, ownerUserName, " AND Security <> " + (int)ObjectLink.SecurityType.Hidden, startRecord, pageSize);
        }

        private string ListLinks(string hashCode, string ownerUserName, string filter, int startRecord, int pageSize)
        {
            // The root hash matches every link of the owner, and any other hash matches just that
            // link. The filter follows the parenthesised OR, so it applies in both cases.
            string where = " FROM Links WHERE Owner = @p0 AND (@p1 = '" + Library.default_PWSRoot + "' OR HashCode = @p1)" + filter;
            // The total counts every matching row, not only the page returned.
            object total = Scalar("SELECT COUNT(*)" + where, ownerUserName, hashCode);
            // OFFSET is startRecord - 1 with anything below 1 treated as 1, so startRecord 21 and
            // pageSize 20 give rows 21 to 40. In SQLite a negative LIMIT means no upper bound.
            List<string> records = Records("SELECT " + LinkColumns + where + " ORDER BY LocalKey LIMIT @p2 OFFSET @p3", ownerUserName, hashCode, pageSize, Math.Max(startRecord, 1) - 1);
            string meta = Library.MetaSplitCharacter;
            return hashCode + meta + "11" + meta + total + meta + string.Join(Library.RecordSplitCharacter, records.ToArray());
        }

        #endregion

        #region Mime types

        /// <summary>The mime type of an extension such as ".txt", or "0" when it is unknown.</summary>
        public string GetMimeType(string extension)
        {
            return (string)Scalar("SELECT MimeType FROM MimeTypes WHERE Extension = @p0", extension) ?? "0";
        }

        public string GetMimeTypes()
        {
            return string.Join(Library.RecordSplitCharacter, Records("SELECT Extension, MimeType FROM MimeTypes ORDER BY Extension"));
        }

        #endregion

        #region SQL

        private SqliteCommand Command(string sql, object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, _Connection);
            for (int i = 0; i < values.Length; i++)
            {
                // A null binds SQL NULL. Parameters are named @p0, @p1 and so on by their position
                // in values.
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        private void Execute(string sql, params object[] values)
        {
            lock (_Connection)
            {
                // Every command goes through this one shared connection, so all access to it is
                // serialized by locking on it.
                using (SqliteCommand command = Command(sql, values)) command.ExecuteNonQuery();
            }
        }

        private object Scalar(string sql, params object[] values)
        {
            lock (_Connection)
            {
                using (SqliteCommand command = Command(sql, values))
                {
                    object value = command.ExecuteScalar();
                    // A DBNull becomes null, so callers need to test only one value for "no row"
                    // or "NULL column".
                    return value is DBNull ? null : value;
                }
            }
        }

        /// <summary>Each row as one record of text columns, "(null)" for an empty value.</summary>
        private List<string> Records(string sql, params object[] values)
        {
            List<string> records = new List<string>();
            lock (_Connection)
            {
                using (SqliteCommand command = Command(sql, values))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string[] columns = new string[reader.FieldCount];
                        for (int i = 0; i < columns.Length; i++)
                        {
                            // Convert.ToString turns a DBNull into an empty string, so a SQL NULL
                            // and an empty text both come out as "(null)".
                            string text = Convert.ToString(reader.GetValue(i));
                            columns[i] = text.Length == 0 ? NullText : text;
                        }
                        records.Add(string.Join(Library.ColumnSplitCharacter, columns));
                    }
                }
            }
            return records;
        }

        #endregion
    }
}
