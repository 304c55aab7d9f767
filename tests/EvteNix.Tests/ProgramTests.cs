using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using EvteNix.Global;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;
using Xunit;
using Status = ZaprUserControls.Global.Enums.LoginPanelStatus;

namespace EvteNix.Tests
{
    /// <summary>The program's main window, running its own message loop as Program.Main runs it.</summary>
    public class ProgramWindow : IDisposable
    {
        /// <summary>
        /// Set on the UI thread. Read it only after the constructor returns.
        /// </summary>
        public MDI Mdi;
        private readonly Thread _UI;

        public ProgramWindow()
        {
            var settings = TestProfile.Settings;
            var created = new ManualResetEvent(false);
            // The window must be created on the thread that runs its loop. The event is set before
            // Application.Run, which does not return until the window closes.
            _UI = new Thread(() => { Mdi = new MDI(); created.Set(); Application.Run(Mdi); });
            // Windows Forms requires a single-threaded apartment for its UI thread.
            _UI.SetApartmentState(ApartmentState.STA);
            _UI.Start();
            created.WaitOne();
            // The handle exists and the window is visible only once Run has shown it.
            WaitFor(() => Mdi.IsHandleCreated && Mdi.Visible);
        }

        public T UI<T>(Func<T> read)
        {
            // Invoke runs the call on the UI thread and blocks the caller until it returns.
            return (T)Mdi.Invoke(read);
        }

        public void UI(MethodInvoker action)
        {
            Mdi.Invoke(action);
        }

        /// <summary>
        /// Polls every 50 ms until the condition holds, and fails the test after the given number
        /// of seconds. The condition runs on the caller's thread.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // The deadline is checked only after a false result, so a condition that turns
                // true at the deadline still passes.
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public Status Status { get { return UI(() => Mdi.pnlLogin.LoginStatus); } }

        /// <summary>Types the user and password and clicks the login button.</summary>
        public void StartSignIn(string user, string password)
        {
            UI(delegate
            {
                Mdi.pnlLogin.UserName = user;
                Mdi.pnlLogin.Password = password;
                // Calls OnClick directly, so the button needs no focus or mouse.
                ControlsTests.Raise(Mdi.pnlLogin.ButtonLoginLogout, "OnClick", EventArgs.Empty);
            });
        }

        /// <summary>Waits for a dialog of that type and hands it over on the UI thread.</summary>
        public void OnDialog(string name, Action<Form> action)
        {
            Form form = null;
            // A dialog matches by its Name or by its type name, and the first open match is taken.
            WaitFor(() => (form = UI(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name || f.GetType().Name == name))) != null);
            UI(delegate { action(form); });
        }

        /// <summary>The text of the next message the program shows; the message is closed.</summary>
        public string NextMessage()
        {
            string text = null;
            OnDialog("ErrorMessage", form => { text = form.Controls["Text"].Text; form.Close(); });
            return text;
        }

        /// <summary>Signs in; on a device the web service does not know for that user, names it USERdesk.</summary>
        public void SignIn(string user, string password)
        {
            StartSignIn(user, password);
            WaitFor(() =>
            {
                // The device form appears only when the service does not know this device. The
                // name it is given, e.g. "alicedesk", is the one other tests expect.
                Form device = UI(() => Application.OpenForms.OfType<AddDeviceForm>().FirstOrDefault());
                if (device != null)
                {
                    UI(delegate { device.Controls.OfType<TextBox>().Single().Text = user + "desk"; device.AcceptButton.PerformClick(); });
                }
                // Signed in is not enough: the server must also report its GUI as available.
                return Status == Status.SignedIn && UI(() => Mdi.Obj_PWSStatusHandler.IsGUIAvailable);
            });
        }

        public void SignOut()
        {
            // The menu strip is expected to hold exactly one top-level item.
            UI(delegate { Mdi.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single().DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Sign Out").PerformClick(); });
            WaitFor(() => Status == Status.NotSignedin && Mdi.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.Off);
        }

        public void Dispose()
        {
            // Leaves the program signed out. Closing the window ends Application.Run, so the UI
            // thread must exit within 20 s.
            if (Status != Status.NotSignedin) SignOut();
            UI(delegate { Mdi.Close(); });
            Assert.True(_UI.Join(20000));
        }
    }

    public class ProgramTests : IClassFixture<ProgramWindow>
    {
        private readonly ProgramWindow window;

        public ProgramTests(ProgramWindow window)
        {
            this.window = window;
        }

        private static XElement Device(int id)
        {
            return XDocument.Load(ZWService.StatePath).Root.Element("devices").Elements("device").Single(d => (int)d.Attribute("id") == id);
        }

        [Fact]
        public void TheWindowOpensOfflineWithTheLoginFields()
        {
            Assert.Equal(Status.NotSignedin, window.Status);
            Assert.True(window.UI(() => window.Mdi.pnlLogin.TextBoxUserName.Visible && !window.Mdi.pnlLogin.ZaprTreeView.Visible));
            // The stored path uses backslashes, which are turned into '/' to check the file on
            // this system.
            Assert.True(File.Exists(TestProfile.Settings.LocalDBPath.Replace('\\', '/')));
        }

        [Fact]
        public void SignInOnANewDeviceShowsTheContactsAndSignOutEndsIt()
        {
            // A device ID of 0 makes sign-in register a new device.
            TestProfile.Settings.DeviceID = 0;
            // Set before sign-in so that the sign-in saves the user to the profile.
            window.UI(delegate { window.Mdi.pnlLogin.IsSavePassword = true; });
            window.SignIn("alice", "alice1");

            int device = TestProfile.Settings.DeviceID;
            Assert.True(device > 0);
            Assert.Equal("1", (string)Device(device).Attribute("loggedIn"));
            Assert.Equal("alicedesk", window.Mdi._AppShell.GetPropertyValue(Library.SylelorUserDeviceName));
            Assert.Subset(new System.Collections.Generic.HashSet<string>(window.UI(() => window.Mdi.pnlLogin.ZaprTreeView.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray())),
                new System.Collections.Generic.HashSet<string> { "bob", "carol" });
            Assert.Equal("alice", ZaprSettings.Deserialize(TestProfile.ProfilePath).SavedUser.UserName);
            Assert.Equal("alice1", ZaprSettings.Deserialize(TestProfile.ProfilePath).SavedUser.PlainPassword);
            // The password must appear neither in the profile text nor in its Base64 decoding. The
            // profile must therefore be valid Base64, or FromBase64String throws.
            Assert.DoesNotContain("alice1", File.ReadAllText(TestProfile.ProfilePath) + System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(TestProfile.ProfilePath))));
            Assert.NotNull(window.Mdi._AppShell.GetSingleContactUser("alice", "bob", "(null)"));
            Assert.True(window.UI(() => window.Mdi.trayIcon.Visible && window.Mdi.trayIcon.Icon != null));
            Assert.Equal(Library.SylelorTitle + " - Online", window.UI(() => window.Mdi.trayIcon.Text));

            window.SignOut();
            Assert.Equal(Library.SylelorTitle + " - Offline", window.UI(() => window.Mdi.trayIcon.Text));
            Assert.Equal("0", (string)Device(device).Attribute("loggedIn"));
            Assert.Equal(Sylelor.ContentSharing.Common.PWSStatus.PWSSTATUS_ENDED, Sylelor.ContentSharing.PWSLibrary.PWSServerHost.PWSState);

            window.SignIn("alice", "alice1");
            // The second sign-in reuses the saved device ID instead of registering another.
            Assert.Equal(device, TestProfile.Settings.DeviceID);
            window.SignOut();
        }

        [Fact]
        public void AnOnlineContactIsMarkedOnlineInTheTree()
        {
            var zws = new ZWService();
            // Nothing listens on port 1, so no hello can reach this device. Its online mark must
            // come from the service's device list.
            int bobDevice = zws.UpdateDeviceName(2, 0, "bobpc", "127.0.0.1:1", "127.0.0.1:1", "1");
            try
            {
                window.SignIn("alice", "alice1");
                Assert.True(window.UI(() => window.Mdi.pnlLogin.ZaprTreeView.FindNode("bob@mail.example").IsOnline));
                Assert.False(window.UI(() => window.Mdi.pnlLogin.ZaprTreeView.FindNode("carol@mail.example").IsOnline));
                window.SignOut();
            }
            finally
            {
                // Logged out in finally so later tests never see this device online.
                zws.LogOut(2, bobDevice);
            }
        }

        [Fact]
        public void CancellingTheNewDeviceEndsSignInWithMessage15()
        {
            TestProfile.Settings.DeviceID = 0;
            window.StartSignIn("bob", "bob1");
            window.OnDialog("AddDeviceForm", form => form.CancelButton.PerformClick());
            Assert.Equal("This device could not be registered.", window.NextMessage());
            ProgramWindow.WaitFor(() => window.Status == Status.NotSignedin);
        }

        [Fact]
        public void WrongOrMissingLoginGivesItsMessageAndStaysOffline()
        {
            // Each failed attempt must return to NotSignedin before the next attempt starts.
            window.StartSignIn("", "x");
            Assert.Equal("Please enter your user name.", window.NextMessage());
            ProgramWindow.WaitFor(() => window.Status == Status.NotSignedin);
            window.StartSignIn("alice", "");
            Assert.Equal("Please enter your password.", window.NextMessage());
            ProgramWindow.WaitFor(() => window.Status == Status.NotSignedin);
            window.StartSignIn("alice", "wrong");
            Assert.Equal("The user name or password is not correct.", window.NextMessage());
            ProgramWindow.WaitFor(() => window.Status == Status.NotSignedin);
            // With the server forced to Failed, sign-in reports the service as unreachable. The
            // status is reset to Off so later sign-ins can work.
            window.Mdi.Obj_PWSStatusHandler.PWSStatus = EvteNix.Global.Enums.PWSStatus.Failed;
            window.StartSignIn("alice", "alice1");
            Assert.Equal("The service cannot be reached at the moment. Please try again later.", window.NextMessage());
            ProgramWindow.WaitFor(() => window.Status == Status.NotSignedin);
            window.Mdi.Obj_PWSStatusHandler.PWSStatus = EvteNix.Global.Enums.PWSStatus.Off;
        }

        [Fact]
        public void ViewSettingListsTheSettings()
        {
            string[] lines = null;
            // BeginInvoke keeps the test thread free if the click does not return while the dialog
            // is open; OnDialog must keep calling into the UI meanwhile.
            window.Mdi.BeginInvoke(new MethodInvoker(delegate
            {
                window.Mdi.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single().DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "View Setting").PerformClick();
            }));
            window.OnDialog("ZaprSettingForm", form =>
            {
                lines = form.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
                form.Close();
            });
            Assert.Equal("Device ID: " + TestProfile.Settings.DeviceID, lines[0]);
            Assert.Equal("Local DB Path: " + TestProfile.Settings.LocalDBPath, lines[1]);
            Assert.StartsWith("Port Number: ", lines[3]);
            Assert.Equal("Version: 1.0.0.0", lines[5]);
            Assert.StartsWith("ZWS Location: ", lines[6]);
        }

        [Fact]
        public void ComponentCheckTellsWhetherTheNamedFilesExist()
        {
            string folder = TestProfile.NewFolder(), current = Environment.CurrentDirectory;
            string[] files = { "SylelorLibraryDLL.dll", "sylelor.dat", "Sylelor.ContentSharing.ZWSAPI.dll", "EvteNix.ZaprTree.dll", "Sylelor.ContentSharing.Shell.dll",
                "Sylelor.ContentSharing.PWSLibrary.dll", "Sylelor.ContentSharing.Networking.dll", "Sylelor.ContentSharing.Common.dll", "w32SQLite3d.dll" };
            try
            {
                // The check looks in the current directory, and empty files are enough for it.
                Environment.CurrentDirectory = folder;
                Assert.False(CheckComponents.IsComponentsMatched());
                foreach (string file in files) File.WriteAllText(Path.Combine(folder, file), "");
                Assert.True(CheckComponents.IsComponentsMatched());
                // Removing any single file fails the check.
                File.Delete(Path.Combine(folder, "EvteNix.ZaprTree.dll"));
                Assert.False(CheckComponents.IsComponentsMatched());
            }
            finally
            {
                // The current directory belongs to the whole process, so it is restored even when
                // an assertion fails.
                Environment.CurrentDirectory = current;
            }
            Assert.True(CheckComponents.IsLocalDBAvailable());
        }
    }
}
