/*
 * Builds the main window and coordinates sign-in, sign-out and reconnection for it. The
 * constructor takes the shared settings, shell, user info and data set, creates the handlers with
 * a reference back to the form, and restores the last login into the panel. Sign-in ends in
 * LoginFinalising, which fills the tree and starts a keep-alive timer. Worker threads report
 * through the LoginStatus setter and the status-bar helpers, which post their UI work with
 * BeginInvoke. Closing while signed in is deferred: it signs out first and closes again once the
 * state is back to NotSignedin.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EvteNix.Classes;
using EvteNix.Classes.Networking;
using EvteNix.Classes.PWS;
using EvteNix.Classes.ZWS;
using EvteNix.Global;
using EvteNix.XMLSchema;
using MelroRen.ZaprPanels.LoginForm;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;
using Sylelor.ContentSharing.Shell;
using ZaprUserControls.Global.Enums;
using SylelorWS = Sylelor.ContentSharing.ZWSAPI.SylelorWS;

namespace EvteNix
{
    /// <summary>
    /// The main window: the login panel with the contact tree, a status bar and a tray icon. It
    /// creates the settings, the local store, the status handlers, sign-in and sign-out, and joins
    /// them to the panel; the handlers call back into it from their worker threads.
    /// </summary>
    public class MDI : Form
    {
        internal ZaprSettings _ObjZaprSettings;
        internal AppShell _AppShell;
        internal UserInstanceInfo _UserInstanceInfo;
        internal DataSetAPI ZaprDataSet;
        internal Global.ErrorMessage.ErrorMessage _MessageController;
        internal ObjectIPInfo _IPInfo;
        internal PWSStatusHandler Obj_PWSStatusHandler;
        internal ZWSStatusHandler Obj_ZWSStatusHandler;
        internal LoginPanel pnlLogin;

        private readonly SignIn _SignIn;
        private readonly SignOut _SignOut;
        internal readonly InternetStatusWatcher _InternetStatusWatcher = new InternetStatusWatcher();
        private readonly InternetReconnectionHandler _InternetReconnectionHandler;
        private readonly StatusStrip statusBar = new StatusStrip();
        private readonly ToolStripStatusLabel lblStatus = new ToolStripStatusLabel("Offline");
        private readonly ToolStripProgressBar prgProcess = new ToolStripProgressBar();
        internal readonly NotifyIcon trayIcon = new NotifyIcon();
        internal readonly ContextMenuStrip shareMenu = new ContextMenuStrip();
        /// <summary>
        /// Keep-alive timer; null while none is running, so StopTimers can tell whether there is
        /// one to dispose.
        /// </summary>
        private System.Threading.Timer _KeepContactLifeTimer;
        /// <summary>
        /// Written at once by the LoginStatus setter before the panel catches up, so readers on any
        /// thread see the new state immediately.
        /// </summary>
        private LoginPanelStatus _LoginStatus = LoginPanelStatus.NotSignedin;
        /// <summary>
        /// Set when the user closes while signed in; the LoginStatus setter calls Close once the
        /// state reaches NotSignedin.
        /// </summary>
        private bool _IsClosingAfterSignOut;
        /// <summary>
        /// Set only when the connection drops while signed in, so the later reconnect signs in
        /// again just once and only for a user who was signed in.
        /// </summary>
        private bool _IsSignedInBeforeDisconnect;

        public MDI()
        {
            _ObjZaprSettings = SingleInstance.GetZaprSetting();
            _AppShell = AppShell.GetAppShellInstance();
            // Trims any trailing '/' or '\\' and appends exactly one separator, so "C:\App\" and
            // "C:\App" both become "C:\App\".
            _AppShell.SetPropertyValue(Library.SylelorPhysicalPath, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar);
            _UserInstanceInfo = UserInstanceInfo.GetUserInstanceInfo();
            ZaprDataSet = DataSetAPI.GetInstace();
            _MessageController = new Global.ErrorMessage.ErrorMessage(this);
            Obj_PWSStatusHandler = new PWSStatusHandler(this);
            Obj_ZWSStatusHandler = new ZWSStatusHandler(this);
            _SignIn = new SignIn(this);
            _SignOut = new SignOut(this);
            _InternetReconnectionHandler = new InternetReconnectionHandler(this);

            Text = Library.SylelorTitle;
            ClientSize = new Size(260, 520);
            pnlLogin = new LoginPanel { Dock = DockStyle.Fill };
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem tools = new ToolStripMenuItem("Tools");
            tools.DropDownItems.Add("View Setting", null, delegate { using (ZaprSettingForm form = new ZaprSettingForm()) form.ShowDialog(this); });
            tools.DropDownItems.Add("Sign Out", null, delegate { _SignOut.AttempSignout(); });
            menu.Items.Add(tools);
            prgProcess.Style = ProgressBarStyle.Marquee;
            prgProcess.Visible = false;
            statusBar.Items.AddRange(new ToolStripItem[] { lblStatus, prgProcess });
            Controls.Add(pnlLogin);
            Controls.Add(statusBar);
            Controls.Add(menu);
            MainMenuStrip = menu;
            // GetManifestResourceStream returns null when no resource has that name, and the Icon
            // constructor then throws.
            Icon = new Icon(typeof(MDI).Assembly.GetManifestResourceStream("EvteNix.ico"));
            trayIcon.Icon = Icon;
            trayIcon.Text = Library.SylelorTitle;
            trayIcon.Visible = true;
            // The web service client stores the web site's address, which the panel's links open.
            SingleInstance.GetZWSInstance();
            pnlLogin.ZaprBaseLink = SingleInstance.DomainURL;

            // The button and Enter in either login field all go through SignInOrOut, which chooses
            // sign-in or sign-out from the current state.
            pnlLogin.ButtonLoginLogout.Click += delegate { SignInOrOut(); };
            shareMenu.Items.Add("Share files...", null, delegate { ShareFromDialog(false); });
            shareMenu.Items.Add("Share a folder...", null, delegate { ShareFromDialog(true); });
            // The share menu opens just below the button: its y offset is the button's height.
            pnlLogin.PanelTheTop.ButtonAddShare.Click += delegate { shareMenu.Show(pnlLogin.PanelTheTop.ButtonAddShare, 0, pnlLogin.PanelTheTop.ButtonAddShare.Height); };
            pnlLogin.PanelTheTop.ButtonAddContact.Click += delegate { AddContact(); };
            // Dropped files are shared with the contact whose node received them, named by the
            // node's text.
            pnlLogin.ZaprTreeView.FilesDropped += delegate(string[] files, ZaprTree.ZgNode node) { Share(files, node.Text); };
            pnlLogin.TextBoxUserName.KeyUp += new KeyEventHandler(LoginField_KeyUp);
            pnlLogin.TextBoxPassword.KeyUp += new KeyEventHandler(LoginField_KeyUp);
            _InternetStatusWatcher.OnInternetStatusChanged += new InternetStatusWatcher.Handler_InternetStatusChanged(InternetStatusChanged);

            ZaprUser saved = _ObjZaprSettings.SavedUser;
            // An empty saved user name falls back to the last user who signed in, so the name is
            // remembered even when the password is not.
            pnlLogin.UserName = saved.UserName.Length > 0 ? saved.UserName : _ObjZaprSettings.LastUser.UserName;
            pnlLogin.Password = saved.PlainPassword;
            // The checkbox follows the stored Password, while the text box is filled from
            // PlainPassword.
            pnlLogin.IsSavePassword = saved.Password.Length > 0;
            pnlLogin.IsAutoLogin = saved.IsAutoLogin;
            pnlLogin.LoginStatus = LoginPanelStatus.NotSignedin;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The watcher starts only once the window is shown, so its status changes find a
            // created handle for BeginInvoke.
            _InternetStatusWatcher.Start();
            if (pnlLogin.IsAutoLogin)
            {
                // Auto-login runs directly here, on the UI thread.
                _SignIn.SignIn_Thread();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Any state other than NotSignedin counts as signed in, including states part way
            // through sign-in.
            if (_LoginStatus != LoginPanelStatus.NotSignedin)
            {
                // Signed in: sign out first, and close once the panel is offline again.
                e.Cancel = true;
                _IsClosingAfterSignOut = true;
                _SignOut.AttempSignout();
                return;
            }
            // Reached only when offline: the watcher, the keep-alive timer and the tray icon are
            // shut down before the form closes.
            _InternetStatusWatcher.Stop();
            StopTimers();
            trayIcon.Dispose();
            base.OnFormClosing(e);
        }

        private void LoginField_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SignInOrOut();
            }
        }

        private void SignInOrOut()
        {
            // Only NotSignedin starts a sign-in; every other state signs out.
            if (_LoginStatus == LoginPanelStatus.NotSignedin)
            {
                _SignIn.SignIn_Thread();
            }
            else
            {
                _SignOut.AttempSignout();
            }
        }

        /// <summary>The connection is lost: go offline and reconnect; it is back: sign in again.</summary>
        private void InternetStatusChanged(bool isInternetConnected)
        {
            // Order: the flag is set first, the reconnection starts, and then the panel goes
            // offline; a lost connection while not signed in does nothing.
            if (!isInternetConnected && _LoginStatus == LoginPanelStatus.SignedIn)
            {
                _IsSignedInBeforeDisconnect = true;
                _InternetReconnectionHandler.InternetReconnect_Thread();
                LoginStatus = LoginPanelStatus.NotSignedin;
            }
            else if (isInternetConnected && _IsSignedInBeforeDisconnect)
            {
                // The reconnection holds until the connection is back; sign in once the server is down.
                _IsSignedInBeforeDisconnect = false;
                // Clears the reconnecting flag before signing in again.
                _InternetReconnectionHandler.IsReconnecting = false;
                // Polls every 100 ms while the status handler reports Closing, blocking this
                // thread until the server side has shut down.
                while (Obj_PWSStatusHandler.PWSStatus == Global.Enums.PWSStatus.Closing)
                {
                    System.Threading.Thread.Sleep(100);
                }
                // The sign-in is posted to the UI thread instead of running on the calling thread.
                BeginInvoke(new MethodInvoker(_SignIn.SignIn_Thread));
            }
        }

        /// <summary>The panel's state; set from any thread, the panel follows on the UI thread.</summary>
        internal LoginPanelStatus LoginStatus
        {
            get { return _LoginStatus; }
            set
            {
                _LoginStatus = value;
                // Only the panel update is marshalled; because BeginInvoke is asynchronous, the
                // caller returns before the panel changes.
                OnUIThread(delegate
                {
                    pnlLogin.LoginStatus = value;
                    if (value == LoginPanelStatus.NotSignedin)
                    {
                        ChangeStatusBar("Offline");
                        ChangeSystemTray(false);
                        // A close cancelled for sign-out resumes here: with the state now
                        // NotSignedin, OnFormClosing lets it through.
                        if (_IsClosingAfterSignOut) Close();
                    }
                });
            }
        }

        private void OnUIThread(MethodInvoker action)
        {
            // BeginInvoke queues the action and does not wait, and queued actions run in the order
            // they were posted; the window handle must exist or BeginInvoke throws.
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        internal bool LoadNetWorkDevice()
        {
            _IPInfo = new NetworkInformationCatcher().GetIPAddress();
            // False when the catcher finds no address information.
            return _IPInfo != null;
        }

        internal void SaveUserPasswordAfterLogin()
        {
            string userName = null, password = null;
            bool isSave = false, isAutoLogin = false;
            MethodInvoker read = delegate
            {
                userName = pnlLogin.UserName;
                password = pnlLogin.Password;
                isSave = pnlLogin.IsSavePassword;
                isAutoLogin = pnlLogin.IsAutoLogin;
            };
            // Invoke, unlike OnUIThread, waits, so the four values are read before they are used
            // below.
            if (InvokeRequired) Invoke(read); else read();
            _ObjZaprSettings.LastUser.UserName = userName;
            // Without "save password" the name, password and auto-login are cleared, so auto-login
            // is kept only together with a saved password; LastUser always keeps the name.
            _ObjZaprSettings.SavedUser.UserName = isSave ? userName : "";
            _ObjZaprSettings.SavedUser.PlainPassword = isSave ? password : "";
            _ObjZaprSettings.SavedUser.IsAutoLogin = isSave && isAutoLogin;
            // Serialize runs under a lock on the settings object itself.
            lock (_ObjZaprSettings)
            {
                _ObjZaprSettings.Serialize();
            }
        }

        /// <summary>Signed in: the contacts from the web service go into the data set, the local store and the tree.</summary>
        internal void LoginFinalising()
        {
            // The state change is posted before the contact load below, so the panel is already
            // signed in when the tree fills.
            LoginStatus = LoginPanelStatus.SignedIn;
            OnUIThread(delegate
            {
                pnlLogin.UserName = _UserInstanceInfo.UserName;
                pnlLogin.ZaprTreeView.Nodes.Clear();
                // A null contact list is treated as empty, which leaves the tree blank.
                foreach (SylelorWS.UserContact userContact in _UserInstanceInfo.UserContacts ?? new SylelorWS.UserContact[0])
                {
                    LoadContact(userContact);
                }
                Obj_PWSStatusHandler.IsGUIAvailable = true;
                ChangeSystemTray(true);
                ChangeStatusBar("Ready");
                // The first round says hello, once sign-in has handed the relay list to the server.
                int period = Library.KeepLifeInContacts_Timer * 60000;
                bool isHello = true;
                // The callback runs on a thread-pool thread; the captured isHello is true only for
                // the first call.
                _KeepContactLifeTimer = new System.Threading.Timer(delegate
                {
                    Obj_PWSStatusHandler.Obj_InfoContacts.KeepContactLife(isHello);
                    isHello = false;
                }, null, 1000, period);
            });
        }

        /// <summary>One contact device from the web service into the local store, the data set and the tree.</summary>
        internal void LoadContact(SylelorWS.UserContact userContact)
        {
            // Runs on the UI thread, because it updates the tree: LoginFinalising calls it from
            // inside OnUIThread, and AddContact from a button click.
            ObjectContactDevice contact = (ObjectContactDevice)DataConverting.LoadZWSDataToObject(_UserInstanceInfo.UserName, userContact);
            string local = _AppShell.GetSingleContactUser(_UserInstanceInfo.UserName, contact.SylelorContactUserID, "(null)");
            // A null lookup means no local record: the contact is added and read back to get its
            // record id.
            bool isNew = local == null;
            if (isNew)
            {
                _AppShell.AddContacts(contact);
                local = _AppShell.GetSingleContactUser(_UserInstanceInfo.UserName, contact.SylelorContactUserID, "(null)");
            }
            // The record id is the first field of the returned row, split on the first character
            // of ColumnSplitCharacter.
            contact.SylelorUserRecordID = Convert.ToInt32(local.Split(Library.ColumnSplitCharacter[0])[0]);
            if (!isNew)
            {
                // Existing contacts are modified only after the id is set, so the update targets
                // the stored record.
                _AppShell.ModifyContact(contact);
            }
            // As after a ping: status 1 makes the contact visible.
            contact.IsVisibleGUI = contact.IsVisibleGUI || contact.ContactStatus == "1";

            // The client row is keyed by e-mail address: found rows are refreshed, missing ones
            // are added.
            DsSylelor.ZgClientTableRow client = ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail(contact.EmailAddress);
            if (client == null)
            {
                client = ZaprDataSet.AddContact(contact);
            }
            else
            {
                DataConverting.LoadObjectToDataSet(contact, client, false);
            }
            // Device and client-device rows are written only for registered contacts, keyed by
            // device code and by e-mail plus device code.
            if (userContact.isRegistered)
            {
                DsSylelor.DeviceTableRow device = ZaprDataSet.DsSylelor1.DeviceTable.FindByDeviceCode(contact.ContactDevGUID);
                if (device == null) ZaprDataSet.AddDevice(contact); else DataConverting.LoadObjectToDataSet(contact, device, false);
                DsSylelor.ZgClientAndDeviceRow clientAndDevice = ZaprDataSet.DsSylelor1.ZgClientAndDevice.FindByUserEmailDeviceCode(contact.EmailAddress, contact.ContactDevGUID);
                if (clientAndDevice == null) ZaprDataSet.AddContactAndDevice(contact); else DataConverting.LoadObjectToDataSet(contact, clientAndDevice, false);
            }
            // A contact is online while any of its devices is.
            ZaprTree.ZgNode node = pnlLogin.ZaprTreeView.FindNode(contact.EmailAddress);
            // OR-ing with the node's current online flag keeps a contact online when another of
            // its devices already is.
            client.IsLogin = contact.IsOnlineGUI || (node != null && node.IsOnline);
            // Invisible contacts stay in the data set but are not added to the tree or updated
            // there.
            if (client.Isvisible)
            {
                pnlLogin.ZaprTreeView.UpdateNodes(contact.EmailAddress, contact.SylelorContactUserID, ZaprTree.Enums.NodeType.Contact, client.IsLogin, client.IsRegistered, -1);
            }
        }

        private void ShareFromDialog(bool isFolder)
        {
            string[] items = null;
            if (isFolder)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    // A folder becomes a one-element array; a cancelled dialog leaves items null
                    // and nothing is shared.
                    if (dialog.ShowDialog(this) == DialogResult.OK) items = new[] { dialog.SelectedPath };
                }
            }
            else
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK) items = dialog.FileNames;
                }
            }
            if (items != null)
            {
                // With no node selected the contact is null, and the share is made without one.
                TreeNode contact = pnlLogin.ZaprTreeView.SelectedNode;
                Share(items, contact != null ? contact.Text : null);
            }
        }

        /// <summary>Shares the files or folders with the contact (its user name), if one is given.</summary>
        internal void Share(string[] items, string contactUserID)
        {
            // A null contact passes a null recipient array.
            AddShareNoWizard share = new AddShareNoWizard(items, contactUserID != null ? new[] { contactUserID } : null, -1, _UserInstanceInfo, false, _MessageController);
            // The panel shows the text that the share object reports about the e-mails it sent.
            pnlLogin.SharingInformation = share.EmailSentString;
        }

        /// <summary>Adds the user or e-mail address typed in the header as a contact.</summary>
        private void AddContact()
        {
            // The typed name is trimmed before it is added.
            BusinessClass.Contact contact = new BusinessClass.Contact(_UserInstanceInfo, "(null)", pnlLogin.NewContactName.Trim(), _MessageController);
            // On success each returned contact is loaded and the text box is cleared; on failure
            // the typed text stays for correction.
            if (contact.AddContact())
            {
                foreach (SylelorWS.UserContact userContact in contact.ZgContacts)
                {
                    LoadContact(userContact);
                }
                pnlLogin.PanelTheTop.ResetContactNameTextBox();
            }
        }

        internal void StopTimers()
        {
            if (_KeepContactLifeTimer != null)
            {
                // Disposing and clearing the field makes a second call do nothing and lets a later
                // sign-in create a new timer.
                _KeepContactLifeTimer.Dispose();
                _KeepContactLifeTimer = null;
            }
        }

        internal void ChangeStatusBar(string message)
        {
            OnUIThread(delegate { lblStatus.Text = message; });
        }

        internal void ChangeSystemTray(bool isOnline)
        {
            // For example the title followed by " - Online" after sign-in, or " - Offline" after
            // sign-out.
            OnUIThread(delegate { trayIcon.Text = Library.SylelorTitle + (isOnline ? " - Online" : " - Offline"); });
        }

        internal void ProcessBarStart(string message)
        {
            // Shows the marquee bar together with the message.
            OnUIThread(delegate { lblStatus.Text = message; prgProcess.Visible = true; });
        }

        internal void ProcessBarStop()
        {
            // Hides the bar but leaves the last message in the label.
            OnUIThread(delegate { prgProcess.Visible = false; });
        }
    }
}
