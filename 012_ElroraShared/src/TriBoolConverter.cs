/*
 * Lets the property grid and the designer handle TriBool. It converts from and to strings, bools,
 * TriBoolValue, CheckState and ints, and offers the three values as a closed drop-down list. For
 * generated code it describes a value as a call to the TriBoolValue constructor. Most conversions
 * reuse TriBool's constructors and implicit operators, so their rules and failures apply here.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Elrora.Shared
{
    public class TriBoolConverter : TypeConverter
    {
        public TriBoolConverter()
            : base()
        {
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string) || sourceType == typeof(bool) || sourceType == typeof(TriBoolValue) || sourceType == typeof(CheckState) || sourceType == typeof(int))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(bool) || destinationType == typeof(TriBoolValue) || destinationType == typeof(CheckState) || destinationType == typeof(int) || destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Strings go through a case-insensitive Enum.Parse, so only TriBoolValue names or
                // numbers are accepted; "Y" or "true" throw here although TriBool's string
                // constructor takes them.
                return new TriBool((TriBoolValue)Enum.Parse(typeof(TriBoolValue), value as string, true));
            }
            if (value is bool)
            {
                return new TriBool((bool)value);
            }
            if (value is TriBoolValue)
            {
                return new TriBool((TriBoolValue)value);
            }
            if (value is CheckState)
            {
                return new TriBool((CheckState)value);
            }
            if (value is int)
            {
                return new TriBool((int)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            #region String
            if (destinationType == typeof(string))
            {
                // A null format gives the enum name, which ConvertFrom parses back.
                if (value == null)
                    return null;
                else
                    return ((TriBool)value).ToString(null, culture);
            }
            #endregion
            #region Bool
            if (destinationType == typeof(bool))
            {
                // Fails with the implicit bool operator's exception when the value is Default.
                return (bool)(TriBool)value;
            }
            #endregion
            #region TriBoolValue
            if (destinationType == typeof(TriBoolValue))
            {
                return ((TriBool)value).Value;
            }
            #endregion
            #region CheckState
            if (destinationType == typeof(CheckState))
            {
                return (CheckState)(TriBool)value;
            }
            #endregion
            #region int
            if (destinationType == typeof(int))
            {
                return (int)(TriBool)value;
            }
            #endregion
            #region InstanceDescriptor
            if (destinationType == typeof(InstanceDescriptor))
            {
                // Generated code recreates the value by calling the TriBool(TriBoolValue)
                // constructor with the current value.
                TriBool tb = (TriBool)value;
                object[] objArray1 = new object[] { tb.Value };
                Type[] types = new Type[] { typeof(TriBoolValue) };
                ConstructorInfo member = typeof(TriBool).GetConstructor(types);
                return new InstanceDescriptor(member, objArray1);
            }
            #endregion

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive standard values make the grid offer only the three entries below, with no free
        /// text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(
                new TriBool[] {
                    new TriBool(TriBoolValue.Default),
                    new TriBool(TriBoolValue.Yes),
                    new TriBool(TriBoolValue.No)
                }
            );
        }
    }
}
