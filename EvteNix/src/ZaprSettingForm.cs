/*
 * Shows a read-only list of the current application settings and the user's relay address in a
 * docked list box. All values are read once, when the form loads, from the shared ZaprSettings and
 * UserInstanceInfo instances, so this form does not show later changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sylelor.ContentSharing;
using Sylelor.ContentSharing.Common;


namespace EvteNix
{
    /// <summary>
    /// Summary description for ZaprSettingForm.
    /// </summary>
    public class ZaprSettingForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lstbxSetting;
        /// <summary>
        /// Releases the designer component container only when disposing from code, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstbxSetting = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lstbxSetting
            // 
            this.lstbxSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstbxSetting.FormattingEnabled = true;
            this.lstbxSetting.Location = new System.Drawing.Point(0, 0);
            this.lstbxSetting.Name = "lstbxSetting";
            this.lstbxSetting.Size = new System.Drawing.Size(284, 277);
            this.lstbxSetting.TabIndex = 0;
            // 
            // ZaprSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 279);
            this.Controls.Add(this.lstbxSetting);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZaprSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "View Setting ";
            this.Load += new System.EventHandler(this.ZaprSettingForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        public ZaprSettingForm()
        {
            InitializeComponent();
        }

        private void ZaprSettingForm_Load(object sender, EventArgs e)
        {
            lstbxSetting.Items.Add("Device ID: " + ZaprSettings.GetInstance().DeviceID.ToString());
            
            // A null path is listed as the text "null" rather than as an empty entry.
            if (ZaprSettings.GetInstance().LocalDBPath != null)
            {
                lstbxSetting.Items.Add("Local DB Path: " + ZaprSettings.GetInstance().LocalDBPath);
            }
            else
            {
                lstbxSetting.Items.Add("Local DB Path: null");
            }
            
            lstbxSetting.Items.Add("Device Friendly Name: " + ZaprSettings.GetInstance().DeviceFriendlyName);
            lstbxSetting.Items.Add("Port Number: " + ZaprSettings.GetInstance().PortNumber.ToString());
            lstbxSetting.Items.Add("RCS Mode: " + ZaprSettings.GetInstance().IsRCSMode.ToString());
            lstbxSetting.Items.Add("Version: " + ZaprSettings.GetInstance().VersionNumber);

            lstbxSetting.Items.Add("ZWS Location: " + ZaprSettings.GetInstance().ZWSLocation);

            // The relay address line is left out entirely when no address is set.
            if (Global.UserInstanceInfo.GetUserInstanceInfo().RCSAddress !=null)
            {
                lstbxSetting.Items.Add("RCS IPAddress: " + Global.UserInstanceInfo.GetUserInstanceInfo().RCSAddress);
            }

        }

    }
}
