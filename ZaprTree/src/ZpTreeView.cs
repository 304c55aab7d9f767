using System.Drawing;
using System.Windows.Forms;

namespace ZaprTree
{
    /// <summary>
    /// The contact tree: one ZgNode a contact, shown online or offline, that takes files dropped
    /// on a node and hands them on through FilesDropped.
    /// </summary>
    public class ZpTreeView : TreeView
    {
        public delegate void FilesDroppedHandler(string[] files, ZgNode targetNode);
        public event FilesDroppedHandler FilesDropped;

        public Cursor DragCursor { get; set; }
        public DragCursorType DragCursorType { get; set; }
        public int DragImageIndex { get; set; }
        public DragDropEffects DragMode { get; set; }
        public Font DragNodeFont { get; set; }
        public double DragNodeOpacity { get; set; }
        public Color DragOverNodeBackColor { get; set; }
        public Color DragOverNodeForeColor { get; set; }

        /// <summary>Set when a contact's state changed and the tree is to be repainted.</summary>
        public bool UpdateNeeded { get; set; }

        /// <summary>The node of that identifier, or null.</summary>
        public ZgNode FindNode(string identifier)
        {
            foreach (TreeNode node in Nodes)
            {
                ZgNode zgNode = node as ZgNode;
                if (zgNode != null && string.Equals(zgNode.Identifier, identifier, System.StringComparison.OrdinalIgnoreCase))
                {
                    return zgNode;
                }
            }
            return null;
        }

        /// <summary>Shows the node of that identifier online or offline, adding it when it is new.</summary>
        public void UpdateNodes(string identifier, string displayName, Enums.NodeType nodeType, bool isOnline, bool isRegistered, int secureLevel)
        {
            ZgNode node = FindNode(identifier);
            if (node == null)
            {
                node = new ZgNode(identifier, displayName, nodeType);
                Nodes.Add(node);
            }
            node.Text = displayName;
            node.IsOnline = isOnline;
            node.IsRegistered = isRegistered;
            node.SecureLevel = secureLevel;
            UpdateNeeded = false;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            bool onNode = drgevent.Data.GetDataPresent(DataFormats.FileDrop) && NodeAt(drgevent) != null;
            drgevent.Effect = onNode ? DragDropEffects.Copy : DragDropEffects.None;
            base.OnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            ZgNode node = NodeAt(drgevent);
            string[] files = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
            if (node != null && files != null && FilesDropped != null)
            {
                FilesDropped(files, node);
            }
            base.OnDragDrop(drgevent);
        }

        private ZgNode NodeAt(DragEventArgs drgevent)
        {
            return GetNodeAt(PointToClient(new Point(drgevent.X, drgevent.Y))) as ZgNode;
        }
    }
}
