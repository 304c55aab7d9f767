using System.ComponentModel;
using System.Windows.Forms;

namespace MelroRen.General
{
    /// <summary>A double-buffered panel.</summary>
    public class FlickerFreePanel : Panel
    {
        public FlickerFreePanel()
        {
            DoubleBuffered = true;
        }

        public FlickerFreePanel(IContainer container) : this()
        {
            container.Add(this);
        }
    }
}
