/*
 * A header control that shows one of three layouts chosen by LoginStatus: Offline, LoggingIn or
 * LoggedIn. Setting LoginStatus calls ChangePanel, which shows or hides the parts, sets the title
 * text and starts or stops timerLogging; while the timer runs, each tick moves the process bar to
 * its next frame. The contact box shows an italic placeholder until the user enters it, which
 * clears the box and activates the add-contact button. Focus leaving the grey panel puts the
 * placeholder back through ResetContactNameTextBox. _IsAddContactAllowed is the flag these
 * handlers share: false means the box holds the placeholder, true means it holds the user's text.
 */
using Sylelor.ContentSharing.Common;
using MelroRen.ZaprPanels.LoginForm.ProcessBar;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelroRen.ZaprPanels.PanelHeader
{
    public partial class PanelTop : UserControl 
    {
        #region FormParameter

        /// <summary>
        /// Regular style, so the user's text looks different from the italic placeholder.
        /// </summary>
        public Font m_AddContactFontEnter = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
                                                          ((byte) (0)));

        /// <summary>
        /// Matches the italic font the designer gives tbxContactName; ResetContactNameTextBox
        /// applies it again.
        /// </summary>
        private Font m_AddContactFontDefault = new Font("Tahoma", 8.25F, FontStyle.Italic, GraphicsUnit.Point,
                                                        ((byte) (0)));
        #endregion

        #region Constructor
        public PanelTop()
        {
            InitializeComponent();

            // Mono moves no hidden control when its panel is resized and anchors it where it was
            // left, so the buttons are put back at their right margins whenever they are shown.
            foreach (Control button in new Control[] { btnShare, btnAddContact })
            {
                // Measured once, from the designer sizes: for btnAddContact the parent is 547 wide
                // and Right is 482 + 61 = 543, so margin = 4.
                int margin = button.Parent.ClientSize.Width - button.Right;
                // Each pass of the loop declares its own margin, so each handler keeps its own
                // button's gap, e.g. Left = width - 4 - 61 for btnAddContact.
                button.VisibleChanged += delegate { if (button.Visible) button.Left = button.Parent.ClientSize.Width - margin - button.Width; };
            }

            // Double buffering together with user paint and all painting in WM_PAINT reduces
            // flicker when many children change at once.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
        #endregion

        #region Properties

        public RalvobexButtons.ZpImageButton ButtonAddShare
        {
            get { return btnShare; }
        }

        public RalvobexButtons.ZpImageButton ButtonAddContact
        {
            get
            {
                return btnAddContact;
            }

        }

        public Label LabelShareInformation
        {
            get
            {
                return lblShareInformation;
            }

        }

        public string WelcomeMessage
        {
            get
            {
                return lblWelcomeMessage.Text;
            }
            set
            {
                lblWelcomeMessage.Text = value;
                // The label sizes itself to its text, so it is centred again after each change.
                AdjustWelcomeMessage();
            }
        }

        /// <summary>
        /// Reads and writes the text on the red bar (lblBackgroundMessage); lblTitle is reached
        /// through LogInMessage.
        /// </summary>
        public string TitleMessage
        {
            get
            {
                return lblBackgroundMessage.Text;
            }
            set
            {
                lblBackgroundMessage.Text = value;
            }
        }

        public string SharingInformation
        {
            get
            {
                return lblShareInformation.Text;
            }
            set
            {
                lblShareInformation.Text = value;
            }
        }

        public string UserName
        {
            get
            {
                return lblOwnerName.Text;
            }
            set
            {
                lblOwnerName.Text = value;
            }
        }



        public string LogInMessage
        {
            get
            {
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
            }
        }
        
        public ZaprUserControls.Global.Enums.LoginPanelStatus LoginStatus
        {
            set
            {
                // The setter rebuilds the panel every time, even when the value has not changed.
                _LoginStatus = value;
                ChangePanel();
            }
            get
            {
                return _LoginStatus;
            }
        }

        public TextBox TextBoxContactName
        {
            get
            {
                return tbxContactName;
            }
        }

        /// <summary>
        /// The same text the designer puts in the box; ResetContactNameTextBox writes it back.
        /// </summary>
        public static string DefaultMessage = "Enter Zapr user or email address";
        private ZaprUserControls.Global.Enums.LoginPanelStatus _LoginStatus;

        private bool IsAddContactAllowed
        {
            set
            {
                _IsAddContactAllowed = value;

                // Only false changes the button; setting true leaves Active as it is, so callers
                // set Active themselves, as the Tab handler does.
                if (!value)
                {
                    btnAddContact.Active = false;
                }
            }
            get
            {
                return _IsAddContactAllowed;
            }
        }

        private bool _IsAddContactAllowed;

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Handles three status values; any other value leaves every control as it was and only
        /// forces a repaint.
        /// </summary>
        private void ChangePanel()
        {
            SuspendLayout();
            if (_LoginStatus == ZaprUserControls.Global.Enums.LoginPanelStatus.Offline)
            {
                pctOwnerImage.Visible = false;
                lblOwnerName.Visible = false;
                btnShare.Visible = false;
                btnAddContact.Visible = false;
                lblShareInformation.Visible = false;

                lblWelcomeMessage.Visible = true;
                lblBackgroundMessage.Visible = true;
                pctZaprLogo.Visible = true;
                lblTitle.Text = "Offline, Please Log In";
                processbarZapr.Visible = false;
                timerLogging.Enabled = false;
            }
            else if (_LoginStatus == ZaprUserControls.Global.Enums.LoginPanelStatus.LoggingIn)
            {
                pctOwnerImage.Visible = false;
                lblOwnerName.Visible = false;
                btnShare.Visible = false;
                btnAddContact.Visible = false;
                lblShareInformation.Visible = false;

                lblWelcomeMessage.Visible = true;
                lblBackgroundMessage.Visible = true;
                pctZaprLogo.Visible = true;
                lblTitle.Text = "Logging In";
                // Restarts the animation at frame 0 and moves the bar to the right of the title,
                // whose text has just changed.
                processbarZapr.IndexOfBar = 0;
                AdjustProcessBar();
                processbarZapr.Visible = true;
                timerLogging.Enabled = true;
            }
            else if (_LoginStatus == ZaprUserControls.Global.Enums.LoginPanelStatus.LoggedIn)
            {
                pctOwnerImage.Visible = true;
                lblOwnerName.Visible = true;
                btnShare.Visible = true;
                btnAddContact.Visible = true;
                lblShareInformation.Visible = true;
                
                lblWelcomeMessage.Visible = false;
                lblBackgroundMessage.Visible = false;
                pctZaprLogo.Visible = false;
                lblTitle.Text = "Contacts";
                processbarZapr.Visible = false;
                timerLogging.Enabled = false;
            }
            // Paints pending changes right away, before layout resumes.
            this.Update();
            ResumeLayout();
           
        
           
        }

        private void AdjustWelcomeMessage()
        {
            if (this.Width > lblWelcomeMessage.Width)
            {
                // Example: width 553 and label width 127 give (553 - 127) / 2 = 213.
                int loc = (this.Width - lblWelcomeMessage.Width) / 2;
                if (loc > 0)
                    lblWelcomeMessage.Location = new Point(loc, lblWelcomeMessage.Location.Y);
                else
                    lblWelcomeMessage.Location = new Point(0, lblWelcomeMessage.Location.Y);
            }

        }

        private void AdjustProcessBar()
        {
            // Example: title at X 3 and 61 wide puts the bar at 3 + 61 + 5 = 69.
            processbarZapr.Location = new Point(lblTitle.Location.X + lblTitle.Width + 5, processbarZapr.Location.Y);
        }

        
        #endregion

        #region EventHandlers

        private void timerLogging_Tick(object sender, EventArgs e)
        {
            int index = processbarZapr.IndexOfBar;
            // Wraps after index 7, so the frames cycle 0 through 7.
            index = (index + 1) % 8;
            processbarZapr.IndexOfBar = index;
        }


        #region ContactNameTextbox
        private void tbxContactName_Enter(object sender, EventArgs e)
        {
            // Only the first entry after a reset clears the box; later entries keep what the user
            // typed, because the flag is then true.
            if(!_IsAddContactAllowed)
            {
                tbxContactName.Text = "";
                tbxContactName.Font = m_AddContactFontEnter;
                btnAddContact.Active = true;

                _IsAddContactAllowed = true;
            }
        }

        private void tbxContactName_Leave(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Setting the flag to false also deactivates the button, and the placeholder text is
        /// written last.
        /// </summary>
        public void ResetContactNameTextBox()
        {
            tbxContactName.Font = m_AddContactFontDefault;
            IsAddContactAllowed = false;
            tbxContactName.Text = DefaultMessage;
            
        }


        #endregion


        private void tbxContactName_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab moves focus to the add-contact button and marks the box as user text without
            // clearing it.
            if (e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                btnAddContact.Active = true;
                btnAddContact.Focus();
                tbxContactName.Font = m_AddContactFontEnter;
                IsAddContactAllowed = true;
            }
        }

        private void pnlTop3_Leave(object sender, EventArgs e)
        {
            // Tied to the whole grey panel, so moving focus from the box to the button inside it
            // keeps the text; only leaving the panel resets it.
            ResetContactNameTextBox();
        }

        private void pnlTop3Top_Leave(object sender, EventArgs e)
        {
          
        }

        private void pnlTopLeft_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion
    }
}
