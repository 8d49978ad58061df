/*
 * Declares a delegate type that takes a control and the text meant for it.
 */
using System.Windows.Forms;

namespace TALNOTIA
{
    public partial class MainForm : Form
    {
        private delegate void SetTextCallback(Control control, string text);
    }
}
