/*
 * Shows the application's components in a checkable list and lets the user add or remove them.
 * LoadOptions fills the list through AddComponent, which stores each settings entry in its row's
 * Tag so the event handlers can map a row back to its entry. Checking a row writes the entry's
 * Load flag straight away, not in SaveOptions. Adding creates each picked type with Activator and
 * registers it in DomApplication.Components. Removing takes the component out of the live list,
 * the view and the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Elrora.Shared;

using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Manager
{
	public class ComponentOptionEditor : OptionEditor
	{
		private System.ComponentModel.IContainer components = null;
		private ListView _components;
		private ColumnHeader _componentColumn;
		private ColumnHeader _descriptionColumn;
		private SkinnedButton _add;
		private SkinnedButton _remove;

		public ComponentOptionEditor()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Set on first parent change only; the null check keeps a later reparent from replacing
		/// it. Every row uses image index 0 of this list.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if (_components.SmallImageList == null)
				_components.SmallImageList = Icons.GetImageList(ZaltaVex.AppDom.v5.CommonIconIndex.CommonFiles16x16Book);

			base.OnParentChanged(e);
		}

		public override void LoadOptions()
		{
			// Cleared first so a repeated load does not duplicate rows.
			_components.Items.Clear();
			foreach (ZaltaVex.AppDom.v5.DomSettings.Dom.Component component in ZaltaVex.AppDom.v5.DomSettings.Dom.Components)
				AddComponent(component);
		}

		public override void SaveOptions()
		{
		}

		public override void ValidateOptions(ZaltaVex.AppDom.v5.ErrorReporter reporter)
		{
		}


		void AddComponent(ZaltaVex.AppDom.v5.DomSettings.Dom.Component component)
		{
			// Hidden entries get no row, so they can be neither toggled nor removed here.
			if (component.Hidden)
				return;

			ListViewItem item = _components.Items.Add(component.Name, 0);
			item.Tag = component;
			// A built-in component named "Foo" is shown as "Foo [Built In]".
			if (component.BuiltIn)
				item.Text += " [Built In]";
			item.SubItems.Add(component.Description);
			item.ToolTipText = component.Path;
			// Built-in rows always start checked, whatever Load holds.
			item.Checked = (component.Load || component.BuiltIn);
		}

		void _add_Click(object sender, EventArgs e)
		{
			using (PickTypeForm form = new PickTypeForm())
			{
				form.BaseType = typeof(ZaltaVex.AppDom.v5.ApplicationComponent).FullName;
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					Type[] types = form.Types;
					// A null or empty pick ends without change.
					if (types == null || types.Length == 0)
						return;

					foreach (Type type in form.Types)
					{
						// The flag is needed because break leaves only the inner loop; continue
						// then skips this type in the outer loop.
						bool okay = true;
						foreach (ZaltaVex.AppDom.v5.DomSettings.Dom.Component existingComponent in ZaltaVex.AppDom.v5.DomSettings.Dom.Components)
							if (existingComponent.Type == type.FullName)
							{
								MessageBoxEx.Show(this, SR.GetString("M_ComponentAlreadyExists", type.FullName), "UI_Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
								okay = false;
								break;
							}
						if (!okay)
							continue;

						try
						{
							Cursor = Cursors.WaitCursor;
							ZaltaVex.AppDom.v5.ApplicationComponent component = Activator.CreateInstance(type) as ZaltaVex.AppDom.v5.ApplicationComponent;
							ZaltaVex.AppDom.v5.DomApplication.Components.Add(component);
							// The row is built from the settings entry keyed by the type's full
							// name, not from the created instance.
							AddComponent(ZaltaVex.AppDom.v5.DomSettings.Dom.Components[type.FullName]);
						}
						catch (Exception ex)
						{
							// A failure is handed to ExceptionManager and the loop goes on with
							// the next picked type.
							ExceptionManager.Process(ex);
						}
						finally
						{
							// Restored in finally so a failing type does not leave the wait cursor
							// showing.
							Cursor = Cursors.Default;
						}
					}
				}
			}
		}

		void _remove_Click(object sender, EventArgs e)
		{
			// Only the first selected row is acted on.
			if (_components.SelectedItems.Count > 0)
			{
				ZaltaVex.AppDom.v5.DomSettings.Dom.Component component = _components.SelectedItems[0].Tag as ZaltaVex.AppDom.v5.DomSettings.Dom.Component;
				ZaltaVex.AppDom.v5.DomApplication.Components.Remove(
					ZaltaVex.AppDom.v5.DomApplication.Components.GetByType(component.Type));

				_components.Items.Remove(_components.SelectedItems[0]);
                ZaltaVex.AppDom.v5.DomSettings.Dom.Components.Delete(component.Type);
			}
		}

		void _components_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no selection, Remove is disabled.
			if (_components.SelectedItems.Count == 0)
			{
				_remove.Enabled = false;
				return;
			}

			ZaltaVex.AppDom.v5.DomSettings.Dom.Component component = _components.SelectedItems[0].Tag as ZaltaVex.AppDom.v5.DomSettings.Dom.Component;
			ZaltaVex.AppDom.v5.ApplicationComponent appComponent = ZaltaVex.AppDom.v5.DomApplication.Components.GetByType(component.Type);
			// A live component's CanRemove decides; when no live component has that type, removal
			// is allowed.
			if (appComponent != null)
				_remove.Enabled = appComponent.CanRemove;
			else
				_remove.Enabled = true;
		}

		void _components_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			ZaltaVex.AppDom.v5.DomSettings.Dom.Component component = e.Item.Tag as ZaltaVex.AppDom.v5.DomSettings.Dom.Component;
			// Rows without a settings entry in Tag are ignored.
			if (component == null)
				return;

			// A built-in row cannot be unchecked: it is checked again, and this call returns
			// without changing Load.
			if (component.BuiltIn && !e.Item.Checked)
			{
				e.Item.Checked = true;
				return;
			}

			component.Load = e.Item.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._components = new System.Windows.Forms.ListView();
			this._componentColumn = new System.Windows.Forms.ColumnHeader();
			this._descriptionColumn = new System.Windows.Forms.ColumnHeader();
			this._add = new Elrora.Shared.SkinnedButton();
			this._remove = new Elrora.Shared.SkinnedButton();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			this.SuspendLayout();
			// 
			// _components
			// 
			this._components.CheckBoxes = true;
			this._components.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this._componentColumn,
				this._descriptionColumn});
			this._components.Dock = System.Windows.Forms.DockStyle.Top;
			this._components.Location = new System.Drawing.Point(0, 0);
			this._components.Name = "_components";
			this._components.ShowItemToolTips = true;
			this._components.Size = new System.Drawing.Size(438, 268);
			this._components.TabIndex = 0;
			this._components.UseCompatibleStateImageBehavior = false;
			this._components.View = System.Windows.Forms.View.Details;
			this._components.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._components_ItemChecked);
			this._components.SelectedIndexChanged += new System.EventHandler(this._components_SelectedIndexChanged);
			// 
			// _componentColumn
			// 
			this._componentColumn.Text = "Component";
			this._componentColumn.Width = 200;
			// 
			// _descriptionColumn
			// 
			this._descriptionColumn.Text = "Description";
			this._descriptionColumn.Width = 300;
			// 
			// _add
			// 
			this._add.Location = new System.Drawing.Point(0, 274);
			this._add.Name = "_add";
			this._add.Size = new System.Drawing.Size(75, 23);
			this._add.TabIndex = 1;
			this._add.Text = "&Add...";
			this._add.UseVisualStyleBackColor = true;
			this._add.Click += new System.EventHandler(this._add_Click);
			// 
			// _remove
			// 
			this._remove.Location = new System.Drawing.Point(81, 274);
			this._remove.Name = "_remove";
			this._remove.Size = new System.Drawing.Size(75, 23);
			this._remove.TabIndex = 2;
			this._remove.Text = "&Remove";
			this._remove.UseVisualStyleBackColor = true;
			this._remove.Click += new System.EventHandler(this._remove_Click);
			// 
			// ComponentOptionEditor
			// 
			this.Controls.Add(this._remove);
			this.Controls.Add(this._add);
			this.Controls.Add(this._components);
			this.Name = "ComponentOptionEditor";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			this.ResumeLayout(false);
		}

	}
}
