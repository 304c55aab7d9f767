/*
 * A six-step share-and-notify wizard, built as a user control. Setting CurrentWizardStep stores
 * the step and runs SwtichWizard, which docks the matching step panel to fill, hides the other
 * five, and sets the title, help link, button texts, active and visible flags, and the link label
 * for that step. The step changes only when CurrentWizardStep is set. The buttons, panels, title
 * and link label are all exposed, so the host can read what the user entered. While the email
 * panel is in use, its box re-evaluates Next on each keystroke, and Next is enabled only when both
 * emails and a file path are present.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelroRen.RalvobexPanels.BasicShare 
{
	public class BasicShareWizard : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The values run 0 to 5 in the order the panels are shown. If an out-of-range value is
		/// cast in, no switch case matches, so the screen keeps its previous state.
		/// </summary>
		public  enum WizardStep
		{
			LoadLink		= 0,
			FillDescription	= 1,
			CreateURL		= 2,
			SelectContacts	= 3,
			AddPersonalMessage = 4,
			NotificationComfirm = 5
		}

		/// <summary>
		/// Used only as the prefix of the help link. When it is null, C# concatenation gives just
		/// the relative "help/share_wizard.aspx".
		/// </summary>
		private string ralvobexUrl;

		private System.ComponentModel.IContainer components;
		private MelroRen.General.FlickerFreePanel pnlRightGap;
		private MelroRen.General.FlickerFreePanel pnlLeftGap;
		private MelroRen.General.PanelTitle pnlTitle;
		private MelroRen.General.FlickerFreePanel pnlBottom;
		private System.Windows.Forms.LinkLabel lklblUseAdvanced;
		private MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel1 pnlWizard1;
		private MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel2 pnlWizard2;
		private MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel3 pnlWizard3;
		private MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel4 pnlWizard4;
		private MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel5 pnlWizard5;
		private MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel6 pnlWizard6;
		private MelroRen.RalvobexButtons.ZpNormalButton btnBack;
		private MelroRen.RalvobexButtons.ZpNormalButton btnNext;
		private MelroRen.RalvobexButtons.ZpNormalButton btnCancel;

		/// <summary>
		/// InitializeComponent must run first, because the step setter at once reads and changes
		/// the panels and buttons it creates. RalvobexURL is still null here, so the first help link
		/// is just "help/share_wizard.aspx" until the step is set again.
		/// </summary>
		public BasicShareWizard()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
			
			CurrentWizardStep = WizardStep.LoadLink;
			// This handler is attached after the first step is set, so the initial Next state
			// comes from the FilePath check in the LoadLink case.
			pnlWizard4.TextBoxEmails.TextChanged += new EventHandler(this.TextBoxEmails_TextChanged);
		}

		/// <summary>
		/// The setter only stores the value. It does not touch pnlTitle and does not rerun
		/// SwtichWizard.
		/// </summary>
		public string RalvobexURL
		{
			set
			{
				ralvobexUrl = value;
			}
			get
			{
				return ralvobexUrl;
			}
		}

		private void TextBoxEmails_TextChanged(object sender, System.EventArgs e)
		{
			if( pnlWizard4.TextBoxEmails.Text.Length > 0 && pnlWizard1.FilePath.Length > 0)
			{
				btnNext.Active = true;
			}
			else
			{
				btnNext.Active = false;
			}
		}
		
		/// <summary>
		/// The field defaults to 0 (LoadLink) until the constructor assigns it.
		/// </summary>
		private WizardStep _CurrentWizardStep;
		/// <summary>
		/// Each case writes only the properties it names, and anything it skips keeps the previous
		/// step's value. For example, NotificationComfirm leaves the Back and Cancel texts and
		/// active flags as they were, and CreateURL leaves btnCancel.Active untouched.
		/// </summary>
		private void SwtichWizard()
		{

			switch(_CurrentWizardStep)
			{
				case WizardStep.LoadLink:
					/**************************************
					*
					* Wizard 1: load link (file/folder)
					*
					**************************************/
					pnlTitle.TitleName = "Share";
					pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Arrow;
					// Every step change rebuilds the help link from ralvobexUrl. Setting
					// RalvobexURL, or a value set through HelpLink, shows only until the next step
					// change.
					pnlTitle.HelpLink = ralvobexUrl + "help/share_wizard.aspx";
				
					pnlWizard2.Visible		= false;
					pnlWizard3.Visible		= false;
					pnlWizard4.Visible		= false;
					pnlWizard5.Visible		= false;
					pnlWizard6.Visible		= false;
					pnlWizard1.Visible		= true;
					pnlWizard1.Dock			= DockStyle.Fill;
				
					btnCancel.Text			= "Cancel";
					btnBack.Text			= "< Back";
					btnNext.Text			= "Next >";

					btnCancel.Active		= true;
					btnBack.Active			= false;
					// Next is enabled only when a file or folder path has already been chosen on
					// the first panel, so returning here keeps Next enabled if a path exists.
					if( pnlWizard1.FilePath.Length > 0 ) {
						btnNext.Active			= true;
					}
					else {
						btnNext.Active			= false;
					}

					btnCancel.Visible		= true;
					btnBack.Visible			= true;
					btnNext.Visible			= true;					

					lklblUseAdvanced.Visible = true;
					lklblUseAdvanced.Text = "Advanced Mode";

					break;
				case WizardStep.FillDescription:
					/************************************
					*
					* Wizard 2: fill title & description
					*
					************************************/
					pnlTitle.TitleName = "Share";
					pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Arrow;
					pnlTitle.HelpLink = ralvobexUrl + "help/share_wizard.aspx";
				
					pnlWizard1.Visible		= false;
					pnlWizard3.Visible		= false;
					pnlWizard4.Visible		= false;
					pnlWizard5.Visible		= false;
					pnlWizard6.Visible		= false;
					pnlWizard2.Visible		= true;
					pnlWizard2.Dock			= DockStyle.Fill;	
					// Focus runs after Visible is set to true, because a hidden text box does not
					// take focus.
					pnlWizard2.TextBoxTitle.Focus();
				
					
					btnCancel.Text			= "Cancel";
					btnBack.Text			= "< Back";
					btnNext.Text			= "Next >";

					btnCancel.Active		= true;
					btnBack.Active			= true;
					btnNext.Active			= true;

					btnCancel.Visible		= true;
					btnBack.Visible			= true;
					btnNext.Visible			= true;					

					lklblUseAdvanced.Visible = false;

					break;
				case WizardStep.CreateURL:
					/************************************
					*
					* Wizard 3: Create URL, Yes/No
					*
					************************************/
					pnlTitle.TitleName = "Shared Successfully";
					pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Arrow;
					pnlTitle.HelpLink = ralvobexUrl + "help/share_wizard.aspx";
				
					pnlWizard1.Visible		= false;
					pnlWizard2.Visible		= false;
					pnlWizard4.Visible		= false;
					pnlWizard5.Visible		= false;
					pnlWizard6.Visible		= false;
					pnlWizard3.Visible		= true;
					pnlWizard3.Dock			= DockStyle.Fill;
				
					btnCancel.Text			= "Cancel";
					// On this step Back and Next act as No and Yes, and Cancel is hidden.
					btnBack.Text			= "No";
					btnNext.Text			= "Yes";

					btnBack.Active			= true;
					btnNext.Active			= true;


					btnCancel.Visible		= false;
					btnBack.Visible			= true;
					btnNext.Visible			= true;

					// Back moves into Cancel's slot at X 302, so No sits next to Yes. The move
					// persists, because LoadLink and FillDescription never reset Back's location.
					btnBack.Location		= new Point( btnCancel.Location.X, btnCancel.Location.Y );
					lklblUseAdvanced.Visible = false;

					break;
				case WizardStep.SelectContacts:
					/************************************
					*
					* Wizard 4: Select Contacts (Emails)
					*
					************************************/
					pnlTitle.TitleName = "Notify";
					pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Mail;
					pnlTitle.HelpLink = ralvobexUrl + "help/share_wizard.aspx";
				
					pnlWizard1.Visible		= false;
					pnlWizard2.Visible		= false;
					pnlWizard3.Visible		= false;
					pnlWizard5.Visible		= false;
					pnlWizard6.Visible		= false;
					pnlWizard4.Visible		= true; 
					pnlWizard4.TextBoxEmails.Focus();
					pnlWizard4.Dock			= DockStyle.Fill;
				
					btnCancel.Text			= "Cancel";
					btnBack.Text			= "< Back";
					btnNext.Text			= "Next >";

					btnCancel.Active		= true;
					// Back is both disabled and hidden here, so from the email step the user can
					// only go forward or cancel.
					btnBack.Active			= false;
					// Only the email text is checked here. The TextChanged handler later adds the
					// FilePath condition as the user types.
					if( pnlWizard4.TextBoxEmails.Text.Length > 0 ) {
						btnNext.Active			= true;
					}
					else {
						btnNext.Active			= false;
					}

					btnCancel.Visible		= true;
					btnBack.Visible			= false;
					btnNext.Visible			= true;

					lklblUseAdvanced.Visible = false;

					break;
				case WizardStep.AddPersonalMessage:
					/************************************
					*
					* Wizard 5: Add Personal Message
					*
					************************************/
					pnlTitle.TitleName = "Notify";
					pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Mail;
					pnlTitle.HelpLink = ralvobexUrl + "help/share_wizard.aspx";
				
					pnlWizard1.Visible		= false;
					pnlWizard2.Visible		= false;
					pnlWizard3.Visible		= false;
					pnlWizard4.Visible		= false;
					pnlWizard6.Visible		= false;
					pnlWizard5.Visible		= true; 
					pnlWizard5.TextBoxPersonalMessage.Focus();
					pnlWizard5.Dock			= DockStyle.Fill;
				
					btnCancel.Text			= "Cancel";
					btnBack.Text			= "< Back";
					btnNext.Text			= "Send";

					// This puts Back back at its designer position: with Next at X 373, 373 − 142
					// = 231.
					btnBack.Location		= new Point( btnNext.Location.X-142, btnCancel.Location.Y );
					
					btnCancel.Active		= true;
					btnBack.Active			= true;
					btnNext.Active			= true;

					btnCancel.Visible		= true;
					btnBack.Visible			= true;
					btnNext.Visible			= true;		
				
					lklblUseAdvanced.Visible = false;
			
					break;
				case WizardStep.NotificationComfirm:
					/****************************************
					*
					* Wizard 6: NotificationComfirm
					*
					****************************************/
					pnlTitle.TitleName = "Notify";
					pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Mail;
					pnlTitle.HelpLink = ralvobexUrl + "help/share_wizard.aspx";
				
					pnlWizard1.Visible		= false;
					pnlWizard2.Visible		= false;
					pnlWizard3.Visible		= false;
					pnlWizard4.Visible		= false;
					pnlWizard5.Visible		= false;
					pnlWizard6.Visible		= true; 
					pnlWizard6.Dock			= DockStyle.Fill;

					// Only Next is shown, labeled "Ok". The link label is shown again with a
					// different text, so its meaning depends on the current step.
					btnNext.Text			= "Ok";
					btnNext.Active			= true;
					
					btnCancel.Visible		= false;
					btnBack.Visible			= false;
					btnNext.Visible			= true;

					lklblUseAdvanced.Visible = true;
					lklblUseAdvanced.Text = "Share another file or folder?";
					break;
			}
		}
		/// <summary>
		/// The setter reruns SwtichWizard even when the value is unchanged. Re-setting the same
		/// step therefore refreshes the help link from ralvobexUrl and resets the buttons.
		/// </summary>
		public WizardStep CurrentWizardStep
		{
			set
			{
				_CurrentWizardStep = value;
				SwtichWizard();
			}
			get
			{
				return _CurrentWizardStep;
			}
		}

		/// <summary>
		/// Reads and writes pnlTitle directly. After any step change, the getter returns
		/// ralvobexUrl followed by "help/share_wizard.aspx".
		/// </summary>
		public string HelpLink
		{
			get
			{ 
				return pnlTitle.HelpLink;
			}
			set
			{
				pnlTitle.HelpLink = value;
			}
		}
		public MelroRen.General.PanelTitle PanelTitle 
		{
			get
			{
				return pnlTitle;
			}

		}

		/// <summary>
		/// Returns the live button. Any Text, Active or Visible value a caller sets is overwritten
		/// at the next step change if that step's case sets the same property.
		/// </summary>
		public MelroRen.RalvobexButtons.ZpNormalButton ButtonNext
		{
			get
			{
				return btnNext;
			}
		}

		public MelroRen.RalvobexButtons.ZpNormalButton ButtonBack
		{
			get
			{
				return btnBack;
			}
		}

		public MelroRen.RalvobexButtons.ZpNormalButton ButtonCancel
		{
			get
			{
				return btnCancel;
			}
		}
		
		public System.Windows.Forms.LinkLabel LinkLabelSwitchAdvance
		{
			get
			{
				return lklblUseAdvanced;
			}
		}

		/// <summary>
		/// The step panels are exposed so callers can read their inputs, such as
		/// PanelWizard1.FilePath, which the Next checks depend on.
		/// </summary>
		public MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel1 PanelWizard1
		{
			get
			{
				return pnlWizard1;
			}
		}

		public MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel2 PanelWizard2
		{
			get
			{
				return pnlWizard2;
			}
		}

		public MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel3 PanelWizard3
		{
			get
			{
				return pnlWizard3;
			}
		}
		
		public MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel4 PanelWizard4
		{
			get
			{
				return pnlWizard4;
			}
		}

		public MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel5 PanelWizard5
		{
			get
			{
				return pnlWizard5;
			}
		}

		public MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel6 PanelWizard6
		{
			get
			{
				return pnlWizard6;
			}
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Only the components container is disposed here. The child controls in Controls are
		/// disposed by the base UserControl.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// The step panels start at small sizes and are docked to fill only when SwtichWizard shows
		/// them. WinForms docks the last-added control first, so pnlTitle takes the top 49 px,
		/// pnlBottom the bottom 49 px, and each gap panel 11 px at its side. The visible step panel
		/// gets 450 − 22 = 428 by 290 − 98 = 192. btnNext starts inactive until a step enables it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlWizard6 = new MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel6();
			this.pnlWizard5 = new MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel5();
			this.pnlWizard4 = new MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel4();
			this.pnlWizard3 = new MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel3();
			this.pnlWizard2 = new MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel2();
			this.pnlWizard1 = new MelroRen.RalvobexPanels.ShareWizard.ShareWizardPanel1();
			this.pnlRightGap = new MelroRen.General.FlickerFreePanel(this.components);
			this.pnlLeftGap = new MelroRen.General.FlickerFreePanel(this.components);
			this.pnlBottom = new MelroRen.General.FlickerFreePanel(this.components);
			this.btnBack = new MelroRen.RalvobexButtons.ZpNormalButton();
			this.btnNext = new MelroRen.RalvobexButtons.ZpNormalButton();
			this.btnCancel = new MelroRen.RalvobexButtons.ZpNormalButton();
			this.lklblUseAdvanced = new System.Windows.Forms.LinkLabel();
			this.pnlTitle = new MelroRen.General.PanelTitle();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlWizard6
			// 
			this.pnlWizard6.EmailsConfirmed = "";
			this.pnlWizard6.ForeColor = Color.FromArgb(85, 85, 85);
			this.pnlWizard6.Location = new Point(315, 144);
			this.pnlWizard6.Name = "pnlWizard6";
			this.pnlWizard6.Size = new Size(118, 81);
			this.pnlWizard6.TabIndex = 7;
			// 
			// pnlWizard5
			// 
			this.pnlWizard5.ForeColor = Color.FromArgb(85, 85, 85);
			this.pnlWizard5.Location = new Point(164, 144);
			this.pnlWizard5.Name = "pnlWizard5";
			this.pnlWizard5.PersonalMessage = "";
			this.pnlWizard5.Size = new Size(118, 81);
			this.pnlWizard5.TabIndex = 6;
			// 
			// pnlWizard4
			// 
			this.pnlWizard4.Emails = "";
			this.pnlWizard4.ForeColor = Color.FromArgb(85, 85, 85);
			this.pnlWizard4.Location = new Point(26, 144);
			this.pnlWizard4.Name = "pnlWizard4";
			this.pnlWizard4.Size = new Size(118, 81);
			this.pnlWizard4.TabIndex = 5;
			// 
			// pnlWizard3
			// 
			this.pnlWizard3.ForeColor = Color.FromArgb(85, 85, 85);
			this.pnlWizard3.LinkURL = "-";
			this.pnlWizard3.Location = new Point(315, 41);
			this.pnlWizard3.Name = "pnlWizard3";
			this.pnlWizard3.Size = new Size(118, 81);
			this.pnlWizard3.TabIndex = 4;
			// 
			// pnlWizard2
			// 
			this.pnlWizard2.ForeColor = Color.FromArgb(85, 85, 85);
			this.pnlWizard2.LinkDescription = "";
			this.pnlWizard2.LinkTitle = "";
			this.pnlWizard2.Location = new Point(164, 41);
			this.pnlWizard2.Name = "pnlWizard2";
			this.pnlWizard2.Size = new Size(118, 81);
			this.pnlWizard2.TabIndex = 3;
			// 
			// pnlWizard1
			// 
			this.pnlWizard1.ForeColor = Color.FromArgb(85, 85, 85);
			this.pnlWizard1.Location = new Point(17, 41);
			this.pnlWizard1.Name = "pnlWizard1";
			this.pnlWizard1.Size = new Size(118, 81);
			this.pnlWizard1.TabIndex = 2;
			// 
			// pnlRightGap
			// 
			this.pnlRightGap.BackColor = Color.Transparent;
			this.pnlRightGap.Dock = DockStyle.Right;
			this.pnlRightGap.ForeColor = Color.FromArgb(102, 102, 102);
			this.pnlRightGap.Location = new Point(439, 49);
			this.pnlRightGap.Name = "pnlRightGap";
			this.pnlRightGap.Size = new Size(11, 192);
			this.pnlRightGap.TabIndex = 8;
			// 
			// pnlLeftGap
			// 
			this.pnlLeftGap.BackColor = Color.Transparent;
			this.pnlLeftGap.Dock = DockStyle.Left;
			this.pnlLeftGap.Location = new Point(0, 49);
			this.pnlLeftGap.Name = "pnlLeftGap";
			this.pnlLeftGap.Size = new Size(11, 192);
			this.pnlLeftGap.TabIndex = 1;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnBack);
			this.pnlBottom.Controls.Add(this.btnNext);
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.lklblUseAdvanced);
			this.pnlBottom.Dock = DockStyle.Bottom;
			this.pnlBottom.Location = new Point(0, 241);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new Size(450, 49);
			this.pnlBottom.TabIndex = 9;
			// 
			// btnBack
			// 
			this.btnBack.Active = true;
			this.btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnBack.ButtonStyle = MelroRen.RalvobexButtons.ZpNormalButton.ButtonStyles.Rectangle;
			this.btnBack.DisableForeColor = Color.FromArgb(192, 192, 192);
			this.btnBack.FocusColorWithMouse = Color.FromArgb(248, 183, 59);
			this.btnBack.FocusColorWithoutMouse = Color.FromArgb(152, 184, 233);
			this.btnBack.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btnBack.ForeColor = Color.Black;
			this.btnBack.GradientStyle = MelroRen.RalvobexButtons.ZpNormalButton.GradientStyles.Vertical;
			this.btnBack.HoverBorderColor = Color.FromArgb(0, 51, 102);
			this.btnBack.HoverColorA = Color.FromArgb(226, 225, 218);
			this.btnBack.HoverColorB = Color.FromArgb(226, 225, 218);
			this.btnBack.ImageAligns = ContentAlignment.MiddleCenter;
			this.btnBack.ImageDisable = null;
			this.btnBack.ImageFocus = null;
			this.btnBack.ImageHover = null;
			this.btnBack.ImageNormal = null;
			this.btnBack.Location = new Point(231, 14);
			this.btnBack.Name = "btnBack";
			this.btnBack.NormalBorderColor = Color.FromArgb(0, 51, 102);
			this.btnBack.NormalColorA = Color.White;
			this.btnBack.NormalColorB = Color.FromArgb(203, 203, 203);
			this.btnBack.Size = new Size(65, 23);
			this.btnBack.SmoothingQuality = MelroRen.RalvobexButtons.ZpNormalButton.SmoothingQualities.AntiAlias;
			this.btnBack.TabIndex = 1;
			this.btnBack.Text = "< Back";
			this.btnBack.TextAligns = ContentAlignment.MiddleCenter;
			// 
			// btnNext
			// 
			this.btnNext.Active = false;
			this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnNext.ButtonStyle = MelroRen.RalvobexButtons.ZpNormalButton.ButtonStyles.Rectangle;
			this.btnNext.DisableForeColor = Color.FromArgb(192, 192, 192);
			this.btnNext.FocusColorWithMouse = Color.FromArgb(248, 183, 59);
			this.btnNext.FocusColorWithoutMouse = Color.FromArgb(152, 184, 233);
			this.btnNext.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btnNext.ForeColor = Color.Black;
			this.btnNext.GradientStyle = MelroRen.RalvobexButtons.ZpNormalButton.GradientStyles.Vertical;
			this.btnNext.HoverBorderColor = Color.FromArgb(0, 51, 102);
			this.btnNext.HoverColorA = Color.FromArgb(226, 225, 218);
			this.btnNext.HoverColorB = Color.FromArgb(226, 225, 218);
			this.btnNext.ImageAligns = ContentAlignment.MiddleCenter;
			this.btnNext.ImageDisable = null;
			this.btnNext.ImageFocus = null;
			this.btnNext.ImageHover = null;
			this.btnNext.ImageNormal = null;
			this.btnNext.Location = new Point(373, 14);
			this.btnNext.Name = "btnNext";
			this.btnNext.NormalBorderColor = Color.FromArgb(0, 51, 102);
			this.btnNext.NormalColorA = Color.White;
			this.btnNext.NormalColorB = Color.FromArgb(203, 203, 203);
			this.btnNext.Size = new Size(65, 23);
			this.btnNext.SmoothingQuality = MelroRen.RalvobexButtons.ZpNormalButton.SmoothingQualities.AntiAlias;
			this.btnNext.TabIndex = 3;
			this.btnNext.Text = "Next >";
			this.btnNext.TextAligns = ContentAlignment.MiddleCenter;
			this.btnNext.Click += new EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Active = true;
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.ButtonStyle = MelroRen.RalvobexButtons.ZpNormalButton.ButtonStyles.Rectangle;
			this.btnCancel.DisableForeColor = Color.FromArgb(192, 192, 192);
			this.btnCancel.FocusColorWithMouse = Color.FromArgb(248, 183, 59);
			this.btnCancel.FocusColorWithoutMouse = Color.FromArgb(152, 184, 233);
			this.btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.ForeColor = Color.Black;
			this.btnCancel.GradientStyle = MelroRen.RalvobexButtons.ZpNormalButton.GradientStyles.Vertical;
			this.btnCancel.HoverBorderColor = Color.FromArgb(0, 51, 102);
			this.btnCancel.HoverColorA = Color.FromArgb(226, 225, 218);
			this.btnCancel.HoverColorB = Color.FromArgb(226, 225, 218);
			this.btnCancel.ImageAligns = ContentAlignment.MiddleCenter;
			this.btnCancel.ImageDisable = null;
			this.btnCancel.ImageFocus = null;
			this.btnCancel.ImageHover = null;
			this.btnCancel.ImageNormal = null;
			this.btnCancel.Location = new Point(302, 14);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.NormalBorderColor = Color.FromArgb(0, 51, 102);
			this.btnCancel.NormalColorA = Color.White;
			this.btnCancel.NormalColorB = Color.FromArgb(203, 203, 203);
			this.btnCancel.Size = new Size(65, 23);
			this.btnCancel.SmoothingQuality = MelroRen.RalvobexButtons.ZpNormalButton.SmoothingQualities.AntiAlias;
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextAligns = ContentAlignment.MiddleCenter;
			// 
			// lklblUseAdvanced
			// 
			this.lklblUseAdvanced.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lklblUseAdvanced.AutoSize = true;
			this.lklblUseAdvanced.BackColor = Color.Transparent;
			this.lklblUseAdvanced.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lklblUseAdvanced.LinkColor = Color.FromArgb(51, 153, 255);
			this.lklblUseAdvanced.Location = new Point(13, 17);
			this.lklblUseAdvanced.Name = "lklblUseAdvanced";
			this.lklblUseAdvanced.Size = new Size(112, 16);
			this.lklblUseAdvanced.TabIndex = 0;
			this.lklblUseAdvanced.TabStop = true;
			this.lklblUseAdvanced.Text = "Advanced Mode";
			// 
			// pnlTitle
			// 
			this.pnlTitle.Description = "";
			this.pnlTitle.Dock = DockStyle.Top;
			this.pnlTitle.ForeColor = Color.Black;
			this.pnlTitle.HelpLink = "help/share_wizard.aspx";
			this.pnlTitle.Location = new Point(0, 0);
			this.pnlTitle.Name = "pnlTitle";
			this.pnlTitle.ShareInfo = "";
			this.pnlTitle.ShowLink = true;
			this.pnlTitle.Size = new Size(450, 49);
			this.pnlTitle.TabIndex = 0;
			this.pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Arrow;
			this.pnlTitle.TitleName = "Share";
			this.pnlTitle.RalvobexURL = null;
			// 
			// BasicShareWizard
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pnlWizard6);
			this.Controls.Add(this.pnlWizard5);
			this.Controls.Add(this.pnlWizard4);
			this.Controls.Add(this.pnlWizard3);
			this.Controls.Add(this.pnlWizard2);
			this.Controls.Add(this.pnlWizard1);
			this.Controls.Add(this.pnlRightGap);
			this.Controls.Add(this.pnlLeftGap);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlTitle);
			this.Name = "BasicShareWizard";
			this.Size = new Size(450, 290);
			this.pnlBottom.ResumeLayout(false);
			this.pnlBottom.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
