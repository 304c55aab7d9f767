namespace MelroRen.ZaprPanels.PanelHeader
{
    partial class PanelTop
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerLogging = new System.Windows.Forms.Timer(this.components);
            this.pctZaprLogo = new System.Windows.Forms.PictureBox();
            this.pnlTop3 = new MelroRen.General.FlickerFreePanel(this.components);
            this.pnlTop3Top = new MelroRen.General.FlickerFreePanel(this.components);
            this.btnAddContact = new MelroRen.RalvobexButtons.ZpImageButton();
            this.processbarZapr = new MelroRen.ZaprPanels.LoginForm.ProcessBar.LoginProcessBar();
            this.lblTitle = new MelroRen.General.FlickerFreeLabel();
            this.pnlTop3Bottom = new MelroRen.General.FlickFreeTable(this.components);
            this.tbxContactName = new System.Windows.Forms.TextBox();
            this.pctTop3Left = new System.Windows.Forms.PictureBox();
            this.pnlTop2 = new MelroRen.General.FlickerFreePanel(this.components);
            this.lblShareInformation = new MelroRen.General.FlickerFreeLabel();
            this.lblWelcomeMessage = new MelroRen.General.FlickerFreeLabel();
            this.pctTop2Left = new System.Windows.Forms.PictureBox();
            this.pnlTop = new MelroRen.General.FlickerFreePanel(this.components);
            this.btnShare = new MelroRen.RalvobexButtons.ZpImageButton();
            this.lblBackgroundMessage = new MelroRen.General.FlickerFreeLabel();
            this.pnlTopLeft = new MelroRen.General.FlickerFreePanel(this.components);
            this.lblOwnerName = new MelroRen.General.FlickerFreeLabel();
            this.pctOwnerImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctZaprLogo)).BeginInit();
            this.pnlTop3.SuspendLayout();
            this.pnlTop3Top.SuspendLayout();
            this.pnlTop3Bottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctTop3Left)).BeginInit();
            this.pnlTop2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctTop2Left)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.pnlTopLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctOwnerImage)).BeginInit();
            this.SuspendLayout();
            // 
            // timerLogging
            // 
            this.timerLogging.Interval = 300;
            this.timerLogging.Tick += new System.EventHandler(this.timerLogging_Tick);
            // 
            // pctZaprLogo
            // 
            this.pctZaprLogo.Image = Images_A.logo_zapr;
            this.pctZaprLogo.Location = new System.Drawing.Point(0, 0);
            this.pctZaprLogo.Name = "pctZaprLogo";
            this.pctZaprLogo.Size = new System.Drawing.Size(93, 52);
            this.pctZaprLogo.TabIndex = 26;
            this.pctZaprLogo.TabStop = false;
            // 
            // pnlTop3
            // 
            this.pnlTop3.BackColor = System.Drawing.Color.White;
            this.pnlTop3.BackgroundImage = Images_A.bg_greybar;
            this.pnlTop3.Controls.Add(this.pnlTop3Top);
            this.pnlTop3.Controls.Add(this.pnlTop3Bottom);
            this.pnlTop3.Controls.Add(this.pctTop3Left);
            this.pnlTop3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop3.Location = new System.Drawing.Point(0, 74);
            this.pnlTop3.Name = "pnlTop3";
            this.pnlTop3.Size = new System.Drawing.Size(553, 59);
            this.pnlTop3.TabIndex = 24;
            this.pnlTop3.Leave += new System.EventHandler(this.pnlTop3_Leave);
            // 
            // pnlTop3Top
            // 
            this.pnlTop3Top.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop3Top.Controls.Add(this.btnAddContact);
            this.pnlTop3Top.Controls.Add(this.processbarZapr);
            this.pnlTop3Top.Controls.Add(this.lblTitle);
            this.pnlTop3Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop3Top.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.pnlTop3Top.Location = new System.Drawing.Point(0, 0);
            this.pnlTop3Top.Name = "pnlTop3Top";
            this.pnlTop3Top.Size = new System.Drawing.Size(547, 31);
            this.pnlTop3Top.TabIndex = 1;
            // 
            // btnAddContact
            // 
            this.btnAddContact.Active = false;
            this.btnAddContact.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddContact.BackColor = System.Drawing.Color.Transparent;
            this.btnAddContact.ButtomName = MelroRen.RalvobexButtons.ZpImageButton.ButtonType.AddContact;
            this.btnAddContact.Location = new System.Drawing.Point(482, 6);
            this.btnAddContact.Name = "btnAddContact";
            this.btnAddContact.Size = new System.Drawing.Size(61, 20);
            this.btnAddContact.TabIndex = 2;
            // 
            // processbarZapr
            // 
            this.processbarZapr.BackColor = System.Drawing.Color.Transparent;
            this.processbarZapr.IndexOfBar = 6;
            this.processbarZapr.Location = new System.Drawing.Point(78, 6);
            this.processbarZapr.Name = "processbarZapr";
            this.processbarZapr.Size = new System.Drawing.Size(61, 20);
            this.processbarZapr.TabIndex = 1;
            this.processbarZapr.Text = "loginProcessBar1";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblTitle.Location = new System.Drawing.Point(3, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(61, 18);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "lblTitle";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTop3Bottom
            // 
            this.pnlTop3Bottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop3Bottom.ColumnCount = 3;
            this.pnlTop3Bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.pnlTop3Bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTop3Bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.pnlTop3Bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.pnlTop3Bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTop3Bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.pnlTop3Bottom.Controls.Add(this.tbxContactName, 1, 0);
            this.pnlTop3Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTop3Bottom.Location = new System.Drawing.Point(0, 31);
            this.pnlTop3Bottom.Name = "pnlTop3Bottom";
            this.pnlTop3Bottom.RowCount = 1;
            this.pnlTop3Bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTop3Bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTop3Bottom.Size = new System.Drawing.Size(547, 28);
            this.pnlTop3Bottom.TabIndex = 0;
            // 
            // tbxContactName
            // 
            this.tbxContactName.BackColor = System.Drawing.Color.White;
            this.tbxContactName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxContactName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxContactName.ForeColor = System.Drawing.Color.Black;
            this.tbxContactName.Location = new System.Drawing.Point(7, 3);
            this.tbxContactName.MaxLength = 64;
            this.tbxContactName.Name = "tbxContactName";
            this.tbxContactName.Size = new System.Drawing.Size(533, 21);
            this.tbxContactName.TabIndex = 0;
            this.tbxContactName.Text = "Enter Zapr user or email address";
            this.tbxContactName.Enter += new System.EventHandler(this.tbxContactName_Enter);
            this.tbxContactName.Leave += new System.EventHandler(this.tbxContactName_Leave);
            this.tbxContactName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbxContactName_KeyUp);
            // 
            // pctTop3Left
            // 
            this.pctTop3Left.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctTop3Left.Image = Images_A.greybar_corner;
            this.pctTop3Left.Location = new System.Drawing.Point(547, 0);
            this.pctTop3Left.Name = "pctTop3Left";
            this.pctTop3Left.Size = new System.Drawing.Size(6, 59);
            this.pctTop3Left.TabIndex = 1;
            this.pctTop3Left.TabStop = false;
            // 
            // pnlTop2
            // 
            this.pnlTop2.BackColor = System.Drawing.Color.White;
            this.pnlTop2.Controls.Add(this.lblShareInformation);
            this.pnlTop2.Controls.Add(this.lblWelcomeMessage);
            this.pnlTop2.Controls.Add(this.pctTop2Left);
            this.pnlTop2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop2.Location = new System.Drawing.Point(0, 38);
            this.pnlTop2.Name = "pnlTop2";
            this.pnlTop2.Size = new System.Drawing.Size(553, 36);
            this.pnlTop2.TabIndex = 0;
            // 
            // lblShareInformation
            // 
            this.lblShareInformation.AutoSize = true;
            this.lblShareInformation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblShareInformation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShareInformation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(151)))), ((int)(((byte)(199)))));
            this.lblShareInformation.Location = new System.Drawing.Point(4, 12);
            this.lblShareInformation.Name = "lblShareInformation";
            this.lblShareInformation.Size = new System.Drawing.Size(112, 14);
            this.lblShareInformation.TabIndex = 0;
            this.lblShareInformation.Text = "lblShareInformation";
            // 
            // lblWelcomeMessage
            // 
            this.lblWelcomeMessage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblWelcomeMessage.AutoSize = true;
            this.lblWelcomeMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomeMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblWelcomeMessage.Location = new System.Drawing.Point(223, 13);
            this.lblWelcomeMessage.Name = "lblWelcomeMessage";
            this.lblWelcomeMessage.Size = new System.Drawing.Size(127, 14);
            this.lblWelcomeMessage.TabIndex = 1;
            this.lblWelcomeMessage.Text = "lblWelcomeMessage";
            // 
            // pctTop2Left
            // 
            this.pctTop2Left.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctTop2Left.Image = Images_A.corner_red1b;
            this.pctTop2Left.Location = new System.Drawing.Point(546, 0);
            this.pctTop2Left.Name = "pctTop2Left";
            this.pctTop2Left.Size = new System.Drawing.Size(7, 36);
            this.pctTop2Left.TabIndex = 1;
            this.pctTop2Left.TabStop = false;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(51)))), ((int)(((byte)(0)))));
            this.pnlTop.Controls.Add(this.btnShare);
            this.pnlTop.Controls.Add(this.lblBackgroundMessage);
            this.pnlTop.Controls.Add(this.pnlTopLeft);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(553, 38);
            this.pnlTop.TabIndex = 22;
            // 
            // btnShare
            // 
            this.btnShare.Active = true;
            this.btnShare.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnShare.BackColor = System.Drawing.Color.Transparent;
            this.btnShare.ButtomName = MelroRen.RalvobexButtons.ZpImageButton.ButtonType.AddShare;
            this.btnShare.Location = new System.Drawing.Point(471, 7);
            this.btnShare.Name = "btnShare";
            this.btnShare.Size = new System.Drawing.Size(76, 28);
            this.btnShare.TabIndex = 1;
            // 
            // lblBackgroundMessage
            // 
            this.lblBackgroundMessage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBackgroundMessage.AutoSize = true;
            this.lblBackgroundMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(51)))), ((int)(((byte)(0)))));
            this.lblBackgroundMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBackgroundMessage.ForeColor = System.Drawing.Color.White;
            this.lblBackgroundMessage.Location = new System.Drawing.Point(414, 13);
            this.lblBackgroundMessage.Name = "lblBackgroundMessage";
            this.lblBackgroundMessage.Size = new System.Drawing.Size(130, 14);
            this.lblBackgroundMessage.TabIndex = 2;
            this.lblBackgroundMessage.Text = "really simple sharing";
            this.lblBackgroundMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTopLeft
            // 
            this.pnlTopLeft.BackColor = System.Drawing.Color.White;
            this.pnlTopLeft.BackgroundImage = Images_A.bg_redswirl;
            this.pnlTopLeft.Controls.Add(this.lblOwnerName);
            this.pnlTopLeft.Controls.Add(this.pctOwnerImage);
            this.pnlTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTopLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlTopLeft.Name = "pnlTopLeft";
            this.pnlTopLeft.Size = new System.Drawing.Size(500, 38);
            this.pnlTopLeft.TabIndex = 0;
            this.pnlTopLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTopLeft_Paint);
            // 
            // lblOwnerName
            // 
            this.lblOwnerName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOwnerName.AutoSize = true;
            this.lblOwnerName.BackColor = System.Drawing.Color.Transparent;
            this.lblOwnerName.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOwnerName.ForeColor = System.Drawing.Color.White;
            this.lblOwnerName.Location = new System.Drawing.Point(47, 10);
            this.lblOwnerName.Name = "lblOwnerName";
            this.lblOwnerName.Size = new System.Drawing.Size(73, 18);
            this.lblOwnerName.TabIndex = 0;
            this.lblOwnerName.Text = "Message";
            this.lblOwnerName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // pctOwnerImage
            // 
            this.pctOwnerImage.BackColor = System.Drawing.Color.Transparent;
            this.pctOwnerImage.Image = Images_A.ownerOnline;
            this.pctOwnerImage.Location = new System.Drawing.Point(17, 8);
            this.pctOwnerImage.Name = "pctOwnerImage";
            this.pctOwnerImage.Size = new System.Drawing.Size(24, 24);
            this.pctOwnerImage.TabIndex = 0;
            this.pctOwnerImage.TabStop = false;
            // 
            // PanelTop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pctZaprLogo);
            this.Controls.Add(this.pnlTop3);
            this.Controls.Add(this.pnlTop2);
            this.Controls.Add(this.pnlTop);
            this.Name = "PanelTop";
            this.Size = new System.Drawing.Size(553, 133);
            ((System.ComponentModel.ISupportInitialize)(this.pctZaprLogo)).EndInit();
            this.pnlTop3.ResumeLayout(false);
            this.pnlTop3Top.ResumeLayout(false);
            this.pnlTop3Top.PerformLayout();
            this.pnlTop3Bottom.ResumeLayout(false);
            this.pnlTop3Bottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctTop3Left)).EndInit();
            this.pnlTop2.ResumeLayout(false);
            this.pnlTop2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctTop2Left)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlTopLeft.ResumeLayout(false);
            this.pnlTopLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctOwnerImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private MelroRen.General.FlickerFreePanel pnlTop3;
        private System.Windows.Forms.PictureBox pctTop3Left;
        private MelroRen.General.FlickerFreePanel pnlTop2;
        private System.Windows.Forms.PictureBox pctTop2Left;
        private MelroRen.General.FlickerFreePanel pnlTop;
        private MelroRen.General.FlickerFreePanel pnlTopLeft;
        private MelroRen.General.FlickerFreeLabel lblTitle;
        private MelroRen.General.FlickerFreeLabel lblWelcomeMessage;
        private MelroRen.General.FlickerFreeLabel lblBackgroundMessage;
        private System.Windows.Forms.PictureBox pctOwnerImage;
        private MelroRen.General.FlickerFreeLabel lblOwnerName;
        private MelroRen.General.FlickerFreeLabel lblShareInformation;
        private System.Windows.Forms.PictureBox pctZaprLogo;
        private System.Windows.Forms.Timer timerLogging;
        private MelroRen.ZaprPanels.LoginForm.ProcessBar.LoginProcessBar processbarZapr;
        private MelroRen.General.FlickFreeTable pnlTop3Bottom;
        private MelroRen.General.FlickerFreePanel pnlTop3Top;
        private MelroRen.RalvobexButtons.ZpImageButton btnAddContact;
        private MelroRen.RalvobexButtons.ZpImageButton btnShare;
        private System.Windows.Forms.TextBox tbxContactName;
    }
}
