using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Resources;
using System.Web;

namespace Elrora.Shared 
{
	/// <summary>
	/// Converts lengths between different units.
	/// </summary>
	/// <remarks>
	/// This converter can store floats or doubles.
	/// </remarks>
	public class UnitTypeConverter : TypeConverter 
	{


		// -- Suffixes --
		internal static Hashtable ffixes;

		/// <summary>
		/// Each Units value needs a distinct suffix here. ConvertTo looks up the suffix by unit,
		/// and Parse matches the text after the number against these values. Hashtable.Add throws
		/// on a duplicate key, which would make the type initializer fail.
		/// </summary>
		static UnitTypeConverter()
		{
			// Build the suffix hashtable
			ffixes = new Hashtable();
			ffixes.Add( Units.Centimeters , "cm" );
			ffixes.Add( Units.Feet , "ft" );
			ffixes.Add( Units.Inches , "in" );
			ffixes.Add( Units.Kilometers , "km" );
			ffixes.Add( Units.Meters , "m" );
			ffixes.Add( Units.Millimeters , "mm" );
			ffixes.Add( Units.Mils , "mil" );
			ffixes.Add( Units.Points , "pt" );
			ffixes.Add( Units.Pixels , "px" );
			ffixes.Add( Units.Yards , "y" );
			ffixes.Add( Units.Picas , "p" );
		}
		public UnitTypeConverter() {}

		/// <summary>
		/// This returns the shared table itself, so a caller that changes it affects all parsing
		/// and formatting.
		/// </summary>
		public static Hashtable GetSuffixMap()
		{
			return ffixes;
		}
		///<inheritdoc />
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			// Values are free text with a unit suffix, so no drop-down list is offered.
			return false;
		}
		///<inheritdoc />
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type type) 
		{
			// Permit parsing only from strings.
			if ( type == typeof ( string ))
				return true;
			return base.CanConvertFrom(context,type);
		}
		///<inheritdoc />
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type) 
		{
			// Only permit conversion to float.
			if (type == typeof ( float ))
				return true;
			return false;
		}
	
		/// <remarks>
		/// Use the attribute <see cref="Elrora.Shared.TargetUnitAttribute" /> to indicate which units
		/// you would like used as destination units when performing the conversion.  If you do not
		/// apply this attribute; centimeters will be the default.
		/// </remarks>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// A null value parses as zero in whichever unit the caller expects.
			if (value == null)
				return (float)0;

			if (!(value is String))
				throw new ArgumentException( string.Format( "Values is a {0}" , value.GetType()) , "value" );

			if (value is String) 
			{
				// Without a TargetUnitAttribute the value is read and returned in centimeters. If
				// several are present, the last one enumerated wins.
				Units defaultUnits = Units.Centimeters;
				if (context != null)
				{
					foreach ( Attribute prop in context.PropertyDescriptor.Attributes )
					{
						if ( prop is TargetUnitAttribute )
						{
							TargetUnitAttribute tua = prop as TargetUnitAttribute;
							defaultUnits = tua.TargetUnit;
						}
					}
				}

				// The target unit is passed as both default and desired unit. A bare number such
				// as "5" is taken as already in that unit, while "2in" read into centimeters gives
				// 2 * 2.54 = 5.08.
				return ParseTo((String)value, defaultUnits , defaultUnits , culture);
			}
			return base.ConvertFrom(context, culture, value);
		}

		///<inheritdoc />
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == typeof(string) )
			{
				// This must resolve the same unit as ConvertFrom, or a value would be written with
				// one suffix and read back in another unit.
				Units defaultUnits = Units.Centimeters;
				if (context != null)
				{
					foreach ( Attribute prop in context.PropertyDescriptor.Attributes )
					{
						if ( prop is TargetUnitAttribute )
						{
							TargetUnitAttribute tua = prop as TargetUnitAttribute;
							defaultUnits = tua.TargetUnit;
						}
					}
				}

				// Prepare the output
				string output = null;

				// Double
				if (value is double)
				{
					// The number is written as stored and not converted, so it must already be in
					// the target unit for the suffix to be right.
					output = ((double)value).ToString(culture);
				}
				else if (value is float)
				{
					output = ((float)value).ToString(culture);
				}

				// Add the suffix.
				output += ffixes[defaultUnits];

				return output;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Parses a string and returns the number of units described as well as the units
		/// that were parsed.
		/// </summary>
		/// <param name="value">The string to parse</param>
		/// <param name="defaultUnits">The default units to use if none are specified in the parsed string</param>
		/// <param name="culture">The culture to use while parsing</param>
		/// <param name="parsedUnits">The units parsed from the string.</param>
		/// <returns>The number of units measured in parsedUnits units.</returns>
		public static float Parse( string value , Units defaultUnits , out Units parsedUnits , CultureInfo culture )
		{
			// parsedUnits stays at the default when the text is empty, has no suffix, or has a
			// suffix that is not in the table.
			parsedUnits = defaultUnits;
			if (value == null || value.Length == 0)
				return (float)0;

			if ( culture == null )
				culture = CultureInfo.CurrentCulture;

			int temp = 0;

			// Trimming first lets a trailing blank after the suffix still match, so "5cm " reads
			// as centimeters.
			value = value.Trim();

			// The scan stops at the first character that cannot be part of the number. Digits,
			// '.', ',', '-' and spaces all count, so "12.5 in" stops at index 5 on 'i'. Separators
			// are accepted whatever the culture; float.Parse decides whether they are valid.
			for(temp = 0; temp < value.Length; temp ++)
			{
				if ((value[temp] >= '0' && value[temp] <= '9') || value[temp] == '.' || value[temp] == ',' || value[temp] == '-' || value[temp] == ' ')
				{
					continue;
				}
				else
				{
					break;
				}
			}

			if (temp != value.Length)
			{
				foreach( DictionaryEntry de in ffixes )
				{
					// The suffix must equal the whole remainder, case included. So "mm" never
					// matches as "m", and "CM" matches nothing and keeps the default unit.
					if (value.Substring(temp) == de.Value as string )
					{
						parsedUnits = (Units) de.Key;
						break;
					}
				}
			}

			if (temp == value.Length)
			{
				return float.Parse(value.Trim(), culture);
			}
				
			// Only the numeric prefix is parsed. A suffix that is not in the table is dropped and
			// the number is read in the default unit. float.Parse throws FormatException on a
			// prefix the culture cannot read, such as "-" alone.
			return float.Parse(value.Substring(0, temp).Trim(), culture); 
		}
		/// <summary>
		/// Parses a string and returns the number of units described as well as the units
		/// that were parsed.
		/// </summary>
		/// <param name="value">The string to parse</param>
		/// <param name="defaultUnits">The default units to use if none are specified in the parsed string</param>
		/// <param name="parsedUnits">The units parsed from the string.</param>
		/// <returns>The number of units measured in parsedUnits units.</returns>
		public static float Parse( string value , Units defaultUnits , out Units parsedUnits )
		{
			return Parse( value , defaultUnits , out parsedUnits , null );
		}

		/// <summary>
		/// Parses a string and converts it from <paramref name="defaultUnits" /> to 
		/// <paramref name="desiredUnits" />.  Any units the string is measured in 
		/// are converted as well.
		/// </summary>
		/// <param name="value">The string to parse</param>
		/// <param name="defaultUnits">The default units the value is measured in.</param>
		/// <param name="desiredUnits">The desired output units</param>
		/// <param name="culture">The culture to use while parsing</param>
		/// <returns>The value converted to the desiredUnits</returns>
		public static float ParseTo( string value , Units defaultUnits , Units desiredUnits , CultureInfo culture)
		{
			Units parsedUnits;
			float result = Parse( value , defaultUnits , out parsedUnits , culture );

			// Strings are always converted at a fixed 96 dpi, so "96px" read into inches gives 1.
			if ( parsedUnits != desiredUnits )
				return Convert( result , parsedUnits , desiredUnits , 96 );
			return result;
		}

		/// <summary>
		/// Parses a string and converts it from <paramref name="defaultUnits" /> to 
		/// <paramref name="desiredUnits" />.  Any units the string is measured in 
		/// are converted as well.
		/// </summary>
		/// <param name="value">The string to parse</param>
		/// <param name="defaultUnits">The default units the value is measured in.</param>
		/// <param name="desiredUnits">The desired output units</param>
		/// <returns>The value converted to the desiredUnits</returns>
		public static float ParseTo( string value , Units defaultUnits , Units desiredUnits )
		{
			return ParseTo( value , defaultUnits , desiredUnits , null );
		}

		/// <summary>
		/// Parses a string and converts it to 
		/// the default units specified.  Any units the string is measured in 
		/// are converted as well.
		/// </summary>
		/// <param name="value">The string to parse</param>
		/// <param name="defaultUnits">The default units the value is measured in and get returned in.</param>
		/// <returns>The value</returns>
		public static float ParseTo( string value , Units defaultUnits )
		{
			return ParseTo( value , defaultUnits , defaultUnits );
		}

		/// <summary>
		/// Converts a unit type into another unit type.
		/// </summary>
		/// <param name="value">The value as measured by the <paramref name="source" /> units to convert.</param>
		/// <param name="source">The units that the value is currently represented by</param>
		/// <param name="destination">The units to convert the value to</param>
		/// <param name="dpi">The DPI of the device that use pixels in the conversion</param>
		/// <returns>The value represented in the destination units.</returns>
		public static float Convert( float value , Units source , Units destination , float dpi )
		{
			// Converting a value to its own unit returns it untouched.
			if ( source == destination )
				return value;

			switch ( source )
			{
				case Units.Centimeters:
					switch ( destination )
					{
						case Units.Meters:		return value * .01f;
						case Units.Millimeters: return value * 10;
						case Units.Kilometers:	return value * .00001f;
						case Units.Inches:		return value / 2.54f;
						case Units.Feet:		return value / 2.54f / 12;
						case Units.Yards:		return value / 2.54f / 12 / 3;
						case Units.Mils:		return value / 2.54f * 1000;
						// There are dpi / 2.54 pixels per centimeter, so at 96 dpi 2.54 cm gives
						// 96 px. Float division does not throw: a dpi of zero gives zero pixels
						// here and infinity for pixel sources.
						case Units.Pixels:		return value / ( 2.54f / dpi );
						// One point is .035277776 cm (2.54 / 72) and one pica .42333332 cm (2.54 /
						// 6), so 2.54 cm gives 72 pt or 6 p.
						case Units.Points:		return value / .03527777600f ;
						case Units.Picas:		return value / .42333332f ;
					}
					break;
				case Units.Feet:
					switch ( destination )
					{
						case Units.Inches:	return value * 12f;
						case Units.Yards:	return value / 3f;
						case Units.Centimeters: return value * 2.54f * 12;
						case Units.Meters: return value * 2.54f * 12 * .01f;
						case Units.Millimeters: return value * 2.54f * 12 * 10f;
						case Units.Kilometers: return value * 2.54f * 12 * .00001f;
						// Imperial and print units go through inches: 1 ft = 12 in = 12000 mil =
						// 864 pt = 72 p.
						case Units.Mils: return value * 12 * 1000;
						case Units.Pixels: return value * 12 * dpi;
						case Units.Points: return value * 12 * 72;
						case Units.Picas: return value * 12 * 6;
					}
					break;
				case Units.Inches:
					switch ( destination )
					{
						case Units.Feet:	return value / 12;
						case Units.Yards:	return value / 36;
						case Units.Centimeters: return value * 2.54f;
						case Units.Meters: return value * 2.54f * .01f;
						case Units.Millimeters: return value * 2.54f * 10f;
						case Units.Kilometers: return value * 2.54f * .00001f;
						case Units.Mils: return value * 1000;
						case Units.Pixels: return value * dpi;
						case Units.Points: return value * 72f;
						case Units.Picas: return value * 6f;
					}
					break;
				case Units.Kilometers:
					switch ( destination )
					{
						case Units.Centimeters: return value * 100000f;
						case Units.Meters:		return value * 1000f;
						case Units.Millimeters:	return value * 1000000f;
						case Units.Inches:		return value / 2.54f * 100000;
						case Units.Feet:		return value / 2.54f * 100000 / 12;
						case Units.Yards:		return value / 2.54f * 100000 / 36;
						case Units.Mils:		return value / 2.54f * 100000000;
						case Units.Pixels:		return value / ( 2.54f / dpi ) * 100000;
						case Units.Points:		return value / .03527777600f * 100000;
						case Units.Picas:		return value / .42333332f * 100000;
					}
					break;
				case Units.Meters:
					switch ( destination )
					{
						case Units.Centimeters:	return value * 100;
						case Units.Kilometers:	return value * .001f;
						case Units.Millimeters:	return value * 1000f;
						case Units.Inches:		return value / 2.54f * 100;
						case Units.Feet:		return value / 2.54f * 100 / 12;
						case Units.Yards:		return value / 2.54f * 100 / 36;
						case Units.Mils:		return value / 2.54f * 100000;
						case Units.Pixels:		return value / ( 2.54f / dpi ) * 100;
						case Units.Points:		return value / .03527777600f * 100;
						case Units.Picas:		return value / .42333332f * 100;
					}
					break;
				case Units.Millimeters:
					switch ( destination )
					{
						case Units.Centimeters: return value * .1f;
						case Units.Meters: return value * .001f;
						case Units.Kilometers: return value * .000001f;
						case Units.Inches: return value / 2.54f * .1f;
						case Units.Feet: return value / 2.54f * .1f / 12;
						case Units.Yards: return value / 2.54f * .1f / 36;
						case Units.Mils: return value / 2.54f * 100;
						case Units.Pixels: return value / ( 2.54f / dpi ) * .1f;
						case Units.Points: return value / .03527777600f * .1f;
						case Units.Picas: return value / .42333332f * .1f;
					}
					break;
				case Units.Mils:
					switch ( destination )
					{
						case Units.Inches: return value * .001f;
						case Units.Feet: return value * .001f / 12;
						case Units.Yards: return value * .001f / 36;
						case Units.Centimeters: return value * 2.54f * .001f;
						case Units.Kilometers: return value * 2.54f * .00000001f;
						case Units.Meters: return value * 2.54f * .00001f;
						case Units.Millimeters: return value * 2.54f * .01f;
						case Units.Pixels: return value * .001f * dpi;
						case Units.Points: return value * .001f * 72;
						case Units.Picas: return value * .001f * 6;
					}
					break;
				case Units.Pixels:
					switch ( destination )
					{
						case Units.Inches: return value / dpi;
						case Units.Feet: return value / dpi / 12f;
						case Units.Yards: return value / dpi / 36f;
						case Units.Centimeters: return value / dpi * 2.54f;
						case Units.Kilometers: return value / dpi * 2.54f * .00001f;
						case Units.Meters: return value / dpi * 2.54f * .01f;
						case Units.Millimeters: return value / dpi * 2.54f * 10;
						case Units.Mils: return value / dpi * 1000;
						case Units.Points: return value / dpi * 72;
						case Units.Picas: return value / dpi * 6;
					}
					break;
				case Units.Points:
					switch ( destination )
					{
						case Units.Inches: return value / 72;
						case Units.Feet: return value / 72 / 12;
						case Units.Yards: return value / 72 / 36;
						case Units.Centimeters: return value / 72f * 2.54f;
						case Units.Kilometers: return value / 72f * 2.54f * .00001f;
						case Units.Meters: return value / 72f * 2.54f * .01f;
						case Units.Millimeters: return value / 72f * 2.54f * 10f;
						case Units.Mils: return value / 72f * 1000f;
						case Units.Pixels: return value / 72f * dpi;
						case Units.Picas: return value / 12f;
					}
					break;
				case Units.Picas:
					switch ( destination )
					{
						case Units.Inches: return value / 6f;
						case Units.Feet: return value / 6f / 12;
						case Units.Yards: return value / 6f / 36;
						case Units.Centimeters: return value / 6f * 2.54f;
						case Units.Kilometers: return value / 6f * 2.54f * .00001f;
						case Units.Meters: return value / 6f * 2.54f * .01f;
						case Units.Millimeters: return value / 6f * 2.54f * 10f;
						case Units.Mils: return value / 6f * 1000;
						case Units.Pixels: return value / 6f * dpi;
						case Units.Points: return value * 12;
					}
					break;
				case Units.Yards:
					switch ( destination )
					{
						case Units.Feet: return value * 3f;
						case Units.Inches: return value * 36f;
						case Units.Centimeters: return value * 36f * 2.54f;
						case Units.Meters: return value * 36f * 2.54f * .01f;
						case Units.Millimeters: return value * 36f * 2.54f * 10;
						case Units.Kilometers: return value * 36f * 2.54f * .00001f;
						case Units.Mils: return value * 36f * 1000;
						case Units.Pixels: return value * 36f * dpi;
						case Units.Points: return value * 36f * 72;
						case Units.Picas: return value * 36f * 6;
					}
					break;
			}
			// Reached only by a source unit with no case above; the value is returned unconverted.
			return value;
		}
	}


}
