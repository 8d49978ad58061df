/*
 * A panel that paints itself as nested rounded shapes: a border-coloured fill over the whole
 * control, then a background-coloured fill inset by 2 pixels with an outline. The lower half of
 * that inset area is then painted again with the background brush. All drawing happens in OnPaint,
 * which reads the three fields exposed by the designer-visible properties; setting a property does
 * not repaint, so the new value shows at the next paint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace TALNOTIA.UI.Controls
{
    public class TALNOTIARoundedPanel : Panel
    {
        private Color _borderColor = Color.FromArgb(220, 220, 220);
        private Color _backgroundColor = Color.White;
        private int _radius = 1;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // The border fill covers the full client area, and the later layers leave its 2-pixel
            // rim visible.
            using (SolidBrush border = new SolidBrush(_borderColor))
                graphics.FillRoundedRectangle(border, 0, 0, Width - 1, Height - 1, _radius);

            SolidBrush brush = new SolidBrush(_backgroundColor);
            // The brush is kept undisposed here because the lower-half fill below reuses it.
            graphics.FillRoundedRectangle(brush, 2, 2, Width - 5, Height - 5, _radius);
            using (Pen pen = new Pen(ControlPaint.Light(_backgroundColor, 0)))
                graphics.DrawRoundedRectangle(pen, 2, 2, Width - 5, Height - 5, _radius);
            // With Height 100, the inset height is 95, so this fill starts at y 49 with height 47,
            // drawn over the outline's lower part.
            graphics.FillRoundedRectangle(brush, 2, 2 + (Height-5) / 2, Width - 5, (Height-5) / 2, _radius);
            brush.Dispose();
        }

        [Category("CUSTOMIZE")]
        [Description("Sets color of the button")]
        public Color RoundedBorderColor
        {
            get
            {
                return this._borderColor;
            }
            set
            {
                _borderColor = value;
            }
        }

        [Category("CUSTOMIZE")]
        [Description("Sets background of the button")]
        public Color RoundedBackgroundColor
        {
            get
            {
                return this._backgroundColor;
            }
            set
            {
                _backgroundColor = value;
            }
        }

        [Category("CUSTOMIZE")]
        [Description("Sets radius of the button")]
        public int RoundedRadius
        {
            get
            {
                return this._radius;
            }
            set
            {
                _radius = value;
            }
        }
    }
}
