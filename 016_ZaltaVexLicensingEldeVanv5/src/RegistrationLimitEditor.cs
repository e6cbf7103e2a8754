/*
 * Edits a registration limit with grouped properties plus a grid of registration fields. The grid
 * is bound to a CollectionMapper that wraps CustomRegistrationField objects. MapRegistrationFields
 * refills the mapper whenever the limit changes, putting three built-in fields (Name,
 * Organization, SerialNumber) ahead of the limit's own CustomFields. Mapper events write grid
 * edits back to the limit: added and removed rows go to CustomFields, and the virtual Required
 * column is read from and written to the limit's RequiredFields name list. Row setup locks the
 * built-in rows and enables Custom Type Name only for Custom fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Elrora.Shared;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

using AddInProperties = ZaltaVex.Licensing.EldeVan.v5.Properties;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class RegistrationLimitEditor : SuperFormLimitEditor
    {
        private Grid _registrationFieldList;
        private CollectionMapper _registrationFieldsCollection;
		/// <summary>
		/// Supplies default names for new fields. It goes up on each add and is never reset, so new
		/// names keep rising across every limit shown in this editor.
		/// </summary>
		private int _registrationFieldCount = 0;

        public RegistrationLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            this.InitializeComponent();

            this.ContextHelp = "Registration Limit.html";
			this.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Registration Limit.html";
        }

        private void InitializeComponent()
        {
			this._registrationFieldsCollection = new Elrora.Shared.CollectionMapper();
			this._registrationFieldList = new ZaltaVex.AppDom.v5.Grid();

			((System.ComponentModel.ISupportInitialize)(this._registrationFieldsCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFieldList)).BeginInit();
			this.SuspendLayout();
			// 
			// _registrationFieldsCollection
			// 
			this._registrationFieldsCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.CustomRegistrationField);
			this._registrationFieldsCollection.Name = "_registrationFieldsCollection";
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			mappedProperty1.SourceProperty = "Name";
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
			mappedProperty2.Name = "Display Name";
			mappedProperty2.SourceProperty = "DisplayName";
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty3 = new Elrora.Shared.CollectionMapper.MappedProperty();
			mappedProperty3.Name = "Field Type";
			mappedProperty3.SourceProperty = "FieldType";
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
			mappedProperty4.Name = "Required";
			mappedProperty4.VirtualType = "System.Boolean";
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty5 = new Elrora.Shared.CollectionMapper.MappedProperty();
			mappedProperty5.Name = "Custom Type Name";
			mappedProperty5.SourceProperty = "CustomTypeName";
			this._registrationFieldsCollection.Properties.AddRange(new Elrora.Shared.CollectionMapper.MappedProperty[] {
            mappedProperty1,
            mappedProperty2,
            mappedProperty3,
            mappedProperty4,
            mappedProperty5});
			this._registrationFieldsCollection.WrapperType = typeof(DataChangeWrapper);
			this._registrationFieldsCollection.AfterRemove += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_AfterRemove);
			this._registrationFieldsCollection.BeforeAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_BeforeAddNew);
			this._registrationFieldsCollection.AfterAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_AfterAddNew);
			this._registrationFieldsCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_GetValue);
			this._registrationFieldsCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_SetValue);
			this._registrationFieldsCollection.Validate += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_Validate);
			// 
			// _registrationFieldList
			// 
			this._registrationFieldList.AutoDelete = true;
			this._registrationFieldList.DataSource = this._registrationFieldsCollection;
			this._registrationFieldList.Location = new System.Drawing.Point(-195, 8);
			this._registrationFieldList.Name = "_registrationFieldList";
			this._registrationFieldList.NewPrompt = "New Field...";
			this._registrationFieldList.Size = new System.Drawing.Size(540, 134);
			this._registrationFieldList.TabIndex = 4;
			this._registrationFieldList.UseAppStyling = false;
			this._registrationFieldList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._registrationFieldList_InitializeRow);
			this._registrationFieldList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._registrationFieldList_InitializeLayout);
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_registrationFieldsCollection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Display Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Field Type");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Required");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Custom Type Name");
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
			this._registrationFieldList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this._registrationFieldList.DisplayLayout.Override.TemplateAddRowPrompt = "New Field...";
			// 
			// RegistrationLimitEditor
			// 
			this.Controls.Add(this._registrationFieldList);
			this.Name = "RegistrationLimitEditor";
			((System.ComponentModel.ISupportInitialize)(this._registrationFieldsCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFieldList)).EndInit();
			this.ResumeLayout(false);

        }

        protected override void OnLimitChanged(EventArgs e)
        {
            base.OnLimitChanged(e);
            // Refills the grid so that it shows the new limit's fields rather than the previous
            // one's.
            this.MapRegistrationFields();
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> propsTop = new List<EditorProperty>();
			List<EditorProperty> serverProps = new List<EditorProperty>();
            List<EditorProperty> propsBottom = new List<EditorProperty>();
            List<EditorProperty> advProps = new List<EditorProperty>();
            EditorProperty p;

			// A full-width entry with no label that hosts the field grid rather than a limit
			// property. It is built with a null property, outside the loop over the limit's
			// properties.
			p = new EditorProperty(null);
			p.Flags = PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;
			p.ShowLabel = false;

			// The grid is taken out of docking and given a fixed 120-pixel height so the property
			// layout can place it.
			this._registrationFieldList.Dock = DockStyle.None;
			this._registrationFieldList.Height = 120;

			p.Control = this._registrationFieldList;

			propsBottom.Add(p);

			foreach (EditorProperty property in this.GetLimitProperties())
			{
				switch (property.Property.Name)
				{
					// IsRegistered, CustomFields and RequiredFields get no entry. The last two are
					// edited through the field grid instead.
					case "IsRegistered":
						break;
					case "CustomFields":
						break;
					case "RequiredFields":
						break;
					case "AutoShowForm":
						property.SortOrder = 10;
						property.FriendlyName = "Automatically show registration form";
						property.Flags |= PropertyFlags.FullWidth;
						propsTop.Add(property);
						break;
					case "ShowActivationOption":
						property.SortOrder = 30;
						property.Flags |= PropertyFlags.FullWidth;
						propsTop.Add(property);
						break;
					case "IsMandatory":
						property.FriendlyName = "User must register";
						property.Flags |= PropertyFlags.FullWidth;
						property.SortOrder = 40;
						propsTop.Add(property);
						break;
					case "ReminderPeriod":
						property.SortOrder = 180;
						property.Flags |= PropertyFlags.Advanced;
						advProps.Add(property);
						break;
					case "NextReminder":
						property.Flags |= PropertyFlags.Advanced;
						property.SortOrder = 190;
						advProps.Add(property);
						break;
					case "LogoResource":
						property.SortOrder = 90;
						propsTop.Add(property);
						break;
					case "SerialNumberMask":
						property.SortOrder = 91;
						property.Flags |= PropertyFlags.Important;
						this.ProcessMaskProperty(property);
						propsTop.Add(property);
						break;
					case "PurchaseUrl":
						// For the three address properties, flags are assigned rather than
						// combined, so any flags they came with are replaced.
						property.Flags = PropertyFlags.Important | PropertyFlags.Url | PropertyFlags.SingleAddress;
						property.FriendlyName = "Purchase URL";
						property.SortOrder = 92;
						propsTop.Add(property);
						break;
					case "PrivacyPolicyAddress":
						property.FriendlyName = "Privacy Policy Address";
						property.Flags = PropertyFlags.Resource | PropertyFlags.Url | PropertyFlags.SingleAddress;
						property.SortOrder = 93;
						propsTop.Add(property);
						break;
					case "FollowUpUrl":
						property.Flags = PropertyFlags.Url | PropertyFlags.SingleAddress;
						property.FriendlyName = "Follow Up URL";
						property.SortOrder = 94;
						propsTop.Add(property);
						break;
					case "CustomForm":
					case "CustomForms":
						propsTop.Add(property);
						break;
					// Sort orders 100, 105 and 110 place Retry Attempts between Servers and
					// CanSkipServer.
					case "Servers":
						property.SortOrder = 100;
						serverProps.Add(property);
						break;
					case "CanSkipServer":
						property.SortOrder = 110;
						serverProps.Add(property);
						break;
					case "ServerRetries":
						property.SortOrder = 105;
						property.FriendlyName = "Retry Attempts";
						serverProps.Add(property);
						break;
					default:
						advProps.Add(property);
						break;
				}
			}

			return new[]
			{
				new PropertyGroup("Form Properties", true, propsTop.ToArray()),
				new PropertyGroup("Registration Info", true, propsBottom.ToArray()),
				new PropertyGroup("Server Options", false, serverProps.ToArray()),
				new PropertyGroup("Other Properties", false, advProps.ToArray()),
			};
        }

		/// <summary>
		/// The three built-in fields are new objects that are never added to limit.CustomFields, so
		/// they appear in the grid without being stored in the limit. The limit's custom fields
		/// follow in their stored order. Limit must be a RegistrationLimit, since it is used
		/// without a null check.
		/// </summary>
		private void MapRegistrationFields()
		{
			this._registrationFieldsCollection.BeginUpdate();
			this._registrationFieldsCollection.Clear();

			this._registrationFieldsCollection.Add(new CustomRegistrationField("Name", "Name", CustomFieldType.String, null));
			this._registrationFieldsCollection.Add(new CustomRegistrationField("Organization", "Organization", CustomFieldType.String, null));
			this._registrationFieldsCollection.Add(new CustomRegistrationField("SerialNumber", "Serial Number", CustomFieldType.String, null));

			RegistrationLimit limit = this.Limit as RegistrationLimit;

			foreach (CustomRegistrationField crf in limit.CustomFields)
				this._registrationFieldsCollection.Add(crf);

			this._registrationFieldsCollection.EndUpdate();
		}

		/// <summary>
		/// Runs after the grid commits a new row. The field object made in BeforeAddNew is appended
		/// to the limit's CustomFields.
		/// </summary>
		private void _registrationFieldsCollection_AfterAddNew(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = this.Limit as RegistrationLimit;
			CustomRegistrationField field = e.RootInstance as CustomRegistrationField;

			limit.CustomFields.Add(field);
		}

		/// <summary>
		/// Removes the field's name from RequiredFields before removing the field itself, so a
		/// deleted field is not left listed as required.
		/// </summary>
		private void _registrationFieldsCollection_AfterRemove(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = this.Limit as RegistrationLimit;
			CustomRegistrationField field = e.RootInstance as CustomRegistrationField;

			limit.RequiredFields.Remove(field.Name);
			limit.CustomFields.Remove(field);
		}

		/// <summary>
		/// Supplies the virtual Required column, which has no source property. A field counts as
		/// required when its name is in the limit's RequiredFields. With no RegistrationLimit, or a
		/// field whose name is null, the cell reads false. Other columns are left unhandled.
		/// </summary>
		private void _registrationFieldsCollection_GetValue(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = this.Limit as RegistrationLimit;

			if (limit == null)
			{
				e.Value = false;
				e.Handled = true;
				return;
			}

			CustomRegistrationField field = e.Instance as CustomRegistrationField;

			switch (e.Property)
			{
				case "Required":
					if (field.Name == null)
						e.Value = false;
					else
						e.Value = limit.RequiredFields.Contains(field.Name);
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// For Required, adds or removes the field's name in RequiredFields. For Name, a required
		/// field's entry moves to the new name; for example, renaming required "Phone" to "Mobile"
		/// swaps that list entry. This case only adjusts RequiredFields and does not set Handled.
		/// </summary>
		private void _registrationFieldsCollection_SetValue(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = this.Limit as RegistrationLimit;

			if (limit == null)
				return;

			CustomRegistrationField field = e.Instance as CustomRegistrationField;

			switch (e.Property)
			{
				case "Required":
					if ((bool)e.Value)
						limit.RequiredFields.Add(field.Name);
					else
						limit.RequiredFields.Remove(field.Name);
					e.Handled = true;
					break;
				case "Name":
					if (limit.RequiredFields.Contains(field.Name))
					{
						limit.RequiredFields.Remove(field.Name);
						limit.RequiredFields.Add(e.Value as string);
					}
					break;
			}
		}

		/// <summary>
		/// Turns Field Type into a drop-down limited to the six CustomFieldType values listed. It
		/// also stretches the last column, Custom Type Name, to the grid's width.
		/// </summary>
		private void _registrationFieldList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			ValueList list = new ValueList();
			list.ValueListItems.Add(CustomFieldType.String);
			list.ValueListItems.Add(CustomFieldType.RadioButtons);
			list.ValueListItems.Add(CustomFieldType.ComboBox);
			list.ValueListItems.Add(CustomFieldType.Color);
			list.ValueListItems.Add(CustomFieldType.Date);
			list.ValueListItems.Add(CustomFieldType.Custom);

			UltraGridColumn columnFieldType = e.Layout.Bands[0].Columns["Field Type"];
			columnFieldType.ValueList = list;
			columnFieldType.Style = ColumnStyle.DropDownList;

			this._registrationFieldList.AutoReinitializeRow = true;
			e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
		}

        /// <summary>
        /// Applies per-row editing rules. GetRealObject unwraps the row's list object to the field,
        /// and rows that yield no field are skipped. Rows still being added get none of the
        /// Delete-cell rules.
        /// </summary>
        private void _registrationFieldList_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            CustomRegistrationField crf = this._registrationFieldsCollection.GetRealObject(e.Row.ListObject) as CustomRegistrationField;

            if (crf == null)
                return;

            bool isNew = this._registrationFieldsCollection.IsNew(e.Row.ListObject);
            UltraGridCell c;

            // Handle the delete column
            c = e.Row.Cells["Delete"];

            // Saved custom fields show a red X in the Delete cell, which is set Disabled and
            // ignores row and column activation.
            if (!isNew && crf.Name != "Name" && crf.Name != "Organization" && crf.Name != "SerialNumber")
            {
                c.Activation = Activation.Disabled;
                c.IgnoreRowColActivation = true;
                c.Appearance.Image = Icons.GetIconAt(CommonIconIndex.DeleteRedX16);
                c.ButtonAppearance.Image = Icons.GetIconAt(CommonIconIndex.DeleteRedX16);
            }
            else if (!isNew)
            {
				// Saved built-in fields show a lock in the Delete cell, which is not editable.
				// Their Name and Field Type cells are disabled, and Display Name stays editable.
				c.ButtonAppearance.Image = AddInProperties.Resources.LockedSmall;
				c.Appearance.Image = AddInProperties.Resources.LockedSmall;
                c.Activation = Activation.NoEdit;

                c = e.Row.Cells["Field Type"];
                c.IgnoreRowColActivation = true;
                c.Activation = Activation.Disabled;

                c = e.Row.Cells["Name"];
                c.IgnoreRowColActivation = true;
                c.Activation = Activation.Disabled;

                c = e.Row.Cells["Display Name"];
                c.Activation = Activation.AllowEdit;
            }

            // Custom Type Name is editable only when the field type is Custom and is NoEdit
            // otherwise; this covers new rows as well.
            c = e.Row.Cells["Custom Type Name"];
            c.IgnoreRowColActivation = true;
            c.Activation = crf.FieldType == CustomFieldType.Custom ? Activation.AllowEdit : Activation.NoEdit;
        }

        /// <summary>
        /// Makes each new row a String field named "customfield" plus the counter, e.g.
        /// customfield0, then customfield1, with the display name "Custom Field".
        /// </summary>
        private void _registrationFieldsCollection_BeforeAddNew(object sender, Elrora.Shared.CollectionMapperEventArgs e)
        {
            CustomRegistrationField customRegField = new CustomRegistrationField("customfield" + (this._registrationFieldCount++), "Custom Field", CustomFieldType.String, null);
            e.Instance = customRegField;
        }

		/// <summary>
		/// Rejects a Name edit when another entry in the limit's CustomFields has the same name
		/// ignoring case, e.g. "email" against "Email". The edited field is skipped by reference.
		/// Only the limit's custom fields are compared.
		/// </summary>
		private void _registrationFieldsCollection_Validate(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit regLimit = this.Limit as RegistrationLimit;
			CustomRegistrationField field = e.RootInstance as CustomRegistrationField;

			switch (e.Property)
			{
				case "Name":
					foreach (CustomRegistrationField cf in regLimit.CustomFields)
					{
						if (cf == field)
							continue;

						if (string.Compare(cf.Name, field.Name, true) == 0)
						{
							e.CancelReason = "Field names must be unique";
							return;
						}
					}
					break;
			}
		}
    }
}
