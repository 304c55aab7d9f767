using System.Windows.Forms;

namespace MelroRen.RalvobexPanels.ShareWizard
{
    /// <summary>Wizard step 2: the title and description of the link.</summary>
    public class ShareWizardPanel2 : ShareWizardPage
    {
        private readonly TextBox tbxTitle;
        private readonly TextBox tbxDescription;

        public ShareWizardPanel2() : base("Give it a title and a description")
        {
            tbxTitle = AddTextBox(62, 21, false);
            tbxDescription = AddTextBox(92, 60, true);
        }

        /// <summary>
        /// Hands out the control itself, not just its text, for callers that need the box.
        /// </summary>
        public TextBox TextBoxTitle
        {
            get { return tbxTitle; }
        }

        public string LinkTitle
        {
            // Unlike FilePath on step 1, the title is returned as typed, without trimming.
            get { return tbxTitle.Text; }
            set { tbxTitle.Text = value; }
        }

        public string LinkDescription
        {
            get { return tbxDescription.Text; }
            set { tbxDescription.Text = value; }
        }
    }
}
