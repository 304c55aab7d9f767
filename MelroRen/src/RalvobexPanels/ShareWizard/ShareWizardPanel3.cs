using System.Windows.Forms;

namespace MelroRen.RalvobexPanels.ShareWizard
{
    /// <summary>Wizard step 3: the link that was made, and the question whether to notify.</summary>
    public class ShareWizardPanel3 : ShareWizardPage
    {
        private readonly TextBox tbxURL;

        public ShareWizardPanel3() : base("Your link is ready. Do you want to tell your contacts about it?")
        {
            tbxURL = AddTextBox(62, 21, false);
            tbxURL.ReadOnly = true;
        }

        public string LinkURL
        {
            get { return tbxURL.Text; }
            set { tbxURL.Text = value; }
        }
    }
}
