using System.Drawing;
using System.Windows.Forms;

namespace MelroRen.RalvobexPanels.AdvanceShare.LinkPanel.Header
{
    /// <summary>The captions above the link rows of the advanced share panel.</summary>
    public class HeaderPanel : UserControl
    {
        public HeaderPanel()
        {
            BackColor = Color.FromArgb(239, 239, 239);
            string[] captions = { "Title", "Comment", "Permission", "Link" };
            int[] lefts = { 10, 130, 250, 340 };
            for (int i = 0; i < captions.Length; i++)
            {
                Label caption = new Label();
                caption.Text = captions[i];
                caption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
                caption.ForeColor = Color.FromArgb(85, 85, 85);
                caption.SetBounds(lefts[i], 10, 110, 16);
                Controls.Add(caption);
            }
        }
    }
}
