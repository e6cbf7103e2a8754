/*
 * Keeps one reusable bitmap in premultiplied 32-bit ARGB, along with a flag that says whether its
 * pixels are still current. Image stays null until InitializeImage runs, and again after Dispose.
 * InitializeImage keeps the bitmap when the size matches, and otherwise replaces it and clears
 * IsUpToDate, which tells the caller to redraw.
 */
namespace Elrora.Shared.Skinning
{
    using System;

    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.Xml.XPath;

    public class CachedStateEntry : IDisposable
    {
        private bool _isUpToDate;
        private Bitmap _image;

        public CachedStateEntry()
        {
        }

        public void Dispose()
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }

        public bool IsUpToDate
        {
            get { return _isUpToDate; }
            set { _isUpToDate = value; }
        }

        public Bitmap Image
        {
            get { return _image; }
        }

        public void InitializeImage(Size size)
        {
            int width = size.Width;
            int height = size.Height;

            if (_image != null)
            {
                // When the size matches, both the bitmap and IsUpToDate are left as they are, so
                // repeated calls with the same size keep the cached pixels valid.
                if (_image.Width == size.Width && _image.Height == size.Height)
                    return;
                _image.Dispose();
            }

            _image = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
            _isUpToDate = false;
        }
    }
}
