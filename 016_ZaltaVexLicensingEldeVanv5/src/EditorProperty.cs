/*
 * Describes one reflected property for an editor, with its display name, numeric range, tip,
 * hosting control and layout hints, and sets their defaults in the constructor. Instances sort by
 * SortOrder, then non-advanced before advanced, then by friendly name.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class EditorProperty : IComparable
	{
		public readonly PropertyInfo Property;
		public String FriendlyName;
		public String PropertyName;
		public PropertyFlags Flags;
		public decimal Min;
		public decimal Max;
		public String Tip;
		public Control Control;
		public bool AutoSize;
		public bool ShowLabel;
		public int SortOrder;
		public int Padding;

		public EditorProperty(PropertyInfo property)
		{
			Property = property;
			if (property != null)
			{
				FriendlyName = property.Name;
				PropertyName = property.Name;
			}
			else
			{
				FriendlyName = null;
				PropertyName = null;
			}
			Flags = PropertyFlags.NotSet;
			// The default range is the full Int32 range, stored as decimal.
			Min = Int32.MinValue;
			Max = Int32.MaxValue;
			Tip = null;
			Control = null;
			AutoSize = true;
			SortOrder = 100;
			ShowLabel = true;
			Padding = -1;

			// This replaces the plain name set above with the title-cased result; with a null
			// property both names stay null.
			FriendlyName = MakeFriendlyName(true);
		}

		public String MakeFriendlyName(bool titleCase)
		{
			if (Property != null)
				return Toolbox.MakeFriendlyName(Property.Name, titleCase);

			return null;
		}

		#region IComparable Members

		/// <summary>
		/// A null argument sorts before this one, and an argument that is not an EditorProperty
		/// throws InvalidCastException at the cast. For example, SortOrder 50 comes before 100
		/// whatever the flags are. With equal SortOrder, a property without Advanced comes first.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			if (obj == null)
				return 1;

			EditorProperty compareTo = (EditorProperty)obj;
			if (compareTo.SortOrder != this.SortOrder)
				return SortOrder.CompareTo(compareTo.SortOrder);

			// sort required before advanced
			if ((this.Flags & PropertyFlags.Advanced) != (compareTo.Flags & PropertyFlags.Advanced))
				return (this.Flags & PropertyFlags.Advanced) == 0 ? -1 : 1;

			if (this.FriendlyName == null && compareTo.FriendlyName == null)
				return 0;
			else if (this.FriendlyName == null)
				return -1;
			else
				return this.FriendlyName.CompareTo(compareTo.FriendlyName);
		}

		#endregion
	}
}
