using System.ComponentModel;
using MelroRen.General;

namespace MelroRen.ZaprPanels.LoginForm
{
    /// <summary>The part of the login panel that holds the sign-in fields.</summary>
    public class ZaprLoginPanel : FlickerFreePanel
    {
        public ZaprLoginPanel(IContainer container) : base(container)
        {
        }
    }
}
