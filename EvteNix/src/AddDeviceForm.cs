using System;
using System.Drawing;
using System.Windows.Forms;
using EvteNix.Global;
using Sylelor.ContentSharing.Common;

namespace EvteNix
{
    /// <summary>
    /// Asks for a name for this device at its first sign-in and registers the device with the web
    /// service under it; OK only once the service has given the device its ID.
    /// </summary>
    public class AddDeviceForm : Form
    {
        private readonly TextBox tbxDeviceName = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();
        private readonly int _ZWSUserRecordID;
        private readonly int _DeviceID;
        private readonly UserInstanceInfo _UserInfo;

        public AddDeviceForm(string userName, int zwsUserRecordID, int deviceID, UserInstanceInfo userInfo)
        {
            _ZWSUserRecordID = zwsUserRecordID;
            _DeviceID = deviceID;
            _UserInfo = userInfo;
            Text = "New device";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 100);
            Label label = new Label { Text = "Welcome " + userName + ". Give this computer a name:", Bounds = new Rectangle(12, 12, 276, 18) };
            tbxDeviceName.Bounds = new Rectangle(12, 34, 276, 20);
            // MaxLength limits typing only, so the default taken from the machine name is cut to
            // the same 12 characters. A 15-character machine name keeps its first 12.
            tbxDeviceName.MaxLength = 12;
            tbxDeviceName.Text = Environment.MachineName.Length > 12 ? Environment.MachineName.Substring(0, 12) : Environment.MachineName;
            btnOK.Text = "OK";
            btnOK.Bounds = new Rectangle(132, 66, 75, 24);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = "Cancel";
            btnCancel.Bounds = new Rectangle(213, 66, 75, 24);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label, tbxDeviceName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = tbxDeviceName.Text.Trim();
            // A blank or all-space name leaves the dialog open and makes no service call.
            if (name.Length == 0)
            {
                return;
            }
            // In relay mode the service is given the relay address; otherwise it gets the local
            // server address.
            string address = _UserInfo.IsRCSMode ? _UserInfo.RCSAddress : _UserInfo.PrivateIPAddress;
            int deviceID = SingleInstance.GetZWSInstance().UpdateDeviceName(_ZWSUserRecordID, _DeviceID, name, _UserInfo.PublicIPAddress, address, ZaprSettings.GetVersionNumber());
            // An ID below 1 means the service gave no device ID. Abort closes the dialog and
            // nothing is saved.
            if (deviceID < 1)
            {
                DialogResult = DialogResult.Abort;
                return;
            }
            // Settings are saved only once a valid ID exists, and before the shell is given the
            // new name.
            ZaprSettings settings = ZaprSettings.GetInstance();
            settings.DeviceID = deviceID;
            settings.DeviceFriendlyName = name;
            lock (settings)
            {
                settings.Serialize();
            }
            SingleInstance.GetAppShell().SetPropertyValue(Library.SylelorUserDeviceName, name);
            DialogResult = DialogResult.OK;
        }
    }
}
