using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelroRen.General
{
    /// <summary>A panel framed by a border of its own colour and width.</summary>
    public class BorderPanel : FlickerFreePanel
    {
        private Color _BorderColor = Color.Black;
        private int _BorderWidth = 1;

        public BorderPanel(IContainer container) : base(container)
        {
            ResizeRedraw = true;
        }

        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; Invalidate(); }
        }

        public int BorderWidth
        {
            get { return _BorderWidth; }
            set { _BorderWidth = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, _BorderColor, _BorderWidth, ButtonBorderStyle.Solid,
                _BorderColor, _BorderWidth, ButtonBorderStyle.Solid, _BorderColor, _BorderWidth, ButtonBorderStyle.Solid,
                _BorderColor, _BorderWidth, ButtonBorderStyle.Solid);
        }
    }
}
