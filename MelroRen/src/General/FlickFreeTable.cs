using System.ComponentModel;
using System.Windows.Forms;

namespace MelroRen.General
{
    /// <summary>A double-buffered table layout.</summary>
    public class FlickFreeTable : TableLayoutPanel
    {
        public FlickFreeTable(IContainer container)
        {
            container.Add(this);
            DoubleBuffered = true;
        }
    }
}
