/*
 * The program's images. The artwork is not in the repository: every image is a blank, transparent
 * placeholder of the size the window lays out.
 */
using System.Drawing;

namespace TALNOTIA.Properties
{
    /// <summary>
    /// Every property calls Blank on each read, so two reads of the same property give two separate
    /// bitmaps. A caller that keeps one owns it, and comparing two reads by reference never finds
    /// them equal.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The tab images and the activate button images share one 160 by 48 size. Swapping an
        /// _active image for its _inactive partner, or a button for its hover state, therefore
        /// never changes the layout.
        /// </summary>
        internal static Bitmap ActivityTabButton_active { get { return Blank(160, 48); } }
        internal static Bitmap ActivityTabButton_inactive { get { return Blank(160, 48); } }
        internal static Bitmap ConvertTabButton_active { get { return Blank(160, 48); } }
        internal static Bitmap ConvertTabButton_inactive { get { return Blank(160, 48); } }
        internal static Bitmap DownloadTabButton_active { get { return Blank(160, 48); } }
        internal static Bitmap DownloadTabButton_inactive { get { return Blank(160, 48); } }
        internal static Bitmap settings_active { get { return Blank(160, 48); } }
        internal static Bitmap settings_inactive { get { return Blank(160, 48); } }
        internal static Bitmap activate_button { get { return Blank(160, 48); } }
        internal static Bitmap activate_button_hover { get { return Blank(160, 48); } }
        internal static Bitmap activatebg { get { return Blank(160, 48); } }
        /// <summary>
        /// The icons are all 32 by 32, and each _dis property has the same size as the icon it
        /// follows.
        /// </summary>
        internal static Bitmap activate_icon { get { return Blank(32, 32); } }
        internal static Bitmap delete_icon { get { return Blank(32, 32); } }
        internal static Bitmap delete_icon_dis { get { return Blank(32, 32); } }
        internal static Bitmap folder_icon { get { return Blank(32, 32); } }
        internal static Bitmap folder_icon_dis { get { return Blank(32, 32); } }
        internal static Bitmap pause_icon { get { return Blank(32, 32); } }
        internal static Bitmap pause_icon_dis { get { return Blank(32, 32); } }
        internal static Bitmap play_icon { get { return Blank(32, 32); } }
        internal static Bitmap play_icon_dis { get { return Blank(32, 32); } }
        internal static Bitmap stop_icon { get { return Blank(32, 32); } }
        internal static Bitmap stop_icon_dis { get { return Blank(32, 32); } }

        /// <summary>
        /// Width and height must both be positive, because the Bitmap constructor throws
        /// ArgumentException on zero or negative sizes.
        /// </summary>
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }
    }
}
