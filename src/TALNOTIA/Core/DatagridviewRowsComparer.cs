/*
 * Orders grid rows so that hidden rows come before visible ones; rows with the same visibility
 * sort ascending by the integer in their seventh cell.
 */
using System.Collections;
using System.Windows.Forms;

namespace TALNOTIA.Core
{
    class DatagridviewRowsComparer : IComparer
    {
        public int Compare(object a, object b)
        {
            DataGridViewRow row1 = (DataGridViewRow)a;
            DataGridViewRow row2 = (DataGridViewRow)b;

            if (!row1.Visible && !row2.Visible)
            {
                // Cell 6 must hold text that int.Parse accepts, otherwise the comparison throws.
                return int.Parse(row1.Cells[6].Value.ToString()).CompareTo(int.Parse(row2.Cells[6].Value.ToString()));
            }
            else if (row1.Visible && row2.Visible)
            {
                return int.Parse(row1.Cells[6].Value.ToString()).CompareTo(int.Parse(row2.Cells[6].Value.ToString()));
            }
            else if (!row1.Visible && row2.Visible)
            {
                return -1;
            }
            return 1;
        }
    }
}
