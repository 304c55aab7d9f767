using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;
using Sylelor.ContentSharing.Networking.UPnP;
using Sylelor.ContentSharing.PWSLibrary;
using Xunit;

namespace EvteNix.Tests
{
    /// <summary>A personal web server on 127.0.0.1, run on a thread of its own.</summary>
    public class PwsHost : IDisposable
    {
        public readonly PWSServerHost Host = new PWSServerHost(new ObjectIPInfo { IPAddress = "127.0.0.1" });
        public readonly Thread Thread;
        public readonly string Address;
        public readonly List<string> Messages = new List<string>();

        public PwsHost()
        {
            var started = new ManualResetEvent(false);
            string address = null;
            // Handlers are attached before Start so no startup event is missed. The address is
            // written on the server thread and read only after the event is set.
            Host.PWSStartupComplete += a => { address = a; started.Set(); };
            Host.PWSStartupFail += (message, code) => Note("FAIL " + message);
            // The labels name the setter, not the command. As asserted below, a ZING message
            // reaches this handler, and HC and ZINGREPLY messages both reach the reply handler.
            Host.SetHCHandler(args => Note("ZING " + args));
            Host.SetZingReplyHandler(args => Note("REPLY " + args));
            Host.SetDieHandler(args => Note("DIE " + args));
            // Start blocks until StopPWS is called, so it runs on its own background thread.
            Thread = new Thread(Host.Start) { IsBackground = true };
            Thread.Start();
            Assert.True(started.WaitOne(10000));
            Address = address;
        }

        public int Port { get { return Math.Abs(Convert.ToInt32(Address.Split(':')[1])); } }

        private void Note(string message)
        {
            // PulseAll wakes WaitForMessage, which waits on the same list.
            lock (Messages) { Messages.Add(message); Monitor.PulseAll(Messages); }
        }

        public string WaitForMessage(string start)
        {
            // Monitor.Wait releases the lock while it waits. The 200 ms cap lets the 10 s deadline
            // be rechecked; when it passes, null is returned.
            lock (Messages)
            {
                DateTime end = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < end)
                {
                    string found = Messages.Find(m => m.StartsWith(start));
                    if (found != null) return found;
                    Monitor.Wait(Messages, 200);
                }
            }
            return null;
        }

        /// <summary>Sends one request as a browser does and returns the whole answer.</summary>
        public byte[] Request(string pathAndQuery)
        {
            // One connection per request. The answer is read until the server closes the
            // connection, and a silent server makes the read throw after 10 s.
            using (var client = new TcpClient("127.0.0.1", Port))
            {
                NetworkStream stream = client.GetStream();
                byte[] request = Encoding.UTF8.GetBytes("GET /" + pathAndQuery + " HTTP/1.1\r\nHost: 127.0.0.1\r\nUser-Agent: test\r\n\r\n");
                stream.Write(request, 0, request.Length);
                var answer = new MemoryStream();
                stream.ReadTimeout = 10000;
                stream.CopyTo(answer);
                return answer.ToArray();
            }
        }

        public string RequestText(string pathAndQuery)
        {
            return Encoding.UTF8.GetString(Request(pathAndQuery));
        }

        /// <summary>
        /// The answer must contain "\r\n\r\n". The header length is counted in bytes, so a two-byte
        /// "ø" in a header counts 2. The body is then copied as raw bytes, so binary content is not
        /// altered by decoding.
        /// </summary>
        public static byte[] Body(byte[] answer)
        {
            string text = Encoding.UTF8.GetString(answer);
            int headerEnd = Encoding.UTF8.GetByteCount(text.Substring(0, text.IndexOf("\r\n\r\n") + 4));
            byte[] body = new byte[answer.Length - headerEnd];
            Array.Copy(answer, headerEnd, body, 0, body.Length);
            return body;
        }

        public void Dispose()
        {
            // StopPWS must make Start return, and the Join checks that it does within 10 s.
            Host.StopPWS();
            Assert.True(Thread.Join(10000));
        }
    }

    public class PwsStartTests
    {
        [Fact]
        public void StartReportsTheAddressAndStopMakesStartReturn()
        {
            var settings = TestProfile.Settings;
            var pws = new PwsHost();
            Assert.StartsWith("127.0.0.1:-", pws.Address);
            Assert.Contains("HELLO", pws.RequestText(PWSCommands.CHECKZWS2ZC + "bob&x&y&z&root"));
            pws.Dispose();
            Assert.False(pws.Thread.IsAlive);
        }

        [Fact]
        public void WithoutAGatewayUPnPGivesAFreeLocalPortAndRenewChangesIt()
        {
            TestProfile.Settings.PortNumber = -1; // another test may have saved a port that a server now holds
            var upnp = new UPnPPort(new ObjectIPInfo { IPAddress = "127.0.0.1" });
            int first = upnp.GetUPnPPort();
            // Without a gateway the port comes back negative and below -1. Its magnitude is a free
            // local port, which is shown by binding a listener to it.
            Assert.True(first < -1);
            var listener = new TcpListener(IPAddress.Loopback, -first);
            listener.Start();
            listener.Stop();
            // Renewing must yield a different port.
            upnp.RenewUPnP();
            int second = upnp.GetUPnPPort();
            Assert.True(second < -1);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void SendSmsDeliversTheMessageToAListeningSocket()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // SendSms runs on its own thread because it sends while the test accepts the
            // connection.
            var send = new Thread(() => new RequestGenerator("http://127.0.0.1:" + port, PWSCommands.HC + "alice&desk&x&y", 2000).SendSms());
            send.Start();
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                var reader = new StreamReader(peer.GetStream());
                // The raw message is "GET ", the command and its fields, then a NUL, with no slash
                // and no HTTP version. This is why Peer.WaitFor accepts both forms and trims NUL.
                Assert.Equal("GET HC?alice&desk&x&y\0", reader.ReadToEnd());
            }
            send.Join();
            listener.Stop();
        }
    }

    public class PwsServingTests : IClassFixture<PwsServingTests.Shares>
    {
        /// <summary>
        /// Builds the shared files and folders and stores their links once for the class. The
        /// server starts only after the links are stored.
        /// </summary>
        public class Shares : IDisposable
        {
            public readonly PwsHost Pws;
            public readonly string Folder = TestProfile.NewFolder();
            public ObjectLink File, Image, Directory, Hidden;

            public Shares()
            {
                var shell = ShellTests.Shell;
                shell.SetPropertyValue(Library.SylelorUserName, "pwsowner");
                shell.SetPropertyValue(Library.SylelorUserDeviceName, "desk");
                // The default thumbnails compared below are read from this folder, so the path
                // must end with '/'.
                shell.SetPropertyValue(Library.SylelorPhysicalPath, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
                shell.SetPropertyValue(Library.DomainURL, "http://contentshare.example/");
                System.IO.File.WriteAllText(Path.Combine(Folder, "report.txt"), "hello world");
                System.IO.File.WriteAllText(Path.Combine(Folder, "secret.txt"), "do not show");
                string photos = Path.Combine(Folder, "photos");
                System.IO.Directory.CreateDirectory(Path.Combine(photos, "sub"));
                System.IO.File.WriteAllText(Path.Combine(photos, "a.txt"), "in the folder");
                using (var real = new System.Drawing.Bitmap(40, 30)) real.Save(Path.Combine(photos, "real.png"), System.Drawing.Imaging.ImageFormat.Png);
                System.IO.File.WriteAllText(Path.Combine(photos, "broken.png"), "not an image");
                System.IO.File.WriteAllText(Path.Combine(photos, "sub", "b.txt"), "deeper");
                System.IO.File.WriteAllText(Path.Combine(Folder, "outside.txt"), "outside");
                string many = Path.Combine(photos, "many");
                // 21 subfolders more than fill the first page, so first.txt and second.txt appear
                // only on page 2.
                for (int i = 1; i <= 21; i++) System.IO.Directory.CreateDirectory(Path.Combine(many, "folder" + i));
                System.IO.File.WriteAllText(Path.Combine(many, "first.txt"), "1");
                System.IO.File.WriteAllText(Path.Combine(many, "second.txt"), "2");

                File = Add(Path.Combine(Folder, "report.txt"), false, ObjectLink.SecurityType.Public);
                // No file is written under this path. Its thumbnail can come only from the bytes
                // stored next.
                Image = Add(Path.Combine(Folder, "picture.png"), false, ObjectLink.SecurityType.Public);
                shell.SetThumbNail(Image.LocalDBKey, new byte[] { 71, 73, 70, 1, 2 });
                Directory = Add(photos, true, ObjectLink.SecurityType.Secure);
                Hidden = Add(Path.Combine(Folder, "secret.txt"), false, ObjectLink.SecurityType.Hidden);
                Pws = new PwsHost();
            }

            private static ObjectLink Add(string path, bool folder, ObjectLink.SecurityType security)
            {
                ObjectLink link = ShellTests.NewLink("pwsowner", path, folder, security);
                // Folders are stored with AddDirectory and files with AddLinks. The returned key
                // becomes the link's LocalDBKey.
                link.LocalDBKey = folder ? ShellTests.Shell.AddDirectory(link) : ShellTests.Shell.AddLinks(link);
                return link;
            }

            public void Dispose()
            {
                Pws.Dispose();
            }
        }

        private readonly Shares shares;
        /// <summary>
        /// The first field is the requesting user. "bob" is a visitor; "pwsowner" owns the shares.
        /// </summary>
        private const string Browser = "bob&x&y&z&";

        public PwsServingTests(Shares shares)
        {
            this.shares = shares;
        }

        [Fact]
        public void GetServesTheFileAndGetdAsAnAttachment()
        {
            byte[] answer = shares.Pws.Request(PWSCommands.GET + Browser + shares.File.FileHashCode);
            string text = Encoding.UTF8.GetString(answer);
            Assert.StartsWith("HTTP/1.1 200 OK", text);
            Assert.Contains("Content-Type: text/plain", text);
            Assert.Contains("report.txt\"\r\n", text);
            Assert.Equal("hello world", Encoding.UTF8.GetString(PwsHost.Body(answer)));

            string download = shares.Pws.RequestText(PWSCommands.GETD + Browser + shares.File.FileHashCode);
            Assert.Contains("Content-Disposition: attachment; filename=\"", download);
        }

        [Fact]
        public void ListLinksShowsTheSharesOnTheListPage()
        {
            string owner = shares.Pws.RequestText(PWSCommands.ZINGEELIST + "pwsowner&x&y&z&root");
            Assert.Contains("report.txt", owner);
            Assert.Contains("photos", owner);
            // The owner sees the Secure folder marked as Private.
            Assert.Contains("<B>Private</B>", owner);

            string other = shares.Pws.RequestText(PWSCommands.ZINGEELIST + Browser + "root");
            Assert.Contains("report.txt", other);
            Assert.DoesNotContain("secret.txt", other);
        }

        [Fact]
        public void GetfShowsTheItemPageWithItsPermission()
        {
            string page = shares.Pws.RequestText(PWSCommands.GETF + Browser + shares.File.FileHashCode);
            Assert.Contains("Permission:</strong> Public", page);
            Assert.Contains("report.txt", page);

            Assert.Contains("Permission:</strong> Private", shares.Pws.RequestText(PWSCommands.GETF + Browser + shares.Directory.FileHashCode));
            // A path inside a folder share follows the hash after a '/'.
            Assert.Contains("a.txt", shares.Pws.RequestText(PWSCommands.GETF + Browser + shares.Directory.FileHashCode + "/a.txt"));
        }

        [Fact]
        public void AFolderShareListsItsFilesAndServesThem()
        {
            string list = shares.Pws.RequestText(PWSCommands.GET + Browser + shares.Directory.FileHashCode);
            Assert.Contains("a.txt", list);
            Assert.Contains("sub", list);

            byte[] inside = shares.Pws.Request(PWSCommands.GET + Browser + shares.Directory.FileHashCode + "/sub/b.txt");
            Assert.Equal("deeper", Encoding.UTF8.GetString(PwsHost.Body(inside)));
        }

        [Fact]
        public void APageFullOfSubfoldersKeepsThePrivacyAndTheNextPageStartsAtTheFirstFile()
        {
            // A subfolder takes the privacy that its shared folder's page has just read.
            Assert.Contains("<B>Private</B>", shares.Pws.RequestText(PWSCommands.GET + Browser + shares.Directory.FileHashCode));
            string first = shares.Pws.RequestText(PWSCommands.GET + Browser + shares.Directory.FileHashCode + "/many");
            Assert.DoesNotContain("first.txt", first);
            Assert.Contains("<B>Private</B>", first);
            Assert.DoesNotContain("<B>Public</B>", first);

            // "&cp=2" asks for the second page.
            string second = shares.Pws.RequestText(PWSCommands.GET + Browser + shares.Directory.FileHashCode + "/many&cp=2");
            Assert.Contains("first.txt", second);
            Assert.Contains("second.txt", second);
        }

        [Fact]
        public void PathsOutOfTheShareAndUnknownHashesGetTheErrorPage()
        {
            string climb = shares.Pws.RequestText(PWSCommands.GET + Browser + shares.Directory.FileHashCode + "/../outside.txt");
            Assert.Contains("The link you are after is not valid.", climb);
            // Only the body is searched, after the announced file name is removed, so the file's
            // content "outside" must never be served.
            Assert.DoesNotContain("outside", climb.Substring(climb.IndexOf("\r\n\r\n")).Replace("outside.txt", ""));

            string unknown = shares.Pws.RequestText(PWSCommands.GET + Browser + "0000000000000000");
            Assert.Contains("The link you are after is not valid.", unknown);
            // The error page links back to the list page for the same visitor's fields.
            Assert.Contains("LISTLINKS?" + Browser.TrimEnd('&') + "&root", unknown);

            byte[] named = shares.Pws.Request(PWSCommands.GET + "b%C3%B8b&x&y&z&0000000000000000");
            // The user name decodes to a non-ASCII name. Content-Length must still equal the
            // body's byte count.
            Assert.Contains("Content-Length: " + PwsHost.Body(named).Length + "\r\n", Encoding.UTF8.GetString(named));
            // A request without a command gets the error page, and "index.html" gets an empty
            // answer.
            Assert.Contains("The link you are after is not valid.", shares.Pws.RequestText("?a&b&c&d"));
            Assert.Empty(shares.Pws.Request("index.html"));
        }

        [Fact]
        public void GetThumbGivesTheStoredThumbnailOrTheDefaultImage()
        {
            byte[] stored = PwsHost.Body(shares.Pws.Request(PWSCommands.ZINGEETHUMB + Browser + shares.Image.FileHashCode));
            Assert.Equal(new byte[] { 71, 73, 70, 1, 2 }, stored);

            byte[] folder = PwsHost.Body(shares.Pws.Request(PWSCommands.ZINGEETHUMB + Browser + shares.Directory.FileHashCode));
            Assert.Equal(System.IO.File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ThumbNails.FolderThumbnail)), folder);

            byte[] real = PwsHost.Body(shares.Pws.Request(PWSCommands.ZINGEETHUMB + Browser + shares.Directory.FileHashCode + "/real.png"));
            using (var thumb = System.Drawing.Image.FromStream(new MemoryStream(real)))
            {
                // A real image is re-encoded as a 64x64 JPEG from its 40x30 source. A file that is
                // not a readable image gets the generic thumbnail.
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, thumb.RawFormat);
                Assert.Equal(new System.Drawing.Size(64, 64), thumb.Size);
            }
            byte[] broken = PwsHost.Body(shares.Pws.Request(PWSCommands.ZINGEETHUMB + Browser + shares.Directory.FileHashCode + "/broken.png"));
            Assert.Equal(System.IO.File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ThumbNails.GenericThumbNail)), broken);
        }

        [Fact]
        public void PresenceMessagesReachTheirHandlers()
        {
            foreach (string message in new[] { "ZING?alice&desk&pwsowner&desk&7&ping", "HC?alice&desk&pwsowner&desk&127.0.0.1:1&hello", "ZINGREPLY?carol&desk&pwsowner&desk&8&reply", "DIE?bob&desk&pwsowner&desk&9&bye" })
            {
                // Each message uses its own connection, which is closed right after the write
                // without reading an answer.
                using (var client = new TcpClient("127.0.0.1", shares.Pws.Port))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes("GET /" + message + " HTTP/1.1\r\n\r\n");
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
            }
            Assert.Equal("ZING alice&desk&pwsowner&desk&7&ping", shares.Pws.WaitForMessage("ZING "));
            Assert.Equal("REPLY alice&desk&pwsowner&desk&127.0.0.1:1&hello", shares.Pws.WaitForMessage("REPLY alice"));
            Assert.Equal("REPLY carol&desk&pwsowner&desk&8&reply", shares.Pws.WaitForMessage("REPLY carol"));
            Assert.Equal("DIE bob&desk&pwsowner&desk&9&bye", shares.Pws.WaitForMessage("DIE "));
        }
    }
}
