/*
 * Edits a trial limit by sorting its properties into form display settings and everything else.
 * Each recognised property gets a label and sort order, and some also get flags, padding or a tip.
 * The Terms text gets a multi-line box. GetEnumListValue supplies readable captions for
 * ShowFormOption choices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class TrialLimitEditor : SuperFormLimitEditor
    {
        public TrialLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            this.InitializeComponent();

            this.ContextHelp = "Trial Limit.html";
			this.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Trial Limit.html";
        }

        /// <summary>
        /// Empty: this editor adds no designer controls of its own.
        /// </summary>
        private void InitializeComponent()
        {
        }


        /// <summary>
        /// Sort orders 10 to 22 set the order within Form Properties. In Other Properties, 10 and
        /// 20 put More Info Resource before More Info; the values repeat across the two groups.
        /// </summary>
        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> propsTop = new List<EditorProperty>();
            List<EditorProperty> propsBottom = new List<EditorProperty>();

            foreach (EditorProperty property in this.GetLimitProperties())
            {
                switch (property.Property.Name)
                {
                    case "ShouldShowForm":
                        property.SortOrder = 10;
                        property.FriendlyName = "Show the Trial Form";
                        // Flags are assigned rather than combined, so Important becomes the only
                        // flag on this entry.
                        property.Flags = PropertyFlags.Important;
                        propsTop.Add(property);
                        break;
                    // ShowOnce and the next two entries get padding values of 10, 20 and 16.
                    case "ShowOnce":
                        property.SortOrder = 11;
                        property.FriendlyName = "Show once per session";
                        property.Padding = 10;
                        propsTop.Add(property);
                        break;
                    case "DontShowIfFormAlreadyShown":
                        property.FriendlyName = "Don't show if another form has been shown";
                        property.SortOrder = 12;
                        property.Padding = 20;
                        propsTop.Add(property);
                        break;
                    case "ShowRegisterIfAvailable":
                        property.SortOrder = 13;
                        property.FriendlyName = "Show \"Register\" button";
                        property.Tip = "Show the \"Register\" button if the license contains a registration limit.";
                        property.Padding = 16;
                        propsTop.Add(property);
                        break;
                    case "HideExtendButton":
                        property.SortOrder = 14;
                        property.FriendlyName = "Hide \"Extend\" button";
                        propsTop.Add(property);
                        break;
                    case "ContinueDelay":
                        property.SortOrder = 15;
                        propsTop.Add(property);
                        break;
                    case "LogoResource":
                        property.SortOrder = 20;
                        property.FriendlyName = "Logo";
                        // Unlike the entries around it, Logo keeps its existing flags and adds
                        // Important.
                        property.Flags |= PropertyFlags.Important;
                        propsTop.Add(property);
                        break;
                    case "BitmapResource":
                        property.SortOrder = 21;
                        property.FriendlyName = "Splash Image";
                        // Marks the splash image as an important resource, URL and image entry,
                        // replacing any flags it had.
                        property.Flags = PropertyFlags.Important | PropertyFlags.Resource | PropertyFlags.Url | PropertyFlags.Image;
                        propsTop.Add(property);
                        break;
                    case "PurchaseUrl":
                        property.SortOrder = 22;
                        // Purchase URL also has its flags replaced, keeping only Important and
                        // Url.
                        property.Flags = PropertyFlags.Important | PropertyFlags.Url;
                        propsTop.Add(property);
                        break;
					case "InfoResource":
						property.SortOrder = 10;
						property.Flags = PropertyFlags.ResourceOrUrl;
						property.FriendlyName = "More Info Resource";
						propsBottom.Add(property);
						break;
					// Terms is edited in a 100-pixel multi-line box with both scroll bars.
					// AcceptsReturn is set so that Enter can add new lines.
					case "Terms":
						OfficeTextBox tb = new OfficeTextBox();
						tb.Multiline = true;
						tb.Scrollbars = ScrollBars.Both;
						tb.Height = 100;
						tb.AcceptsReturn = true;

						property.FriendlyName = "More Info";
						property.Control = tb;
						property.Flags |= PropertyFlags.FullWidth;
						property.SortOrder = 20;
						propsBottom.Add(property);
						break;
                    // Custom form selectors join the form group with their label and order
                    // unchanged.
                    case "CustomForm":
                    case "CustomForms":
                        propsTop.Add(property);
                        break;
                    // Every property not named above goes to Other Properties.
                    default:
						propsBottom.Add(property);
                        break;
                }
            }

            return new[] 
            { 
                new PropertyGroup("Form Properties", true, propsTop.ToArray()),
                new PropertyGroup("Other Properties", false, propsBottom.ToArray()),
            };
        }

        /// <summary>
        /// Captions for ShowFormOption values shown in enum drop-downs. The value is cast to
        /// ShowFormOption, and any value outside the five listed returns null.
        /// </summary>
        protected override Infragistics.Win.ValueListItem GetEnumListValue(object value)
        {
            switch ((ShowFormOption)value)
            {
                case ShowFormOption.EveryTime:
                    return new ValueListItem(value, "Every time");
                case ShowFormOption.AfterTrial:
                    return new ValueListItem(value, "After the trial expires");
                case ShowFormOption.BeforeTrial:
                    return new ValueListItem(value, "Before the trial expires");
                case ShowFormOption.FirstTimeAndBeforeAfter:
                    return new ValueListItem(value, "Once, then after the trial expires");
                case ShowFormOption.OnDemandOnly:
                    return new ValueListItem(value, "On demand only");
                default:
                    return null;
            }
        }
    }
}
