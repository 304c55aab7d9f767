/*
 * Shows a details list of shared items under a title panel and description, with a control bar
 * whose buttons follow the selection: any selected row enables them and an empty selection
 * disables them. The share info and help link pass straight through to the title panel. The list
 * and the bar are exposed so other code can fill and handle them.
 */
using System;
using MelroRen.General;

namespace MelroRen.RalvobexPanels.LinkManageForm
{
    public partial class LinkManagePanel : System.Windows.Forms.UserControl
    {
        public LinkManagePanel ()
        {
            InitializeComponent ();

            // Double buffering, with all painting done in WM_PAINT, cuts flicker on repaint.
            this.SetStyle (System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.SetStyle (System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle (System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
        }

        public string ShareInfo
        {
            set
            {
                pnlTitle.ShareInfo = value;
            }

            get
            {
                return pnlTitle.ShareInfo;
            }
        }

        public string HelpLink
        {
            set
            {
                pnlTitle.HelpLink = value;
            }

            get
            {
                return pnlTitle.HelpLink;
            }
        }

        /// <summary>
        /// Typed as the base ListView, so callers don't see members that only the sharing list has.
        /// </summary>
        public System.Windows.Forms.ListView ListViewShares
        {
            get
            {
                return lvShares;
            }
        }

        public ControlBars.ControlBar ToolBarLinks
        {
            get
            {
                return ctlbarShars;
            }
        }

        private void lvShares_SelectedIndexChanged (object sender, EventArgs e)
        {
            // Runs on every selection change, so a selection of several rows also enables the
            // buttons.
            if(lvShares.SelectedItems.Count > 0)
                EnableButtons ();
            else
                DisableButtons ();
        }

        private void EnableButtons ()
        {
            ctlbarShars.EnableButtons ();
        }

        private void DisableButtons ()
        {
            ctlbarShars.DisableButtons ();
        }
    }
}
