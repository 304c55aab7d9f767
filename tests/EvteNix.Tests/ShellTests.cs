using System;
using System.IO;
using System.Reflection;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;
using Sylelor.ContentSharing.Shell;
using Xunit;

namespace EvteNix.Tests
{
    public class ShellTests
    {
        private static readonly string Meta = Library.MetaSplitCharacter, Column = Library.ColumnSplitCharacter, Record = Library.RecordSplitCharacter;

        internal static AppShell Shell
        {
            // The TestProfile.Settings getter runs before the shell instance is fetched; its value
            // is not used.
            get { var settings = TestProfile.Settings; return AppShell.GetAppShellInstance(); }
        }

        internal static ObjectLink NewLink(string owner, string path, bool folder, ObjectLink.SecurityType security)
        {
            return new ObjectLink
            {
                LocalPath = path, FileHashCode = Guid.NewGuid().ToString("N").Substring(0, 16), DisplayName = "(null)",
                SylelorUserName = owner, DateModified = new DateTime(2026, 1, 2), DateCreated = new DateTime(2026, 1, 1),
                FileSize = folder ? 0 : 5, Comment = "a comment", IsDirectory = folder, Security = security
            };
        }

        [Fact]
        public void LinksAreFoundAgainByHashAndListed()
        {
            // A unique owner confines the lists below to this test's three links.
            string owner = "links" + Guid.NewGuid().ToString("N");
            ObjectLink file = NewLink(owner, "/data/report.txt", false, ObjectLink.SecurityType.Public);
            ObjectLink folder = NewLink(owner, "/data/photos", true, ObjectLink.SecurityType.Secure);
            ObjectLink hidden = NewLink(owner, "/data/hidden.txt", false, ObjectLink.SecurityType.Hidden);
            int fileKey = Shell.AddLinks(file);
            int folderKey = Shell.AddDirectory(folder);
            Shell.AddLinks(hidden);
            // Keys grow in insertion order across files and directories.
            Assert.True(fileKey > 0 && folderKey > fileKey);

            string item = Shell.ItemFromHash(file.FileHashCode, owner);
            Assert.Equal("Comment" + Meta + "11" + Meta + "1" + Meta, item.Substring(0, item.LastIndexOf(Meta) + 1));
            string[] columns = item.Substring(item.LastIndexOf(Meta) + 1).Split(Column[0]);
            // Twelve columns in this order; dates are stored as ticks, and column 8 stays "0"
            // until a thumbnail is set.
            Assert.Equal(new[] { "/data/report.txt", file.FileHashCode, "(null)", owner, file.DateModified.Ticks.ToString(), file.DateCreated.Ticks.ToString(), "5", "a comment", "0", "0", fileKey.ToString(), "0" }, columns);
            Assert.EndsWith("2", Shell.ItemFromHash(folder.FileHashCode, owner));
            Assert.Equal("/data/photos", Shell.PathFromHash(folder.FileHashCode, owner));
            // WhatIs gives 0 for a file, 1 for a directory and -1 for an unknown hash.
            Assert.Equal(0, Shell.WhatIs(file.FileHashCode));
            Assert.Equal(1, Shell.WhatIs(folder.FileHashCode));
            Assert.Equal("Comment" + Meta + "(null)" + Column + "a comment", Shell.CommentFromHash(file.FileHashCode));

            string list = Shell.GetListForContact("root", owner, owner, SortColumns.Owner, 1, 20);
            // The owner's own list counts the hidden link too: 3 records.
            Assert.StartsWith("root" + Meta + "11" + Meta + "3" + Meta, list);
            Assert.Equal(3, list.Substring(list.LastIndexOf(Meta) + 1).Split(Record[0]).Length);
            // These arguments yield a single record, hence no record separator, and it is the
            // third link, the hidden one.
            string page2 = Shell.GetListForContact("root", owner, owner, SortColumns.Owner, 3, 2);
            Assert.Contains("/data/hidden.txt", page2.Substring(page2.LastIndexOf(Meta) + 1));
            Assert.DoesNotContain(Record, page2);

            // Another viewer sees 2 records; the hidden link is left out.
            string filtered = Shell.GetListForContactWithFilter("root", owner, "bob", SortColumns.Owner, 1, 20);
            Assert.StartsWith("root" + Meta + "11" + Meta + "2" + Meta, filtered);
            Assert.DoesNotContain("hidden.txt", filtered);
        }

        [Fact]
        public void UnknownHashGivesTheNotFoundAnswers()
        {
            // An unknown hash still yields a header, with "(null)" and a count of 0, but no
            // columns.
            Assert.Equal("(null)" + Meta + "11" + Meta + "0" + Meta, Shell.ItemFromHash("0000000000000000", "alice"));
            Assert.DoesNotContain(Column, Shell.ItemFromHash("0000000000000000", "alice"));
            Assert.Null(Shell.PathFromHash("0000000000000000", "alice"));
            Assert.Equal(-1, Shell.WhatIs("0000000000000000"));
            Assert.Null(Shell.GetThumbNail("0000000000000000"));
        }

        [Fact]
        public void QuotasStopNewLinksOnlyWhenSet()
        {
            string owner = "quota" + Guid.NewGuid().ToString("N");
            Shell.SetPropertyValue(AppShell.UserLinkQuota, "1");
            try
            {
                Assert.True(Shell.AddLinks(NewLink(owner, "/q/1.txt", false, ObjectLink.SecurityType.Public)) > 0);
                // On refusal AddLinks returns the SaveLinkResult value instead of a key.
                Assert.Equal((int)SaveLinkResult.UserQuotaExceed, Shell.AddLinks(NewLink(owner, "/q/2.txt", false, ObjectLink.SecurityType.Public)));
                Shell.SetPropertyValue(AppShell.UserLinkQuota, null);
                // The total quota counts links of every owner, so "1" refuses a new directory even
                // for an owner with one link.
                Shell.SetPropertyValue(AppShell.TotalLinkQuota, "1");
                Assert.Equal((int)SaveLinkResult.TotalQuotaExceed, Shell.AddDirectory(NewLink(owner, "/q", true, ObjectLink.SecurityType.Public)));
            }
            finally
            {
                Shell.SetPropertyValue(AppShell.UserLinkQuota, null);
                Shell.SetPropertyValue(AppShell.TotalLinkQuota, null);
            }
            // A null quota lifts the limit again.
            Assert.True(Shell.AddDirectory(NewLink(owner, "/q", true, ObjectLink.SecurityType.Public)) > 0);
        }

        [Fact]
        public void ContactsAreAddedFoundAndModified()
        {
            string owner = "contacts" + Guid.NewGuid().ToString("N");
            var contact = new ObjectContactDevice
            {
                SylelorUserID = owner, SylelorContactDisplayName = "bob", SylelorContactUserID = "bob", ZWSContactRecordID = "2",
                EmailAddress = "bob@mail.example", BlockNotification = "0", ContactStatus = "1", ContactDevGUID = "7",
                ContactPublicIP = "127.0.0.1", ContactPort = "8080", IsRegistered = "1", IsOnline = "1", DeviceFriendlyName = "desk"
            };
            Shell.AddContacts(contact);

            string[] columns = Shell.GetContactNames(owner).Split(Column[0]);
            // Column 0 is the record ID used by ModifyContact below; columns 1 to 11 follow the
            // contact's fields, and column 18 holds the device name.
            Assert.Equal(19, columns.Length);
            Assert.Equal(new[] { owner, "bob", "bob", "2", "bob@mail.example", "0", "1", "(null)", "7", "127.0.0.1", "8080" }, new ArraySegment<string>(columns, 1, 11));
            Assert.Equal("desk", columns[18]);
            // User name lookup ignores case, and "(null)" as device matches a contact stored
            // without one, while "8" does not.
            Assert.Equal(Shell.GetContactNames(owner), Shell.GetSingleContactUser(owner, "BOB", "(null)"));
            Assert.Equal(Shell.GetContactNames(owner), Shell.GetSingleContactEmail(owner, "bob@mail.example", "7"));
            Assert.Null(Shell.GetSingleContactUser(owner, "bob", "8"));
            Assert.Null(Shell.GetSingleContactUser(owner, "carol", "(null)"));
            Assert.Equal("1", Shell.GetContactStatus(owner, "bob"));
            Assert.Equal("1", Shell.GetContactStatusEmail(owner, "bob@mail.example"));
            Assert.Null(Shell.GetContactStatus(owner, "carol"));

            // "(null)" as ContactPort leaves the stored port unchanged, while IsOnline is
            // overwritten.
            Shell.ModifyContact(new ObjectContactDevice { SylelorUserRecordID = Convert.ToInt32(columns[0]), IsOnline = "0", ContactPort = "(null)" });
            string[] changed = Shell.GetContactNames(owner).Split(Column[0]);
            Assert.Equal("0", changed[16]);
            Assert.Equal("8080", changed[11]);
            // An owner without groups gets an empty string, not null.
            Assert.Equal("", Shell.GetGroupsByOwner(owner));
            Assert.Equal(Shell.GetContactNames(owner), Shell.GetContactsNoInGroup(owner));
            Assert.Null(Shell.GetSingleContactGroup(owner, columns[0], "1"));
        }

        [Fact]
        public void PropertiesThumbnailsAndMimeTypes()
        {
            Assert.Null(Shell.GetPropertyValue("NeverSet"));
            Shell.SetPropertyValue(Library.DomainURL, "http://contentshare.example/");
            Assert.Equal("http://contentshare.example/", Shell.GetPropertyValue(Library.DomainURL));
            Shell.SetDeviceID("12");
            Assert.Equal("12", Shell.GetPropertyValue(Library.SylelorUserDeviceGUID));

            ObjectLink link = NewLink("thumbs", "/t/a.png", false, ObjectLink.SecurityType.Public);
            int key = Shell.AddLinks(link);
            // Thumbnails are stored by key but read back by hash.
            Shell.SetThumbNail(key, new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, Shell.GetThumbNail(link.FileHashCode));
            Assert.Equal("1", Shell.ItemFromHash(link.FileHashCode, "thumbs").Split(Column[0])[8]);

            Assert.Equal("text/plain", Shell.GetMimeType(".txt"));
            // An unknown extension gives "0", not null.
            Assert.Equal("0", Shell.GetMimeType(".unknown"));
            // Each MIME record is enclosed by record separators on both sides.
            Assert.Contains(Record + ".txt" + Column + "text/plain" + Record, Shell.GetMimeTypes());
        }

        [Fact]
        public void DatabaseFileIsReadAgainByTheNextRun()
        {
            Shell.SetPropertyValue("ReopenCheck", "kept");
            // Backslashes become slashes so the stored path opens on a file system that uses
            // forward slashes.
            Assert.True(new FileInfo(TestProfile.Settings.LocalDBPath.Replace('\\', '/')).Length > 0);
            FieldInfo instance = typeof(AppShell).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static);
            // Clearing the private singleton makes the next GetAppShellInstance build a new shell
            // from the same database file; renaming _Instance breaks this test.
            instance.SetValue(null, null);
            Assert.Equal("kept", AppShell.GetAppShellInstance().GetPropertyValue("ReopenCheck"));
        }
    }
}
