using System;

namespace Elrora.Shared
{
    /// <summary>
    /// Describes units of measurment that can be used in situations where area
    /// and perimeter calculations are applicable
    /// </summary>
    /// <remarks>
    /// Units are implemented as flags, allowing one value to describe both a
    /// length and area unit of measurement. For example, specifying Feet means Foot and Square Foot.
    /// </remarks>
    [Flags()]
    public enum Units
    {
        /// <summary>
        /// Centimeters is zero, so it is the value of an unset field and has no bit of its own.
        /// </summary>
        Centimeters = 0x00,
        /// <summary>
        /// Every other unit holds one bit, from 0x01 up to 0x200.
        /// </summary>
        Meters = 0x01,
        Kilometers = 0x02,
        Millimeters = 0x04,
        Inches = 0x08,
        Feet = 0x10,
        Yards = 0x20,
        Points = 0x40,
        Pixels = 0x80,
        Mils = 0x100,
        Picas = 0x200
    }
}
