using System.Drawing;
using System.Windows.Forms;
using MelroRen.RalvobexButtons;

namespace MelroRen.RalvobexPanels.LinkManageForm.ControlBars
{
    /// <summary>The tool bar over the list of links: edit, delete, notify and copy URL.</summary>
    public class ControlBar : UserControl
    {
        private readonly ZpImageButton[] _Buttons;

        public ControlBar()
        {
            ZpImageButton.ButtonType[] types = { ZpImageButton.ButtonType.EditLink, ZpImageButton.ButtonType.DeleteLink,
                ZpImageButton.ButtonType.SendNotification, ZpImageButton.ButtonType.CopyURL };
            _Buttons = new ZpImageButton[types.Length];
            // Buttons are laid out left to right in the order of types, starting at x = 0, each
            // placed 4 pixels past the previous one's right edge; four buttons 24 wide land at x =
            // 0, 28, 56 and 84.
            int left = 0;
            for (int i = 0; i < types.Length; i++)
            {
                _Buttons[i] = new ZpImageButton();
                _Buttons[i].ButtomName = types[i];
                _Buttons[i].Location = new Point(left, 0);
                left += _Buttons[i].Width + 4;
                Controls.Add(_Buttons[i]);
            }
            // The bar starts with every button inactive, and stays that way until EnableButtons is
            // called.
            DisableButtons();
        }

        public void EnableButtons()
        {
            foreach (ZpImageButton button in _Buttons) button.Active = true;
        }

        public void DisableButtons()
        {
            foreach (ZpImageButton button in _Buttons) button.Active = false;
        }
    }
}
