using System;

namespace Sylelor.ContentSharing.Common.Objects
{
    /// <summary>
    /// One shared file or folder (a link) as the client creates it and the local store keeps it.
    /// </summary>
    public class ObjectLink
    {
        /// <summary>
        /// Values as stored in the security column of a link record.
        /// </summary>
        public enum SecurityType { Public = 0, Hidden = 1, Secure = 2 }

        /// <summary>
        /// A fresh link (None) is the one that is saved as New.
        /// </summary>
        public enum DBStatusType { None, New = None, ReadyToUpload, IsFromDB }

        public string LocalPath { get; set; }
        public string FileHashCode { get; set; }
        public string DisplayName { get; set; }
        public string SylelorUserName { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateCreated { get; set; }
        public long FileSize { get; set; }
        public string Comment { get; set; }
        public bool IsDirectory { get; set; }
        public int LocalDBKey { get; set; }
        public SecurityType Security { get; set; }
        public DBStatusType DBStatus { get; set; }
        public string URL { get; set; }
    }
}
