using System.Drawing;
using System.Windows.Forms;
using MelroRen.General;

namespace MelroRen.RalvobexPanels.ShareWizard
{
    /// <summary>
    /// A step of the share wizard as ShareWizardPanel4 lays it out: a bordered gradient body with
    /// a bold title line, and the step's own controls below it.
    /// </summary>
    public class ShareWizardPage : UserControl
    {
        protected readonly RalvobexPanel pnlBody = new RalvobexPanel();
        protected readonly Label lblBodyTitle = new Label();

        protected ShareWizardPage(string title)
        {
            pnlBody.BackColor = Color.FromArgb(255, 255, 232);
            pnlBody.BackColor2 = Color.White;
            pnlBody.BorderColor = Color.FromArgb(255, 51, 0);
            pnlBody.BorderWidth = 2;
            pnlBody.Curvature = 13;
            pnlBody.GradientMode = LinearGradientMode.Vertical;
            pnlBody.Dock = DockStyle.Fill;
            lblBodyTitle.Font = new Font("Tahoma", 10.25F, FontStyle.Bold);
            lblBodyTitle.ForeColor = Color.FromArgb(102, 102, 102);
            lblBodyTitle.BackColor = Color.Transparent;
            lblBodyTitle.SetBounds(14, 18, 395, 41);
            lblBodyTitle.Text = title;
            pnlBody.Controls.Add(lblBodyTitle);
            Controls.Add(pnlBody);
            Size = new Size(421, 191);
        }

        /// <summary>A text box of the page, placed under the title.</summary>
        protected TextBox AddTextBox(int top, int height, bool multiline)
        {
            TextBox textBox = new TextBox();
            textBox.Font = new Font("Tahoma", 8.25F);
            textBox.ForeColor = Color.FromArgb(85, 85, 85);
            textBox.Multiline = multiline;
            if (multiline) textBox.ScrollBars = ScrollBars.Vertical;
            textBox.SetBounds(13, top, 396, height);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnlBody.Controls.Add(textBox);
            return textBox;
        }
    }
}
