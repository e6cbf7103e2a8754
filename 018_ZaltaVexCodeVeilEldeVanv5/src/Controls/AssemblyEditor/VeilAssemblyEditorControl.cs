using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using ZaltaVex.CodeVeil.Core.v5;

namespace ZaltaVex.CodeVeil.EldeVan.v5.Controls.AssemblyEditor
{
    /// <summary>
    /// Editor panel shown only when protection is on for the bound assembly.
    /// </summary>
    public class VeilAssemblyEditorControl : AssemblyEditorControl
    {
        protected virtual void UpdateVisibleBasedOnVeil()
        {
            // Skipped until the control has a parent, and in the designer.
            if (this.Parent == null || this.DesignMode)
                return;
            // Stays visible when no assembly is bound.
            Visible = (this.Assembly == null || this.Assembly.Veil);
        }

        public override void InitializeFrom(IDataChange config, Document document, DocumentEditor editor)
        {
            base.InitializeFrom(config, document, editor);
            UpdateVisibleBasedOnVeil();
        }

        protected override void RootObjectChanged(object sender, DataChangeEventArgs e)
        {
            base.RootObjectChanged(sender, e);

            // Only a change to Veil can change visibility.
            if (e.ChangeInstance.PropertyName == "Veil")
                UpdateVisibleBasedOnVeil();
        }
    }
}
