/*
 * Arranges the editor for a splash limit built on SuperFormLimitEditor. The image, delay and
 * display-frequency properties, plus the custom form properties, go into "Form Properties", and
 * all others go into "Other Properties". Ranks order the image (10), ContinueDelay (15),
 * ShowFirstTimeOnly (30) and ShowOnce (40).
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class SplashLimitEditor : SuperFormLimitEditor
    {
        public SplashLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
	{
	    ContextHelp = "Splash Limit.html";
	    ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Splash Limit.html";
	}

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "SplashResource":
                        ep.SortOrder = 10;
                        ep.FriendlyName = "Splash Image";
                        // |= keeps the existing flags and adds Important and Image. This is the
                        // only use of the Image flag among these editors.
                        ep.Flags |= PropertyFlags.Important | PropertyFlags.Image;
                        important.Add(ep);
                        break;
                    case "ContinueDelay":
                        ep.SortOrder = 15;
                        important.Add(ep);
                        break;
                    case "ShowFirstTimeOnly":
                        ep.SortOrder = 30;
                        important.Add(ep);
                        break;
                    case "ShowOnce":
                        ep.SortOrder = 40;
                        ep.FriendlyName = "Show once per session";
                        important.Add(ep);
                        break;
                    case "CustomForm":
                    // Either name is accepted, so a limit exposing CustomForm or CustomForms gets
                    // it in the first group. No rank is set for it.
                    case "CustomForms":
                        important.Add(ep);
                        break;
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Form Properties", true, important.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }
    }
}
