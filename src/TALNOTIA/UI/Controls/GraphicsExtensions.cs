/*
 * Fills or outlines a rectangle with rounded corners. Both public methods build the same outline
 * through RoundedRectangle, then fill or stroke it with the caller's brush or pen, and dispose the
 * path once the drawing is done.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TALNOTIA.UI.Controls
{
    public static class GraphicsExtensions
    {
        public static void FillRoundedRectangle(this Graphics graphics, Brush brush, int x, int y, int width, int height, int radius)
        {
            using (GraphicsPath path = RoundedRectangle(x, y, width, height, radius))
            {
                graphics.FillPath(brush, path);
            }
        }

        public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, int x, int y, int width, int height, int radius)
        {
            using (GraphicsPath path = RoundedRectangle(x, y, width, height, radius))
            {
                graphics.DrawPath(pen, path);
            }
        }

        private static GraphicsPath RoundedRectangle(int x, int y, int width, int height, int radius)
        {
            // Each corner is a quarter of a circle inside a square of side 2 × radius placed in
            // that corner. For example, x=0, width=100, radius=8 gives a diameter of 16, so the
            // top-right square starts at x=84. Each arc sweeps 90 degrees clockwise from 180, 270,
            // 0 and 90, so the path goes round the rectangle, and each added arc is joined to the
            // one before by a straight edge.
            int diameter = 2 * radius;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(x, y, diameter, diameter, 180, 90);
            path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
            path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
            path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
            // Adds the last straight edge, from the bottom-left arc back up to the top-left one.
            path.CloseFigure();
            return path;
        }
    }
}
