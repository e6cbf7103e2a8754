/*
 * Shows a collection of license resources in an editable grid through a CollectionMapper, which
 * exposes Name, Location and a virtual Data column for each LicenseResource. The mapper's
 * GetValue, SetValue, Validate and BeforeAddNew handlers convert between cell text and resource
 * fields. The grid's cell buttons open separate edit and preview dialogs. The constructor maps the
 * collection only after InitializeComponent has created the mapper and wired its handlers.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5;

/// <summary>
/// Represents a dialog for edditing a LicenseResource Collection.
/// </summary>
public class ResourceListEditorForm : BaseDialog
{
	/// <summary>
	/// Initializes a new instance of the ResourceListEditorForm class using the specified collection of license resources and parent license.
	/// </summary>
	/// <param name="resources">The collection of resources to edit.</param>
	/// <param name="license">The license decribing the collection</param>
	public ResourceListEditorForm(LicenseResourceCollection resources, SecureLicense license)
	{
		this.InitializeComponent();
		this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Resources%20Form.html";

		this._resources = resources;
		this._license = license;
	
		// MapCollection reads _resources, so this call has to come after the fields are assigned.
		this.LoadResources();
	}


	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}

	private LicenseResourceCollection _resources;
	private SecureLicense _license;
	private Elrora.Shared.CollectionMapper _resourcesCollection;
	private ZaltaVex.AppDom.v5.Grid _resourcesList;
	private ZaltaVex.AppDom.v5.SizeableLabel label2;
	private System.Windows.Forms.Button _close;


	private void InitializeComponent()
	{
		CollectionMapper.MappedProperty mappedProperty9 = new CollectionMapper.MappedProperty();
		CollectionMapper.MappedProperty mappedProperty10 = new CollectionMapper.MappedProperty();
		CollectionMapper.MappedProperty mappedProperty11 = new CollectionMapper.MappedProperty();
		Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_resourcesCollection", -1);
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Location");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Data");
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResourceListEditorForm));
		this._close = new System.Windows.Forms.Button();
		this._resourcesCollection = new Elrora.Shared.CollectionMapper();
		this._resourcesList = new ZaltaVex.AppDom.v5.Grid();
		this.label2 = new ZaltaVex.AppDom.v5.SizeableLabel();
		this.Footer.SuspendLayout();
		this.Body.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._resourcesCollection)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._resourcesList)).BeginInit();
		this.SuspendLayout();
		// 
		// Footer
		// 
		this.Footer.Controls.Add(this._close);
		this.Footer.Location = new System.Drawing.Point(0, 337);
		this.Footer.Size = new System.Drawing.Size(665, 37);
		this.Footer.Controls.SetChildIndex(this._close, 0);
		// 
		// Body
		// 
		this.Body.Controls.Add(this.label2);
		this.Body.Controls.Add(this._resourcesList);
		this.Body.Location = new System.Drawing.Point(0, 65);
		this.Body.Size = new System.Drawing.Size(665, 272);
		// 
		// _close
		// 
		this._close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this._close.DialogResult = System.Windows.Forms.DialogResult.OK;
		this._close.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this._close.ForeColor = System.Drawing.SystemColors.ControlText;
		this._close.Location = new System.Drawing.Point(553, 6);
		this._close.Name = "_close";
		this._close.Size = new System.Drawing.Size(100, 25);
		this._close.TabIndex = 0;
		this._close.Text = "&Close";
		this._close.UseVisualStyleBackColor = true;
		// 
		// _resourcesCollection
		// 
		this._resourcesCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.LicenseResource);
		this._resourcesCollection.Name = "_resourcesCollection";
		mappedProperty9.SourceProperty = "Name";
		mappedProperty10.SourceProperty = "Location";
		mappedProperty11.Name = "Data";
		mappedProperty11.VirtualType = "System.String";
		this._resourcesCollection.Properties.Add(mappedProperty9);
		this._resourcesCollection.Properties.Add(mappedProperty10);
		this._resourcesCollection.Properties.Add(mappedProperty11);
		this._resourcesCollection.WrapperType = typeof(DataChangeWrapper);
		this._resourcesCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._resourcesCollection_GetValue);
		this._resourcesCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._resourcesCollection_SetValue);
		this._resourcesCollection.BeforeAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._resourcesCollection_BeforeAddNew);
		this._resourcesCollection.Validate += new Elrora.Shared.CollectionMapperEventHandler(this._resourcesCollection_Validate);
		// 
		// _resourcesList
		// 
		this._resourcesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._resourcesList.AutoDelete = true;
		this._resourcesList.DataSource = this._resourcesCollection;
		appearance1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
		this._resourcesList.DisplayLayout.Appearance = appearance1;
		ultraGridColumn1.Header.VisiblePosition = 0;
		ultraGridColumn2.Header.VisiblePosition = 1;
		ultraGridColumn3.Header.VisiblePosition = 2;
		ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
		this._resourcesList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
		this._resourcesList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
		this._resourcesList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
		this._resourcesList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
		appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
		appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(237)))));
		appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
		appearance2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
		appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
		this._resourcesList.DisplayLayout.Override.HeaderAppearance = appearance2;
		this._resourcesList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
		this._resourcesList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
		this._resourcesList.DisplayLayout.Override.TemplateAddRowPrompt = "New Resource...";
		this._resourcesList.Location = new System.Drawing.Point(12, 67);
		this._resourcesList.Name = "_resourcesList";
		this._resourcesList.NewPrompt = "New Resource...";
		this._resourcesList.SelectedObject = null;
		this._resourcesList.Size = new System.Drawing.Size(641, 192);
		this._resourcesList.TabIndex = 18;
		this._resourcesList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._resourcesList_InitializeLayout);
		this._resourcesList.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._resourcesList_ClickCellButton);
		// 
		// label2
		// 
		this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.label2.BackColor = System.Drawing.Color.Transparent;
		this.label2.Location = new System.Drawing.Point(9, 10);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(641, 54);
		this.label2.TabIndex = 19;
		this.label2.Text = resources.GetString("label2.Text");
		// 
		// ResourceListEditorForm
		// 
		this.AcceptButton = this._close;
		this.CancelButton = this._close;
		this.ClientSize = new System.Drawing.Size(665, 374);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		this.Name = "ResourceListEditorForm";
		this.SubTitle = "Select and edit embeded license resources";
		this.Text = "Resource List Editor";
		this.Title = "Resource List Editor";
		this.Footer.ResumeLayout(false);
		this.Body.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._resourcesCollection)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._resourcesList)).EndInit();
		this.ResumeLayout(false);
	}

	private void LoadResources()
	{
		this._resourcesCollection.BeginUpdate();
		this._resourcesCollection.MapCollection(this._resources);
		this._resourcesCollection.EndUpdate();
	}


	private void _resourcesList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
	{
		// The column returned by the delete-column helper is reused as a preview button: its
		// images become the view icon and its key becomes "Preview", which ClickCellButton matches
		// on.
		var delCol = Toolbox.AddDeleteColumn(e.Layout, false);

		delCol.CellButtonAppearance.Image = ZaltaVex.AppDom.v5.Icons.GetIconAt(CommonIconIndex.View);
		delCol.CellAppearance.Image = ZaltaVex.AppDom.v5.Icons.GetIconAt(CommonIconIndex.View);
		delCol.Key = "Preview";

		// Data shows editable text with a button beside it, while Location is only a button; both
		// clicks lead to the resource editor dialog.
		e.Layout.Bands[0].Columns["Data"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.EditButton;
		e.Layout.Bands[0].Columns["Location"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
	}

	private void _resourcesCollection_GetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
	{
		var resource = e.RootInstance as LicenseResource;
		switch (e.Property)
		{
			case "Data":
				// Data has no source property, so the value is always supplied here and Handled is
				// set. Text resources are decoded as UTF-8, with null data shown as empty; binary
				// ones show "(Binary)".
				if (resource.IsText)
					e.Value = resource.Data == null ? "" : Encoding.UTF8.GetString(resource.Data);
				else
					e.Value = "(Binary)";

				e.Handled = true;

				break;

			case "Location":
				// Only a null location is replaced with "(Embedded)", and Handled is not set on
				// this path.
				if (resource.Location == null)
					e.Value = "(Embedded)";

				break;
		}
	}

	private void _resourcesCollection_SetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
	{
		var resource = e.RootInstance as LicenseResource;
		switch (e.Property)
		{
			case "Data":
				// Typed text is stored as UTF-8 bytes. A binary resource refuses the edit through
				// CancelReason, and its data must be changed from the edit dialog.
				if (resource.IsText)
				{
					resource.Data = Encoding.UTF8.GetBytes(e.Value as string);
					e.Handled = true;
				}
				else
					e.CancelReason = "Cannot edit binary data in the list. Use the edit button to the right to import binary data.";

				break;
		}
	}

	private void _resourcesCollection_Validate(object sender, Elrora.Shared.CollectionMapperEventArgs e)
	{
		switch (e.Property)
		{
			case "Name":
				// A null or empty name is rejected.
				if (e.Value == null || ((string)e.Value).Length == 0)
					e.CancelReason = "Resources must have a name.";
				break;
		}
	}

	private void _resourcesCollection_BeforeAddNew(object sender, Elrora.Shared.CollectionMapperEventArgs e)
	{
		var res = new LicenseResource();
		// New rows start as text resources, so their Data cell can be edited in place straight
		// away.
		res.IsText = true;

		e.Instance = res;
	}

	private void _resourcesList_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
	{
		var resource = this._resourcesCollection.GetRealObject(e.Cell.Row.ListObject) as LicenseResource;

		if (e.Cell.Column.Key == "Data" || e.Cell.Column.Key == "Location")
		{
			using (var dlg = new ResourceEditorForm(this._license.LicenseFile, resource))
				if (dlg.ShowDialog(this) == DialogResult.OK)
					e.Cell.Row.Update();
		}
		else if (e.Cell.Column.Key == "Preview")
		{
			var file = this._resources == this._license.Resources ? "license" : "licensefile";
			using (var dlg = new ResourcePreviewForm(this._license, String.Format("licres://{0}/{1}", file, resource.Name)))
				dlg.ShowDialog(this);
		}
	}



}
