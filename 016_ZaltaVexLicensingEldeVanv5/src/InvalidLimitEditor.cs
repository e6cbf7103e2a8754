/*
 * A property editor for an invalid limit that sets its help pages and splits the limit's
 * properties into two groups. Message becomes a full-width, important, 100-pixel multi-line text
 * box, and DontReport is relabelled as full width. Both go into the Reason group, and every other
 * property lands in Other Properties.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class InvalidLimitEditor : SimpleLimitEditor
	{
		public InvalidLimitEditor(DocumentEditor documentEditor)
			: base(documentEditor)
		{
			ContextHelp = "Invalid Limit.html";
			ReferenceHelp = @"garrovel-help://DLXL/5/html/Reference/Limits/Invalid Limit.html";

		}
		
		protected override PropertyGroup[] GetPropertyGroups()
		{
			List<EditorProperty> reason = new List<EditorProperty>();
			List<EditorProperty> other = new List<EditorProperty>();

			foreach (EditorProperty p in GetLimitProperties())
			{
				// Matching is on the property's Name string, so renaming Message or DontReport on
				// the limit sends it to Other Properties with default settings.
				switch (p.Property.Name)
				{
					case "Message":
						p.Flags = PropertyFlags.FullWidth | PropertyFlags.Important;
						p.SortOrder = 10;
						p.Control = new OfficeTextBox { Multiline = true, Height = 100 };
						reason.Add(p);
						break;
					case "DontReport":
						p.FriendlyName = "Just make license invalid, don't report reason";
						p.Flags = PropertyFlags.FullWidth;
						p.SortOrder = 20;
						reason.Add(p);
						break;
					default:
						other.Add(p);
						break;
				}
			}

			return new PropertyGroup[] 
			{
				new PropertyGroup("Reason", true, reason.ToArray()),
				new PropertyGroup("Other Properties", false, other.ToArray())
			};
		}
	}
}
