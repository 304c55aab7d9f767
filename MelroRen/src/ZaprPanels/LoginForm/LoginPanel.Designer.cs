namespace MelroRen.ZaprPanels.LoginForm
{
    partial class LoginPanel
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tvwSylelorTree = new ZaprTree.ZpTreeView();
            this.pnlLoginInfo = new ZaprLoginPanel(this.components);
            this.lklblForgetPassword = new System.Windows.Forms.LinkLabel();
            this.chbxAutoSignIn = new MelroRen.RalvobexCheckBox.ZpCheckBox();
            this.chbxSavePassword = new MelroRen.RalvobexCheckBox.ZpCheckBox();
            this.pnlPassword = new MelroRen.General.BorderPanel(this.components);
            this.tbxPassword = new System.Windows.Forms.TextBox();
            this.pnlUserName = new MelroRen.General.BorderPanel(this.components);
            this.tbxName = new System.Windows.Forms.TextBox();
            this.btnLogin = new MelroRen.RalvobexButtons.ZpImageButton();
            this.lblName = new System.Windows.Forms.Label();
            this.lklblRegister = new System.Windows.Forms.LinkLabel();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lklblTellMeMore = new System.Windows.Forms.LinkLabel();
            this.pnlTop = new MelroRen.ZaprPanels.PanelHeader.PanelTop();
            this.pnlLoginInfo.SuspendLayout();
            this.pnlPassword.SuspendLayout();
            this.pnlUserName.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvwSylelorTree
            // 
            this.tvwSylelorTree.AllowDrop = true;
            this.tvwSylelorTree.BackColor = System.Drawing.Color.White;
            this.tvwSylelorTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvwSylelorTree.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvwSylelorTree.Dock = System.Windows.Forms.DockStyle.Top;
            this.tvwSylelorTree.DragCursor = System.Windows.Forms.Cursors.IBeam;
            this.tvwSylelorTree.DragCursorType = ZaprTree.DragCursorType.Custom;
            this.tvwSylelorTree.DragImageIndex = 0;
            this.tvwSylelorTree.DragMode = System.Windows.Forms.DragDropEffects.Move;
            this.tvwSylelorTree.DragNodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvwSylelorTree.DragNodeOpacity = 0.3;
            this.tvwSylelorTree.DragOverNodeBackColor = System.Drawing.Color.DodgerBlue;
            this.tvwSylelorTree.DragOverNodeForeColor = System.Drawing.Color.Transparent;
            this.tvwSylelorTree.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvwSylelorTree.ForeColor = System.Drawing.Color.FromArgb(86, 86, 86);
            this.tvwSylelorTree.ItemHeight = 20;
            this.tvwSylelorTree.Location = new System.Drawing.Point(0, 132);
            this.tvwSylelorTree.Name = "tvwSylelorTree";
            this.tvwSylelorTree.ShowLines = false;
            this.tvwSylelorTree.Size = new System.Drawing.Size(219, 20);
            this.tvwSylelorTree.TabIndex = 1;
            // 
            // pnlLoginInfo
            // 
            this.pnlLoginInfo.AutoScroll = true;
            this.pnlLoginInfo.Controls.Add(this.lklblForgetPassword);
            this.pnlLoginInfo.Controls.Add(this.chbxAutoSignIn);
            this.pnlLoginInfo.Controls.Add(this.chbxSavePassword);
            this.pnlLoginInfo.Controls.Add(this.pnlPassword);
            this.pnlLoginInfo.Controls.Add(this.pnlUserName);
            this.pnlLoginInfo.Controls.Add(this.btnLogin);
            this.pnlLoginInfo.Controls.Add(this.lblName);
            this.pnlLoginInfo.Controls.Add(this.lklblRegister);
            this.pnlLoginInfo.Controls.Add(this.lblPassword);
            this.pnlLoginInfo.Controls.Add(this.lklblTellMeMore);
            this.pnlLoginInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLoginInfo.Location = new System.Drawing.Point(0, 152);
            this.pnlLoginInfo.Name = "pnlLoginInfo";
            this.pnlLoginInfo.Size = new System.Drawing.Size(219, 289);
            this.pnlLoginInfo.TabIndex = 2;
            // 
            // lklblForgetPassword
            // 
            this.lklblForgetPassword.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lklblForgetPassword.AutoSize = true;
            this.lklblForgetPassword.BackColor = System.Drawing.Color.Transparent;
            this.lklblForgetPassword.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklblForgetPassword.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lklblForgetPassword.LinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lklblForgetPassword.Location = new System.Drawing.Point(12, 186);
            this.lklblForgetPassword.Name = "lklblForgetPassword";
            this.lklblForgetPassword.Size = new System.Drawing.Size(116, 14);
            this.lklblForgetPassword.TabIndex = 7;
            this.lklblForgetPassword.TabStop = true;
            this.lklblForgetPassword.Text = "-Forgot password";
            this.lklblForgetPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblForgetPassword_LinkClicked);
            // 
            // chbxAutoSignIn
            // 
            this.chbxAutoSignIn.Active = true;
            this.chbxAutoSignIn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chbxAutoSignIn.Checked = false;
            this.chbxAutoSignIn.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxAutoSignIn.LabelText = "Sign me in automatically";
            this.chbxAutoSignIn.Location = new System.Drawing.Point(10, 155);
            this.chbxAutoSignIn.Name = "chbxAutoSignIn";
            this.chbxAutoSignIn.Size = new System.Drawing.Size(175, 31);
            this.chbxAutoSignIn.TabIndex = 6;
            // 
            // chbxSavePassword
            // 
            this.chbxSavePassword.Active = true;
            this.chbxSavePassword.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chbxSavePassword.Checked = false;
            this.chbxSavePassword.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxSavePassword.LabelText = "Save Password";
            this.chbxSavePassword.Location = new System.Drawing.Point(10, 131);
            this.chbxSavePassword.Name = "chbxSavePassword";
            this.chbxSavePassword.Size = new System.Drawing.Size(175, 31);
            this.chbxSavePassword.TabIndex = 5;
            // 
            // pnlPassword
            // 
            this.pnlPassword.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlPassword.BorderColor = System.Drawing.Color.FromArgb(102, 153, 204);
            this.pnlPassword.BorderWidth = 1;
            this.pnlPassword.Controls.Add(this.tbxPassword);
            this.pnlPassword.Location = new System.Drawing.Point(12, 68);
            this.pnlPassword.Name = "pnlPassword";
            this.pnlPassword.Size = new System.Drawing.Size(182, 23);
            this.pnlPassword.TabIndex = 3;
            // 
            // tbxPassword
            // 
            this.tbxPassword.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tbxPassword.BackColor = System.Drawing.Color.White;
            this.tbxPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbxPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxPassword.ForeColor = System.Drawing.Color.Black;
            this.tbxPassword.Location = new System.Drawing.Point(3, 5);
            this.tbxPassword.MaxLength = 20;
            this.tbxPassword.Name = "tbxPassword";
            this.tbxPassword.PasswordChar = '*';
            this.tbxPassword.Size = new System.Drawing.Size(176, 14);
            this.tbxPassword.TabIndex = 0;
            // 
            // pnlUserName
            // 
            this.pnlUserName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlUserName.BorderColor = System.Drawing.Color.FromArgb(102, 153, 204);
            this.pnlUserName.BorderWidth = 1;
            this.pnlUserName.Controls.Add(this.tbxName);
            this.pnlUserName.Location = new System.Drawing.Point(12, 29);
            this.pnlUserName.Name = "pnlUserName";
            this.pnlUserName.Size = new System.Drawing.Size(182, 23);
            this.pnlUserName.TabIndex = 1;
            // 
            // tbxName
            // 
            this.tbxName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tbxName.BackColor = System.Drawing.Color.White;
            this.tbxName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbxName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxName.ForeColor = System.Drawing.Color.Black;
            this.tbxName.Location = new System.Drawing.Point(3, 5);
            this.tbxName.MaxLength = 16;
            this.tbxName.Name = "tbxName";
            this.tbxName.Size = new System.Drawing.Size(176, 14);
            this.tbxName.TabIndex = 0;
            // 
            // btnLogin
            // 
            this.btnLogin.Active = true;
            this.btnLogin.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnLogin.BackColor = System.Drawing.Color.Transparent;
            this.btnLogin.ButtomName = MelroRen.RalvobexButtons.ZpImageButton.ButtonType.Login;
            this.btnLogin.Location = new System.Drawing.Point(57, 97);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(101, 28);
            this.btnLogin.TabIndex = 4;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(86, 86, 86);
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(65, 14);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "&Username:";
            // 
            // lklblRegister
            // 
            this.lklblRegister.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lklblRegister.AutoSize = true;
            this.lklblRegister.BackColor = System.Drawing.Color.Transparent;
            this.lklblRegister.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklblRegister.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lklblRegister.LinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lklblRegister.Location = new System.Drawing.Point(12, 205);
            this.lklblRegister.Name = "lklblRegister";
            this.lklblRegister.Size = new System.Drawing.Size(146, 14);
            this.lklblRegister.TabIndex = 8;
            this.lklblRegister.TabStop = true;
            this.lklblRegister.Text = "-Register new account";
            this.lklblRegister.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblRegister_LinkClicked);
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.ForeColor = System.Drawing.Color.FromArgb(86, 86, 86);
            this.lblPassword.Location = new System.Drawing.Point(12, 53);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(62, 14);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "&Password:";
            // 
            // lklblTellMeMore
            // 
            this.lklblTellMeMore.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lklblTellMeMore.AutoSize = true;
            this.lklblTellMeMore.BackColor = System.Drawing.Color.Transparent;
            this.lklblTellMeMore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklblTellMeMore.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lklblTellMeMore.LinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lklblTellMeMore.Location = new System.Drawing.Point(12, 224);
            this.lklblTellMeMore.Name = "lklblTellMeMore";
            this.lklblTellMeMore.Size = new System.Drawing.Size(161, 14);
            this.lklblTellMeMore.TabIndex = 9;
            this.lklblTellMeMore.TabStop = true;
            this.lklblTellMeMore.Text = "-Tell me more about Zapr";
            this.lklblTellMeMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblTellMeMore_LinkClicked);
            // 
            // pnlTop
            // 
            this.pnlTop.AutoScroll = true;
            this.pnlTop.AutoScrollMargin = new System.Drawing.Size(2, 0);
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.LogInMessage = "Offline, Please Log In";
            this.pnlTop.LoginStatus = ZaprUserControls.Global.Enums.LoginPanelStatus.Offline;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.SharingInformation = "Sharing 256 files and 16 folders...";
            this.pnlTop.Size = new System.Drawing.Size(219, 132);
            this.pnlTop.TabIndex = 0;
            this.pnlTop.TabStop = false;
            this.pnlTop.TitleMessage = "really simple sharing";
            this.pnlTop.UserName = "Message";
            this.pnlTop.WelcomeMessage = "Hi there! Welcome to Zapr Beta";
            // 
            // LoginPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.pnlLoginInfo);
            this.Controls.Add(this.tvwSylelorTree);
            this.Controls.Add(this.pnlTop);
            this.DoubleBuffered = true;
            this.Name = "LoginPanel";
            this.Size = new System.Drawing.Size(219, 446);
            this.pnlLoginInfo.ResumeLayout(false);
            this.pnlLoginInfo.PerformLayout();
            this.pnlPassword.ResumeLayout(false);
            this.pnlPassword.PerformLayout();
            this.pnlUserName.ResumeLayout(false);
            this.pnlUserName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox tbxPassword;
        private System.Windows.Forms.TextBox tbxName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.LinkLabel lklblRegister;
        private System.Windows.Forms.LinkLabel lklblTellMeMore;
        private System.Windows.Forms.LinkLabel lklblForgetPassword;
        private System.Windows.Forms.Label lblPassword;
        private MelroRen.ZaprPanels.PanelHeader.PanelTop pnlTop;
        private ZaprTree.ZpTreeView tvwSylelorTree;
        private ZaprLoginPanel pnlLoginInfo;
        private MelroRen.RalvobexButtons.ZpImageButton btnLogin;
        private MelroRen.General.BorderPanel pnlUserName;
        private MelroRen.General.BorderPanel pnlPassword;
        private MelroRen.RalvobexCheckBox.ZpCheckBox chbxAutoSignIn;
        private MelroRen.RalvobexCheckBox.ZpCheckBox chbxSavePassword;
    }
}
