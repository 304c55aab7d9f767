using System.Windows.Forms;
using MelroRen.RalvobexButtons;

namespace MelroRen.RalvobexPanels.ShareWizard
{
    /// <summary>Wizard step 1: the file or folder to share, typed or picked with Browse.</summary>
    public class ShareWizardPanel1 : ShareWizardPage
    {
        private readonly TextBox tbxFilePath;
        private readonly ZpNormalButton btnBrowse = new ZpNormalButton();

        public ShareWizardPanel1() : base("Choose the file you want to share")
        {
            tbxFilePath = AddTextBox(62, 21, false);
            btnBrowse.Text = "Browse...";
            btnBrowse.SetBounds(293, 100, 116, 23);
            btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowse.Click += delegate
            {
                // The dialog is disposed once closed; cancelling leaves whatever path was already
                // typed.
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK) tbxFilePath.Text = dialog.FileName;
                }
            };
            pnlBody.Controls.Add(btnBrowse);
        }

        public string FilePath
        {
            // Surrounding spaces are trimmed, so a box holding only spaces reads as an empty
            // string.
            get { return tbxFilePath.Text.Trim(); }
        }
    }
}
