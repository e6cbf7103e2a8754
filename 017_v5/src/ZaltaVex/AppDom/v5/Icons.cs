/*
 * Serves toolbar-style bitmaps at 16 or 32 pixels, either by name or by CommonIconIndex. Indexed
 * icons are cut from a single embedded strip image per size, loaded lazily, and each cut bitmap is
 * cached in an array slot. Name lookups go through a shared Hashtable filled by the static
 * constructor and AddIcon. A name not found there is parsed as a CommonIconIndex and resolved
 * through GetIconAt. ResizeImage fills in the missing size when only one is available.
 */
namespace ZaltaVex.AppDom.v5 {
    using System.Drawing;
    using System;
    using Elrora.Shared;
    using System.Windows.Forms;
    using System.Collections;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Reflection;

    public abstract class Icons {

        /// <summary>
        /// Slot i holds the cut bitmap for the enum value whose integer is i, so the arrays are
        /// sized to the enum's value count.
        /// </summary>
        static Bitmap[] _icons16, _icons32;
        static Bitmap _strip16, _strip32;
        /// <summary>
        /// Maps a name to its 16-pixel bitmap and name plus "32" to its 32-pixel bitmap.
        /// </summary>
        static Hashtable _namedIcons;

        private Icons() { }

        static Icons() {
            _namedIcons = new Hashtable();

            // Each public static Bitmap property other than the two strips is registered under its
            // property name; properties returning null are skipped.
            foreach (PropertyInfo p in typeof(Icons).GetProperties(BindingFlags.Static | BindingFlags.Public)) {
                if (p.Name == "Strip16" || p.Name == "Strip32") continue;
                if (p.PropertyType != typeof(Bitmap)) continue;
                var val = p.GetValue(null, null) as Bitmap;
                if (val != null) {
                    _namedIcons.Add(p.Name, val);
                }
            }

            _icons16 = new Bitmap[Enum.GetValues(typeof(CommonIconIndex)).Length];
            _icons32 = new Bitmap[_icons16.Length];
        }

        public static Bitmap Strip16 {
            get {
                // The check before and inside the lock loads the strip once while sparing later
                // reads the lock.
                if (_strip16 == null) {
                    lock (typeof(Icons)) {
                        if (_strip16 == null) {
                            _strip16 = ResourceUtility.GetEmbeddedImage("x16.Strip.png", typeof(Icons), PixelFormat.Format32bppPArgb) as Bitmap;
                        }
                    }
                }
                return _strip16;
            }
        }

        public static Bitmap Strip32 {
            get {
                if (_strip32 == null) {
                    lock (typeof(Icons)) {
                        if (_strip32 == null) {
                            _strip32 = ResourceUtility.GetEmbeddedImage("x32.Strip.png", typeof(Icons), PixelFormat.Format32bppPArgb) as Bitmap;
                        }
                    }
                }
                return _strip32;
            }
        }

        public static Bitmap Icon(string name, bool large) {
            if (name == null) return null;
            // Large icons are stored under the name with "32" appended, matching the keys AddIcon
            // writes.
            if (large) name += "32";
            Bitmap icon = _namedIcons[name] as Bitmap;
            if (icon == null) {
                try {
                    // Enum.Parse throws for an unknown name; the empty catch turns that into a
                    // null result.
                    CommonIconIndex index = (CommonIconIndex)Enum.Parse(typeof(CommonIconIndex), name);
                    icon = GetIconAt(index);
                    if (icon != null) {
                        // The strip cell is 16 pixels because GetIconAt is called without a size,
                        // so the large icon is an upscaled copy.
                        if (large) icon = ResizeImage(icon, new Size(32, 32)) as Bitmap;
                    }
                    _namedIcons[name] = icon;
                } catch { }
            }
            return icon;
        }

        public static Bitmap Icon(string name) {
            return Icon(name, false);
        }

        public static void AddIcon(string name, Bitmap large, Bitmap small) {
            if (name == null) throw new ArgumentNullException("name");
            // At least one bitmap is required; the missing size is made by resizing the one given.
            if (large == null && small == null) throw new ArgumentNullException("large");
            if (small == null) small = ResizeImage(large, new Size(16, 16)) as Bitmap;
            if (large == null) large = ResizeImage(small, new Size(32, 32)) as Bitmap;
            // Hashtable.Add throws if the name or name plus "32" is already present.
            _namedIcons.Add(name, small);
            _namedIcons.Add(name + "32", large);
        }

        public static Bitmap GetIconAt(CommonIconIndex index, int size) {

            // None has no cell in the strip and never reaches the cache.
            if (index == CommonIconIndex.None) return null;
            if (size != 16 && size != 32) throw new ArgumentOutOfRangeException("size", size, "Must be 16 or 32");

            var icons = size == 16 ? _icons16 : _icons32;
            Bitmap icon = icons[(int)index];
            if (icon != null) return icon;

            lock (typeof(Icons)) {
                // The strip has no cell for None, so cells start at index 1: index 3 at size 16
                // gives offset 32, row 0, and the cell rectangle (32, 0, 16, 16).
                int offset = ((int)index - 1) * size;
                int row = (int)Math.Floor((float)(offset / 32767));
                int col = offset - (row * 32768);
                var stripPart = new Rectangle(col, row * size, size, size);
                var strip = size == 16 ? Strip16 : Strip32;
                // Copying into a new premultiplied bitmap keeps the cached icon independent of the
                // strip image.
                icon = new Bitmap(size, size, PixelFormat.Format32bppPArgb);
                using (var graphics = Graphics.FromImage(icon)) {
                    graphics.DrawImage(strip, 0, 0, stripPart, GraphicsUnit.Pixel);
                }
                icons[(int)index] = icon;
            }
            return icon;
        }

        public static Bitmap GetIconAt(CommonIconIndex index) {
            return GetIconAt(index, 16);
        }

        public static ImageList GetImageList(params CommonIconIndex[] icons) {
            ImageList images = new ImageList();
            AddToImageList(images, icons);
            return images;
        }

        public static void AddToImageList(ImageList images, params CommonIconIndex[] icons) {
            // These settings are applied before adding images so each image is stored at 32-bit
            // depth.
            images.TransparentColor = Color.Transparent;
            images.ColorDepth = ColorDepth.Depth32Bit;
            foreach (CommonIconIndex index in icons) {
                images.Images.Add(GetIconAt(index, 16));
            }

        }

        public static Image ResizeImage(Image source, Size newSize) {
            if (source == null) return null;
            // The copy keeps the source pixel format; a null source yields null instead of
            // throwing.
            Image newImage = new Bitmap(newSize.Width, newSize.Height, source.PixelFormat);
            using (Graphics g = Graphics.FromImage(newImage)) {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(source,
                    new Rectangle(0, 0, newSize.Width, newSize.Height),
                    new Rectangle(0, 0, source.Width, source.Height),
                    GraphicsUnit.Pixel
                    );
            }
            return newImage;

        }

    }

}
