/*
 * Draws a custom check box on a UserControl: a fixed 15-pixel square at (5,5) with the caption to
 * its right, painted entirely in OnPaint from one of two color sets chosen by Active. The mouse
 * overrides record a MouseState and invalidate, and OnPaint reads that state to draw the hover and
 * press overlays. The box toggles on a mouse release inside the square or on a Space key release.
 * Both routes go through the Checked setter, which repaints and raises CheckStateChanged. Focus
 * changes only request repaints, and OnPaint draws the dotted focus outline around the caption.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using MelroRen.RalvobexCheckBox;

namespace MelroRen.RalvobexCheckBox
{
    [Designer(typeof(CheckBoxDesinger))]
    [ToolboxBitmap(typeof(CheckBox))]
    [DescriptionAttribute("Ralvobex CheckBox Control")]
    public partial class ZpCheckBox : UserControl
    {
        /// <summary>
        /// Selects which overlay OnPaint draws over the box in the active state. Each mouse
        /// override stores one value and invalidates, and the inactive branch of OnPaint never
        /// reads it.
        /// </summary>
        private enum MouseState { MouseEnter, MouseDown, MouseUp, MouseLeave }
        /// <summary>
        /// Chooses the color set in OnPaint and gates Space toggling. The Active setter keeps it in
        /// step with Enabled.
        /// </summary>
        private bool _Active = true;
        /// <summary>
        /// The four colors from here pair up as disabled and enabled variants for the border and
        /// the tick.
        /// </summary>
        private System.Drawing.Color _DisableBorderColor = System.Drawing.Color.FromArgb(160, 160, 164);
        private System.Drawing.Color _EnabelBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
        private System.Drawing.Color _DisableTickColor = System.Drawing.Color.FromArgb(192, 192, 192);
        private System.Drawing.Color _EnableTickColor = System.Drawing.Color.FromArgb(128, 128, 128);

        /// <summary>
        /// Box fill for each state: white when inactive, light gray when active. The active fill
        /// color is also the pen for the MouseLeave ring, so that ring blends into the fill.
        /// </summary>
        private System.Drawing.Color _DisableBackgroundColor = System.Drawing.Color.White;
        private System.Drawing.Color _EnableBackgroundColor = System.Drawing.Color.FromArgb(234, 234, 234);
        private System.Drawing.Color _ForcusColor = System.Drawing.Color.Red;
        /// <summary>
        /// Hover ring color for both MouseEnter and MouseUp, so after a click the ring stays until
        /// the pointer leaves.
        /// </summary>
        private System.Drawing.Color _MouseOverColor = System.Drawing.Color.FromArgb(249, 183, 58);
        private System.Drawing.Color _DisableTextColor = Color.LightGray;
        private System.Drawing.Color _EnbleTextColor = Color.FromArgb(86, 86, 86);

        #region CreateInstance
        private MouseState _MouseState = MouseState.MouseLeave;

        public ZpCheckBox()
        {
            InitializeComponent();
            // UserPaint makes the control draw itself through OnPaint instead of leaving painting
            // to the system.
            SetStyle(ControlStyles.UserPaint, true); // for Custom Paint

            // Every paint and hit test uses this rectangle. Contains accepts x and y from 5 to 19,
            // because the right and bottom edges at 20 are excluded.
            _RecCheckBox = new Rectangle(5, 5, 15, 15);
        }
        #endregion

        #region CustomPaint
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            // Antialiasing applies to the box and the tick. The focus branch later switches back
            // to Default, so the dotted outline is drawn without it.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Paint order: fill, caption, mouse overlay, then the 1-pixel border over the overlay,
            // then the tick and the focus outline on top. Moving the border before the overlay
            // would let the overlay cover it.
            if (Active)
            {
                using (Brush _BackBrush = new SolidBrush(_EnableBackgroundColor))
                {
                    e.Graphics.FillRectangle(_BackBrush, _RecCheckBox);
                }
                using (Brush _TextBrush = new SolidBrush(_EnbleTextColor))
                {
                    // The caption starts at x=23, three pixels right of the box edge at 20, and
                    // its top lines up with the box at y=5.
                    e.Graphics.DrawString(Text, Font, _TextBrush, 23, 5);
                }

                switch (_MouseState)
                {
                    case MouseState.MouseEnter:
                        using (Pen _BPen = new Pen(_MouseOverColor, 2f))
                        {
                            // With the default box, the inset rectangle is (6,6,13,13), so the
                            // 2-pixel ring lies just inside the outline drawn afterwards.
                            Rectangle _Rec = new Rectangle(_RecCheckBox.X + 1, _RecCheckBox.Y + 1, _RecCheckBox.Width - 2, _RecCheckBox.Height - 2);
                            e.Graphics.DrawRectangle(_BPen, _Rec);
                        } break;
                    case MouseState.MouseDown:
                        // Pressing fills the whole square light gray over the background fill. The
                        // border and tick are still drawn on top of it.
                        using (Brush _FillBrush = new SolidBrush(Color.LightGray))
                        {
                            e.Graphics.FillRectangle(_FillBrush, _RecCheckBox);
                        } break;
                    case MouseState.MouseLeave:
                        // Drawn in the background fill color, so after the pointer leaves, the
                        // ring area matches the rest of the box.
                        using (Pen _BPen = new Pen(_EnableBackgroundColor, 2f))
                        {
                            Rectangle _Rec = new Rectangle(_RecCheckBox.X + 1, _RecCheckBox.Y + 1, _RecCheckBox.Width - 2, _RecCheckBox.Height - 2);
                            e.Graphics.DrawRectangle(_BPen, _Rec);
                        } break;
                    case MouseState.MouseUp:
                        using (Pen _BPen = new Pen(_MouseOverColor, 2f))
                        {
                            Rectangle _Rec = new Rectangle(_RecCheckBox.X + 1, _RecCheckBox.Y + 1, _RecCheckBox.Width - 2, _RecCheckBox.Height - 2);
                            e.Graphics.DrawRectangle(_BPen, _Rec);
                        } break;
                }
                using (Pen _EPen = new Pen(_EnabelBorderColor, 1))
                {
                    e.Graphics.DrawRectangle(_EPen, _RecCheckBox);
                }

                // The tick is two line segments through three points taken from the box. With
                // (5,5,15,15) and integer division, the points are (7,12), (10,17) and (18,7).
                if (Checked)
                {
                    using (Pen _CPen = new Pen(_EnableTickColor, 2))
                    {
                        e.Graphics.DrawLines(_CPen, new Point[3] { new Point(_RecCheckBox.Location.X + 2, _RecCheckBox.Location.Y + _RecCheckBox.Height / 2), 
                            new Point(_RecCheckBox.Location.X + _RecCheckBox.Width / 2 - 2, _RecCheckBox.Location.Y + _RecCheckBox.Height - 3) ,
                            new Point(_RecCheckBox.Location.X + _RecCheckBox.Width - 2, _RecCheckBox.Location.Y + 2) });
                    }
                }

                // The outline is sized from the caption. It starts at (22,4), one pixel up and
                // left of the text origin. Its width is the MeasureString width truncated to int
                // plus 2, and its height is the measured height plus 1.
                if (this.Focused)
                {
                    using (Pen _FocusPen = new Pen(Color.Black, 1))
                    {
                        SizeF textSize = e.Graphics.MeasureString(Text, base.Font);
                        Rectangle _Rec = new Rectangle(22, 4, (int)textSize.Width + 2, (int)textSize.Height + 1);
                        _FocusPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                        e.Graphics.DrawRectangle(_FocusPen, _Rec);
                    }
                }
                else
                {
                    // When the control is unfocused, the same dotted rectangle is drawn in
                    // BackColor, so it blends with the control background.
                    using (Pen _FocusPen = new Pen(this.BackColor , 1))
                    {
                        SizeF textSize = e.Graphics.MeasureString(Text, base.Font);
                        Rectangle _Rec = new Rectangle(22, 4, (int)textSize.Width + 2, (int)textSize.Height + 1);
                        _FocusPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                        e.Graphics.DrawRectangle(_FocusPen, _Rec);
                    }
                }
                
            }
            else
            {
                // The inactive branch uses neither the mouse state nor focus. It draws only the
                // fill, the gray caption, the border and the tick.
                using (Brush _BackBrush = new SolidBrush(_DisableBackgroundColor))
                {
                    e.Graphics.FillRectangle(_BackBrush, _RecCheckBox);
                }
                using (Brush _TextBrush = new SolidBrush(_DisableTextColor))
                {
                    e.Graphics.DrawString(Text, Font, _TextBrush, 23, 5);
                }
                using (Pen _DPen = new Pen(_DisableBorderColor, 1))
                {
                    e.Graphics.DrawRectangle(_DPen, _RecCheckBox);
                }
                // Same tick geometry as the active branch, drawn in the disabled tick color.
                if (_Checked)
                {
                    using (Pen _CPen = new Pen(_DisableTickColor,2))
                    {
                        e.Graphics.DrawLines(_CPen, new Point[3] { new Point(_RecCheckBox.Location.X + 2,_RecCheckBox.Location.Y + _RecCheckBox.Height/2), 
                            new Point(_RecCheckBox.Location.X + _RecCheckBox.Width/2 - 2,_RecCheckBox.Location.Y + _RecCheckBox.Height - 3) ,
                            new Point(_RecCheckBox.Location.X + _RecCheckBox.Width - 2,_RecCheckBox.Location.Y + 2) });
                    }
                }
            }


        }


        #endregion

        #region Private Method

        /// <summary>
        /// Repaints so OnPaint can draw the focus outline. OnPaint reads Focused directly, so no
        /// focus flag is stored here.
        /// </summary>
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            
                this.Invalidate();
        }

        /// <summary>
        /// Repaints so the outline switches to the BackColor version.
        /// </summary>
        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);

                this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _MouseState = MouseState.MouseEnter;
            this.Invalidate();
        }

        /// <summary>
        /// This override does no hit test, so pressing anywhere, including on the caption, shows
        /// the press fill on the box until the next mouse state change.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _MouseState = MouseState.MouseDown;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The box toggles only when the button is released inside the box rectangle. A click
            // on the text does nothing, and a release elsewhere leaves the state unchanged. The
            // repaint comes from the Checked setter, or from Invalidate when nothing toggles.
            _MouseState = MouseState.MouseUp;
            if (_RecCheckBox.Contains(e.X, e.Y))
            {
                Checked = !_Checked;
            }
            else
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Returns the overlay to the background-colored ring, which removes the hover
            // highlight.
            _MouseState = (MouseState.MouseLeave);
            this.Invalidate();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Only Space toggles, and only while Active. Toggling on key release means a held key
            // toggles once.
            if (e.KeyCode == Keys.Space && _Active)
            {
                Checked = !_Checked;
            }
        }

        private Rectangle _RecCheckBox;
        #endregion

        #region Public Property
        /// <summary>
        /// OnPaint reads Active, not Enabled, so setting Enabled directly keeps the current colors.
        /// Assigning the current value does nothing. When activating, Enabled is set before the
        /// repaint is requested. When deactivating, the repaint is requested first.
        /// </summary>
        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                if (_Active != value)
                {
                    _Active = value;

                    if (_Active)
                    {
                        this.Enabled = true;
                        this.Invalidate();
                    }
                    else
                    {
                        this.Invalidate();
                        this.Enabled = false;
                    }

                }
            }
        }

        private bool _Checked;
        /// <summary>
        /// Every assignment repaints and raises CheckStateChanged, even when the value does not
        /// change. Mouse and Space toggles both pass through here, so handlers see each toggle.
        /// </summary>
        public bool Checked
        {
            get { return _Checked; }

            set
            {
                _Checked = value;
                this.Invalidate();
                if (CheckStateChanged != null)
                {
                    CheckStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Overridden so that changing the caption repaints, since OnPaint draws Text itself.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Invalidate();

            }
        }

        /// <summary>
        /// Repaints because both caption drawing and the focus outline measurement use this font.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Alias of Text. Reading returns Text, and writing sets base.Text and repaints, the same
        /// effect as the Text setter.
        /// </summary>
        public string LabelText
        {

            get { return this.Text; }

            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        #endregion

        #region CheckStateChanged Event
        /// <summary>
        /// Raised synchronously from the Checked setter, with EventArgs.Empty, after the repaint is
        /// requested.
        /// </summary>
        public event System.EventHandler CheckStateChanged;

    
        #endregion
    }
}
