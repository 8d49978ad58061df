/*
 * A list row that keeps a list of images next to its text and optional value, so several pictures
 * can be drawn in one row. Each constructor fills only the parts it is given and leaves the rest
 * at their defaults.
 */
#region using

using System.Collections;

#endregion

namespace EXControls
{
    public class EXMultipleImagesListViewItem : EXListViewItem
    {
        #region Declaration

        /// <summary>
        /// Stays null after the parameterless and text-only constructors until MyImages is set.
        /// </summary>
        private ArrayList _images;

        #endregion

        #region Constructor

        public EXMultipleImagesListViewItem()
        {
        }

        public EXMultipleImagesListViewItem(string text)
        {
            Text = text;
        }

        public EXMultipleImagesListViewItem(ArrayList images)
        {
            _images = images;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images)
        {
            Text = text;
            _images = images;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images, string value)
        {
            Text = text;
            _images = images;
            MyValue = value;
        }

        #endregion

        #region Props

        public ArrayList MyImages
        {
            get { return _images; }
            set { _images = value; }
        }

        #endregion
    }
}
