using System.Windows.Forms.Design;

namespace MelroRen.RalvobexCheckBox
{
    /// <summary>Design-time support of ZpCheckBox: its size is set by hand, not by its content.</summary>
    public class CheckBoxDesinger : ControlDesigner
    {
    }
}
