/*
 * Edits a limit through a standard PropertyGrid that fills the control; each time the limit
 * changes, after the base handling, the grid's selected object is set to the new Limit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class DefaultLimitEditor : LimitEditor
	{
		private PropertyGrid _properties;

        public DefaultLimitEditor(DocumentEditor documentEditor)
			: base(documentEditor)
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._properties = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // _properties
            // 
            this._properties.CommandsVisibleIfAvailable = false;
            this._properties.Dock = System.Windows.Forms.DockStyle.Fill;
            this._properties.Location = new System.Drawing.Point(0, 0);
            this._properties.Name = "_properties";
            this._properties.Size = new System.Drawing.Size(419, 287);
            this._properties.TabIndex = 0;
            // 
            // DefaultLimitEditor
            // 
            this.Controls.Add(this._properties);
            this.Name = "DefaultLimitEditor";
            this.Size = new System.Drawing.Size(419, 287);
            this.ResumeLayout(false);

        }

		protected override void OnLimitChanged(EventArgs e)
		{
			base.OnLimitChanged(e);

			this._properties.SelectedObject = this.Limit;
		}
	}
}
