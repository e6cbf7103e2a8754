/*
 * Groups static GDI+ drawing helpers: a measuring-grid painter, scaling from 96-dpi client
 * coordinates to device surface coordinates, web Unit to pixel conversion, text measuring that
 * trims ascent space, a pointer-based convolution filter with a cached Gaussian kernel builder,
 * and rounded-rectangle path building. Most helpers stand alone. The state they share is the
 * read-only clip table that Convolution uses to clamp channel values, and the Gaussian matrix
 * cache that CreateGaussianMatrix fills under a type-wide lock. CreateGaussianMatrix marks its
 * matrices isotropic, and that makes Convolution run a second pass along the other axis. Length
 * conversions go through UnitTypeConverter.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Windows.Forms;

namespace Elrora.Shared {
    /// <summary>
    /// A Utility class for image manipulation.  Many functions should be considered deprecated 
    /// in favour of .NET built-ins.
    /// </summary>
    public sealed class ImageUtility {
        /// <summary>
        /// Cache of built Gaussian matrices keyed by blur amount, so calls with an equal amount get
        /// the same ConvolutionMatrix instance back.
        /// </summary>
        private static HybridDictionary _gaussianMatrices = new HybridDictionary(64);
        /// <summary>
        /// Clamp table of 768 entries, read through a pointer by Convolution to limit each channel
        /// to 0..255 without branches.
        /// </summary>
        private readonly static byte[] _clipTable;

        private ImageUtility() { 
        }

        /// <summary>
        /// Entry i holds i - 255 limited to 0..255: i=0 gives 0, i=255 gives 0, i=300 gives 45,
        /// i=600 gives 255. With a pointer fixed at entry 255, a signed value v from -255 to 512
        /// reads clamp(v, 0, 255).
        /// </summary>
        static ImageUtility() {
            _clipTable = new byte[768];
            for (int i = 0; i < 768; i++) {
                int val = i - 255;
                _clipTable[i] = (byte)(val < 0 ? 0 : val > 255 ? 255 : val);
            }
        }
        
        #region Draw Grid
        /// <summary>
        /// Draws a thin line every tenth of the chosen unit, rescaled by a per-unit factor, and a
        /// thicker labelled line on every tenth thin line. Pens and font are disposed when drawing
        /// ends.
        /// </summary>
        public static void DrawGrid(Units unit, System.Drawing.RectangleF surface, System.Drawing.Graphics g) {

            // Line widths are given in mils and converted at the context's horizontal DPI, so they
            // keep the same physical thickness at any resolution.
            using (Pen thinGrid = new Pen(Color.FromArgb(230, 230, 230), UnitTypeConverter.Convert(1, Units.Mils, Units.Pixels, g.DpiX))) {
            using (Pen thickGrid = new Pen(Color.FromArgb(204, 204, 204), UnitTypeConverter.Convert(3, Units.Mils, Units.Pixels, g.DpiX))) {
            using (Font font = new Font("Arial Narrow", 6)) {

                float factor = 1;
                // Base spacing is 0.1 of the chosen unit in pixels; the switch below scales it so
                // lines land on round values for that unit.
                float increment = UnitTypeConverter.Convert(0.100f, unit, Units.Pixels, g.DpiX);

                    // Units not listed, such as Inches or Centimeters, keep factor 1: a thin line
                    // every 0.1 unit and labels 1, 2, 3 at each whole unit. Millimeters use factor
                    // 10, which gives a line every 1 mm and labels 10, 20, 30 every 10 mm.
                    switch (unit) {
                        case Units.Millimeters:
                            factor = 10;
                            break;
                        case Units.Meters:
                            factor = 0.01f;
                            break;
                        case Units.Kilometers:
                            factor = 0.0001f;
                            break;
                        case Units.Feet:
                            factor = 0.1f;
                            break;
                        case Units.Yards:
                            factor = 0.05f;
                            break;
                        case Units.Pixels:
                            factor = 100;
                            break;
                        case Units.Points:
                            factor = 100;
                            break;
                        case Units.Mils:
                            factor = 1000;
                            break;
                        case Units.Picas:
                            factor = 10;
                            break;
                    }
                // The label on every tenth line is (line count / 10) * factor, so it matches the
                // distance in the chosen unit. For Meters the spacing is 0.1 m * 0.01 = 1 mm, and
                // the tenth line, 10 mm along, reads 0.01.
                increment *= factor;

                //draw outline
                g.DrawRectangle(thinGrid, surface.X, surface.Y, surface.Width, surface.Height);
                
                float y = 0;
                // Negative offset lifts each label above the line it marks by five percent of the
                // font height.
                float ySpacing = font.GetHeight(g.DpiX) * -0.05f;
                // First all thin lines are drawn, vertical then horizontal, so the thick lines
                // drawn afterwards lie on top of them.
                for (float x = surface.X; x < surface.Right; x += increment) {
                    g.DrawLine(thinGrid, x, surface.Y, x, surface.Bottom);
                }
                for (float i = surface.Y; i < surface.Bottom; i += increment) {
                    g.DrawLine(thinGrid, surface.X, i, surface.Right, i);
                }

                //draw thicker lines and numbers according to zoom 
                y = 0;
                // y counts lines, not positions, so y % 10 picks out every tenth line exactly even
                // though y is a float.
                for (float x = surface.X; x < surface.Right; x += increment) {
                    if (y % 10 == 0) {
                        g.DrawLine(thickGrid, x, surface.Y, x, surface.Bottom);
                        // Column labels sit along the top at height ySpacing, next to each thick
                        // vertical line.
                        g.DrawString((((y / 10) * factor)).ToString(CultureInfo.InvariantCulture), font, Brushes.Gray, x, ySpacing);
                    }
                    y++;
                }
                y = 0;
                for (float i = surface.Y; i < surface.Bottom; i += increment) {
                    if (y % 10 == 0) {
                        g.DrawLine(thickGrid, surface.X, i, surface.Right, i);
                        // Row labels sit at the left edge of the surface, lifted by ySpacing above
                        // each thick horizontal line.
                        g.DrawString((((y / 10) * factor)).ToString(CultureInfo.InvariantCulture), font, Brushes.Gray, surface.X, i + ySpacing);
                    }
                    y++;
                }
            
            }}}
        
        }
        #endregion

        #region client/surface helpers
        /// <summary>
        /// Converts client rectangle to a surface rectangle at the resolution of the graphics context.
        /// </summary>
        public static RectangleF ClientToSurface(Rectangle clientRectangle, Graphics graphics) {
            // Client values are taken as 96 dpi and each axis scales by its own DPI: at 144 dpi
            // the rectangle (10, 20, 100, 50) becomes (15, 30, 150, 75).
            return new RectangleF(
                clientRectangle.X * (graphics.DpiX / 96.0f),
                clientRectangle.Y * (graphics.DpiY / 96.0f),
                clientRectangle.Width * (graphics.DpiX / 96.0f),
                clientRectangle.Height * (graphics.DpiY / 96.0f)
                );
        }

        public static SizeF ClientToSurface(Size clientSize, Graphics graphics) {
            return new SizeF(
                clientSize.Width * (graphics.DpiX / 96.0f),
                clientSize.Height * (graphics.DpiY / 96.0f)
                );
        }

        public static PointF ClientToSurface(Point point, Graphics graphics) {
            return new PointF(
                point.X * (graphics.DpiX / 96f),
                point.Y * (graphics.DpiY / 96.0f)
                );
        }

        /// <summary>
        /// Scales by the horizontal DPI only; ClientToSurfaceY covers vertical distances when the
        /// two DPIs differ.
        /// </summary>
        public static float ClientToSurface(int value, Graphics graphics) {
            return value * (graphics.DpiX / 96f);
        }

        public static float ClientToSurfaceX(int value, Graphics graphics) {
            return value * (graphics.DpiX / 96f);
        }

        public static float ClientToSurfaceY(int value, Graphics graphics) {
            return value * (graphics.DpiY / 96.0f);
        }

        /// <summary>
        /// Rounds a float and ensures that it is at least one.  This is used for converting float values 
        /// to pixels.
        /// </summary>
        public static float ToIntegral(float value) {
            // Math.Round rounds halves to even, so 2.5 gives 2. Any value that rounds to zero,
            // such as 0.4 or -0.3, returns 1 instead.
            value = (float)Math.Round(value);
            if (value == 0)
                return 1f;
            else
                return value;
        }
        #endregion

        #region WebControls
        /// <summary>
        /// Converts a Unit type to a pixel value.  Supports only units that are 
        /// independent of screen dimensions.  As a result, percentages will not be converted.
        /// </summary>
        public static int UnitToPixel(Unit unit, float dpi) {
            // Each supported type is converted to pixels at the given DPI and rounded up, so 10.2
            // px gives 11. Percentage, Em, Ex and any other type throw ApplicationException.
            switch (unit.Type) {
                case UnitType.Pixel:
                    return (int)Math.Ceiling(unit.Value);
                case UnitType.Cm:
                    return (int)Math.Ceiling(UnitTypeConverter.Convert((float)unit.Value, Units.Centimeters, Units.Pixels, dpi));
                case UnitType.Inch:
                    return (int)Math.Ceiling(UnitTypeConverter.Convert((float)unit.Value, Units.Inches, Units.Pixels, dpi));
                case UnitType.Mm:
                    return (int)Math.Ceiling(UnitTypeConverter.Convert((float)unit.Value, Units.Millimeters, Units.Pixels, dpi));
                case UnitType.Pica:
                    return (int)Math.Ceiling(UnitTypeConverter.Convert((float)unit.Value, Units.Picas, Units.Pixels, dpi));
                case UnitType.Point:
                    return (int)Math.Ceiling(UnitTypeConverter.Convert((float)unit.Value, Units.Points, Units.Pixels, dpi));
                default:
                    throw new ApplicationException(String.Format(CultureInfo.InvariantCulture, "Cannot convert {0} to pixels.", unit.Type));
            }
        }

        /// <summary>
        /// Converts a Unit type to a pixel value.  Supports only units that are 
        /// independent of screen dimensions.  As a result, percentages will not be converted.
        /// </summary>
        public static int UnitToPixel(Unit unit) {
            // Uses 96 dpi as the resolution.
            return UnitToPixel(unit, 96.0f);
        }
        #endregion

        #region MeasureString
        /// <summary>
        /// Same as the Graphics.MeasureString, except it trims excess space above the text, which
        /// is included in the height of the font by default.
        /// </summary>
        public static SizeF MeasureString(Graphics g, string text, Font font, SizeF layoutArea, StringFormat format) {
            // Switches the caller's Graphics to antialiased text, and the setting stays after this
            // method returns.
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            RectangleF rect = new RectangleF(0, 0, layoutArea.Width, layoutArea.Height);
            // One range over the whole string yields one region whose bounds are the laid-out
            // extent of all the text.
            CharacterRange[] charRange = {
											new CharacterRange(0, text.Length)
										 };
            Region[] stringRegions = new Region[1];
            // This changes the measurable ranges of the StringFormat passed in by the caller.
            format.SetMeasurableCharacterRanges(charRange);
            stringRegions = g.MeasureCharacterRanges(text, font, rect, format);

            // Width is kept from the measured region, and the height is replaced below.
            rect = stringRegions[0].GetBounds(g);

            float emHeight = font.FontFamily.GetEmHeight(font.Style);
            float cellAscent = font.FontFamily.GetCellAscent(font.Style);
            float cellDesc = font.FontFamily.GetCellDescent(font.Style);
            // Height becomes the ascent share of the em square times font.Size, in the font's own
            // unit: an ascent of 1800 over an em of 2000 at size 12 gives 0.9 * 12 = 10.8.
            float negSpace = (cellAscent + 0) / emHeight;
            rect.Height = negSpace * font.Size;
            return rect.Size;
        }

        /// <summary>
        /// Same as the Graphics.MeasureString, except it trims excess space above the text, which
        /// is included in the height of the font by default.
        /// </summary>
        public static SizeF MeasureString(Graphics g, string text, Font font, SizeF layoutArea) {
            // Starts from a copy of the typographic format, which adds no padding, and disposes
            // the copy once measuring returns.
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic)) {
                // Clearing LineLimit lets a partly visible last line still be laid out and counted
                // in the measurement.
                format.FormatFlags &= ~StringFormatFlags.LineLimit;
                return MeasureString(g, text, font, layoutArea, format);
            }
        }

        /// <summary>
        /// Same as the Graphics.MeasureString, except it trims excess space above the text, which
        /// is included in the height of the font by default.
        /// </summary>
        public static SizeF MeasureString(Graphics g, string text, Font font) {
            // An unbounded layout area means no wrapping or clipping limits the measured size.
            return MeasureString(g, text, font, new SizeF(float.MaxValue, float.MaxValue));
        }

        /// <summary>
        /// Measure the height of the actual text, not including excess ascent space.
        /// </summary>
        public static float MeasureStringHeight(Graphics g, Font font, string text, int width, StringFormat format) {
            // A null format is replaced by a typographic one without LineLimit, the same as the
            // MeasureString overloads build.
            if (format == null) {
                format = new StringFormat(StringFormat.GenericTypographic);
                format.FormatFlags &= ~StringFormatFlags.LineLimit;
            }

            // Font size is turned into pixels at the vertical DPI, so it can be compared with the
            // line height taken below.
            float fontSize = UnitTypeConverter.Convert(font.SizeInPoints, Units.Points, Units.Pixels, g.DpiY);
            float emHeight = font.FontFamily.GetCellAscent(font.Style) / (float)font.FontFamily.GetEmHeight(font.Style);
            float negativeSpace = fontSize * emHeight;

            // width sets the wrapping width, so multi-line text gives a taller measured size.
            SizeF size = g.MeasureString(text, font, width, format);
            float positiveSpace = font.GetHeight(g);

            // Subtracts the part of one line's height that lies beyond the ascent. A measured
            // height of 30, a line height of 18 and an ascent of 15 give 30 - (18 - 15) = 27.
            return size.Height - (positiveSpace - negativeSpace);
        }
        #endregion 

        /// <summary>
        /// Lets AddRoundedRectangle callers add their own segments after each corner; the side
        /// passed is the edge that follows that corner.
        /// </summary>
        public delegate void SideCallback(GraphicsPath path, Border3DSide side);

        #region Convolution
        // From CodeProject article http://www.codeproject.com/KB/graphics/Faster_Image_Convolutions.aspx
        /// <summary>
        /// Performs a convolution (blur, gaussian, etc)
        /// </summary>
        public static unsafe Bitmap Convolution(Bitmap image, ConvolutionMatrix matrix) {
            // Applies the kernel to each pixel of image into a new 32bpp ARGB bitmap. These four
            // handles are tracked so catch and finally can unlock and dispose whatever was set up
            // before a failure.
            Bitmap buffer = null;
            Bitmap original = null;
            BitmapData bitmapData = null;
            BitmapData bufData = null;
            try {
                // Both bitmaps are locked as 32bpp ARGB, so each pixel is four bytes and can also
                // be read as one int.
                buffer = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
                bitmapData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                bufData = buffer.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                int matrixDimX = matrix.DimX;
                int matrixDimY = matrix.DimY;
                // Half sizes locate the kernel centre: a kernel 5 wide has matrixX 2, so its taps
                // reach two pixels on each side.
                int matrixX = matrixDimX >> 1;
                int matrixY = matrixDimY >> 1;
                int matrixCDimY = matrixDimY;
                int matrixCDimX = matrixDimX;
                int matrixCX = matrixY;
                int matrixCY = matrixX;
                int matrixDx = 0;
                int matrixDy = 0;
                // width holds the row count and height the column count, and the loops below use
                // them in that sense.
                int width = image.Height;
                int height = image.Width;
                // Padding at the end of each locked row, in bytes (bcx) and in ints (brcx); the
                // pointers skip it after each row.
                int bcx = bitmapData.Stride - (image.Width << 2);
                int brcx = bcx >> 2;
                int stride = bitmapData.Stride;
                // Byte offset of each tap from the current pixel, so a tap reads
                // destination[pixelOffset] with no index math inside the pixel loop.
                int[,] pixelOffsets = PreCalculatePixelOffsets(matrix, bitmapData.Stride);
                int[,] pixelCOffsets = null;
                int matrixFactor = matrix.Factor;
                int matrixOffset = matrix.Offset;

                // Isotropic kernels also get offsets with the axes swapped, which the second pass
                // uses.
                if (matrix.IsIsotropic) {
                    pixelCOffsets = PreCalculatePixelOffsetsCompliment(matrix, bitmapData.Stride);
                }

                // Weights and offsets are copied into jagged arrays indexed [row][column], so the
                // inner loop fetches one row array per kernel row.
                int[][] shortcut = new int[matrixDimY][];
                for (int matrixY1 = 0; matrixY1 < matrixDimY; matrixY1++) {
                    int[] shortcutX = new int[matrixDimX];
                    for (int matrixX1 = 0; matrixX1 < matrixDimX; matrixX1++) {
                        shortcutX[matrixX1] = matrix.Matrix[matrixX1, matrixY1];
                    }
                    shortcut[matrixY1] = shortcutX;
                }
                int[][] pixelOffsetsY = new int[matrixDimY][];
                for (int matrixY1 = 0; matrixY1 < matrixDimY; matrixY1++) {
                    int[] pixelOffsetsX = new int[matrixDimX];
                    for (int matrixX1 = 0; matrixX1 < matrixDimX; matrixX1++) {
                        pixelOffsetsX[matrixX1] = pixelOffsets[matrixX1, matrixY1];
                    }
                    pixelOffsetsY[matrixY1] = pixelOffsetsX;
                }

                // The pointer sits at entry 255 of the clip table, so a signed channel sum indexes
                // it directly.
                fixed (Byte* clipTable = &_clipTable[255]) {
                    // destination walks the source pixels and buf the output; pDest views the
                    // current source pixel as one int for the empty-pixel test.
                    byte* destination = (byte*)bitmapData.Scan0.ToPointer();
                    byte* buf = (byte*)bufData.Scan0.ToPointer();
                    int* pDest = (int*)destination;
                    for (int y = 0; y < width; y++) {
                        int oy = y - matrixCX;
                        for (int x = 0; x < height; x++) {
                            int r = 0, g = 0, b = 0, a = 0;
                            // Each divisor starts at the matrix factor and loses the weight of
                            // every tap that misses. Edge pixels are therefore averaged only over
                            // the taps that exist. Alpha has its own divisor because empty pixels
                            // lower only the colour divisor.
                            int matrixZeroCounterRatio = matrixFactor; //swap factor
                            int matrixZeroCounterRatioA = matrixFactor; //swap factor
                            matrixDy = 0;
                            for (; matrixDy < matrixDimY; matrixDy++) {
                                int[] shortcutY = shortcut[matrixDy];
                                int y1 = oy + matrixDy;
                                // A kernel row above or below the image removes all its weights
                                // from both divisors.
                                if ((y1 < 0) || (y1 >= width)) {
                                    matrixDx = 0;
                                    for (; matrixDx < matrixDimX; matrixDx++) {
                                        int val = shortcutY[matrixDx];
                                        matrixZeroCounterRatio -= val; //swap
                                        matrixZeroCounterRatioA -= val; //swap
                                    }
                                    continue;
                                }
                                int[] pixelOffsetsFy = pixelOffsetsY[matrixDy];
                                int ox = x - matrixCY;
                                matrixDx = 0;
                                for (; matrixDx < matrixDimX; matrixDx++) {
                                    int pixelOffset = pixelOffsetsFy[matrixDx];
                                    int matrixValue = shortcutY[matrixDx];
                                    int x1 = ox + matrixDx;
                                    // Taps left or right of the image remove their weight from
                                    // both divisors.
                                    if ((x1 < 0) || (x1 >= height)) {
                                        matrixZeroCounterRatio -= matrixValue; //swap 
                                        matrixZeroCounterRatioA -= matrixValue; //swap
                                        continue;
                                    }
                                    // A source pixel whose 32-bit value is zero adds nothing and
                                    // leaves only the colour divisor. Colour is therefore averaged
                                    // over non-empty neighbours, while alpha still divides by
                                    // their weight. With weights 1, 2, 1, a factor of 4 and an
                                    // empty left neighbour, colour divides by 3 and alpha by 4.
                                    if (pDest[pixelOffset >> 2] == 0) {
                                        matrixZeroCounterRatio -= matrixValue; //swap
                                        continue;
                                    }
                                    // r, g, b and a name byte positions 0 to 3; each sum is
                                    // written back to the same position, so channel order in
                                    // memory does not change the result.
                                    r += destination[pixelOffset] * matrixValue;
                                    g += destination[pixelOffset + 1] * matrixValue;
                                    b += destination[pixelOffset + 2] * matrixValue;
                                    a += destination[pixelOffset + 3] * matrixValue;
                                }
                            }
                            // Divisors are kept at least 1 so a pixel whose taps all missed or
                            // were empty does not divide by zero.
                            if (matrixZeroCounterRatio < 1) matrixZeroCounterRatio = 1;
                            if (matrixZeroCounterRatioA < 1) matrixZeroCounterRatioA = 1;
                            // Offset is added after dividing, then the clip table clamps the
                            // result: a sum of 1020 with divisor 4 and offset 0 gives 255.
                            r = (r / matrixZeroCounterRatio) + matrixOffset;
                            g = (g / matrixZeroCounterRatio) + matrixOffset;
                            b = (b / matrixZeroCounterRatio) + matrixOffset;
                            a = (a / matrixZeroCounterRatioA) + matrixOffset;
                            *(buf) = clipTable[r];
                            *(buf + 1) = clipTable[g];
                            *(buf + 2) = clipTable[b];
                            *(buf + 3) = clipTable[a];
                            // Source, output and int pointers advance together by one pixel.
                            destination += 4;
                            buf += 4;
                            pDest += 1;
                        }
                        // Row padding is skipped so each pointer starts the next row on its first
                        // pixel.
                        pDest += brcx;
                        destination += bcx;
                        buf += bcx;
                    }
                    // Second pass of a separable filter: the first-pass output becomes the source,
                    // and the same weights run along the other axis.
                    if (matrix.IsIsotropic) {
                        // The input image is unlocked here, and original records the first-pass
                        // bitmap so finally unlocks and disposes it instead of image.
                        image.UnlockBits(bitmapData);
                        original = buffer;
                        buffer = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
                        // The still-locked first-pass data becomes the read side, and a fresh
                        // locked bitmap receives the final result.
                        bitmapData = bufData;
                        bufData = buffer.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                        destination = (byte*)bitmapData.Scan0.ToPointer();
                        buf = (byte*)bufData.Scan0.ToPointer();
                        pDest = (int*)destination;
                        // Offsets come from the swapped table. For a kernel with DimX 3 and DimY 1
                        // on a 400-byte stride, the first pass reads -4, 0, 4 and this pass reads
                        // -400, 0, 400.
                        pixelOffsetsY = new int[matrixCDimY][];
                        for (int matrixY1 = 0; matrixY1 < matrixCDimY; matrixY1++) {
                            int[] pixelOffsetsX = new int[matrixCDimX];
                            for (int matrixX1 = 0; matrixX1 < matrixCDimX; matrixX1++) {
                                pixelOffsetsX[matrixX1] = pixelCOffsets[matrixY1, matrixX1];
                            }
                            pixelOffsetsY[matrixY1] = pixelOffsetsX;
                        }
                        shortcut = new int[matrixDimX][];
                        for (int matrixY1 = 0; matrixY1 < matrixCDimY; matrixY1++) {
                            int[] shortcutX = new int[matrixCDimX];
                            for (int matrixX1 = 0; matrixX1 < matrixCDimX; matrixX1++) {
                                shortcutX[matrixX1] = matrix.Matrix[matrixX1, matrixY1];
                            }
                            shortcut[matrixY1] = shortcutX;
                        }
                        // Here the outer kernel loop tests columns and the inner loop tests rows,
                        // matching the swapped offsets.
                        for (int y = 0; y < width; y++) {
                            int oy = y - matrixX;
                            for (int x = 0; x < height; x++) {
                                int r = 0, g = 0, b = 0, a = 0;
                                int matrixZeroCounterRatio = matrixFactor; //swap factor
                                int matrixZeroCounterRatioA = matrixFactor; //swap factor
                                int ox = x - matrixY;
                                matrixDy = 0;
                                for (; matrixDy < matrixCDimY; matrixDy++) {
                                    int[] shortcutY = shortcut[matrixDy];
                                    int x1 = ox + matrixDy;
                                    if ((x1 < 0) || (x1 >= height)) {
                                        matrixDx = 0;
                                        for (; matrixDx < matrixCDimX; matrixDx++) {
                                            int val = shortcutY[matrixDx];
                                            matrixZeroCounterRatio -= val; //swap
                                            matrixZeroCounterRatioA -= val; //swap
                                        }
                                        continue;
                                    }
                                    int[] pixelOffsetsFy = pixelOffsetsY[matrixDy];
                                    matrixDx = 0;
                                    for (; matrixDx < matrixCDimX; matrixDx++) {
                                        int pixelOffset = pixelOffsetsFy[matrixDx];
                                        int matrixValue = shortcutY[matrixDx];
                                        int y1 = oy + matrixDx;
                                        if ((y1 < 0) || (y1 >= width)) {
                                            matrixZeroCounterRatio -= matrixValue; //swap  
                                            matrixZeroCounterRatioA -= matrixValue; //swap  
                                            continue;
                                        }
                                        // Same empty-pixel rule as the first pass: empty pixels
                                        // leave the colour divisor but stay in the alpha divisor.
                                        if (pDest[pixelOffset >> 2] == 0) {
                                            matrixZeroCounterRatio -= matrixValue; //swap  
                                            continue;
                                        }
                                        r += destination[pixelOffset] * matrixValue;
                                        g += destination[pixelOffset + 1] * matrixValue;
                                        b += destination[pixelOffset + 2] * matrixValue;
                                        a += destination[pixelOffset + 3] * matrixValue;
                                    }
                                }
                                if (matrixZeroCounterRatio < 1) matrixZeroCounterRatio = 1;
                                if (matrixZeroCounterRatioA < 1) matrixZeroCounterRatioA = 1;
                                r = (r / matrixZeroCounterRatio) + matrixOffset;
                                g = (g / matrixZeroCounterRatio) + matrixOffset;
                                b = (b / matrixZeroCounterRatio) + matrixOffset;
                                a = (a / matrixZeroCounterRatioA) + matrixOffset;
                                *(buf) = clipTable[r];
                                *(buf + 1) = clipTable[g];
                                *(buf + 2) = clipTable[b];
                                *(buf + 3) = clipTable[a];

                                destination += 4;
                                buf += 4;
                                pDest += 1;
                            }
                            pDest += brcx;
                            destination += bcx;
                            buf += bcx;
                        }
                    }
                }
            }
            catch (Exception) {
                // On failure the output bitmap is unlocked and disposed before rethrowing, and
                // bufData is cleared so finally does not unlock it again.
                if (buffer != null) {
                    if (bufData != null) { buffer.UnlockBits(bufData); bufData = null; }
                    buffer.Dispose();
                }
                throw;
            }
            finally {
                // The source of the last pass is unlocked here; on the isotropic path that source
                // is the first-pass bitmap, which is also disposed.
                if (bitmapData != null) {
                    if (original == null) { image.UnlockBits(bitmapData); }
                    else { original.UnlockBits(bitmapData); original.Dispose(); }
                }
                // On success the output bitmap is unlocked here, before it is returned.
                if (bufData != null) { buffer.UnlockBits(bufData); }
            }

            // The caller owns the returned bitmap and is responsible for disposing it.
            return buffer;
        }

        /// <summary>
        /// Pre-calculate all required values for a convolution.  This avoids most math 
        /// within the loop.
        /// </summary>
        private static int[,] PreCalculatePixelOffsets(ConvolutionMatrix matrix, int scanline) {
            // Tap (dx, dy) lies (dy - centreY) rows times scanline plus (dx - centreX) pixels of 4
            // bytes away. For a 3-by-3 kernel on a 400-byte stride, tap (0, 0) is at -400 - 4 =
            // -404.
            int dimx = matrix.DimX;
            int dimy = matrix.DimY;
            int[,] pixelOffsets = new int[dimx, dimy];
            int x = dimx >> 1;
            int y = dimy >> 1;
            for (int dx = 0; dx < dimx; dx++) {
                for (int dy = 0; dy < dimy; dy++) {
                    pixelOffsets[dx, dy] = ((dy - y) * scanline) + ((dx - x) << 2);
                }
            }
            return pixelOffsets;
        }

        /// <summary>
        /// Pre-calculate all required values for a convolution.  This avoids most math 
        /// within the loop.
        /// </summary>
        private static int[,] PreCalculatePixelOffsetsCompliment(ConvolutionMatrix matrix, int scanline) {
            // Same formula with the dimensions swapped: the first index runs over DimY and moves
            // sideways, and the second runs over DimX and moves by whole rows.
            int dimy = matrix.DimY;
            int dimx = matrix.DimX;
            int[,] pixelOffsets = new int[dimy, dimx];
            int x = dimy >> 1;
            int y = dimx >> 1;
            for (int dx = 0; dx < dimy; dx++) {
                for (int dy = 0; dy < dimx; dy++) {
                    pixelOffsets[dx, dy] = ((dy - y) * scanline) + ((dx - x) << 2);
                }
            }
            return pixelOffsets;
        }
        #endregion

        /// <summary>
        /// Creates a gaussian blur matrix for use with convolution.
        /// </summary>
        /// <param name="amount">Amount of blur.</param>
        public static ConvolutionMatrix CreateGaussianMatrix(float amount) {
            //matrix cache

            object val = _gaussianMatrices[amount];
            // Fast path reads the cache without locking and returns the shared matrix on a hit.
            if (val != null)
                return (ConvolutionMatrix)val;

            // The cache is checked again under the lock, so two threads that miss at the same time
            // build only one matrix.
            lock (typeof(ImageUtility)) {
                val = _gaussianMatrices[amount];
                if (val == null) {
                    int factor = 0;
                    // Kernel length is the amount rounded up and made odd so it has a centre tap:
                    // 2.2 gives 3, and 4 gives 5.
                    int size = (int)Math.Ceiling(amount);
                    if (((size) & 1) == 0) size++; //uneven, please
                    int[,] matrix = new int[size, 1];
                    // Weights are round(constant * e^(-i*i / sigma)) with sigma = 2 * amount,
                    // scaled by 10000 so integer weights keep precision. For amount 3: sigma 6,
                    // constant about 530.5, side weights 449, centre 531, factor 1429.
                    double sigma = 2 * amount;
                    double constant = 1 / (sigma * Math.PI) * 10000;
                    int mid = size >> 1;
                    // Each step fills both taps at distance i from the centre and adds both
                    // weights to factor.
                    for (int i = 1; i <= mid; i++) {
                        int y = (int)Math.Round(constant * Math.Pow(Math.E, -(i * i) / sigma));
                        matrix[i + mid, 0] = y;
                        matrix[mid - i, 0] = y;
                        factor += y;
                        factor += y;
                    }
                    int fillin = (int)Math.Round(constant * Math.Pow(Math.E, 0));
                    matrix[mid, 0] = fillin;
                    factor += fillin;
                    // factor is the sum of all weights and becomes Convolution's divisor, so it is
                    // kept at least 1.
                    if (factor == 0) factor = 1;
                    // Finds the first non-zero tap and trims that many taps from both ends;
                    // weights 0, 3, 9, 3, 0 become 3, 9, 3. If the first tap is already non-zero,
                    // nothing is trimmed.
                    for (int i = 0; i < size; i++) {
                        if (matrix[i, 0] != 0) {
                            if (i == 0)
                                break; //not required, no need

                            //shrink size
                            int[,] shrunk = new int[size - i - i, 1];
                            for (int x = 0; x < size - i - i; x++)
                                shrunk[x, 0] = matrix[x + i, 0];
                            matrix = shrunk;
                            break;
                        }
                    }
                    // Marked isotropic so Convolution applies it along both axes in two passes;
                    // the matrix is then cached for later calls.
                    val = new ConvolutionMatrix(matrix, factor, 0, true); //isotropic
                    _gaussianMatrices[amount] = val;
                }
            }
            return (ConvolutionMatrix)val;
        }

        /// <summary>
        /// Adds a rounded rectangle to the GraphicsPath starting from top left.
        /// </summary>
        public static void AddRoundedRectangle(GraphicsPath path, RectangleF r, int radius, SideCallback callback) {
            // Radius is capped at half the width, rounded down, so the two top corners fit: width
            // 10 with radius 8 uses 5.
            if (r.Width < radius * 2)
                radius = (int)Math.Floor(r.Width / 2);

            // Corners are added clockwise from the top left, each a 90-degree arc in a
            // radius-by-radius box; GraphicsPath joins consecutive arcs with straight lines, and
            // these form the edges.
            path.AddArc(r.X, r.Y, radius, radius, 180, 90);
            // The callback runs after each corner, before the next arc adds the edge named by the
            // side, so it can add its own segments at that point.
            if (callback != null) callback(path, Border3DSide.Top);
            path.AddArc(r.Right - r.X - radius, r.Y, radius, radius, 270, 90);

            if (callback != null) callback(path, Border3DSide.Right);
            path.AddArc(r.Right - r.X - radius, r.Bottom - r.Y - radius, radius, radius, 0, 90);
            if (callback != null) callback(path, Border3DSide.Bottom);
            path.AddArc(r.X, r.Bottom - r.Y - radius, radius, radius, 90, 90);
            if (callback != null) callback(path, Border3DSide.Left);
        }

        /// <summary>
        /// Adds a rounded rectangle to the GraphicsPath starting from top left.
        /// </summary>
        public static void AddRoundedRectangle(GraphicsPath path, RectangleF r, int radius) {
            // Passes no callback, so only the outline is added.
            AddRoundedRectangle(path, r, radius, null);
        }
    }
}
