using System.Drawing;
using System.Windows.Forms;

namespace ZaprTree
{
    /// <summary>A node of the contact tree: a contact known by its identifier (its e-mail address).</summary>
    public class ZgNode : TreeNode
    {
        /// <summary>
        /// Online state lives only in the text colour: any other ForeColor, including the default,
        /// reads as offline.
        /// </summary>
        public static readonly Color OnlineColor = Color.FromArgb(0, 128, 0);
        public static readonly Color OfflineColor = Color.Gray;

        public ZgNode(string identifier, string displayName, Enums.NodeType nodeType) : base(displayName)
        {
            Identifier = identifier;
            NodeType = nodeType;
        }

        public string Identifier { get; private set; }
        public Enums.NodeType NodeType { get; private set; }
        public bool IsRegistered { get; set; }
        public int SecureLevel { get; set; }

        public bool IsOnline
        {
            get { return ForeColor == OnlineColor; }
            set { ForeColor = value ? OnlineColor : OfflineColor; }
        }
    }
}
