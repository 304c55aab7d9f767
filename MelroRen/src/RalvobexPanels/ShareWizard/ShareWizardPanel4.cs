/*
 * A wizard step that shows a read-only, multiline, lower-cased box of email addresses above a
 * "Select Contacts" button, laid out inside a rounded gradient panel filling the control. The host
 * fills the box through Emails or TextBoxEmails and reaches the button through
 * ButtonSelectContact.
 */
namespace MelroRen.RalvobexPanels.ShareWizard
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	using MelroRen.General;
	using MelroRen.RalvobexButtons;

	/// <summary>
	/// Wizard step that shows the chosen addresses read-only. The wizard fills them through Emails
	/// and handles the picker button through ButtonSelectContact.
	/// </summary>
	public class ShareWizardPanel4 : System.Windows.Forms.UserControl
	{
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblBodyTitle;
		private MelroRen.General.RalvobexPanel pnlBody;
		private MelroRen.RalvobexButtons.ZpNormalButton btnAddRecipients;
		private MelroRen.General.RalvobexEmailText tbxContact;

		public ShareWizardPanel4()
		{
			// This must run before any property is used, since all three properties dereference
			// tbxContact or btnAddRecipients, which stay null until it builds them.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing components also disposes tbxContact, which was created with that
			// container.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			this.pnlBody = new MelroRen.General.RalvobexPanel();
			this.lblBodyTitle = new System.Windows.Forms.Label();
			this.tbxContact = new MelroRen.General.RalvobexEmailText(components);
			this.btnAddRecipients = new MelroRen.RalvobexButtons.ZpNormalButton();
			this.pnlBody.SuspendLayout();
			this.SuspendLayout();
			this.pnlBody.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(232)));
			this.pnlBody.BackColor2 = System.Drawing.Color.White;
			this.pnlBody.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(51)), ((System.Byte)(0)));
			this.pnlBody.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBody.BorderWidth = 2;
			this.pnlBody.Controls.Add(this.tbxContact);
			this.pnlBody.Controls.Add(this.btnAddRecipients);
			this.pnlBody.Controls.Add(this.lblBodyTitle);
			this.pnlBody.Curvature = 13;
			this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBody.GradientMode = MelroRen.General.LinearGradientMode.Vertical;
			this.pnlBody.Location = new System.Drawing.Point(0, 0);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(421, 191);
			this.pnlBody.TabIndex = 0;
			this.lblBodyTitle.Font = new System.Drawing.Font("Tahoma", 10.25F, System.Drawing.FontStyle.Bold);
			this.lblBodyTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(102)), ((System.Byte)(102)), ((System.Byte)(102)));
			this.lblBodyTitle.Location = new System.Drawing.Point(14, 18);
			this.lblBodyTitle.Name = "lblBodyTitle";
			this.lblBodyTitle.Size = new System.Drawing.Size(395, 41);
			this.lblBodyTitle.TabIndex = 0;
			this.lblBodyTitle.Text = "Click \"Select Contacts\"  to select from your contact list";
			this.tbxContact.BackColor = System.Drawing.Color.White;
			this.tbxContact.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
			this.tbxContact.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxContact.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(85)), ((System.Byte)(85)), ((System.Byte)(85)));
			this.tbxContact.Location = new System.Drawing.Point(13, 62);
			this.tbxContact.Multiline = true;
			this.tbxContact.Name = "tbxContact";
			this.tbxContact.ReadOnly = true;
			this.tbxContact.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbxContact.Size = new System.Drawing.Size(396, 77);
			this.tbxContact.TabIndex = 1;
			this.btnAddRecipients.Active = true;
			this.btnAddRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddRecipients.ButtonStyle = MelroRen.RalvobexButtons.ZpNormalButton.ButtonStyles.Rectangle;
			this.btnAddRecipients.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddRecipients.DisableForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.btnAddRecipients.FocusColorWithMouse = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(183)), ((System.Byte)(59)));
			this.btnAddRecipients.FocusColorWithoutMouse = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(184)), ((System.Byte)(233)));
			this.btnAddRecipients.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnAddRecipients.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(51)), ((System.Byte)(0)));
			this.btnAddRecipients.GradientStyle = MelroRen.RalvobexButtons.ZpNormalButton.GradientStyles.Vertical;
			this.btnAddRecipients.HoverBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.btnAddRecipients.HoverColorA = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(225)), ((System.Byte)(218)));
			this.btnAddRecipients.HoverColorB = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(225)), ((System.Byte)(218)));
			this.btnAddRecipients.ImageAligns = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnAddRecipients.ImageDisable = null;
			this.btnAddRecipients.ImageFocus = null;
			this.btnAddRecipients.ImageHover = null;
			this.btnAddRecipients.ImageNormal = null;
			this.btnAddRecipients.Location = new System.Drawing.Point(293, 153);
			this.btnAddRecipients.Name = "btnAddRecipients";
			this.btnAddRecipients.NormalBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(51)), ((System.Byte)(0)));
			this.btnAddRecipients.NormalColorA = System.Drawing.Color.White;
			this.btnAddRecipients.NormalColorB = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.btnAddRecipients.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnAddRecipients.Size = new System.Drawing.Size(116, 23);
			this.btnAddRecipients.SmoothingQuality = MelroRen.RalvobexButtons.ZpNormalButton.SmoothingQualities.AntiAlias;
			this.btnAddRecipients.TabIndex = 2;
			this.btnAddRecipients.Text = "Select Contacts";
			this.btnAddRecipients.TextAligns = System.Drawing.ContentAlignment.MiddleCenter;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlBody);
			this.Name = "ShareWizardPanel4";
			this.Size = new System.Drawing.Size(421, 191);
			this.pnlBody.ResumeLayout(false);
			this.pnlBody.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Public props
		public RalvobexEmailText TextBoxEmails
		{
			get
			{
				// This returns the live control, so a caller can change settings such as ReadOnly
				// that Emails alone cannot reach.
				return tbxContact;
			}
		}

		/// <summary>
		/// The box is read-only, so this setter is how addresses change.
		/// </summary>
		public string Emails
		{
			get
			{
				return tbxContact.Text;
			}
			set
			{
				tbxContact.Text = value;
			}
		}

		public ZpNormalButton ButtonSelectContact
		{
			get
			{
				// This control attaches no Click handler itself, so the button does nothing until
				// the host subscribes through this property.
				return btnAddRecipients;
			}
		}
		#endregion
	}
}
