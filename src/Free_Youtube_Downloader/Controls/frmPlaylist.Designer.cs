namespace Free_Youtube_Downloader.Controls
{
    partial class frmPlaylist
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView activityGrid;

        delegate void DisposeCall(frmPlaylist p0, bool disposing);

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                ((DisposeCall)Module.Invoke.Invoke(473)).Invoke(this, disposing);
            }
            catch
            {
                throw;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        delegate void InitializeComponentCall(frmPlaylist p0);
        private void InitializeComponent()
        {
            try
            {
                ((InitializeComponentCall)Module.Invoke.Invoke(474)).Invoke(this);
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
