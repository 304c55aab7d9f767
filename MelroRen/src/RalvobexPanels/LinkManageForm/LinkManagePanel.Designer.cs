namespace MelroRen.RalvobexPanels.LinkManageForm
{
    public partial class LinkManagePanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            this.lvShares = new MelroRen.General.ZaprListViews.SharingListView (this.components);
            this.chFileName = new System.Windows.Forms.ColumnHeader ();
            this.chTitle = new System.Windows.Forms.ColumnHeader ();
            this.chDateModified = new System.Windows.Forms.ColumnHeader ();
            this.chSize = new System.Windows.Forms.ColumnHeader ();
            this.ctlbarShars = new MelroRen.RalvobexPanels.LinkManageForm.ControlBars.ControlBar ();
            this.pnlTop = new MelroRen.General.FlickerFreePanel (this.components);
            this.lblDescription = new System.Windows.Forms.Label ();
            this.pnlRightGap = new MelroRen.General.FlickerFreePanel (this.components);
            this.pnlLeftGap = new MelroRen.General.FlickerFreePanel (this.components);
            this.pnlTitle = new MelroRen.General.PanelTitle ();
            this.pnlTop.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // lvShares
            //
            this.lvShares.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.lvShares.BackColor = System.Drawing.Color.White;
            System.Windows.Forms.ColumnHeader[] __columns;
            __columns = new System.Windows.Forms.ColumnHeader[] {
            this.chFileName,
            this.chTitle,
            this.chDateModified,
            this.chSize};

            this.lvShares.Columns.AddRange(__columns);

            this.lvShares.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvShares.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte (0));
            this.lvShares.FullRowSelect = true;
            this.lvShares.Location = new System.Drawing.Point (10, 110);
            this.lvShares.Name = "lvShares";
            this.lvShares.Size = new System.Drawing.Size (419, 240);
            this.lvShares.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvShares.TabIndex = 1;
            this.lvShares.UseCompatibleStateImageBehavior = false;
            this.lvShares.View = System.Windows.Forms.View.Details;
            this.lvShares.SelectedIndexChanged += new System.EventHandler (this.lvShares_SelectedIndexChanged);
            // 
            // chFileName
            //
            this.chFileName.Text = "File Name";
            this.chFileName.Width = 136;
            // 
            // chTitle
            //
            this.chTitle.Text = "Title";
            this.chTitle.Width = 111;
            // 
            // chDateModified
            //
            this.chDateModified.Text = "Date Modified";
            this.chDateModified.Width = 104;
            // 
            // chSize
            //
            this.chSize.Text = "Size";
            // 
            // ctlbarShars
            //
            this.ctlbarShars.BackColor = System.Drawing.Color.Transparent;
            this.ctlbarShars.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctlbarShars.Location = new System.Drawing.Point (10, 87);
            this.ctlbarShars.Name = "ctlbarShars";
            this.ctlbarShars.Size = new System.Drawing.Size (419, 23);
            this.ctlbarShars.TabIndex = 0;
            // 
            // pnlTop
            //
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.Controls.Add (this.lblDescription);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point (10, 41);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size (419, 46);
            this.pnlTop.TabIndex = 4;
            // 
            // lblDescription
            //
            this.lblDescription.Font = new System.Drawing.Font ("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte (0));
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb (((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.lblDescription.Location = new System.Drawing.Point (22, 2);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size (391, 44);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "This is a list of links you have created. You can edit, delete or" +
                " email notifications to those you have shared with.";
            // 
            // pnlRightGap
            //
            this.pnlRightGap.BackColor = System.Drawing.Color.Transparent;
            this.pnlRightGap.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRightGap.ForeColor = System.Drawing.Color.FromArgb (((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.pnlRightGap.Location = new System.Drawing.Point (429, 41);
            this.pnlRightGap.Name = "pnlRightGap";
            this.pnlRightGap.Size = new System.Drawing.Size (10, 309);
            this.pnlRightGap.TabIndex = 3;
            // 
            // pnlLeftGap
            //
            this.pnlLeftGap.BackColor = System.Drawing.Color.Transparent;
            this.pnlLeftGap.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftGap.Location = new System.Drawing.Point (0, 41);
            this.pnlLeftGap.Name = "pnlLeftGap";
            this.pnlLeftGap.Size = new System.Drawing.Size (10, 309);
            this.pnlLeftGap.TabIndex = 2;
            // 
            // pnlTitle
            //
            this.pnlTitle.Description = "";
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.HelpLink = "http://www.sharing-help.example/help/my_shared_stuff.aspx";
            this.pnlTitle.Location = new System.Drawing.Point (0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.ShareInfo = "10 files and 16 folders";
            this.pnlTitle.ShowLink = true;
            this.pnlTitle.Size = new System.Drawing.Size (439, 41);
            this.pnlTitle.TabIndex = 16;
            this.pnlTitle.TitleImageType = MelroRen.General.PanelTitle.IamgeType.Arrow;
            this.pnlTitle.TitleName = "Sharing";
            // 
            // LinkManagePanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add (this.lvShares);
            this.Controls.Add (this.ctlbarShars);
            this.Controls.Add (this.pnlTop);
            this.Controls.Add (this.pnlRightGap);
            this.Controls.Add (this.pnlLeftGap);
            this.Controls.Add (this.pnlTitle);
            this.Name = "LinkManagePanel";
            this.Size = new System.Drawing.Size (439, 350);
            this.pnlTop.ResumeLayout (false);
            this.ResumeLayout (false);
        }

        private MelroRen.RalvobexPanels.LinkManageForm.ControlBars.ControlBar ctlbarShars;
        private System.Windows.Forms.ColumnHeader chFileName;
        private System.Windows.Forms.ColumnHeader chTitle;
        private System.Windows.Forms.ColumnHeader chDateModified;
        private System.Windows.Forms.ColumnHeader chSize;
        private MelroRen.General.ZaprListViews.SharingListView lvShares;
        private MelroRen.General.FlickerFreePanel pnlLeftGap;
        private MelroRen.General.FlickerFreePanel pnlRightGap;
        private MelroRen.General.FlickerFreePanel pnlTop;
        private System.Windows.Forms.Label lblDescription;
        private MelroRen.General.PanelTitle pnlTitle;
    }
}
