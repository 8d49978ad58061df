/*
 * A grid column built on the image column type whose new cells come from DataGridViewProgressCell.
 */
using System.Windows.Forms;

namespace TALNOTIA.UI.Controls
{
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn() : base()
        {
            this.CellTemplate = new DataGridViewProgressCell();
        }
    }
}
