using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.PWSLibrary;
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;
using Xunit;
using Status = ZaprUserControls.Global.Enums.LoginPanelStatus;

namespace EvteNix.Tests
{
    /// <summary>Bob's client as the program sees it: a device of bob's at a loopback port that records what it is sent.</summary>
    public class Peer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Address is built from the one it chose.
        /// </summary>
        private readonly TcpListener _Listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<string> _Messages = new List<string>();
        private readonly ZWService _ZWS = new ZWService();
        public readonly string Address;
        public readonly int DeviceID;

        public Peer(bool isLoggedIn)
        {
            _Listener.Start();
            Address = "127.0.0.1:" + ((IPEndPoint)_Listener.LocalEndpoint).Port;
            // Registers a device under this listener's address, so the program's messages to that
            // device arrive here.
            DeviceID = _ZWS.UpdateDeviceName(2, 0, "bobpc", Address, Address, "1");
            // A peer created with false starts offline, so only a message from it can mark it
            // online.
            if (!isLoggedIn) _ZWS.LogOut(2, DeviceID);
            // A background thread, so a thread blocked in AcceptTcpClient does not keep the test
            // process alive.
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            // Stopping the listener in Dispose makes AcceptTcpClient throw a SocketException,
            // which ends this loop.
            try
            {
                while (true)
                {
                    using (TcpClient client = _Listener.AcceptTcpClient())
                    {
                        // Each message uses its own connection and is read until the sender closes
                        // it.
                        string message = new StreamReader(client.GetStream()).ReadToEnd();
                        lock (_Messages) _Messages.Add(message);
                    }
                }
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>The fields of the first message of that command (sent with or without a leading slash), waiting for it.</summary>
        public string[] WaitFor(string command, int seconds = 20)
        {
            string found = null;
            // "GET /" is rewritten to "GET " so messages with and without the slash both match.
            // The match is a prefix match, so a command name that begins a longer one also matches
            // the longer one's messages.
            ProgramWindow.WaitFor(() => { lock (_Messages) return (found = _Messages.Select(m => m.Replace("GET /", "GET ")).FirstOrDefault(m => m.StartsWith("GET " + command))) != null; }, seconds);
            // The sender ends a message with NUL characters, which are trimmed before splitting on
            // '&'. For example, "GET Xa&b\0" waited for as command X gives ["a", "b"].
            return found.Substring(("GET " + command).Length).TrimEnd('\0').Split('&');
        }

        /// <summary>Sends a message to the program's web server as a client does.</summary>
        public static void Send(ProgramWindow window, string message)
        {
            // The private address has the form "host:port", and the port follows the colon.
            int port = Convert.ToInt32(window.Mdi._UserInstanceInfo.PrivateIPAddress.Split(':')[1]);
            using (var client = new TcpClient("127.0.0.1", port))
            {
                byte[] bytes = Encoding.UTF8.GetBytes("GET /" + message + " HTTP/1.1\r\n\r\n");
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose()
        {
            _ZWS.LogOut(2, DeviceID);
            _Listener.Stop();
        }
    }

    /// <summary>
    /// All tests in this class share one running program window, so each test leaves it signed out.
    /// </summary>
    public class PresenceTests : IClassFixture<ProgramWindow>
    {
        private readonly ProgramWindow window;

        public PresenceTests(ProgramWindow window)
        {
            this.window = window;
        }

        private void SignIn()
        {
            window.SignIn("alice", "alice1");
        }

        private bool BobOnline
        {
            get { return window.UI(() => window.Mdi.pnlLogin.ZaprTreeView.FindNode("bob@mail.example").IsOnline); }
        }

        private static string LoggedIn(int device)
        {
            // The state file records each device with loggedIn "1" or "0".
            return (string)XDocument.Load(ZWService.StatePath).Root.Element("devices").Elements("device").Single(d => (int)d.Attribute("id") == device).Attribute("loggedIn");
        }

        [Fact]
        public void OnlineContactsGetHelloThenKeepAliveAndGoodbyeAtSignOut()
        {
            using (var bob = new Peer(true))
            {
                SignIn();
                string[] hello = bob.WaitFor(PWSCommands.HC);
                // Field order: sender user, sender device, receiver user, receiver device, then
                // the sender's address at 4 and its e-mail at 8.
                Assert.Equal(new[] { "alice", "alicedesk", "bob", "bobpc" }, hello.Take(4));
                Assert.Equal(window.Mdi._UserInstanceInfo.PrivateIPAddress, hello[4]);
                Assert.Equal("alice@mail.example", hello[8]);
                Assert.True(BobOnline);

                // Waits up to 75 s for the first keep-alive.
                string[] keepAlive = bob.WaitFor(PWSCommands.ZINGEEPING, 75);
                Assert.Equal(new[] { "alice", "alicedesk", "bob", "bobpc", TestProfile.Settings.DeviceID.ToString(), "alice@mail.example" }, keepAlive);

                window.SignOut();
                Assert.Equal(new[] { "alice", "alicedesk", "bob", "bobpc" }, bob.WaitFor(PWSCommands.ZINGEEDIE).Take(4));
                Assert.Equal("0", LoggedIn(TestProfile.Settings.DeviceID));
            }
        }

        [Fact]
        public void MessagesFromAContactMarkItOnlineAnswerItAndMarkItOffline()
        {
            using (var bob = new Peer(false))
            {
                SignIn();
                Assert.False(BobOnline);

                // The fields mirror the hello the program sends, with bob as the sender.
                Peer.Send(window, PWSCommands.HC + "bob&bobpc&alice&alicedesk&" + bob.Address + "&" + bob.Address + "&2&" + bob.DeviceID + "&bob@mail.example");
                ProgramWindow.WaitFor(() => BobOnline);
                Assert.True(window.Mdi.ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail("bob@mail.example").IsLogin);
                // Field 16 of the contact record becomes "1" once the contact's hello has been
                // handled.
                Assert.Equal("1", window.Mdi._AppShell.GetSingleContactUser("alice", "bob", "(null)").Split(Library.ColumnSplitCharacter[0])[16]);

                Peer.Send(window, PWSCommands.ZINGEEPING + "bob&bobpc&alice&alicedesk&" + bob.DeviceID + "&bob@mail.example");
                Assert.Equal(new[] { "alice", "alicedesk", "bob", "bobpc", TestProfile.Settings.DeviceID.ToString(), "alice@mail.example" }, bob.WaitFor(PWSCommands.ZINGREPLY));

                Peer.Send(window, PWSCommands.ZINGEEDIE + "bob&bobpc&alice&alicedesk&" + bob.DeviceID + "&bob@mail.example");
                ProgramWindow.WaitFor(() => !BobOnline);
                Assert.False(window.Mdi.ZaprDataSet.DsSylelor1.DeviceTable.FindByDeviceCode(bob.DeviceID.ToString()).IsLogin);

                // A reply from a contact marked offline marks it online again.
                Peer.Send(window, PWSCommands.ZINGREPLY + "bob&bobpc&alice&alicedesk&" + bob.DeviceID + "&bob@mail.example");
                ProgramWindow.WaitFor(() => BobOnline);
                window.SignOut();
            }
        }

        [Fact]
        public void LosingTheConnectionGoesOfflineAndItsReturnSignsInAgain()
        {
            SignIn();
            int device = TestProfile.Settings.DeviceID;
            // Simulates losing the internet. This must end the sign-in, stop the server, and log
            // the device out at the service.
            window.Mdi._InternetStatusWatcher.InternetStatusChanged(false);
            ProgramWindow.WaitFor(() => window.Status == Status.NotSignedin && window.Mdi.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.Off);
            ProgramWindow.WaitFor(() => LoggedIn(device) == "0");

            window.Mdi._InternetStatusWatcher.InternetStatusChanged(true);
            ProgramWindow.WaitFor(() => window.Status == Status.SignedIn && window.Mdi.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.On);
            // When the connection returns, the program signs in again with the same device.
            Assert.Equal("1", LoggedIn(device));
            window.SignOut();
        }

        [Fact]
        public void AServerThatFailsIsStartedAgain()
        {
            SignIn();
            PWSServerHost failed = window.Mdi.Obj_PWSStatusHandler.PWSServer;
            // Fires the server's private failure event through its delegate field, as if its
            // accept loop had failed. This depends on the field's name.
            var handler = (MulticastDelegate)typeof(PWSServerHost).GetField("PWSServerException", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(failed);
            handler.DynamicInvoke("accept failed", Sylelor.ContentSharing.Common.PWSStatus.PWSSTATUS_ENDEDUNEXPECTEDLY);

            // Waits for a new host instance, not for the failed one to report On.
            ProgramWindow.WaitFor(() => window.Mdi.Obj_PWSStatusHandler.PWSServer != failed && window.Mdi.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.On);
            int port = Convert.ToInt32(window.Mdi._UserInstanceInfo.PrivateIPAddress.Split(':')[1]);
            using (var client = new TcpClient("127.0.0.1", port))
            {
                byte[] bytes = Encoding.UTF8.GetBytes("GET /" + PWSCommands.CHECKZWS2ZC + "bob&x&y&z&root HTTP/1.1\r\n\r\n");
                client.GetStream().Write(bytes, 0, bytes.Length);
                // A HELLO answer shows the new server accepts connections on the advertised port.
                Assert.Contains("HELLO", new StreamReader(client.GetStream()).ReadToEnd());
            }
            window.SignOut();
        }
    }
}
