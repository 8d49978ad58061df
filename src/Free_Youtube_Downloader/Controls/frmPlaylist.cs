/*
 * Shows a playlist window with a two-column grid and keeps the item list the caller passes in. The
 * constructor lays out the grid before it stores the list. The DownloadList property and the Load
 * handler look up numbered delegates through Module.Invoke and pass the form as the first
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Free_Youtube_Downloader.Classes;

namespace Free_Youtube_Downloader.Controls
{
    public partial class frmPlaylist : Form
    {
        List<ItemInfo> downloadList;

        public frmPlaylist(List<ItemInfo> list)
        {
            InitializeComponent();
            // The columns at index 0 and 1 exist only after ColumnCount is set, so this must come
            // before the lines below.
            activityGrid.ColumnCount = 2;

            activityGrid.Columns[0].Name = Module.String.Invoke(14);
            activityGrid.Columns[1].Name = Module.String.Invoke(323);

            activityGrid.Columns[0].Width = 35;
            // Column 1 takes all the width left after the 35-pixel first column.
            activityGrid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // The reference is stored without a copy, so later changes the caller makes to the
            // list are visible here.
            downloadList = list;
        }

        private delegate List<ItemInfo> DownloadListGetter(frmPlaylist p0);
        private delegate void DownloadListSetter(frmPlaylist p0, List<ItemInfo> value);
        public List<ItemInfo> DownloadList
        {
            get
            {
                try
                {
                    return ((DownloadListGetter)Module.Invoke.Invoke(470)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((DownloadListSetter)Module.Invoke.Invoke(471)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        delegate void LoadCall(frmPlaylist p0, object sender, EventArgs e);
        private void frmPlaylist_Load(object sender, EventArgs e)
        {
            try
            {
                ((LoadCall)Module.Invoke.Invoke(472)).Invoke(this, sender, e);
            }
            catch
            {
                throw;
            }
        }
    }
}
