using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// One value moving between a control and its source through an ObjectMapper binding:
    /// handlers may replace Value, set Cancel or Error, or set Handled to do the write themselves.
    /// </summary>
    public class DataEventArgs : CancelEventArgs
    {
        private readonly ObjectMapper.MapInfo _map;

        public DataEventArgs(object map, object instance, object value, Type targetType)
        {
            _map = map as ObjectMapper.MapInfo;
            Instance = instance;
            Value = value;
            TargetType = targetType;
        }

        /// <summary>originalValue is the source's value, value the one coming from the control.</summary>
        public DataEventArgs(object map, object instance, object originalValue, object value, Type targetType)
            : this(map, instance, value, targetType)
        {
            OriginalValue = originalValue;
            ControlValue = value;
        }

        public DataEventArgs(object map, object instance, object originalValue, object value, Exception error)
            : this(map, instance, originalValue, value, (Type)null)
        {
            Error = error;
        }

        /// <summary>The source object of the binding.</summary>
        public object Instance { get; set; }
        public object Value { get; set; }
        public object OriginalValue { get; private set; }
        public object ControlValue { get; private set; }
        /// <summary>The type that Value is converted to.</summary>
        public Type TargetType { get; private set; }
        public Exception Error { get; set; }
        public bool Handled { get; set; }

        public Type Type
        {
            get { return TargetType; }
        }

        public Control Control
        {
            get { return _map == null ? null : _map.Control; }
        }

        public string ControlProperty
        {
            get { return _map == null ? null : _map.ControlProperty; }
        }

        /// <summary>The source property's name.</summary>
        public string Property
        {
            get { return _map == null ? null : _map.SourceProperty; }
        }

        public string Key
        {
            get { return _map == null ? null : _map.Key; }
        }
    }
}
