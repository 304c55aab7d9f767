using System.ComponentModel;
using System.Windows.Forms;

namespace MelroRen.General
{
    /// <summary>The text box that holds a list of e-mail addresses.</summary>
    public class RalvobexEmailText : TextBox
    {
        public RalvobexEmailText(IContainer container)
        {
            container.Add(this);
        }
    }
}
