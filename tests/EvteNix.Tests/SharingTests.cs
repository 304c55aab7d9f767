using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Shell;
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;
using Xunit;

namespace EvteNix.Tests
{
    public class SharingTests : IClassFixture<ProgramWindow>
    {
        private readonly ProgramWindow window;

        public SharingTests(ProgramWindow window)
        {
            this.window = window;
            // xUnit builds a new instance per test while the window fixture is shared, so signing
            // in happens only when an earlier test left the window signed out.
            if (window.Status != ZaprUserControls.Global.Enums.LoginPanelStatus.SignedIn)
            {
                window.SignIn("alice", "alice1");
            }
        }

        private static XElement[] Outbox()
        {
            // Tests count mails before and after an action to tell whether a notification was
            // sent.
            return XDocument.Load(ZWService.StatePath).Root.Element("outbox").Elements("mail").ToArray();
        }

        private static string NewFile(string name, string text)
        {
            string path = Path.Combine(TestProfile.NewFolder(), name);
            // The appended GUID gives each file unique contents and so a unique hash, which keeps
            // a new file from counting as already shared.
            File.WriteAllText(path, text + Guid.NewGuid());
            return path;
        }

        /// <summary>Drops the files on the contact's node of the tree.</summary>
        private void DropOn(string email, params string[] files)
        {
            window.UI(delegate
            {
                var tree = window.Mdi.pnlLogin.ZaprTreeView;
                Rectangle bounds = tree.FindNode(email).Bounds;
                // DragEventArgs takes screen coordinates; the point sits 2 pixels inside the node
                // so the hit test lands on it.
                Point at = tree.PointToScreen(new Point(bounds.X + 2, bounds.Y + 2));
                ControlsTests.Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            });
        }

        private string Request(string pathAndQuery)
        {
            // PrivateIPAddress has the form "host:port"; only the port is used, and the request
            // goes to loopback.
            int port = Convert.ToInt32(window.Mdi._UserInstanceInfo.PrivateIPAddress.Split(':')[1]);
            using (var client = new TcpClient("127.0.0.1", port))
            {
                byte[] request = Encoding.UTF8.GetBytes("GET /" + pathAndQuery + " HTTP/1.1\r\nHost: x\r\n\r\n");
                client.GetStream().Write(request, 0, request.Length);
                // ReadToEnd returns only once the server closes the connection.
                return new StreamReader(client.GetStream()).ReadToEnd();
            }
        }

        [Fact]
        public void FilesDroppedOnAContactAreSharedNotifiedAndServed()
        {
            string text = NewFile("notes.txt", "some notes");
            string image = Path.Combine(TestProfile.NewFolder(), "photo.png");
            // A real PNG gets a thumbnail, while the text file does not, as the asserts below
            // check.
            using (var bitmap = new Bitmap(80, 60)) bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            int mails = Outbox().Length;

            DropOn("bob@mail.example", text, image);

            AppShell shell = window.Mdi._AppShell;
            string textHash = SylelorHashCode.GetFileHashCode(text), imageHash = SylelorHashCode.GetFileHashCode(image);
            // The item contains a column separator only when the hash is known, so this proves the
            // file was stored.
            Assert.Contains(Library.ColumnSplitCharacter, shell.ItemFromHash(textHash, "alice"));
            Assert.Contains(Library.ColumnSplitCharacter, shell.ItemFromHash(imageHash, "alice"));
            Assert.NotNull(shell.GetThumbNail(imageHash));
            Assert.Null(shell.GetThumbNail(textHash));

            XElement[] outbox = Outbox();
            Assert.Equal(mails + 1, outbox.Length);
            XElement mail = outbox.Last();
            Assert.Equal("bob@mail.example", (string)mail.Attribute("to"));
            Assert.Contains("notes.txt", (string)mail.Attribute("files"));
            Assert.Contains("photo.png", (string)mail.Attribute("files"));
            string imageUrl = "http://contentshare.example/alice/" + shell.GetPropertyValue(Library.SylelorUserDeviceName) + "/" + imageHash;
            Assert.Contains(imageUrl, (string)mail.Attribute("urls"));
            Assert.Equal(imageUrl, window.UI(() => Clipboard.GetText()));
            // Contacts in SharingInformation are each followed by a comma, including the last.
            Assert.Equal("bob@mail.example,", window.UI(() => window.Mdi.pnlLogin.SharingInformation));

            string file = Request(PWSCommands.GET + "bob&x&y&z&" + textHash);
            Assert.EndsWith(File.ReadAllText(text), file);
            string list = Request(PWSCommands.ZINGEELIST + "bob&x&y&z&root");
            Assert.Contains("notes.txt", list);
            Assert.Contains("photo.png", list);
        }

        [Fact]
        public void TheHeaderButtonsLieInTheWindowAndShareOpensItsMenu()
        {
            window.UI(delegate
            {
                Rectangle client = window.Mdi.RectangleToScreen(window.Mdi.ClientRectangle);
                Control share = window.Mdi.pnlLogin.PanelTheTop.ButtonAddShare, add = window.Mdi.pnlLogin.PanelTheTop.ButtonAddContact;
                Assert.True(client.Contains(share.RectangleToScreen(share.ClientRectangle)));
                Assert.True(client.Contains(add.RectangleToScreen(add.ClientRectangle)));
                ControlsTests.Raise(share, "OnClick", EventArgs.Empty);
            });
            Assert.True(window.UI(() => window.Mdi.shareMenu.Visible));
            Assert.Equal(new[] { "Share files...", "Share a folder..." }, window.UI(() => window.Mdi.shareMenu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            window.UI(delegate { window.Mdi.shareMenu.Close(); });
        }

        [Fact]
        public void SharingAFileAgainShowsItIsSharedAndSendsNothing()
        {
            string text = NewFile("again.txt", "again");
            window.UI(delegate { window.Mdi.Share(new[] { text }, "bob"); });
            int mails = Outbox().Length;
            // Posted instead of run through UI so the test thread stays free to read the message
            // this second share raises.
            window.Mdi.BeginInvoke(new MethodInvoker(delegate { window.Mdi.Share(new[] { text }, "bob"); }));
            Assert.Equal(text + " is already shared.", window.NextMessage());
            Assert.Equal(mails, Outbox().Length);
        }

        [Fact]
        public void SharingPastTheQuotaShowsTheQuotaMessage()
        {
            AppShell shell = window.Mdi._AppShell;
            // A one-item page is enough, because the third meta field holds the total count of
            // links; with 3 links already stored, the quota becomes "3".
            string list = shell.GetListForContact("root", "alice", "alice", SortColumns.Owner, 1, 1);
            shell.SetPropertyValue(AppShell.UserLinkQuota, list.Split(Library.MetaSplitCharacter[0])[2]);
            try
            {
                string text = NewFile("toomany.txt", "too many");
                int mails = Outbox().Length;
                window.Mdi.BeginInvoke(new MethodInvoker(delegate { window.Mdi.Share(new[] { text }, "bob"); }));
                Assert.Equal("You have shared as many items as you may.", window.NextMessage());
                // An empty UI call returns only after the queued Share has finished, so the checks
                // below see its outcome.
                window.UI(delegate { });
                Assert.DoesNotContain(Library.ColumnSplitCharacter, shell.ItemFromHash(SylelorHashCode.GetFileHashCode(text), "alice"));
                Assert.Equal(mails, Outbox().Length);
            }
            finally
            {
                // The quota is cleared even on failure, because the shell's properties outlive
                // this test.
                shell.SetPropertyValue(AppShell.UserLinkQuota, null);
            }
        }

        private void AddContact(string name)
        {
            // Posted because a wrong contact raises a message the test thread must be free to
            // read.
            window.Mdi.BeginInvoke(new MethodInvoker(delegate
            {
                window.Mdi.pnlLogin.NewContactName = name;
                ControlsTests.Raise(window.Mdi.pnlLogin.PanelTheTop.ButtonAddContact, "OnClick", EventArgs.Empty);
            }));
        }

        [Fact]
        public void ContactsAreAddedByNameAndByEmail()
        {
            AddContact("dave");
            ProgramWindow.WaitFor(() => window.UI(() => window.Mdi.pnlLogin.ZaprTreeView.FindNode("dave@mail.example") != null));
            AddContact("erin@mail.example");
            ProgramWindow.WaitFor(() => window.UI(() => window.Mdi.pnlLogin.ZaprTreeView.FindNode("erin@mail.example") != null));
            Assert.Equal("1", window.Mdi._AppShell.GetContactStatus("alice", "erin"));
            Assert.NotNull(window.Mdi.ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail("dave@mail.example"));
            Assert.Equal(PanelHeaderDefault, window.UI(() => window.Mdi.pnlLogin.NewContactName));
        }

        private static readonly string PanelHeaderDefault = MelroRen.ZaprPanels.PanelHeader.PanelTop.DefaultMessage;

        [Fact]
        public void WrongContactsGiveTheirMessages()
        {
            // The "bob" case relies on alice already having bob as a contact; the long name has 17
            // characters.
            string[,] cases =
            {
                { "", "Please enter a user name or e-mail address." },
                { "no spaces", "The name contains characters that are not allowed." },
                { "abcdefghijklmnopq", "The user name is too long." },
                { "alice", "You cannot add yourself as a contact." },
                { "bob", "bob is already one of your contacts." },
                { "nobody", "No user nobody was found." },
            };
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                AddContact(cases[i, 0]);
                Assert.Equal(cases[i, 1], window.NextMessage());
            }
        }
    }
}
