using System;
using System.Drawing;
using System.Globalization;

namespace Elrora.Shared
{
    /// <summary>
    /// Colour and text-format helpers for drawing.
    /// </summary>
    public static class ImageEffects
    {
        /// <summary>
        /// Parses "RRGGBB" or "AARRGGBB", with or without a leading '#'.
        /// </summary>
        public static Color FromRGBHex(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            string hex = value.TrimStart('#');
            int argb = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length <= 6)
                argb |= unchecked((int)0xFF000000);
            return Color.FromArgb(argb);
        }

        /// <summary>"RRGGBB" for an opaque colour, else "AARRGGBB".</summary>
        public static string ToRGBHex(Color color)
        {
            return color.A == 255 ? (color.ToArgb() & 0xFFFFFF).ToString("X6", CultureInfo.InvariantCulture) : color.ToArgb().ToString("X8", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Lightens (positive percent) or darkens (negative percent) each channel by that share of
        /// its distance to white or black.
        /// </summary>
        public static Color CreateAdjustedColor(Color color, int percent)
        {
            Func<int, int> adjust = c => percent >= 0 ? c + (255 - c) * percent / 100 : c + c * percent / 100;
            return Color.FromArgb(color.A, Clamp(adjust(color.R)), Clamp(adjust(color.G)), Clamp(adjust(color.B)));
        }

        private static int Clamp(int value)
        {
            return Math.Max(0, Math.Min(255, value));
        }

        /// <summary>A copy of format aligned as the content alignment says.</summary>
        public static StringFormat AdjustFormatToAlignment(StringFormat format, ContentAlignment alignment)
        {
            StringFormat result = (StringFormat)format.Clone();
            int value = (int)alignment;
            result.Alignment = (value & 0x111) != 0 ? StringAlignment.Near : (value & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
            result.LineAlignment = value < 0x10 ? StringAlignment.Near : value < 0x100 ? StringAlignment.Center : StringAlignment.Far;
            return result;
        }
    }
}
