using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.PWSLibrary;
using Xunit;
using Status = ZaprUserControls.Global.Enums.LoginPanelStatus;

namespace EvteNix.Tests
{
    /// <summary>The relay stand-in run as its own process on a loopback address.</summary>
    public class RelayProcess : IDisposable
    {
        private readonly Process _Process;
        private readonly List<string> _Lines = new List<string>();
        public readonly string Host;

        public RelayProcess(string host)
        {
            Host = host;
            // Port 8000 is the relay address the client registers on; the last test expects
            // RCSAddress to end in ":8000".
            _Process = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Relay.exe") + " " + host + " 8000")
            { RedirectStandardOutput = true, UseShellExecute = false });
            // Output lines arrive on another thread, so every access to _Lines holds its lock; a
            // null Data marks the end of the stream.
            _Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_Lines) _Lines.Add(e.Data); };
            _Process.BeginOutputReadLine();
            // Blocks until the relay reports it is listening on this host, so no test talks to it
            // before then.
            WaitFor("READY " + host);
        }

        public int Count(string line)
        {
            // Only whole-line matches count, and lines accumulate over the process's life, so
            // callers wait for a total of at least some number.
            lock (_Lines) return _Lines.Count(l => l == line);
        }

        public void WaitFor(string line, int times = 1, int seconds = 30)
        {
            ProgramWindow.WaitFor(() => Count(line) >= times, seconds);
        }

        /// <summary>Sends a message to the relay's message port as a client does.</summary>
        public void Message(string message)
        {
            using (var client = new TcpClient(Host, PWSCommands.RCSSmsPort))
            {
                // The message travels as "GET " plus the text plus a NUL byte.
                byte[] bytes = Encoding.UTF8.GetBytes("GET " + message + "\0");
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose()
        {
            // Dispose can run twice when a test kills the relay early inside its using block; the
            // second call then returns here.
            if (_Process.HasExited) return;
            _Process.Kill();
            _Process.WaitForExit();
        }
    }

    public class RcsTests : IClassFixture<ProgramWindow>
    {
        private readonly ProgramWindow window;

        public RcsTests(ProgramWindow window)
        {
            this.window = window;
        }

        private string StatusBar
        {
            get { return window.UI(() => window.Mdi.Controls.OfType<StatusStrip>().Single().Items[0].Text); }
        }

        private void SignInCarol()
        {
            // Resets the device ID so each sign-in starts from the same value, whatever an earlier
            // test left in the shared profile.
            TestProfile.Settings.DeviceID = 0;
            window.SignIn("carol", "carol1");
            ProgramWindow.WaitFor(() => StatusBar == "Ready");
        }

        [Fact]
        public void TheRcsUserServesThroughTheRelayAndKeepsTheLinkAlive()
        {
            using (var relay = new RelayProcess("127.0.0.2"))
            {
                SignInCarol();
                Assert.True(PWSServerHost.InRCSMode);
                relay.WaitFor("NEWCONN carol&caroldesk");
                // Once relayed, the public address is the relay host with the relay's public port,
                // not the client's own address.
                Assert.Equal("127.0.0.2:" + Library.RCSPublicPort, window.Mdi._UserInstanceInfo.PublicIPAddress);

                string file = Path.Combine(TestProfile.NewFolder(), "relayed.txt");
                File.WriteAllText(file, "through the relay");
                window.UI(delegate { window.Mdi.Share(new[] { file }, null); });
                using (var browser = new TcpClient("127.0.0.2", Convert.ToInt32(Library.RCSPublicPort)))
                {
                    // The browser-side request goes to the relay's public port, prefixed with user
                    // and device; it only succeeds if the relay forwards it to the client.
                    byte[] request = Encoding.UTF8.GetBytes("GET /carol/caroldesk/GET?bob&x&y&z&" + SylelorHashCode.GetFileHashCode(file) + " HTTP/1.1\r\n\r\n");
                    browser.GetStream().Write(request, 0, request.Length);
                    string answer = new StreamReader(browser.GetStream()).ReadToEnd();
                    Assert.StartsWith("HTTP/1.1 200 OK", answer);
                    Assert.EndsWith("through the relay", answer);
                }

                // Reads a private field by name; renaming lastReplytime makes GetField return null
                // and the test fail here.
                FieldInfo lastReply = typeof(PWSServerHost).GetField("lastReplytime", BindingFlags.Instance | BindingFlags.NonPublic);
                DateTime before = (DateTime)lastReply.GetValue(window.Mdi.Obj_PWSStatusHandler.PWSServer);
                // Keep-alives are sparse, so this wait allows 90 seconds instead of the default
                // 30.
                relay.WaitFor("RCSKA carol&caroldesk", 1, 90);
                ProgramWindow.WaitFor(() => (DateTime)lastReply.GetValue(window.Mdi.Obj_PWSStatusHandler.PWSServer) > before);

                window.SignOut();
                relay.WaitFor("RCSDIE carol&caroldesk");
                // Signed out, the client registers no new connection and keeps none.
                System.Threading.Thread.Sleep(3000);
                // Exactly one registration: none was added after sign-out.
                Assert.Equal(1, relay.Count("NEWCONN carol&caroldesk"));
                Assert.Equal(0, PWSServerHost.pTableConnections.Count);
            }
        }

        [Fact]
        public void WhenTheRelayDropsTheConnectionTheClientRegistersAgain()
        {
            using (var relay = new RelayProcess("127.0.0.2"))
            {
                SignInCarol();
                relay.WaitFor("NEWCONN carol&caroldesk");
                // Tells the client its relay link died; the client has to register again, making
                // the count two.
                relay.Message("RCSDIE?carol&caroldesk&carol&caroldesk");
                relay.WaitFor("NEWCONN carol&caroldesk", 2);
                ProgramWindow.WaitFor(() => StatusBar == "Ready");
                Assert.Equal(Status.SignedIn, window.Status);
                window.SignOut();
            }
        }

        [Fact]
        public void WhileTheRelayIsGoneTheClientShowsOfflineAndReadyOnceItIsBack()
        {
            using (var relay = new RelayProcess("127.0.0.2"))
            {
                SignInCarol();
                relay.WaitFor("NEWCONN carol&caroldesk");
                // Kills the relay inside the using block; the Dispose at the block's end then does
                // nothing.
                relay.Dispose();
                // The client gives the relay three minutes from its last answer before it goes offline.
                ProgramWindow.WaitFor(() => StatusBar == "Offline", 300);
            }
            // A fresh relay on the same address; the client must find it on its own, hence the
            // 120-second wait.
            using (var back = new RelayProcess("127.0.0.2"))
            {
                back.WaitFor("NEWCONN carol&caroldesk", 1, 120);
                ProgramWindow.WaitFor(() => StatusBar == "Ready");
                Assert.Equal(Status.SignedIn, window.Status);
                window.SignOut();
            }
        }

        [Fact]
        public void AnUnreachableRelayIsReplacedByTheOneTheWebServiceSuggests()
        {
            using (var relay = new RelayProcess("127.0.0.3"))
            {
                SignInCarol();
                relay.WaitFor("NEWCONN carol&caroldesk");
                Assert.Equal("127.0.0.3:8000", window.Mdi._UserInstanceInfo.RCSAddress);
                window.SignOut();
            }
        }
    }
}
