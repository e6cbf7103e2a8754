/*
 * Lays out the editor for an HTML branded limit and adds a template dialog. GetPropertyGroups puts
 * HtmlLocation and Html in a "Branding" group and replaces the Html editor with a multiline
 * fixed-font text box that carries an Edit button. Clicking that button runs Template_Click, which
 * opens a TemplateEditor on the box's current text. The edited text is written back only when the
 * dialog returns OK.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using ZaltaVex.AppDom.Wizards.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class HtmlLimitEditor : SimpleLimitEditor
    {        
        public HtmlLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "HTML Branded Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/HTML Branded Limit.html";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "HtmlLocation":
                        ep.FriendlyName = "HTML Location";
                        ep.Flags = PropertyFlags.Important;
                        ep.SortOrder = 20;
                        important.Add(ep);
                        break;
                    case "Html":
                        // |= keeps the existing flags. SortOrder 10 ranks the template ahead of
                        // HtmlLocation, which is at 20.
                        ep.Flags |= PropertyFlags.Important | PropertyFlags.FullWidth;
                        ep.FriendlyName = "HTML Template";
                        ep.SortOrder = 10;
                        var templateText = new OfficeTextBox()
                        {
                            Multiline = true,
                            Height = 200,
                            Font = FixedFont,
                            Scrollbars = ScrollBars.Both,
                            WordWrap = false
                        };
                        var templateButton = new EditorButton("Edit") { Appearance = { Image = Icons.GetIconAt(CommonIconIndex.Edit) } } ;
			            templateText.ButtonsLeft.Add(templateButton);
			            // The handler is attached to a new text box each time this method runs,
			            // and that box becomes the control shown for the property.
			            templateText.EditorButtonClick += Template_Click;
			            ep.Control = templateText;
                        important.Add(ep);
                        break;
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Branding", true, important.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }

	    private void Template_Click(object sender, EditorButtonEventArgs e)
	    {
	        var text = sender as UltraTextEditor;
	        // If Limit is not an HtmlBrandedLimit, the cast yields null and the click does
	        // nothing, so the box keeps its text.
	        var limit = Limit as HtmlBrandedLimit;
	        if (limit != null)
	        {
	            // Builds the sample variable values shown in the dialog from the current resolve
	            // context and a fixed placeholder site address.
	            string[] templateVariables = limit.MakeTemplateVariables(SecureLicenseContext.ResolveContext, "http://www.company.com", true);
	            using (var editor = new TemplateEditor("HTML Template", "This template is used to render HTML to the ASP.NET response stream.", text.Text, null, HtmlBrandedLimit.TemplateVariables, templateVariables, true))
	            {
	                if (editor.ShowDialog(this) == DialogResult.OK)
	                {
	                    // Only an OK result copies the edited template back into the box;
	                    // cancelling leaves it unchanged.
	                    text.Text = editor.Template;
	                }
	            }
	        }
	    }
    }
}
