/*
 * Hosts a list of link rows. AddLink wraps each ObjectLink in a LinkInfoPanel docked at the top of
 * the scrolling body panel, subscribes to the row's delete and content events, and advances a
 * running tab counter. Content changes are passed straight up through ContentChanged. A delete on
 * a link with a database key is handed to the owner through DeleteLinkOccured. A link without a
 * key is removed and disposed here.
 */
using System.Windows.Forms;
using MelroRen.RalvobexPanels.AdvanceShare.LinkPanel.Header;
using Sylelor.ContentSharing.Common.Objects;
using MelroRen.RalvobexPanels.AdvanceShare.LinkPanel.LinkInfoPanel;

namespace MelroRen.RalvobexPanels.AdvanceShare.LinkPanel
{
    public partial class AdvancedAddLinkPanel : UserControl
    {
        #region Declaration

        public delegate void DeleteDBLinkEventHandler(int linkID, object sender);
        public event DeleteDBLinkEventHandler DeleteLinkOccured;

        /// <summary>
        /// Running offset given to each new row, growing by 5 per AddLink. Nothing here resets it,
        /// so the first row gets 0, the second 5 and the third 10.
        /// </summary>
        public int tstop = 0;
        
        /// <summary>
        /// Base tab index given to every row together with tstop. TabStartIndex reads and writes
        /// this same field.
        /// </summary>
        public int starttabindex = 5000;

        public event LinkInfoPanel.LinkInfoPanel.ContentChangedEventHandler ContentChanged;
        
        #endregion

        public AdvancedAddLinkPanel()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #region Properties

        public int TabStartIndex
        {
            set { starttabindex = value; }
            get { return starttabindex; }
        }
        #endregion

        #region Event Handler

        void m_LinkInfoPanel_DeleteButtonClicked(object sender)
        {
            LinkInfoPanel.LinkInfoPanel l = (LinkInfoPanel.LinkInfoPanel)sender;
            
            // -1 marks a link with no database key. A keyed link is only reported and its row
            // stays in place, so with no subscriber the delete has no effect.
            if (l.LinkInfo.LocalDBKey != -1)
            {
                if(DeleteLinkOccured != null)
                    this.DeleteLinkOccured(l.LinkInfo.LocalDBKey, sender);
            }
            else
            {
                this.pnlBody.Controls.Remove(l);
                l.Dispose();
            }
        }
        #endregion
        #region Public Method

        public Control.ControlCollection LinkControls 
        {
            get
            {
                return this.pnlBody.Controls;
            }
        }

        public HeaderPanel PanelHeader
        {
            get
            {
                return this.pnlHeader;
            }
        }
        public void AddLink(ObjectLink linkInfo)
        {
            LinkInfoPanel.LinkInfoPanel linkInfoPanel = new LinkInfoPanel.LinkInfoPanel(linkInfo, tstop, starttabindex);
            
            linkInfoPanel.Dock = DockStyle.Top;
            
            // Naming the row by FileHashCode lets it be looked up by key in LinkControls.
            linkInfoPanel.Name = linkInfo.FileHashCode;

            linkInfoPanel.DeleteButtonClicked += new LinkInfoPanel.LinkInfoPanel.DeleteLinkEventHandler(m_LinkInfoPanel_DeleteButtonClicked);

            linkInfoPanel.ContentChanged += new LinkInfoPanel.LinkInfoPanel.ContentChangedEventHandler(m_LinkInfoPanel_ContentChanged);

            pnlBody.Controls.Add(linkInfoPanel);
            
            tstop += 5;
        }


        /// <summary>
        /// Forwards the row as sender. Does nothing when ContentChanged has no subscribers.
        /// </summary>
        void m_LinkInfoPanel_ContentChanged(object sender)
        {
            if (ContentChanged != null)
                ContentChanged(sender);
        }
        #endregion
    }
}
