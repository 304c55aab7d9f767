/*
 * Hosts a login screen that switches between an offline form, a greyed form while login is in
 * progress, and a tree view once online. Callers set LoginStatus, whose setter runs ChangePage to
 * re-dock, show, enable and recolour the designer controls for that state. The other properties
 * mostly wrap designer controls or forward text to the header panel pnlTop. _IsLoginInTried and
 * the two saved checkbox states carry the checkboxes' Active flags from LoginInProgress back to
 * Offline. The link handlers join the base set through ZaprBaseLink with a fixed page name and
 * start it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylelor.ContentSharing.Common;
using Global = ZaprUserControls.Global;
using ZaprTree;


namespace MelroRen.ZaprPanels.LoginForm
{
    public partial class LoginPanel : UserControl
    {

        /// <summary>
        /// Written only through the write-only ZaprBaseLink. The link handlers concatenate it
        /// directly before a page name, so it must carry its own trailing separator.
        /// </summary>
        private string zprLink = "";

        /// <summary>
        /// Runs the designer layout first, then turns on double-buffered user painting. The three
        /// link labels are then taken out of the tab order, overriding the TabStop true set in
        /// InitializeComponent.
        /// </summary>
        public LoginPanel()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            //set the focus of the panel to the username.
            lklblTellMeMore.TabStop = false;
            lklblForgetPassword.TabStop = false;
            lklblRegister.TabStop = false;
            tbxName.Focus();
        }
        /// <summary>
        /// Starts as Offline, but ChangePage only runs from the LoginStatus setter, so the designer
        /// layout stays in place until the first assignment.
        /// </summary>
        private Global.Enums.LoginPanelStatus _LoginStatus = ZaprUserControls.Global.Enums.LoginPanelStatus.Offline;
        private bool _IsCancel = false;
        /// <summary>
        /// Set when LoginInProgress saves the checkbox states, and cleared when Offline restores
        /// them, so one save pairs with one restore.
        /// </summary>
        private bool _IsLoginInTried = false;
        /// <summary>
        /// Holds chbxAutoSignIn.Active as it was before the first LoginInProgress of an attempt.
        /// </summary>
        private bool _LastStateOfAutoSignIn = false;
        private bool _LastStateOfSavePassword = false;






        #region Designer Controls

        public MelroRen.ZaprPanels.PanelHeader.PanelTop PanelTheTop
        {
            get
            {
                return this.pnlTop;
            }
        }

        public TextBox TextBoxUserName
        {
            get
            {
                return this.tbxName;
            }
        }

        public Label LabelUsername
        {
            get
            {
                return this.lblName;
            }
        }
        public Label LabelPassword
        {
            get
            {
                return this.lblPassword;
            }
        }
        public TextBox TextBoxPassword
        {
            get
            {
                return this.tbxPassword;
            }
        }

        public ZpTreeView ZaprTreeView
        {
            get
            {
                return this.tvwSylelorTree;
            }
        }

        public MelroRen.RalvobexButtons.ZpImageButton ButtonLoginLogout
        {
            get
            {
                return this.btnLogin;
            }
        }

        public Label LabelShareInformation
        {
            get
            {
                return pnlTop.LabelShareInformation;
            }
        }

        #endregion Designer Controls


        #region Desingner Controls Convience Properties

        /// <summary>
        /// A plain flag over _IsCancel; nothing in this class reads or sets it.
        /// </summary>
        public bool btnCancelClicked
        {
            get
            {
                return _IsCancel;
            }
            set
            {
                _IsCancel = value;
            }
        }



        /// <summary>
        /// Every assignment reruns ChangePage, even when the value is unchanged.
        /// </summary>
        public ZaprUserControls.Global.Enums.LoginPanelStatus LoginStatus
        {
            get
            {
                return _LoginStatus;
            }
            set
            {
                _LoginStatus = value;
                ChangePage();
            }
        }

        public string WelcomeMessage
        {
            get
            {
                return pnlTop.WelcomeMessage;
            }
            set
            {
                pnlTop.WelcomeMessage = value;
            }
        }
        public string TitleMessage
        {
            get
            {
                return pnlTop.TitleMessage;
            }
            set
            {
                pnlTop.TitleMessage = value;
            }
        }


        public string ZaprBaseLink
        {
            set
            {
                this.zprLink = value;
            }
        }

        public string SharingInformation
        {
            get
            {
                return pnlTop.SharingInformation;
            }
            set
            {
                pnlTop.SharingInformation = value;
            }
        }
        public string NewContactName
        {
            get
            {
                return pnlTop.TextBoxContactName.Text;
            }
            set
            {
                pnlTop.TextBoxContactName.Text = value;
            }
        }
        /// <summary>
        /// The getter also copies the textbox text into pnlTop.UserName on each read, so reading it
        /// refreshes the header.
        /// </summary>
        public String UserName
        {
            get
            {
                pnlTop.UserName = tbxName.Text;
                return tbxName.Text;
            }
            set
            {
                pnlTop.UserName = value;
                tbxName.Text = value;
            }
        }
        public string Password
        {
            get
            {
                return tbxPassword.Text;
            }
            set
            {
                tbxPassword.Text = value;
            }
        }

        /// <summary>
        /// Turning auto sign-in on also checks Save Password. Turning it off leaves Save Password
        /// unchanged: true then false ends with Save Password still checked.
        /// </summary>
        public bool IsAutoLogin
        {
            get
            {
                return chbxAutoSignIn.Checked;
            }
            set
            {
                chbxAutoSignIn.Checked = value;
                if (chbxAutoSignIn.Checked)
                {
                    chbxSavePassword.Checked = true;
                }


            }
        }


        public RalvobexCheckBox.ZpCheckBox CheckboxAutoSignin
        {
            get
            {
                return chbxAutoSignIn;
            }
            set
            {
                chbxAutoSignIn = value;
            }
        }


        public bool IsSavePassword
        {
            get
            {
                return chbxSavePassword.Checked;
            }
            set
            {
                chbxSavePassword.Checked = value;
            }
        }
        /// <summary>
        /// Assigning any value, null included, does not replace the checkbox; it only sets the
        /// existing one's Active to false.
        /// </summary>
        public RalvobexCheckBox.ZpCheckBox CheckboxSavePassword
        {
            get
            {
                return chbxSavePassword;
            }
            set
            {
                chbxSavePassword.Active = false;
            }

        }

        #endregion

        #region loginpanel control Functions

        /// <summary>
        /// Restyles the panel for _LoginStatus. Offline and LoginInProgress show pnlLoginInfo
        /// filling the area and hide the tree. Online does the reverse. Any other status value only
        /// greys the labels and checkboxes.
        /// </summary>
        private void ChangePage()
        {

            // The labels are greyed up front; Offline sets them back to dark grey, but the
            // checkbox text stays LightGray in every branch.
            chbxAutoSignIn.ForeColor = Color.LightGray;
            chbxSavePassword.ForeColor = Color.LightGray;
            lblName.ForeColor = Color.LightGray;
            lblPassword.ForeColor = Color.LightGray;

            // Paired with ResumeLayout at the end so the dock and height changes are laid out
            // once.
            this.SuspendLayout();

            if (_LoginStatus == ZaprUserControls.Global.Enums.LoginPanelStatus.Offline)
            {
                // Offline shrinks the header to 102 and Online sets it to 132. LoginInProgress
                // leaves the height as it was.
                pnlTop.Height = 102;
                tvwSylelorTree.Dock = DockStyle.None;
                tvwSylelorTree.Visible = false;
                pnlLoginInfo.Dock = DockStyle.Fill;
                pnlLoginInfo.Visible = true;
                pnlTop.LoginStatus = _LoginStatus;
                lblName.Enabled = true;
                lblPassword.Enabled = true;
                tbxName.Enabled = true;
                tbxPassword.Enabled = true;
                tbxName.Focus();

                Color forecolor = Color.FromArgb(86, 86, 86);
                lblName.ForeColor = forecolor;
                lblPassword.ForeColor = forecolor;
                // Restores the Active states only after a LoginInProgress. The first time Offline
                // is shown, the checkboxes keep their designer value of true.
                if (_IsLoginInTried)
                {
                    chbxAutoSignIn.Active = _LastStateOfAutoSignIn;
                    chbxSavePassword.Active = _LastStateOfSavePassword;
                    _IsLoginInTried = false;
                }

                tbxPassword.ForeColor = forecolor;
                pnlPassword.BorderColor = Color.FromArgb(102, 153, 204);
                pnlUserName.BorderColor = Color.FromArgb(102, 153, 204);
                tbxName.ForeColor = forecolor;
                Color linkcolor = Color.FromArgb(51, 153, 255);
                lklblTellMeMore.LinkColor = linkcolor;
                lklblRegister.LinkColor = linkcolor;
                lklblForgetPassword.LinkColor = linkcolor;
            }
            else if (_LoginStatus == ZaprUserControls.Global.Enums.LoginPanelStatus.LoginInProgress)
            {
                lblName.ForeColor = Color.LightGray;
                tbxName.ForeColor = Color.LightGray;
                lblPassword.ForeColor = Color.LightGray;
                tbxPassword.ForeColor = Color.LightGray;
                pnlPassword.BorderColor = Color.LightGray;
                pnlUserName.BorderColor = Color.LightGray;

                // The textboxes are disabled here and again below. Offline is the only branch that
                // re-enables them.
                tbxName.Enabled = false;
                tbxPassword.Enabled = false;

                lklblForgetPassword.LinkColor = Color.LightGray;
                lklblRegister.LinkColor = Color.LightGray;
                lklblTellMeMore.LinkColor = Color.LightGray;
                // Save the checkbox Active states before clearing them. Reversing this order would
                // record false and leave both boxes inactive on the return to Offline. Entering
                // this state again before going Offline keeps the states first saved.
                if (!_IsLoginInTried)
                {
                    _LastStateOfSavePassword = chbxSavePassword.Active;
                    _LastStateOfAutoSignIn = chbxAutoSignIn.Active;
                }
                _IsLoginInTried = true;
                chbxSavePassword.Active = false;
                chbxAutoSignIn.Active = false;
                tvwSylelorTree.Dock = DockStyle.None;
                tvwSylelorTree.Visible = false;
                pnlLoginInfo.Dock = DockStyle.Fill;
                pnlLoginInfo.Visible = true;
                pnlTop.LoginStatus = _LoginStatus;
                tbxName.Enabled = false;
                tbxPassword.Enabled = false;
            }

            else if (_LoginStatus == ZaprUserControls.Global.Enums.LoginPanelStatus.Online)
            {
                // Online does not touch the textboxes or checkboxes, so they keep whatever state
                // the previous status left.
                pnlTop.Height = 132;
                pnlLoginInfo.Dock = DockStyle.None;
                pnlLoginInfo.Visible = false;
                tvwSylelorTree.Dock = DockStyle.Fill;
                tvwSylelorTree.Visible = true;
                pnlTop.LoginStatus = _LoginStatus;
            }
            // Repaints any invalidated regions before layout resumes.
            this.Update();
            this.ResumeLayout();
        }

        #endregion loginpanel control Functions



        #region Link Clicks

        /// <summary>
        /// Opens the base link joined with the forgot-password page by passing the string to
        /// Process.Start. For example, a base ending in a slash produces that base followed by
        /// forgetpassword.aspx.
        /// </summary>
        private void lklblForgetPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string tempLink = "forgetpassword.aspx";
            tempLink = zprLink + tempLink;
            System.Diagnostics.Process.Start(tempLink);

        }
        /// <summary>
        /// Same pattern with the sign-up page name.
        /// </summary>
        private void lklblRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            string tempLink = "signup.aspx";
            tempLink = zprLink + tempLink;
            System.Diagnostics.Process.Start(tempLink);


        }
        /// <summary>
        /// Same pattern with the about page name.
        /// </summary>
        private void lklblTellMeMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            string tempLink = "whatiszapr.aspx";
            tempLink = zprLink + tempLink;
            System.Diagnostics.Process.Start(tempLink);

        }

        #endregion Link Clicks

    }
}
