using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelroRen.RalvobexButtons;
using Sylelor.ContentSharing.Common.Objects;

namespace MelroRen.RalvobexPanels.AdvanceShare.LinkPanel.LinkInfoPanel
{
    /// <summary>
    /// One editable link row: title, comment, permission, its URL and a delete button. Edits go
    /// into LinkInfo and raise ContentChanged; the button raises DeleteButtonClicked.
    /// </summary>
    public class LinkInfoPanel : UserControl
    {
        public delegate void ContentChangedEventHandler(object sender);
        public delegate void DeleteLinkEventHandler(object sender);
        public event ContentChangedEventHandler ContentChanged;
        public event DeleteLinkEventHandler DeleteButtonClicked;

        private readonly ObjectLink _LinkInfo;
        private readonly TextBox tbxTitle = new TextBox();
        private readonly TextBox tbxComment = new TextBox();
        private readonly ComboBox cmbSecurity = new ComboBox();
        private readonly TextBox tbxURL = new TextBox();
        private readonly ZpImageButton btnDelete = new ZpImageButton();

        public LinkInfoPanel(ObjectLink linkInfo, int tabStop, int startTabIndex)
        {
            _LinkInfo = linkInfo;
            Height = 30;
            BackColor = Color.Transparent;
            tbxTitle.Text = linkInfo.DisplayName == null || linkInfo.DisplayName == "(null)" ? Path.GetFileName(linkInfo.LocalPath) : linkInfo.DisplayName;
            tbxComment.Text = linkInfo.Comment == "(null)" ? "" : linkInfo.Comment;
            cmbSecurity.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSecurity.Items.AddRange(Enum.GetNames(typeof(ObjectLink.SecurityType)));
            cmbSecurity.SelectedIndex = (int)linkInfo.Security;
            tbxURL.Text = linkInfo.URL;
            tbxURL.ReadOnly = true;
            btnDelete.ButtomName = ZpImageButton.ButtonType.DeleteLink;

            Control[] row = { tbxTitle, tbxComment, cmbSecurity, tbxURL, btnDelete };
            int[] widths = { 115, 115, 85, 120, 0 };
            int left = 5;
            for (int i = 0; i < row.Length; i++)
            {
                row[i].Location = new Point(left, 4);
                if (widths[i] > 0) row[i].Width = widths[i];
                row[i].TabIndex = startTabIndex + tabStop + i;
                left += row[i].Width + 5;
                Controls.Add(row[i]);
            }

            tbxTitle.TextChanged += delegate { _LinkInfo.DisplayName = tbxTitle.Text; Changed(); };
            tbxComment.TextChanged += delegate { _LinkInfo.Comment = tbxComment.Text; Changed(); };
            cmbSecurity.SelectedIndexChanged += delegate { _LinkInfo.Security = (ObjectLink.SecurityType)cmbSecurity.SelectedIndex; Changed(); };
            btnDelete.Click += delegate { if (DeleteButtonClicked != null) DeleteButtonClicked(this); };
        }

        public ObjectLink LinkInfo
        {
            get { return _LinkInfo; }
        }

        private void Changed()
        {
            if (ContentChanged != null) ContentChanged(this);
        }
    }
}
