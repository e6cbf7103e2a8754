using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Collections.Specialized;
using System.Web;
using System.Drawing;
using System.Web.UI;
using System.Xml;

namespace Elrora.Shared
{
	/// <summary>
	/// Consolidates properties that describe how to format a drop shadow.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class DropShadow
	{
		/// <summary>
		/// Each setting is stored in the StateBag under _vsId plus the property name, and a missing
		/// entry means the value in _defaultSettings. For example, id "Title" stores opacity under
		/// "_dsTitleOpacity".
		/// </summary>
		private StateBag _viewState;
		private string _vsId;
		private string _id;

		#region Events

		public event EventHandler Changed;
		private void OnChanged(EventArgs e)
		{
			if (Changed != null)
				Changed(this, e);
		}

		#endregion

		private Dictionary<string, object> _defaultSettings = new Dictionary<string, object>();

		/// <summary>
		/// Creates a new instance of the <see cref="DropShadow"/> class.
		/// </summary>
		public DropShadow()
		{
			_viewState = new StateBag();
			// Matches the keys of an instance created with id "__".
			_vsId = "_ds__";
			_id = "__";

			ResetDefaults(false);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="DropShadow"/> class.
		/// </summary>
		/// <param name="state">An instance of <see cref="StateBag"/> to back the drop shadow properties.</param>
		/// <param name="id">A value that will be used to differentiate this instance from others in a StateBag.</param>
		public DropShadow(StateBag state, string id)
		{
			// A null state gets a private bag, so the values are not shared with any page state.
			_viewState = state ?? new StateBag();
			_vsId = "_ds" + id;
			_id = id;

			ResetDefaults(false);
		}

		/// <summary>
		/// Create a copy of a drop shadow object.
		/// </summary>
		/// <param name="shadow">The drop shadow to copy.</param>
		/// <param name="newId">The ID used to identify the new object in the StateBag.</param>
		public DropShadow(DropShadow shadow, string newId)
		{
			// The copy writes into the same StateBag as the source under its own prefix, and its
			// Id stays null. Every value is stored explicitly, but values equal to the defaults
			// still don't count in ShouldSerialize.
			_viewState = shadow._viewState;
			_vsId = "_ds" + newId;
			ResetDefaults(false);
			OffsetX = shadow.OffsetX;
			Color = shadow.Color;
			OffsetY = shadow.OffsetY;
			Opacity = shadow.Opacity;
			Size = shadow.Size;
			Visible = shadow.Visible;
		}

		[Browsable(false)]
		private StateBag ViewState { get { return _viewState; } }

		[Browsable(false)]
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Dictionary<string, object> DefaultSettings { get { return _defaultSettings; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string Id { get { return _id; } }

		/// <summary>
		/// Indicates if the drop shadow is visible.
		/// </summary>
		[Description("Indicates if the drop shadow is visible.")]
		[NotifyParentProperty(true)]
		public bool Visible
		{
			get { return (ViewState[_vsId + "Visible"] == null) ? (bool)_defaultSettings["Visible"] : (bool)ViewState[_vsId + "Visible"]; }
			set { ViewState[_vsId + "Visible"] = value; }
		}

		private bool ShouldSerializeVisible() { return ShouldSerialize("Visible"); }
		private void ResetVisible() { ViewState[_vsId + "Visible"] = null; }

		/// <summary>
		/// Number of pixels to offset the shadow in the Y direction.
		/// </summary>
		[Description("Offset in the Y direction to move the shadow from the original object.")]
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		public int OffsetY
		{
			get { return (ViewState[_vsId + "OffsetY"] == null) ? (int)_defaultSettings["OffsetY"] : (int)ViewState[_vsId + "OffsetY"]; }
			set { ViewState[_vsId + "OffsetY"] = value; }
		}

		private bool ShouldSerializeOffsetY() { return ShouldSerialize("OffsetY"); }
		private void ResetOffsetY() { ViewState[_vsId + "OffsetY"] = null; }

		/// <summary>
		/// Number of pixels to offset the shadow in the X direction.
		/// </summary>
		[Category("Appearance")]
		[Description("Offset in the X direction to move the shadow from the original object.")]
		[NotifyParentProperty(true)]
		public int OffsetX
		{
			get { return (ViewState[_vsId + "OffsetX"] == null) ? (int)_defaultSettings["OffsetX"] : (int)ViewState[_vsId + "OffsetX"]; }
			set { ViewState[_vsId + "OffsetX"] = value; }
		}

		private bool ShouldSerializeOffsetX() { return ShouldSerialize("OffsetX"); }
		private void ResetOffsetX() { ViewState[_vsId + "OffsetX"] = null; }

		/// <summary>
		/// The color of shadow to draw behind the object.
		/// </summary>
		[Description("Color of the shadow.")]
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		public Color Color
		{
			get { return (ViewState[_vsId + "Color"] == null) ? (Color)_defaultSettings["Color"] : (Color)ViewState[_vsId + "Color"]; }
			set { ViewState[_vsId + "Color"] = value; }
		}

		private bool ShouldSerializeColor() { return ShouldSerialize("Color"); }
		private void ResetColor() { ViewState[_vsId + "Color"] = null; }

		/// <summary>
		/// An integer between 0 - 100 which indicates how transparent the shadow is.
		/// </summary>
		[Description("The opacity of the shadow from 0 - 100.")]
		[Category("Appearance")]
		[NotifyParentProperty(true)]
		public int Opacity
		{
			get { return (ViewState[_vsId + "Opacity"] == null) ? (int)_defaultSettings["Opacity"] : (int)ViewState[_vsId + "Opacity"]; }
			set
			{
				// Opacity accepts 0 to 100 inclusive. The other setters take any value.
				if (value < 0 || value > 100)
					throw new ArgumentOutOfRangeException("value");
				ViewState[_vsId + "Opacity"] = value;
			}
		}

		private bool ShouldSerializeOpacity() { return ShouldSerialize("Opacity"); }
		private void ResetOpacity() { ViewState[_vsId + "Opacity"] = null; }

		/// <summary>
		/// An integer representing the number of pixels to blur the shadow outwards from the image's bounds.
		/// </summary>
		[Description("The size of the blur applied to the shadow.")]
		[Category("Appearance")]
		[NotifyParentProperty(true)]
		public int Size
		{
			get { return (ViewState[_vsId + "Size"] == null) ? (int)_defaultSettings["Size"] : (int)ViewState[_vsId + "Size"]; }
			set { ViewState[_vsId + "Size"] = value; }
		}

		private bool ShouldSerializeSize() { return ShouldSerialize("Size"); }
		private void ResetSize() { ViewState[_vsId + "Size"] = null; }

		/// <summary>
		/// Restores the default settings for the control.
		/// </summary>
		public void ResetDefaults(bool clearState)
		{
			// Only refills the dictionary. Passing true also removes stored values.
			// DefaultSettings is public, so editing it changes what unset properties return and
			// what counts as changed.
			_defaultSettings["Visible"] = true;
			_defaultSettings["OffsetX"] = 1;
			_defaultSettings["OffsetY"] = 1;
			_defaultSettings["Color"] = Color.Black;
			_defaultSettings["Opacity"] = 25;
			_defaultSettings["Size"] = 1;

			if (clearState)
				ResetToDefaults();
		}

		public void ResetToDefaults()
		{
			// Removes only the keys that have a default.
			foreach (string key in _defaultSettings.Keys)
				_viewState.Remove(_vsId + key);
		}

		public override string ToString()
		{
			return "";
		}

		public bool WriteToXml(XmlWriter writer, bool dontPrefix)
		{
			// When every value equals its default, nothing is written, not even an empty element,
			// and true is still returned.
			if (!ShouldSerialize())
				return true; // successful, nothing to serialize.

			// With dontPrefix the attributes are "ox", "oy" and so on. Otherwise id "Title" gives
			// "Title-ox".
			string prefix = dontPrefix ? null : _id + "-";

			// <Shadow> element has settings.
			writer.WriteStartElement("Shadow");

			// Shorthand notations are used for these property names.
			if (ShouldSerialize("OffsetX"))
				writer.WriteAttributeString(prefix + "ox", XmlConvert.ToString((int)_viewState[_vsId + "OffsetX"]));

			if (ShouldSerialize("OffsetY"))
				writer.WriteAttributeString(prefix + "oy", XmlConvert.ToString((int)_viewState[_vsId + "OffsetY"]));

			if (ShouldSerialize("Color"))
				writer.WriteAttributeString(prefix + "c", ImageEffects.ToRGBHex((Color)_viewState[_vsId + "Color"]));

			if (ShouldSerialize("Opacity"))
				writer.WriteAttributeString(prefix + "o", XmlConvert.ToString((int)_viewState[_vsId + "Opacity"]));

			if (ShouldSerialize("Size"))
				writer.WriteAttributeString(prefix + "s", XmlConvert.ToString((int)_viewState[_vsId + "Size"]));

			if (ShouldSerialize("Visible"))
				writer.WriteAttributeString(prefix + "v", XmlConvert.ToString((bool)_viewState[_vsId + "Visible"]));

			writer.WriteEndElement();

			return true;
		}

		public bool WriteToXml(XmlWriter writer)
		{
			return WriteToXml(writer, false);
		}

		public bool ReadFromXml(XmlReader reader, bool dontPrefix)
		{
			if (reader.Name != "Shadow")
				return false;

			// Stored values are cleared first, so settings missing from the XML fall back to the
			// defaults.
			ResetToDefaults();

			string value;
			string prefix = dontPrefix ? null : _id + "-";

			value = reader.GetAttribute(prefix + "ox");
			if (value != null)
				_viewState[_vsId + "OffsetX"] = int.Parse(value);

			value = reader.GetAttribute(prefix + "oy");
			if (value != null)
				_viewState[_vsId + "OffsetY"] = int.Parse(value);

			value = reader.GetAttribute(prefix + "c");
			if (value != null)
				_viewState[_vsId + "Color"] = ImageEffects.FromRGBHex(value);

			value = reader.GetAttribute(prefix + "o");
			if (value != null)
				_viewState[_vsId + "Opacity"] = int.Parse(value);

			value = reader.GetAttribute(prefix + "s");
			if (value != null)
				_viewState[_vsId + "Size"] = int.Parse(value);

			// Visible is always stored. Only the exact text "false" hides the shadow, while a
			// missing or other value stores true. This matches the "true"/"false" text that
			// XmlConvert writes.
			_viewState[_vsId + "Visible"] = reader.GetAttribute(prefix + "v") == "false" ? false : true;

			return true;
		}

		public bool ReadFromXml(XmlReader reader)
		{
			return ReadFromXml(reader, false);
		}

		public bool ShouldSerialize()
		{
			// Checks to see if any setting has been set.
			foreach (KeyValuePair<string, object> defaultValue in _defaultSettings)
				if (ShouldSerialize(defaultValue.Key))
					return true;

			return false;
		}

		/// <summary>
		/// True when a stored value differs from its default. For a name with no default, any
		/// stored value counts.
		/// </summary>
		private bool ShouldSerialize(string name)
		{
			string key = _vsId + name;
			object defaultValue;

			if (_defaultSettings.TryGetValue(name, out defaultValue))
			{
				// If we have a default value, that's what should be returned if the
				// key isn't present.
				if (_viewState[key] != null)
				{
					object value = _viewState[key];

					// Values are unboxed to compare by value. Color equality also compares the
					// name, so Color.Black and Color.FromArgb(255, 0, 0, 0) count as different.
					if (defaultValue is bool)
						return (bool)defaultValue != (bool)value;
					else if (defaultValue is int)
						return (int)defaultValue != (int)value;
					else if (defaultValue is Color)
						return (Color)defaultValue != (Color)value;

					return !object.Equals(value, defaultValue);
				}
			}
			return _viewState[key] != null;
		}

		#region Save / Parse

		public void AppendPropertiesToQuery(string prefix, NameValueCollection query)
		{
			// Query keys differ from the XML ones ("x"/"y" rather than "ox"/"oy"). Only values
			// that differ from the defaults are written. With the default Visible of true, "0"
			// marks a hidden shadow.
			if (!object.Equals(Visible, _defaultSettings["Visible"]))
				query[prefix + "v"] = "0";

			if (!object.Equals(OffsetX, _defaultSettings["OffsetX"]))
				query[prefix + "x"] = OffsetX.ToString(System.Globalization.CultureInfo.InvariantCulture);

			if (!object.Equals(OffsetY, _defaultSettings["OffsetY"]))
				query[prefix + "y"] = OffsetY.ToString(System.Globalization.CultureInfo.InvariantCulture);

			if (!object.Equals(Opacity, _defaultSettings["Opacity"]))
				query[prefix + "o"] = Opacity.ToString(System.Globalization.CultureInfo.InvariantCulture);

			if (!object.Equals(Color, _defaultSettings["Color"]))
				query[prefix + "c"] = TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(Color);

			if (!object.Equals(Size, _defaultSettings["Size"]))
				query[prefix + "s"] = Size.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public void ParseQueryProperties(string prefix, NameValueCollection query)
		{
			// Only the keys present are applied. Absent keys keep their current values rather than
			// returning to the defaults. Any "v" other than "0" means visible. Non-numeric text
			// throws FormatException, and an opacity outside 0 to 100 throws
			// ArgumentOutOfRangeException.
			if (query[prefix + "v"] != null)
				this.Visible = query[prefix + "v"] != "0";

			if (query[prefix + "x"] != null)
				this.OffsetX = Convert.ToInt32(query[prefix + "x"], System.Globalization.CultureInfo.InvariantCulture);

			if (query[prefix + "y"] != null)
				this.OffsetY = Convert.ToInt32(query[prefix + "y"], System.Globalization.CultureInfo.InvariantCulture);

			if (query[prefix + "c"] != null)
				this.Color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(query[prefix + "c"]);

			if (query[prefix + "o"] != null)
				this.Opacity = Convert.ToInt32(query[prefix + "o"], System.Globalization.CultureInfo.InvariantCulture);

			if (query[prefix + "s"] != null)
				this.Size = Convert.ToInt32(query[prefix + "s"], System.Globalization.CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
