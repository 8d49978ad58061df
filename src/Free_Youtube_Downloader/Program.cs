/*
 * Starts the application and handles the main form's Shown and FormClosed events. Each of these
 * methods looks up a delegate by number through Module.Invoke, casts it to the matching signature
 * and calls it with its own arguments. A splash form is held in a static field.
 */
using Free_Youtube_Downloader.Controls;
using System;
using System.Windows.Forms;

namespace Free_Youtube_Downloader
{
    static class Program
    {
        /// <summary>
        /// If the object returned for a number is not of this delegate type, the cast throws
        /// InvalidCastException.
        /// </summary>
        delegate void MainCall();
        private static frmSplash splashscreen;

        [STAThread]
        static void Main()
        {
            try
            {
                ((MainCall)Module.Invoke.Invoke(394)).Invoke();
            }
            catch
            {
                throw;
            }
        }

        delegate void FormClosedCall(object sender, FormClosedEventArgs e);
        private static void main_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                ((FormClosedCall)Module.Invoke.Invoke(395)).Invoke(sender, e);
            }
            catch
            {
                throw;
            }
        }

        delegate void ShownCall(object sender, EventArgs e);
        private static void main_Shown(object sender, EventArgs e)
        {
            try
            {
                ((ShownCall)Module.Invoke.Invoke(396)).Invoke(sender, e);
            }
            catch
            {
                throw;
            }
        }
    }
}
