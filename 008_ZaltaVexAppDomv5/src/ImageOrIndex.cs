/*
 * Holds either an Image or an icon index, with -1 standing for no index. Value prefers the image.
 * Otherwise it loads the indexed icon through Icons.GetIconAt on first use and caches it, and a
 * new Index clears that cache. Implicit conversions from int, CommonIconIndex and Image build an
 * instance. The conversion to Image returns only the stored Image, never the icon from the index;
 * ToImage goes through Value and covers both.
 */
using System;

namespace ZaltaVex.AppDom.v5
{
    public class ImageOrIndex
    {
        System.Drawing.Image _image;
        int _index = -1;
        /// <summary>
        /// Typed as object because Value returns it without a cast. It stays null until an index
        /// lookup happens.
        /// </summary>
        object _cachedImage;

        public ImageOrIndex() { }
        public ImageOrIndex(int index)
        {
            _index = index;
        }

        public ImageOrIndex(CommonIconIndex index)
        {
            _index = (int)index;
        }

        public ImageOrIndex(System.Drawing.Image image) 
        {
            _image = image;
        }

        public System.Drawing.Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public int Index
        {
            get { return _index; }
            set 
            { 
                // Clearing the cache makes the next Value read load the icon for the new index.
                _index = value; 
                _cachedImage = null; 
            }
        }

        public object Value
        {
            get
            {
                // An image wins over an index when both are set.
                if (_image != null)
                    return _image;
                if (_index != -1)
                {
                    if (_cachedImage == null)
                        _cachedImage = AppDom.v5.Icons.GetIconAt((CommonIconIndex)_index);
                    return _cachedImage;
                }
                return null;
            }
        }

        /// <summary>
        /// Example: new ImageOrIndex() has index -1 and no image, so IsSet is false; new
        /// ImageOrIndex(0) is set.
        /// </summary>
        public bool IsSet
        {
            get { return _index != -1 || _image != null; }
        }

        public System.Drawing.Image ToImage()
        {
            return this.Value as System.Drawing.Image;
        }

        public static implicit operator ImageOrIndex(int index)
        {
            return new ImageOrIndex(index);
        }

        public static implicit operator ImageOrIndex(CommonIconIndex index)
        {
            return new ImageOrIndex(index);
        }

        public static implicit operator System.Drawing.Image(ImageOrIndex ioi)
        {
            return ioi.Image;
        }

        public static implicit operator int(ImageOrIndex ioi)
        {
            return ioi.Index;
        }

        public static implicit operator ImageOrIndex(System.Drawing.Image img)
        {
            return new ImageOrIndex(img);
        }
    }
}
