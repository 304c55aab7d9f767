using System.Windows.Forms;

namespace MelroRen.General
{
    /// <summary>A double-buffered label.</summary>
    public class FlickerFreeLabel : Label
    {
        public FlickerFreeLabel()
        {
            DoubleBuffered = true;
        }
    }
}
