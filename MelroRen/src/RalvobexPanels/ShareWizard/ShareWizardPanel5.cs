using System.Windows.Forms;

namespace MelroRen.RalvobexPanels.ShareWizard
{
    /// <summary>Wizard step 5: a personal message sent with the notification.</summary>
    public class ShareWizardPanel5 : ShareWizardPage
    {
        private readonly TextBox tbxMessage;

        public ShareWizardPanel5() : base("Add a personal message")
        {
            tbxMessage = AddTextBox(62, 90, true);
        }

        /// <summary>
        /// Hands out the control itself, not just its text.
        /// </summary>
        public TextBox TextBoxPersonalMessage
        {
            get { return tbxMessage; }
        }

        public string PersonalMessage
        {
            // The message is returned as typed, without trimming.
            get { return tbxMessage.Text; }
            set { tbxMessage.Text = value; }
        }
    }
}
