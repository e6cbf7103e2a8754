/*
 * Holds a three-state flag: yes, no, or not set. It is built from bools, ints, CheckState values
 * and strings, with implicit conversions both ways so it can stand in for those types. Input that
 * cannot be mapped to yes or no becomes Default, while turning Default into bool throws and
 * GetValue gives a fallback instead. TriBoolConverter supplies the designer conversions.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Elrora.Shared
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(TriBoolConverter))]
    [CLSCompliant(true)]
    public struct TriBool : IFormattable, IComparable
    {
        public const TriBoolValue No = TriBoolValue.No;
        public const TriBoolValue Yes = TriBoolValue.Yes;
        public const TriBoolValue Default = TriBoolValue.Default;

        private TriBoolValue _value;

        public TriBool(TriBoolValue value)
        {
            _value = value;
        }

        public TriBool(bool value)
        {
            _value = value ? Yes : No;
        }

        /// <summary>
        /// Only 0 and 1 map to No and Yes; any other number, negatives included, means Default.
        /// </summary>
        public TriBool(int i)
        {
            if (i == 0)
                _value = TriBoolValue.No;
            else if (i == 1)
                _value = TriBoolValue.Yes;
            else
                _value = TriBoolValue.Default;
        }

        public TriBool(string value)
        {
            // Upper-cases with the invariant culture, so "yes", "Y", "true" and "t" are all
            // accepted; null, padded or unknown text gives Default.
            value = (value == null) ? value : value.ToUpperInvariant();
            if (value == "YES" || value == "Y" || value == "TRUE" || value == "T" || value == "1")
                _value = TriBoolValue.Yes;
            else if (value == "NO" || value == "N" || value == "FALSE" || value == "F" || value == "0")
                _value = TriBoolValue.No;
            else
                _value = TriBoolValue.Default;
        }

        /// <summary>
        /// Goes through the int constructor, so Unchecked (0) is No, Checked (1) is Yes and
        /// Indeterminate is Default.
        /// </summary>
        public TriBool(CheckState i)
            : this((int)i)
        { }

        public TriBoolValue Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool IsSet
        {
            get { return _value != TriBoolValue.Default; }
        }

        public static bool operator ==(TriBool x, TriBool y)
        {
            return x._value == y._value;
        }

        public static bool operator !=(TriBool x, TriBool y)
        {
            return x._value != y._value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is TriBool))
                return false;

            TriBool otherBool = (TriBool)obj;
            return _value == otherBool._value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Default sorts before any set value, and two Default values are equal; set values compare
        /// by the enum's order. A null or non-TriBool argument fails on the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            TriBool otherBool = (TriBool)obj;
            if (!this.IsSet && !otherBool.IsSet)
                return 0;
            if (!this.IsSet)
                return -1;
            if (!otherBool.IsSet)
                return 1;
            else
                return ((Enum)this.Value).CompareTo(otherBool.Value);
        }

        public override string ToString()
        {
            return ToString(String.Empty, CultureInfo.InvariantCulture);
        }

        public string ToString(string format)
        {
            return ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the format one char at a time: 'd' appends the enum name, 'x' appends default,
        /// false or true, and any other char is copied, so "x!" on Yes gives "true!". Null or empty
        /// means "d", matching is case-sensitive and formatProvider is not used.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (format == null || format.Length == 0)
                format = "d";

            string retVal = null;
            foreach (char c in format)
            {
                switch (c)
                {
                    case 'd':
                        if (retVal == null)
                            retVal = Value.ToString();
                        else
                            retVal += Value.ToString();
                        break;
                    case 'x':
                        string s = null;
                        switch (Value)
                        {
                            case TriBoolValue.Default:
                                s = "default";
                                break;
                            case TriBoolValue.No:
                                s = "false";
                                break;
                            case TriBoolValue.Yes:
                                s = "true";
                                break;
                        }
                        if (retVal == null)
                            retVal = s;
                        else
                            retVal += s;
                        break;
                    default:
                        // Appending to a null retVal works because string concatenation treats
                        // null as empty.
                        retVal += c;
                        break;
                }
            }
            return retVal;
        }

        public bool GetValue(bool defaultValue)
        {
            if (_value == TriBoolValue.Default)
                return defaultValue;
            return _value == TriBoolValue.Yes;
        }

        /// <summary>
        /// Throws for Default, so code that may hold an unset value should use GetValue instead.
        /// </summary>
        public static implicit operator bool(TriBool tb)
        {
            if (!tb.IsSet)
                throw new ElroraException("E_ValueNotSet");
            return tb.Value == TriBoolValue.Yes;
        }

        public static implicit operator TriBool(bool b)
        {
            return new TriBool(b ? TriBoolValue.Yes : TriBoolValue.No);
        }

        /// <summary>
        /// Same mapping as the int constructor: 1 is Yes, 0 is No, anything else Default.
        /// </summary>
        public static implicit operator TriBool(int i)
        {
            if (i == 1)
                return new TriBool(TriBoolValue.Yes);
            else if (i == 0)
                return new TriBool(TriBoolValue.No);
            else
                return (TriBool)TriBoolValue.Default;
        }

        /// <summary>
        /// Casts the enum value straight to its number, not through the 0, 1 or other mapping used
        /// on the way in.
        /// </summary>
        public static implicit operator int(TriBool tb)
        {
            return (int)tb.Value;
        }

        public static implicit operator TriBool(TriBoolValue v)
        {
            return new TriBool(v);
        }

        public static implicit operator TriBoolValue(TriBool tb)
        {
            return tb.Value;
        }

        public static implicit operator TriBool(CheckState v)
        {
            return new TriBool(v);
        }

        /// <summary>
        /// Casts the enum value's number straight to CheckState.
        /// </summary>
        public static implicit operator CheckState(TriBool tb)
        {
            return (CheckState)tb.Value;
        }

        public static implicit operator TriBool(string v)
        {
            return new TriBool(v);
        }

        public static TriBool FromString(string value)
        {
            return new TriBool(value);
        }
    }
}
