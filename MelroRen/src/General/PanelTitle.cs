using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace MelroRen.General
{
    /// <summary>
    /// The title bar of a panel: a mark for its kind, the title, what is shared, a description and
    /// a Help link that opens HelpLink.
    /// </summary>
    public class PanelTitle : UserControl
    {
        public enum IamgeType { Arrow, Mail }

        private readonly Label lblImage = new Label();
        private readonly Label lblTitle = new Label();
        private readonly Label lblShareInfo = new Label();
        private readonly Label lblDescription = new Label();
        private readonly LinkLabel lklblHelp = new LinkLabel();
        private IamgeType _TitleImageType;

        public PanelTitle()
        {
            // The panel gets the designers' size before its right-anchored parts are added.
            Size = new Size(450, 49);
            BackColor = Color.White;
            lblImage.SetBounds(6, 6, 24, 24);
            lblImage.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            lblImage.ForeColor = Color.FromArgb(255, 51, 0);
            lblTitle.SetBounds(34, 6, 200, 24);
            lblTitle.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            lblTitle.ForeColor = Color.FromArgb(102, 102, 102);
            lblShareInfo.SetBounds(240, 10, 150, 18);
            lblShareInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblDescription.SetBounds(34, 30, 300, 16);
            lklblHelp.SetBounds(400, 10, 40, 18);
            lklblHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lklblHelp.Text = "Help";
            lklblHelp.LinkClicked += delegate { Process.Start(HelpLink); };
            Controls.AddRange(new Control[] { lblImage, lblTitle, lblShareInfo, lblDescription, lklblHelp });
            TitleImageType = IamgeType.Arrow;
        }

        public string TitleName
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public IamgeType TitleImageType
        {
            get { return _TitleImageType; }
            set { _TitleImageType = value; lblImage.Text = value == IamgeType.Mail ? "@" : ">"; }
        }

        public string HelpLink { get; set; }

        public bool ShowLink
        {
            get { return lklblHelp.Visible; }
            set { lklblHelp.Visible = value; }
        }

        public string ShareInfo
        {
            get { return lblShareInfo.Text; }
            set { lblShareInfo.Text = value; }
        }

        public string Description
        {
            get { return lblDescription.Text; }
            set { lblDescription.Text = value; }
        }

        /// <summary>The web site's address, which help links are relative to.</summary>
        public string RalvobexURL { get; set; }
    }
}
