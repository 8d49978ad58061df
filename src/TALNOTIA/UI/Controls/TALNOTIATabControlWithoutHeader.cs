/*
 * A tab control that turns on Multiline and, outside design mode, answers one window message with
 * 1 instead of passing it to the base handler.
 */
using System;
using System.Windows.Forms;

namespace TALNOTIA.UI.Controls
{
    public class TALNOTIATabControlWithoutHeader : TabControl
    {
        public TALNOTIATabControlWithoutHeader()
        {
            if(!DesignMode)
            {
                this.Multiline = true;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // In design mode the message goes to the base class as usual.
            if (m.Msg == 0x1328 && !this.DesignMode)
            {
                m.Result = (IntPtr)1;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
