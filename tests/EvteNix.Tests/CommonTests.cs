using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.ZWSAPI;
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;
using Xunit;

namespace EvteNix.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ErrorMessageOfKnownCodeComesFromTheTableAndUnknownCodeFallsBack()
        {
            // The caption of a known code is the same generic text that an unknown code gets as
            // its error text.
            var known = ErrorMessages.GetErrorMessage(22);
            Assert.Equal("{0} is already one of your contacts.", known.ErrorText);
            Assert.Equal("Add contact", known.Title);
            Assert.Equal("An error has occurred whilst processing request.", known.Caption);
            Assert.Equal(ErrorMessages.ZpMessageBoxButtons.OK, known.ButtonType);

            var unknown = ErrorMessages.GetErrorMessage(9999);
            Assert.Equal("Alert", unknown.Title);
            Assert.Equal("An error has occurred whilst processing request.", unknown.ErrorText);
        }

        [Fact]
        public void SettingsFirstRunCreatesProfileAndDatabaseFolderAndReadsBack()
        {
            ZaprSettings settings = TestProfile.Settings;
            Assert.True(File.Exists(TestProfile.ProfilePath));
            Assert.EndsWith("sylelor.dat", settings.LocalDBPath);
            Assert.True(Directory.Exists(Path.GetDirectoryName(settings.LocalDBPath.Replace('\\', '/'))));

            settings.DeviceFriendlyName = "desk";
            settings.PortNumber = 8123;
            settings.Serialize();
            ZaprSettings again = ZaprSettings.Deserialize(TestProfile.ProfilePath);
            Assert.Equal("desk", again.DeviceFriendlyName);
            Assert.Equal(8123, again.PortNumber);
            Assert.Equal(settings.LocalDBPath, again.LocalDBPath);
        }

        [Fact]
        public void FirstRunFromAnotherFolderCopiesTheDatabaseAndALogIsAppendedTo()
        {
            // Static state lives per application domain. A fresh domain gives the first run its
            // own settings instance and trace listeners, and Unload drops them. Results come back
            // through SetData, because a DoCallBack callback returns nothing.
            AppDomain domain = AppDomain.CreateDomain("firstrun", null, AppDomain.CurrentDomain.SetupInformation);
            domain.DoCallBack(FirstRunFromAnotherFolder);
            // Read the data before Unload, because GetData on an unloaded domain throws
            // AppDomainUnloadedException.
            string log = (string)domain.GetData("log");
            Assert.True((bool)domain.GetData("database"));
            AppDomain.Unload(domain);
            // The line written beforehand is longer than the new entry. If the trace had rewritten
            // the file from the start, the file would not still begin with that line.
            Assert.StartsWith("a longer line that an earlier run wrote\n", File.ReadAllText(log));
            // The entry starts its own line and is followed by a tab.
            Assert.Contains("\nnew entry\t", File.ReadAllText(log));
        }

        private static void FirstRunFromAnotherFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "evtenix-firstrun-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string directory = Environment.CurrentDirectory, config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.CurrentDirectory = root;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            try
            {
                ZaprSettings settings = ZaprSettings.Instance(Path.Combine(root, "profile.txt"));
                // The stored path may use backslashes. Turning them into '/' lets File.Exists find
                // the file on a Unix file system.
                AppDomain.CurrentDomain.SetData("database", File.Exists(settings.LocalDBPath.Replace('\\', '/')));
                string log = Path.Combine(root, Environment.UserName + "_AppShellCommonLog.txt");
                File.WriteAllText(log, "a longer line that an earlier run wrote\n");
                TraceLog.WriteForAppShellCommon("new entry");
                // Closing flushes the log and releases it, so the outer domain can read it after
                // Unload.
                TraceLog.CloseListeners();
                AppDomain.CurrentDomain.SetData("log", log);
            }
            finally
            {
                // The current directory and environment variables belong to the whole process, not
                // to the domain, so they must be put back for the other tests.
                Environment.CurrentDirectory = directory;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }

        [Fact]
        public void ShortcutGivesItsTargetBack()
        {
            string folder = TestProfile.NewFolder();
            SylelorShortcut.CreateShortcut(folder, "Zapr", "/opt/zapr/EvteNix.exe", "Zapr", "zapr.ico", 1, "/opt/zapr", folder);
            Assert.Equal("/opt/zapr/EvteNix.exe", SylelorShortcut.GetShortcutTarget(Path.Combine(folder, Library.SylelorShortcut)));
        }

        [Fact]
        public void SendExceptionFilesTheMessageWithTheWebService()
        {
            new ExceptionByEmail("http://zws.example/ZWService.asmx", "alice", "it broke").SendException();
            // The state file is shared with other runs and programs and keeps earlier mails, so
            // only the last one belongs to this call.
            XElement mail = XDocument.Load(ZWService.StatePath).Root.Element("outbox").Elements("mail").Last();
            Assert.Equal("alice", (string)mail.Attribute("from"));
            Assert.Equal("it broke", mail.Value);
        }

        [Fact]
        public void HashCodesOfFileAndFolder()
        {
            string folder = TestProfile.NewFolder();
            string a = Path.Combine(folder, "a.txt"), b = Path.Combine(folder, "b.txt");
            File.WriteAllText(a, "same");
            File.WriteAllText(b, "same");
            string hash = SylelorHashCode.GetFileHashCode(a);
            Assert.Equal(16, hash.Length);
            Assert.Equal(hash, SylelorHashCode.GetFileHashCode(b));
            // A missing file gives an empty hash rather than an exception.
            Assert.Equal("", SylelorHashCode.GetFileHashCode(Path.Combine(folder, "none.txt")));
            // The upper-case spelling need not exist on a case-sensitive file system, yet it
            // hashes alike. The directory hash therefore follows the path text, case aside.
            Assert.Equal(SylelorHashCode.GetDirectoryHashCode(folder.ToUpper()), SylelorHashCode.GetDirectoryHashCode(folder));
            Assert.NotEqual(SylelorHashCode.GetDirectoryHashCode(folder), SylelorHashCode.GetDirectoryHashCode(folder + "x"));
        }

        [Fact]
        public void ThumbnailOfSmallImageIsA64SquareJpegOnWhite()
        {
            string file = Path.Combine(TestProfile.NewFolder(), "red.png");
            // The image is 40 by 30, smaller than the 64 by 64 thumbnail. The corner at (2, 2)
            // falls in the white border and the centre at (32, 32) in the red picture.
            using (var image = new Bitmap(40, 30))
            {
                using (var g = Graphics.FromImage(image)) g.Clear(Color.Red);
                image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            byte[] bytes = ThumbNail.GetThumbNailInstance().GetThumbNailBytes_New(file);
            using (var thumb = new Bitmap(new MemoryStream(bytes)))
            {
                Assert.Equal(new Size(64, 64), thumb.Size);
                Assert.True(thumb.GetPixel(2, 2).R > 240 && thumb.GetPixel(2, 2).G > 240);
                Assert.True(thumb.GetPixel(32, 32).R > 200 && thumb.GetPixel(32, 32).G < 60);
            }
            Assert.Null(ThumbNail.GetThumbNailInstance().GetThumbNailBytes_New(file + ".missing"));
            Assert.Equal(new Size(64, 64), ThumbNail.GetThumbNailInstance().GetWinThumbnail(TestProfile.Root).Size);
        }

        [Fact]
        public void EncryptionRoundTripsAndBuildsTheAccountLinks()
        {
            string secret = Library.Encrypt("user 42");
            Assert.NotEqual("user 42", secret);
            Assert.Equal("user 42", Library.Decrypt(secret));
            Assert.Equal("", Library.Encrypt(""));
            Assert.Equal("17", Library.decryptSylelorUserID(Library.encryptSylelorUserID("17")));

            // Under Mono the first use of System.Web's encoder swaps in the web configuration, so
            // WebHostURL reads empty after it here: only the part of the links behind it is checked.
            string code = System.Web.HttpUtility.UrlEncode(Library.encryptSylelorUserID("17"));
            // The user id is URL-encoded here, in the form the link carries it.
            Assert.Contains("ActivateUserAccount.aspx?code=" + code + "\" >", Library.createActivationLink("17"));
            Assert.Matches("resetpassword.aspx\\?code=" + System.Text.RegularExpressions.Regex.Escape(code) + "&lexp=[0-9]+ >", Library.createResetPasswordLink("17"));
        }

        [Fact]
        public void MailIsDeliveredToTheConfiguredSmtpServer()
        {
            // The debugging SMTP server prints every mail it receives to standard output. The -u
            // flag turns off buffering so the lines arrive while the test waits. Binding port 25
            // may need privileges on Unix.
            var server = Process.Start(new ProcessStartInfo("python3", "-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:25")
            { RedirectStandardOutput = true, UseShellExecute = false });
            try
            {
                var output = new System.Text.StringBuilder();
                server.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                server.BeginOutputReadLine();
                // Waits at most 50 × 100 ms = 5 s for the server to accept connections.
                for (int i = 0; i < 50 && !Library.TestClientConnection("127.0.0.1", 25); i++) Thread.Sleep(100);

                // A domain of its own reads the settings file before System.Web has replaced it.
                AppDomain domain = AppDomain.CreateDomain("mail", null, AppDomain.CurrentDomain.SetupInformation);
                domain.DoCallBack(SendSharedMail);
                AppDomain.Unload(domain);
                // Another 5 s at most for the body to show up. The output handler runs on another
                // thread, hence the lock.
                for (int i = 0; i < 50 && !output.ToString().Contains("a file"); i++) Thread.Sleep(100);
                lock (output)
                {
                    Assert.Contains("Subject: Shared", output.ToString());
                    Assert.Contains("bob@mail.example", output.ToString());
                    Assert.Contains("<b>a file</b>", output.ToString());
                }
            }
            finally
            {
                // Kill the server in finally, so a failed assertion does not leave port 25 taken.
                server.Kill();
            }
        }

        private static void SendSharedMail()
        {
            Library.SendEmail("alice@mail.example", "bob@mail.example", "Shared", "<b>a file</b>");
        }

        [Fact]
        public void ClientConnectionTestTellsAnOpenPortFromAClosedOne()
        {
            // Port 0 lets the system pick a free port. After Stop, the same port refuses
            // connections.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(Library.TestClientConnection("127.0.0.1", port));
            listener.Stop();
            Assert.False(Library.TestClientConnection("127.0.0.1", port));
        }

        [Fact]
        public void HashesAndWrapping()
        {
            // SHA-1 and SHA-256 of "abc" as UTF-16 text.
            Assert.Equal("9f04f41a848514162050e3d68c1a7abb441dc2b5", Library.GetSHA1("abc"));
            // 64 hex digits make the 32 bytes of SHA-256.
            Assert.Equal(64, Library.GetSHA256("abc").Length);
            Assert.Equal("short", Library.Wrap("short", 10));
            Assert.Equal("abcde fghij <br />", Library.Wrap("abcde fghij", 6));
            Assert.Equal("abc<br />def <br />", Library.Wrap("abcdef", 4));
        }
    }
}
