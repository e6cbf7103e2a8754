/*
 * Edits a pipe-separated list of addresses as rows of UriBuilder objects in a grid, which is bound
 * to them through a CollectionMapper. The constructor only stores its inputs; the grid's
 * InitializeLayout handler calls InitializeList, which builds drop-down lists from the license
 * file, sets add/remove rights and loads the rows. InitRow restyles a row's cells from its scheme
 * and host whenever a row is initialized, updated or edited. AfterCellUpdate validates each edited
 * row and shows a resolved sample. OK validates every address, and GetCollection or GetList then
 * reads the result back. Assemblies picked for asmres rows are cached per grid row in _assemblies.
 */
using System;
using ZaltaVex.AppDom.v5;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.Licensing.Management.v5;
using Elrora.Shared;
using ZaltaVex.Licensing.v5;
using UriCollection=ZaltaVex.Licensing.v5.UriCollection;

namespace ZaltaVex.Licensing.EldeVan.v5
{
  public class UriCollectionEditor : BaseDialog
	{
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Holds the grid's rows; each item maps back to a UriBuilder whose Scheme, Host, Path and
      /// Query properties are the four grid columns.
      /// </summary>
      private Elrora.Shared.CollectionMapper _uris;
      private ZaltaVex.AppDom.v5.SizeableLabel label2;
      private ZaltaVex.Licensing.v5.LicenseFile _licenseFile;
      private Elrora.Shared.Skinning.SkinnedPanel skinnedPanel1;
      private ZaltaVex.AppDom.v5.SizeableLabel shadowLabel2;
      private ZaltaVex.AppDom.v5.SizeableLabel shadowLabel1;
      private ZaltaVex.AppDom.v5.SizeableLabel label3;
      private System.Windows.Forms.Panel _variablesScrollPanel;
      private ZaltaVex.AppDom.v5.SizeableLabel label6; 
      private ZaltaVex.AppDom.v5.SizeableLabel _titleLabel;
      private Infragistics.Win.ValueList _licResValues;
      private Infragistics.Win.ValueList _licFileResourcesValues;
      private Infragistics.Win.ValueList _licResourcesValues;
      private System.Windows.Forms.Button _cancel;
      private System.Windows.Forms.Button _ok;
      private ZaltaVex.AppDom.v5.SizeableLabel label4;
      private ZaltaVex.AppDom.v5.SizeableLabel _sample;
      private ZaltaVex.AppDom.v5.Grid _uriList;

      private readonly string _list;
      private readonly bool _allowAddRemove;
      private SupportInfo _info;
      /// <summary>
      /// In single mode the list is fixed to exactly one row, and a row left at its default value
      /// counts as no address.
      /// </summary>
      private bool _single;
      private readonly string[] _schemes;

      /// <summary>
      /// Allows adding and removing rows and uses multi-row mode.
      /// </summary>
      public UriCollectionEditor(LicenseFile licenseFile, string list, string[] schemes) : this(licenseFile, list, true, false, schemes)
      {
      }

      /// <summary>
      /// Maps an UltraGridRow to the Assembly loaded for it, so picking a resource after picking an
      /// assembly does not load it again.
      /// </summary>
      private Hashtable _assemblies = new Hashtable();

      public UriCollectionEditor(LicenseFile licenseFile, string list, bool allowAddRemove, bool single, string[] schemes)
      {
        InitializeComponent();
        ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Address%20Editor%20Form.html";
        _uriList.DisplayLayout.Override.TemplateAddRowPrompt = "New Address...";
        _licenseFile = licenseFile;
        _list = list;
        _allowAddRemove = allowAddRemove;
        _single = single;
        // A null scheme array falls back to UriCollection.ResourceSchemes for the Scheme
        // drop-down.
        _schemes = schemes ?? UriCollection.ResourceSchemes;
      }

      private void InitializeList()
      {
        _licResValues = new ValueList();
        _licResValues.ValueListItems.Add("licensefile");
        _licResValues.ValueListItems.Add("license");

        _licFileResourcesValues = new ValueList();
        foreach (LicenseResource lr in _licenseFile.Resources)
          _licFileResourcesValues.ValueListItems.Add(lr.Name);
        // The "(None)" placeholder keeps this list non-empty, so InitRow always has a first item
        // to select; AfterCellUpdate turns a chosen "(None)" under licres into "/".
        if (_licFileResourcesValues.ValueListItems.Count == 0) _licFileResourcesValues.ValueListItems.Add("(None)");

        _licResourcesValues = new ValueList();

        // Resource names are collected from every license and deduplicated by name, so two
        // licenses sharing a resource give one entry.
        foreach (SecureLicense license in _licenseFile.Licenses)
          foreach (LicenseResource lr in license.Resources)
            if (!_licResourcesValues.ValueListItems.Contains(lr.Name)) 
              _licResourcesValues.ValueListItems.Add(lr.Name);
        if (_licResourcesValues.ValueListItems.Count == 0) _licResourcesValues.ValueListItems.Add("(None)");

        // Fixed sample support details, used only to render the resolved sample text in
        // AfterCellUpdate.
        _info = new SupportInfo();
        _info.Company = "Sample Vendor";
        _info.Product = "ZaltaVex";
        _info.Website = "http://vendor.example";
        _info.ProductVersion = "3.2";

        // Add and remove are blocked on both the mapper and the grid; otherwise the grid gets a
        // Delete button column instead.
        if (!_allowAddRemove || _single)
        {
          _uris.AllowNew = false;
          _uris.AllowRemove = false;
          _uriList.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
          _uriList.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        }
        else
        {
          Toolbox.AddDeleteColumn(_uriList.DisplayLayout, true);
        }

        // Rows are loaded between BeginUpdate and EndUpdate; EndUpdate still runs after a parse
        // failure because the catch swallows the exception.
        _uris.BeginUpdate();
        try
        {
          if (_list != null && _list.Length != 0)
          {
            // Entries that are null or only whitespace are skipped rather than becoming empty
            // rows.
            UriCollection uris = UriCollection.FromList(_list);
            if (uris != null)
              foreach (string u in uris)
                if (u != null && u.Trim().Length > 0)
                  _uris.Add(new UriBuilder(u));
          }
        }
        catch (Exception ex)
        {
          // After a load failure the grid and OK are disabled, so only Cancel can close the
          // dialog.
          MessageBoxEx.ShowException(ex);
          _uriList.Enabled = false;
          _ok.Enabled = false;
        }
        // Single mode with no input gets one default row to edit.
        if (_single)
          if (_list == null || _list.Length == 0) _uris.Add(new UriBuilder());
        _uris.EndUpdate();

        _uriList.Select();

      }

      /// <summary>
      /// Returns null when there are no rows, or in single mode when the only row still equals a
      /// fresh UriBuilder; otherwise it returns each row's UriBuilder text in row order.
      /// </summary>
      public string[] GetCollection()
      {
        if (_uris.Count == 0) return null;
        if (_single)
        {
          UriBuilder single = _uris.GetRealObject(_uris[0]) as UriBuilder;
          if (_single && single.ToString() == new UriBuilder().ToString()) return null;
        }

        string[] list = new string[_uris.Count];
        for (int i = 0; i < _uris.Count; i++)
          list[i] = ((UriBuilder)_uris.GetRealObject(_uris[i])).ToString();
        return list;
      }

      public string GetList()
      {
        if (_uris.Count == 0) return null;
        string[] collection = GetCollection();
        if (collection == null || collection.Length == 0) return null;
        return string.Join("|", collection);
      }

      /// <summary>
      /// New grid rows start as a default UriBuilder.
      /// </summary>
      private void _uris_BeforeAddNew(object sender, CollectionMapperEventArgs e)
      {
        e.Instance = new UriBuilder();
      }

      private void _uriList_InitializeRow(object sender, InitializeRowEventArgs e)
      {
        InitRow(e.Row, false);
      }

      /// <summary>
      /// Works in two passes: the scheme sets cell styles and editability, then the host chooses
      /// the Path drop-down. setNewValue is true only after a scheme change, and only then is Path
      /// reset. For licres, Host becomes "licensefile", and Path then lists license-file resources,
      /// with the first one selected when setNewValue is true.
      /// </summary>
      private void InitRow(UltraGridRow row, bool setNewValue)
      {
        UltraGridCell host = row.Cells["Host"];
        UltraGridCell query = row.Cells["Query"];
        UltraGridCell path = row.Cells["Path"];

        // Earlier styling is cleared first, because the row may have had another scheme before.
        host.Style = ColumnStyle.Edit;

        host.ValueList = null;
        path.ValueList = null;
        query.IgnoreRowColActivation = true;

        switch (row.Cells["Scheme"].Value as string)
        {
          case "licres":
            host.Style = ColumnStyle.DropDownList;
            host.ValueList = _licResValues;
            host.Value = host.ValueList.GetValue(0);

            query.Activation = Activation.NoEdit;

            path.Style = ColumnStyle.DropDown;
            break;
          case "asmres":
            host.Style = ColumnStyle.Button;

            path.Style = ColumnStyle.EditButton;

            query.Activation = Activation.NoEdit;
            break;
          default:
            path.Style = ColumnStyle.Edit;
            path.ValueList = null;
        
            host.Style = ColumnStyle.Edit;
            query.Activation = Activation.AllowEdit;
            break;
        }

        // Reads Host after the first switch, which may have just set it.
        switch (row.Cells["Host"].Value as string)
        {
          case "license":
            path.ValueList = _licResourcesValues;
            if (setNewValue)
              if (_licResourcesValues.ValueListItems.Count > 0)
                path.Value = path.ValueList.GetValue(0);
              else
                path.Value = null;
            break;
          case "licensefile":
            path.ValueList = _licFileResourcesValues;
            if (setNewValue)
              if (_licFileResourcesValues.ValueListItems.Count > 0)
                path.Value = path.ValueList.GetValue(0);
              else
                path.Value = null;
            break;
          default:
            if (setNewValue)
              path.Value = null;
            break;
        }

        // When removal is allowed, the Delete cell is disabled on every row the mapper does not
        // report as new.
        if (_uris.AllowRemove && !_uris.IsNew(row.ListObject))
        {
          UltraGridCell cell = row.Cells["Delete"];
          cell.Activation = Activation.Disabled;
          cell.IgnoreRowColActivation = true;
        }
      }

      /// <summary>
      /// Clean cell drop down behavior
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void _uriList_CellListSelect(object sender, CellEventArgs e)
      {
        // Commits the row as soon as a drop-down item is picked, so AfterRowUpdate restyles the
        // row at once.
        e.Cell.Row.Update();
      }

      private void _uriList_AfterCellUpdate(object sender, CellEventArgs e)
      {
        switch (e.Cell.Column.Key)
        {
          case "Scheme":
            InitRow(e.Cell.Row, true);
            // Choosing asmres opens the assembly picker at once and, only if an assembly loaded,
            // the resource picker; the row is restyled again afterwards.
            if (e.Cell.Value as string == "asmres")
            {
              if (PickAssembly(e.Cell.Row.Cells["Host"])) PickAssemblyResource(e.Cell.Row.Cells["Path"]);
              InitRow(e.Cell.Row, false);
            }
            break;
          case "Host":
            InitRow(e.Cell.Row, false);
            break;
          case "Path":
            if (e.Cell.Row.Cells["Scheme"].Value as string == "licres" && e.Cell.Value as string == "(None)") e.Cell.Value = "/";
            break;
        }

        // Any exception from validating or resolving becomes the row's error text; success clears
        // the error and shows the resolved address in _sample.
        try
        {
          UriBuilder ub = _uris.GetRealObject(e.Cell.Row.ListObject) as UriBuilder;
          SharedToolbox.ValidateUrl(ub.ToString(), true);
          // The sample is resolved against the first license in the file.
          _sample.Text = SharedToolbox.ResolveUrl(ub.ToString(), _info, _licenseFile.Licenses[0], typeof(object)).ToString();
          _uris.SetError(e.Cell.Row.ListObject, null);
        }
        catch (Exception ex)
        {
          _uris.SetError(e.Cell.Row.ListObject, ex.Message);
        }
      }

      /// <summary>
      /// Host and Path get buttons only under the asmres styles; Delete comes from the column added
      /// in InitializeList.
      /// </summary>
      private void _uriList_ClickCellButton(object sender, CellEventArgs e)
      {
        switch (e.Cell.Column.Key)
        {
          case "Host":
              PickAssembly(e.Cell);
            break;
          case "Path":
            PickAssemblyResource(e.Cell);
            break;
          case "Delete":
            _uris.Remove(e.Cell.Row.ListObject);
            break;
        }
      }

      /// <summary>
      /// Loads the chosen file for reflection only, so its code is not run. The cell gets the
      /// assembly's simple name and the assembly is cached for the row. Returns true only on a
      /// successful load; cancelling or a load error returns false.
      /// </summary>
      private bool PickAssembly(UltraGridCell cell)
      {
        using (OpenFileDialog dlg = new OpenFileDialog())
        {
        dlg.Filter = "Assemblies (*.dll;*.exe)|*.dll;*.exe";
        dlg.Title = "Locate Assembly...";
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
          try
          {
            Assembly assembly = Assembly.ReflectionOnlyLoadFrom(dlg.FileName);
            cell.Value = assembly.GetName().Name;
            _assemblies[cell.Row] = assembly;

            // The DoNotAskAgain option lets the user suppress this reminder.
            MessageBoxEx.Show(this, "M_CopyAssemblyResource", "Make sure that the assembly is located in the same folder as the protected assembly or in the GAC so that the assembly can be loaded at runtime.", null, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxExOptions.DoNotAskAgain, null);

            return true;
          }
          catch (Exception ex)
          {
            MessageBoxEx.ShowException(ex);
          }
        }
        return false;
        }
      }

      /// <summary>
      /// Uses the row's cached assembly or, if none, tries to load one by the row's host name. If
      /// that throws, it asks for the file, prefilled with the parsed name. The manifest resource
      /// names are listed in a message box, and the selected one is written to the cell on OK.
      /// </summary>
      private bool PickAssemblyResource(UltraGridCell cell)
      {
        try
        {
          MessageBoxEx mb = new MessageBoxEx(null, "Select the resource from the assembly to reference.", null, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxExOptions.UseDefaultIconForButtons, null);
          ListBox lb = new ListBox();
          lb.Size = new Size(600, 200);
          lb.DoubleClick += new EventHandler(lb_DoubleClick);

          Assembly assembly = _assemblies[cell.Row] as Assembly;
          if (assembly == null)
          {
            UriBuilder ub = _uris.GetRealObject(cell.Row.ListObject) as UriBuilder;
            try
            {
              assembly = Assembly.ReflectionOnlyLoad(ub.Host);
            }
            catch
            {
              using (OpenFileDialog dlg = new OpenFileDialog())
              {
                dlg.Title = "Locate " + ub.Host;
                dlg.Filter = "Assemblies (*.dll;*.exe)|*.dll;*.exe";
                ParsedAssemblyName pa = new ParsedAssemblyName(ub.Host);
                dlg.FileName = pa.Name;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                  assembly = Assembly.ReflectionOnlyLoadFrom(dlg.FileName);
                }
              }
            }
            // Cancelling the file prompt leaves no assembly, so nothing is shown or changed.
            if (assembly == null) return false;
            _assemblies[cell.Row] = assembly;
          }
          lb.Items.AddRange(assembly.GetManifestResourceNames());

          mb.AddCustomControl(lb);

          if (mb.ShowDialogEx(this) == DialogResult.OK)
          {
            cell.Value = lb.SelectedItem;
            return true;
          }
        }
        catch (Exception ex)
        {
          MessageBoxEx.ShowException(ex);
        }
        return false;
      }

      /// <summary>
      /// Setting DialogResult on the modal message box that hosts the list closes it as OK, so a
      /// double-click confirms the selection.
      /// </summary>
      private void lb_DoubleClick(object sender, EventArgs e)
      {
        ListBox lb = sender as ListBox;
        lb.FindForm().DialogResult = DialogResult.OK;
      }

      /// <summary>
      /// Restyles the row after a commit, which also covers edits made through drop-downs.
      /// </summary>
      private void _uriList_AfterRowUpdate(object sender, RowEventArgs e)
      {
        InitRow(e.Row, false);
      }

      private void _ok_Click(object sender, EventArgs e)
      {
        // Pending cell edits are pushed into _uris first; without this GetCollection could miss
        // the last edit.
        _uriList.UpdateData();

        if (!Validate(true)) return;

        string[] uris = GetCollection();
        if (uris != null && uris.Length > 0)
        {
          // ValidateUrl with false returns a result instead of throwing; the dialog stays open at
          // the first invalid address. An empty list is accepted.
          foreach (string uri in uris)
            if (!SharedToolbox.ValidateUrl(uri, false))
            {
              MessageBoxEx.Show(this, string.Format("'{0}' is not a valid URL.", uri), "Invalid URL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
              return;
            }
        }

        DialogResult = DialogResult.OK;
     }

      /// <summary>
      /// A null Property marks an edit of the whole item. A validation failure is passed back as
      /// e.Hint rather than blocking the edit.
      /// </summary>
      private void _uris_AfterEdit(object sender, CollectionMapperEventArgs e)
      {
        if (e.Property == null)
        {
          UriBuilder ub = e.RootInstance as UriBuilder;
          try
          {
            SharedToolbox.ValidateUrl(ub.ToString(), true);
          }
          catch (Exception ex)
          {
            e.Hint = ex.Message;
          }
        }
      }

      /// <summary>
      /// On activation, an empty editable list gets a new row in edit mode, so the user can start
      /// typing at once.
      /// </summary>
      protected override void OnActivated(EventArgs e)
      {
        base.OnActivated(e);
        if (_uris.AllowNew)
        {
          _uriList.Select();
          if (_uris.Count == 0)
          {
            _uris.AddNew();
            _uriList.PerformAction(UltraGridAction.EnterEditMode);
            _uriList.PerformAction(UltraGridAction.ToggleCellSel);
          }
        }
      }

      /// <summary>
      /// InitializeList runs before the Scheme drop-down is built from _schemes.
      /// </summary>
      private void _uriList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
      {
        InitializeList();

        UltraGridColumn column = _uriList.DisplayLayout.Bands[0].Columns["Scheme"];
        ValueList list = new ValueList();
        foreach (string scheme in _schemes)
          list.ValueListItems.Add(scheme);
        column.ValueList = list;      
      }

      #region Designer Stuff

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
          if( disposing )
          {
              if(components != null)
                  components.Dispose();
          }
          base.Dispose( disposing );
      }

      /// <summary>
      /// Binds the grid to _uris, whose four mapped properties match the Scheme, Host, Path and
      /// Query columns of the band. Cancel has CausesValidation false, so the dialog can close
      /// while a cell is invalid.
      /// </summary>
      private void InitializeComponent()
      {
        Infragistics.Win.UltraWinGrid.UltraGridBand _uris_Band_0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_uris", -1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn _uris_Column_Scheme = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Scheme");
        Infragistics.Win.UltraWinGrid.UltraGridColumn _uris_Column_Host = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Host");
        Infragistics.Win.UltraWinGrid.UltraGridColumn _uris_Column_Path = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Path");
        Infragistics.Win.UltraWinGrid.UltraGridColumn _uris_Column_Query = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Query");
        Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
        Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
        Elrora.Shared.CollectionMapper.MappedProperty mappedProperty3 = new Elrora.Shared.CollectionMapper.MappedProperty();
        Elrora.Shared.CollectionMapper.MappedProperty mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UriCollectionEditor));
        this._titleLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
        this.shadowLabel2 = new ZaltaVex.AppDom.v5.SizeableLabel();
        this.shadowLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
        this.label3 = new ZaltaVex.AppDom.v5.SizeableLabel();
        this.label2 = new ZaltaVex.AppDom.v5.SizeableLabel();
        this.skinnedPanel1 = new Elrora.Shared.Skinning.SkinnedPanel();
        this._variablesScrollPanel = new System.Windows.Forms.Panel();
        this.label6 = new ZaltaVex.AppDom.v5.SizeableLabel();
        this._uriList = new ZaltaVex.AppDom.v5.Grid();
        this._uris = new Elrora.Shared.CollectionMapper();
        this._ok = new System.Windows.Forms.Button();
        this._cancel = new System.Windows.Forms.Button();
        this.label4 = new ZaltaVex.AppDom.v5.SizeableLabel();
        this._sample = new ZaltaVex.AppDom.v5.SizeableLabel();
        this.Footer.SuspendLayout();
        this.Body.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
        this.skinnedPanel1.SuspendLayout();
        this._variablesScrollPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._uriList)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._uris)).BeginInit();
        this.SuspendLayout();
        // 
        // Footer
        // 
        this.Footer.Controls.Add(this._cancel);
        this.Footer.Controls.Add(this._ok);
        this.Footer.Location = new System.Drawing.Point(0, 414);
        this.Footer.Size = new System.Drawing.Size(692, 37);
        this.Footer.Controls.SetChildIndex(this._ok, 0);
        this.Footer.Controls.SetChildIndex(this._cancel, 0);
        // 
        // Body
        // 
        this.Body.Controls.Add(this._uriList);
        this.Body.Controls.Add(this._sample);
        this.Body.Controls.Add(this.label4);
        this.Body.Controls.Add(this.shadowLabel2);
        this.Body.Controls.Add(this.shadowLabel1);
        this.Body.Controls.Add(this.label3);
        this.Body.Controls.Add(this.label2);
        this.Body.Controls.Add(this.skinnedPanel1);
        this.Body.Location = new System.Drawing.Point(0, 65);
        this.Body.Size = new System.Drawing.Size(692, 349);
        // 
        // HeaderPanel
        // 
        this.HeaderPanel.Size = new System.Drawing.Size(692, 64);
        // 
        // _titleLabel
        // 
        this._titleLabel.BackColor = System.Drawing.Color.Transparent;
        this._titleLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this._titleLabel.ForeColor = System.Drawing.Color.White;
        this._titleLabel.Location = new System.Drawing.Point(9, 9);
        this._titleLabel.Name = "_titleLabel";
        this._titleLabel.Size = new System.Drawing.Size(100, 15);
        this._titleLabel.TabIndex = 0;
        this._titleLabel.Text = "Address Editor";
        this._titleLabel.UseCompatibleTextRendering = true;
        // 
        // shadowLabel2
        // 
        this.shadowLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.shadowLabel2.BackColor = System.Drawing.Color.Transparent;
        this.shadowLabel2.Cursor = System.Windows.Forms.Cursors.Default;
        this.shadowLabel2.Location = new System.Drawing.Point(10, 118);
        this.shadowLabel2.Monospace = true;
        this.shadowLabel2.Name = "shadowLabel2";
        this.shadowLabel2.Size = new System.Drawing.Size(346, 23);
        this.shadowLabel2.TabIndex = 5;
        this.shadowLabel2.Text = "asmres://assemblyname/resourcename";
        this.shadowLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // shadowLabel1
        // 
        this.shadowLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.shadowLabel1.BackColor = System.Drawing.Color.Transparent;
        this.shadowLabel1.Cursor = System.Windows.Forms.Cursors.Default;
        this.shadowLabel1.Location = new System.Drawing.Point(10, 50);
        this.shadowLabel1.Monospace = true;
        this.shadowLabel1.Name = "shadowLabel1";
        this.shadowLabel1.Size = new System.Drawing.Size(437, 23);
        this.shadowLabel1.TabIndex = 5;
        this.shadowLabel1.Text = "licres://license|licensefile/resourcename";
        this.shadowLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label3
        // 
        this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.label3.BackColor = System.Drawing.Color.Transparent;
        this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(109)))), ((int)(((byte)(114)))));
        this.label3.Light = true;
        this.label3.Location = new System.Drawing.Point(27, 74);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(423, 55);
        this.label3.TabIndex = 4;
        this.label3.Text = resources.GetString("label3.Text");
        // 
        // label2
        // 
        this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.label2.BackColor = System.Drawing.Color.Transparent;
        this.label2.Location = new System.Drawing.Point(10, 12);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(440, 33);
        this.label2.TabIndex = 4;
        this.label2.Text = "Use the list below to edit license resource addresses. In addition to the standa" +
            "rd http:// and https:// schemes you can also use the following schemes.\r\n";
        // 
        // skinnedPanel1
        // 
        this.skinnedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.skinnedPanel1.BackColor = System.Drawing.Color.Transparent;
        this.skinnedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.skinnedPanel1.Controls.Add(this._variablesScrollPanel);
        this.skinnedPanel1.Location = new System.Drawing.Point(456, 6);
        this.skinnedPanel1.Name = "skinnedPanel1";
        this.skinnedPanel1.Size = new System.Drawing.Size(228, 180);
        this.skinnedPanel1.TabIndex = 3;
        this.skinnedPanel1.Text = "Variables";
        // 
        // _variablesScrollPanel
        // 
        this._variablesScrollPanel.AutoScroll = true;
        this._variablesScrollPanel.BackColor = System.Drawing.Color.White;
        this._variablesScrollPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this._variablesScrollPanel.Controls.Add(this.label6);
        this._variablesScrollPanel.Location = new System.Drawing.Point(13, 33);
        this._variablesScrollPanel.Name = "_variablesScrollPanel";
        this._variablesScrollPanel.Size = new System.Drawing.Size(200, 130);
        this._variablesScrollPanel.TabIndex = 1;
        // 
        // label6
        // 
        this.label6.BackColor = System.Drawing.Color.Transparent;
        this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(90)))), ((int)(((byte)(116)))));
        this.label6.Location = new System.Drawing.Point(0, 0);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(167, 210);
        this.label6.TabIndex = 1;
        this.label6.Text = resources.GetString("label6.Text");
        // 
        // _uriList
        // 
        this._uriList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._uriList.AutoDeletePrompt = null;
        this._uriList.DataSource = this._uris;
        _uris_Column_Scheme.Header.VisiblePosition = 0;
        _uris_Column_Host.Header.VisiblePosition = 1;
        _uris_Column_Path.Header.VisiblePosition = 2;
        _uris_Column_Query.Header.VisiblePosition = 3;
        _uris_Band_0.Columns.AddRange(new object[] {
            _uris_Column_Scheme,
            _uris_Column_Host,
            _uris_Column_Path,
            _uris_Column_Query});
        this._uriList.DisplayLayout.BandsSerializer.Add(_uris_Band_0);
        this._uriList.DisplayLayout.Override.TemplateAddRowPrompt = "New Address...";
        this._uriList.Location = new System.Drawing.Point(13, 215);
        this._uriList.Name = "_uriList";
        this._uriList.NewPrompt = "New Address...";
        this._uriList.RowUpdateCancelAction = Infragistics.Win.UltraWinGrid.RowUpdateCancelAction.RetainDataAndActivation;
        this._uriList.SelectedObject = null;
        this._uriList.Size = new System.Drawing.Size(664, 116);
        this._uriList.TabIndex = 1;
        this._uriList.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
        this._uriList.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._uriList_AfterCellUpdate);
        this._uriList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._uriList_InitializeLayout);
        this._uriList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._uriList_InitializeRow);
        this._uriList.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this._uriList_AfterRowUpdate);
        this._uriList.CellListSelect += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._uriList_CellListSelect);
        this._uriList.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._uriList_ClickCellButton);
        // 
        // _uris
        // 
        this._uris.CollectionType = typeof(UriBuilder);
        this._uris.Name = "_uris";
        mappedProperty1.SourceProperty = "Scheme";
        mappedProperty2.SourceProperty = "Host";
        mappedProperty3.SourceProperty = "Path";
        mappedProperty4.SourceProperty = "Query";
        this._uris.Properties.Add(mappedProperty1);
        this._uris.Properties.Add(mappedProperty2);
        this._uris.Properties.Add(mappedProperty3);
        this._uris.Properties.Add(mappedProperty4);
        this._uris.WrapperType = typeof(GenericDataChangeWrapper);
        this._uris.AfterEdit += new Elrora.Shared.CollectionMapperEventHandler(this._uris_AfterEdit);
        this._uris.BeforeAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._uris_BeforeAddNew);
        // 
        // _ok
        // 
        this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
        this._ok.Location = new System.Drawing.Point(472, 5);
        this._ok.Name = "_ok";
        this._ok.Size = new System.Drawing.Size(100, 25);
        this._ok.TabIndex = 0;
        this._ok.Text = "O&K";
        this._ok.UseVisualStyleBackColor = true;
        this._ok.Click += new System.EventHandler(this._ok_Click);
        // 
        // _cancel
        // 
        this._cancel.CausesValidation = false;
        this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
        this._cancel.Location = new System.Drawing.Point(578, 5);
        this._cancel.Name = "_cancel";
        this._cancel.Size = new System.Drawing.Size(100, 25);
        this._cancel.TabIndex = 0;
        this._cancel.Text = "&Cancel";
        this._cancel.UseVisualStyleBackColor = true;
        // 
        // label4
        // 
        this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.label4.BackColor = System.Drawing.Color.Transparent;
        this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(109)))), ((int)(((byte)(114)))));
        this.label4.Light = true;
        this.label4.Location = new System.Drawing.Point(27, 141);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(423, 52);
        this.label4.TabIndex = 6;
        this.label4.Text = resources.GetString("label4.Text");
        // 
        // _sample
        // 
        this._sample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._sample.BackColor = System.Drawing.Color.Transparent;
        this._sample.Cursor = System.Windows.Forms.Cursors.Default;
        this._sample.Location = new System.Drawing.Point(14, 189);
        this._sample.Name = "_sample";
        this._sample.Size = new System.Drawing.Size(663, 23);
        this._sample.TabIndex = 6;
        this._sample.Text = "Resolved Address Sample...";
        this._sample.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
        // 
        // UriCollectionEditor
        // 
        this.AcceptButton = this._ok;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.CancelButton = this._cancel;
        this.ClientSize = new System.Drawing.Size(692, 451);
        this.MinimumSize = new System.Drawing.Size(642, 477);
        this.Name = "UriCollectionEditor";
        this.SubTitle = "Use the list to edit resource addresses and reference urls";
        this.Text = "Address Editor";
        this.Title = "Address Editor";
        this.Footer.ResumeLayout(false);
        this.Body.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
        this.skinnedPanel1.ResumeLayout(false);
        this._variablesScrollPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this._uriList)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._uris)).EndInit();
        this.ResumeLayout(false);
      }
      #endregion
    }
}
