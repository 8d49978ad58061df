/*
 * The program's images. The artwork is not in the repository: every image is a blank, transparent
 * placeholder of the size the window lays out.
 */
using System.Drawing;

namespace TALNOTIA.Properties
{
    internal static class Resources
    {
        internal static Bitmap ActivityTabButton_active => Blank(160, 48);
        internal static Bitmap ActivityTabButton_inactive => Blank(160, 48);
        internal static Bitmap ConvertTabButton_active => Blank(160, 48);
        internal static Bitmap ConvertTabButton_inactive => Blank(160, 48);
        internal static Bitmap DownloadTabButton_active => Blank(160, 48);
        internal static Bitmap DownloadTabButton_inactive => Blank(160, 48);
        internal static Bitmap settings_active => Blank(160, 48);
        internal static Bitmap settings_inactive => Blank(160, 48);
        internal static Bitmap activate_button => Blank(160, 48);
        internal static Bitmap activate_button_hover => Blank(160, 48);
        internal static Bitmap activatebg => Blank(160, 48);
        internal static Bitmap activate_icon => Blank(32, 32);
        internal static Bitmap delete_icon => Blank(32, 32);
        internal static Bitmap delete_icon_dis => Blank(32, 32);
        internal static Bitmap folder_icon => Blank(32, 32);
        internal static Bitmap folder_icon_dis => Blank(32, 32);
        internal static Bitmap pause_icon => Blank(32, 32);
        internal static Bitmap pause_icon_dis => Blank(32, 32);
        internal static Bitmap play_icon => Blank(32, 32);
        internal static Bitmap play_icon_dis => Blank(32, 32);
        internal static Bitmap stop_icon => Blank(32, 32);
        internal static Bitmap stop_icon_dis => Blank(32, 32);

        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }
    }
}
