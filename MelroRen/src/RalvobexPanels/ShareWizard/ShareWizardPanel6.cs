using System.Windows.Forms;

namespace MelroRen.RalvobexPanels.ShareWizard
{
    /// <summary>Wizard step 6: the addresses that were notified.</summary>
    public class ShareWizardPanel6 : ShareWizardPage
    {
        private readonly TextBox tbxEmails;

        public ShareWizardPanel6() : base("A notification was sent to")
        {
            tbxEmails = AddTextBox(62, 90, true);
            // This step only shows the result; the text is filled through EmailsConfirmed, not by
            // the user.
            tbxEmails.ReadOnly = true;
        }

        public string EmailsConfirmed
        {
            get { return tbxEmails.Text; }
            set { tbxEmails.Text = value; }
        }
    }
}
