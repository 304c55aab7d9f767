using MelroRen.General;

namespace MelroRen.RalvobexPanels.AdvanceShare.LinkPanel
{
    partial class AdvancedAddLinkPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.pnlTopBound = new MelroRen.General.FlickerFreePanel(this.components);
            this.pnlHeader = new MelroRen.RalvobexPanels.AdvanceShare.LinkPanel.Header.HeaderPanel();
            this.pnlRightBound = new MelroRen.General.FlickerFreePanel(this.components);
            this.pnlLeftBound = new MelroRen.General.FlickerFreePanel(this.components);
            this.SuspendLayout();
            //
            // pnlBody
            //
            this.pnlBody.AutoScroll = true;
            this.pnlBody.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (251)))), ((int) (((byte) (240)))));
            this.pnlBody.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (251)))), ((int) (((byte) (240)))));
            this.pnlBody.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (153)))), ((int) (((byte) (153)))), ((int) (((byte) (153)))));
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (85)))), ((int) (((byte) (85)))), ((int) (((byte) (85)))));
            this.pnlBody.Location = new System.Drawing.Point(10, 44);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(485, 326);
            this.pnlBody.TabIndex = 9;
            //
            // pnlTopBound
            //
            this.pnlTopBound.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (251)))), ((int) (((byte) (240)))));
            this.pnlTopBound.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopBound.Location = new System.Drawing.Point(0, 34);
            this.pnlTopBound.Name = "pnlTopBound";
            this.pnlTopBound.Size = new System.Drawing.Size(505, 10);
            this.pnlTopBound.TabIndex = 6;
            //
            // pnlHeader
            //
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(505, 34);
            this.pnlHeader.TabIndex = 1;
            //
            // pnlRightBound
            //
            this.pnlRightBound.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (251)))), ((int) (((byte) (240)))));
            this.pnlRightBound.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRightBound.Location = new System.Drawing.Point(495, 44);
            this.pnlRightBound.Name = "pnlRightBound";
            this.pnlRightBound.Size = new System.Drawing.Size(10, 326);
            this.pnlRightBound.TabIndex = 10;
            //
            // pnlLeftBound
            //
            this.pnlLeftBound.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (251)))), ((int) (((byte) (240)))));
            this.pnlLeftBound.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftBound.Location = new System.Drawing.Point(0, 44);
            this.pnlLeftBound.Name = "pnlLeftBound";
            this.pnlLeftBound.Size = new System.Drawing.Size(10, 326);
            this.pnlLeftBound.TabIndex = 11;
            //
            // AdvancedAddLinkPanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlLeftBound);
            this.Controls.Add(this.pnlRightBound);
            this.Controls.Add(this.pnlTopBound);
            this.Controls.Add(this.pnlHeader);
            this.Name = "AdvancedAddLinkPanel";
            this.Size = new System.Drawing.Size(505, 370);
            this.ResumeLayout(false);
        }

        #endregion

        private MelroRen.RalvobexPanels.AdvanceShare.LinkPanel.Header.HeaderPanel pnlHeader;
        private MelroRen.General.FlickerFreePanel pnlTopBound;
        private MelroRen.General.RalvobexPanel pnlBody;
        private MelroRen.General.FlickerFreePanel pnlRightBound;
        private MelroRen.General.FlickerFreePanel pnlLeftBound;
    }
}
