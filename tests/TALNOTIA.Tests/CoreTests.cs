/*
 * Runs three xunit tests against the core code. The first loads a saved-items file and checks what
 * it yields. The second parses the size, speed and progress texts shown in the grid. The third
 * paints a progress cell and checks the colours of its pixels. The test that builds a WinForms
 * grid turns automatic sync-context installation off for its duration and then turns it back on.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALNOTIA.Core;
using TALNOTIA.Models;
using TALNOTIA.UI.Controls;
using Xunit;

// One WinForms program in one process: no two tests drive its windows at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALNOTIA.Tests
{
    [Collection("MainForm")]
    public class CoreTests
    {
        [Fact]
        public void SavedItemsFileGivesWhatTheStartQueues()
        {
            // The temporary file holds four blocks: a download with options, a conversion, a
            // download with an unknown key, and a download whose URL line has no line break.
            string file = Path.GetTempFileName();
            File.WriteAllText(file,
                ActivityItem.DWNLDTAG + "\nURL=http://127.0.0.1/v.mp4\nDQT=4\nLST=TRUE\nAUT=true\nFNI=2>>>part2.mp4\n" +
                ActivityItem.CNVTTAG + "\nCFN=/tmp/in.avi\nCNT=5\n" +
                ActivityItem.DWNLDTAG + "\nURL=http://127.0.0.1/dropped\nXYZ=1\nPRG=5\n" +
                ActivityItem.DWNLDTAG + "\nURL=http://127.0.0.1/no-end-of-line");
            var manager = new SavedItemInfoManager();

            // Load returns true for this file.
            Assert.True(manager.Load(file));

            // Only "TRUE" is true; an unknown tag drops its item; a last line without its end is not read.
            SavedItemInfo download = manager.LstItems[0];
            // DQT=4 maps to FullHD. LST=TRUE sets UsePlaylist, while the lowercase AUT=true leaves
            // AutoConvert false.
            Assert.Equal(("http://127.0.0.1/v.mp4", ActivityItem.DownloadQualityType.FullHD, true, false), (download.VideoUrl, download.DownloadQuality, download.UsePlaylist, download.AutoConvert));
            // The four blocks give three entries: the full download, the conversion (which has no
            // URL), and the last download, whose unread URL stays null.
            Assert.Equal(new string[] { "http://127.0.0.1/v.mp4", null, null }, manager.LstItems.Select(i => i.VideoUrl));
            // A missing file also loads as a success.
            Assert.True(new SavedItemInfoManager().Load(file + ".absent"));
        }

        [Fact]
        public void GridSizesSpeedsAndProgressParse()
        {
            // 70.74 × 1024 = 72437.76, which rounds to 72438, so the result is rounded rather than
            // truncated.
            Assert.Equal(72438, "70.74KiB".GetBytesSize());
            // The leading "~" is ignored: 1.5 × 1048576 = 1572864.
            Assert.Equal(1572864, "~1.50MiB".GetBytesSize());
            // 2 × 1073741824 = 2147483648, which is past int's range, so the size is a long.
            Assert.Equal(2147483648, "2GiB".GetBytesSize());
            // An unparseable text gives 0.
            Assert.Equal(0, "garbage".GetBytesSize());
            // The "/s" suffix is ignored: 512 × 1024 = 524288.
            Assert.Equal(524288, "512.00KiB/s".GetSpeedNumericValue());
            // An empty speed gives long.MinValue, not 0.
            Assert.Equal(long.MinValue, "".GetSpeedNumericValue());
            Assert.Equal(42, "42%".GetProgressNumericValue());
        }

        [Fact]
        public void ProgressCellPaintsItsPercentAsABar()
        {
            // Mono posts every WinForms context's callbacks to the thread that made the first: make none here.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Without row or column headers, the only cell begins at the grid's left edge.
            using (var grid = new DataGridView { Width = 300, Height = 80, RowHeadersVisible = false, ColumnHeadersVisible = false, AllowUserToAddRows = false })
            {
                grid.Columns.Add(new DataGridViewProgressColumn { Width = 200 });
                grid.Rows.Add();
                // A value of 50 should fill about the first half of the 200-pixel-wide cell.
                grid.Rows[0].Cells[0].Value = 50;
                grid.CreateControl();
                using (var bitmap = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
                    Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
                    // Samples a row 7 pixels above the cell's bottom edge, inside the bar.
                    int y = cell.Y + cell.Height - 7;
                    // Pixel 20 lies in the filled part, pixel 180 in the unfilled part.
                    Assert.Equal(Color.LimeGreen.ToArgb(), bitmap.GetPixel(cell.X + 20, y).ToArgb());
                    Assert.Equal(Color.Gainsboro.ToArgb(), bitmap.GetPixel(cell.X + 180, y).ToArgb());
                }
            }
            // Restores the default so later tests create their sync contexts as usual.
            WindowsFormsSynchronizationContext.AutoInstall = true;
        }
    }
}
