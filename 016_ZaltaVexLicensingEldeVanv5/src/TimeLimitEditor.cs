/*
 * Edits a time limit by reshaping the property groups from its extendable base editor. The time is
 * edited through a single TimeLimitEditorControl entry, and the raw time properties are hidden.
 * The extension settings keep the base's first group. A limit whose ID has the auto-trial prefix
 * also gets a red notice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class TimeLimitEditor : ExtendableLimitEditor
	{
		public TimeLimitEditor(DocumentEditor documentEditor)
			: base(documentEditor)
        {
            this.ContextHelp = "Time Limit.html";
			this.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Time Limit.html";
		}

		protected override PropertyGroup[] GetPropertyGroups()
		{
			// Assumes the base returns at least two groups: index 0 with extension settings and
			// index 1 with the limit's other properties.
			PropertyGroup[] extGroups = base.GetPropertyGroups();			

			List<EditorProperty> timeProps = new List<EditorProperty>();
			List<EditorProperty> extProps = new List<EditorProperty>();
			List<EditorProperty> autoExtendProps = new List<EditorProperty>();
			EditorProperty p;

			p = new EditorProperty(null);
			p.FriendlyName = "Time";

			TimeLimitEditorControl timeControl = new TimeLimitEditorControl();
			timeControl.ShowExtensions = false;
			timeControl.Width = 160;

			p.Flags |= PropertyFlags.Important;
			p.Control = timeControl;
			p.AutoSize = false;

			timeProps.Add(p);

			// Time-related properties are dropped because time is edited through the control; the
			// rest go to Other Properties.
			foreach (EditorProperty property in extGroups[1].Properties)
			{
				switch (property.Property.Name)
				{
					case "AbsoluteDate":
						break;
					case "MaxTime":
						break;
					case "MaxTime64":
						break;
					case "Time":
						break;
					case "TimeInDays":
						break;
                    case "TimeLimitType":
                        break;
					case "HasStarted":
						break;
					default:
						extProps.Add(property);
						break;
				}
			}

			// Changes to CanExtend here act on the same objects held by extGroups[0]. That group
			// is returned unchanged, so the new label and sort order show in it.
			foreach (EditorProperty property in extGroups[0].Properties)
			{
				switch (property.Property.Name)
				{
					case "ExtensionAmount":
						continue;
					case "IsSubscription":
						continue;
					case "AutoExtend":
						continue;
					case "UseExtensionForm":
						continue;
					case "CanExtend":
						property.FriendlyName = "Time can be extended by the license server";
						autoExtendProps.Add(property);
						property.SortOrder = 10;
						continue;
					default:
						autoExtendProps.Add(property);
						break;
				}
			}
					

			if (this.Limit.LimitId.StartsWith("ZaltaVexAutoTrialTimeLimit"))
			{
				Label trialMessage = new Label();
				trialMessage.Text = "This license was signed with a trial version of ZaltaVex Licensing. Licenses created during the evaluation expire after 3 days.";
				trialMessage.ForeColor = Color.Red;
				trialMessage.AutoSize = false;
				trialMessage.Height = 50;

				p = new EditorProperty(null);
				p.Control = trialMessage;
				p.Flags |= PropertyFlags.FullWidth | PropertyFlags.NoAutoMap;
				// A sort order of -1 puts the notice ahead of entries with non-negative orders.
				p.SortOrder = -1;
				timeProps.Add(p);
			}            
            
            return new PropertyGroup[]
            {
                new PropertyGroup("Time Options", true, timeProps.ToArray()),
                extGroups[0],
                new PropertyGroup("Other Properties", false, extProps.ToArray())                
            };
		}
	}
}
