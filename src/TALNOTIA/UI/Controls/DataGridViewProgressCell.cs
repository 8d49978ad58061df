/*
 * Draws a progress bar inside a grid cell. GetFormattedValue gives the base image cell a 1 by 1
 * bitmap to draw. Paint then lets the base draw everything but its content, and draws the bar and
 * percent text itself from the raw cell value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TALNOTIA.UI.Controls
{
    /// <summary>
    /// Shows its int Value, 0 to 100, as a progress bar with the percent written over it.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        /// <summary>
        /// One shared bitmap serves every cell of this type.
        /// </summary>
        private static readonly Image emptyImage = new Bitmap(1, 1);

        public DataGridViewProgressCell()
        {
            ValueType = typeof(int);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return emptyImage;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Masking out ContentForeground stops the base from drawing the placeholder image
            // under the bar.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            int percent = 0;
            // A value that fails to parse leaves percent at 0, because TryParse sets its out
            // argument to 0 on failure.
            if (value != null)
                int.TryParse(value.ToString(), out percent);

            // The bar is inset 3 pixels left and 4 top and is 7 narrower and 9 shorter than the
            // cell, so a 100 by 22 cell gives a 93 by 13 bar.
            Rectangle bar = new Rectangle(cellBounds.X + 3, cellBounds.Y + 4, cellBounds.Width - 7, cellBounds.Height - 9);

            graphics.FillRectangle(Brushes.Gainsboro, bar);
            // The width is multiplied before dividing so integer math keeps the fraction: 93 * 45
            // / 100 fills 41 pixels.
            graphics.FillRectangle(Brushes.LimeGreen, bar.X, bar.Y, bar.Width * percent / 100, bar.Height);
            graphics.DrawRectangle(Pens.Silver, bar);
            TextRenderer.DrawText(graphics, percent + "%", cellStyle.Font, bar, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
