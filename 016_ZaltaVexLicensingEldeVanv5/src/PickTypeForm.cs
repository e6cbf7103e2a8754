/*
 * Lets the user pick one type from a .NET assembly, either one set through PickAssembly before the
 * dialog loads or one chosen with a file browser. UpdateFromAssembly reflects over the assembly,
 * fills the header labels from its attributes, and loads a sorted, filtered type list into the
 * collection mapper that backs the grid. BaseTypes filters the list and HiglightTypes marks rows
 * in bold. Activating a row stores its Type in SelectedType, and OK closes the dialog only when
 * that is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class PickTypeForm : BaseDialog
	{
		/// <summary>
		/// Orders by ToString, which for a Type is its namespace-qualified name, so rows group by
		/// namespace; nulls sort first because a partial load can leave null entries.
		/// </summary>
		private class TypeComparer<T> : IComparer<T>
		{
			int IComparer<T>.Compare(T x, T y)
			{
			    if (x == null && y == null) return 0;
			    if (x == null) return -1;
			    if (y == null) return 1;
			    return x.ToString().CompareTo(y.ToString());
			}
		}

		private string[] _baseTypes;
		private string[] _highlightTypes;
        private Assembly _pickAssembly;
		private Type _selectedType;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _ok;
		private Elrora.Shared.Skinning.SkinnedPanel skinnedPanel1;
		private Elrora.Shared.ShadowLabel _assemblyDescription;
		private Elrora.Shared.ShadowLabel _assemblyTitle;
		private ZaltaVex.AppDom.v5.OfficeTextBox _assembly;
		private ZaltaVex.AppDom.v5.Grid _classList;
		private Elrora.Shared.CollectionMapper _classCollection;
		private Elrora.Shared.SkinnedButton _browseAssembly;

		public PickTypeForm()
		{
			InitializeComponent();
            this.ContextHelpAddress = "garrovel-help://DLXS/5/html/Manager/Reference/UI/Pick Type Form.html";		
            _assemblyTitle.Font = base.GetFont(SizeableFontSize.Large, false, true);

		}

		/// <summary>
		/// Full type names used as a filter: null lists every type, while an empty array lists none
		/// because IsOfTypeAny returns false for it.
		/// </summary>
		public string[] BaseTypes
		{
			get { return _baseTypes; }
			set { _baseTypes = value; }
		}

		public string[] HiglightTypes
		{
			get { return _highlightTypes; }
			set { _highlightTypes = value; }
		}

        public Assembly PickAssembly
        {
            get { return _pickAssembly; }
            set { _pickAssembly = value;  }
        }

		public Type SelectedType
		{
			get { return _selectedType; }
			set { _selectedType = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
            // A preset assembly is loaded at once and browsing is turned off, so the caller's
            // choice cannot be replaced.
            if (_pickAssembly != null)
            {
                _browseAssembly.Enabled = false;
                this.UpdateFromAssembly(_pickAssembly);
            }			
		}

		private void _browseAssembly_Click(object sender, EventArgs e)
		{
			using (var ofd = new OpenFileDialog())
			{
				ofd.Filter = "Assembly Files (*.dll;*.exe)|*.dll;*.exe";
				if (ofd.ShowDialog(this) == DialogResult.OK)
				{
                    _pickAssembly = System.Reflection.Assembly.LoadFrom(ofd.FileName);
                    UpdateFromAssembly(_pickAssembly);
				}
			}
		}

        private void UpdateFromAssembly(Assembly asm)
        {
            _classCollection.BeginUpdate();
            // Clearing first makes a second browse replace the list instead of appending to it.
            _classCollection.Clear();
            Type[] types;
            
            try
            {
                types = asm.GetTypes();
            } 
            catch (ReflectionTypeLoadException lex)
            {
                // When some types fail to load, the error is reported and the user warned, then
                // listing continues with lex.Types, which holds null wherever a type could not be
                // loaded.
                ExceptionManager.Process(lex);
                MessageBoxEx.Show(this, "PickType_CouldNotGetAllTypes", "Some of the types from the assembly could not be loaded.");
                types = lex.Types;
            }

            AssemblyDescriptionAttribute adat = Attribute.GetCustomAttribute(asm, typeof(AssemblyDescriptionAttribute)) as AssemblyDescriptionAttribute;
            if (adat != null)
            {
                _assemblyDescription.Text = adat.Description;
            }
            else
            {
                _assemblyDescription.Text = null;
            }

            AssemblyTitleAttribute ata = Attribute.GetCustomAttribute(asm,typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
            // Title falls back to the product name, then to the simple assembly name.
            if (ata != null)
            {
                _assemblyTitle.Text = ata.Title;
            }
            else
            {
                AssemblyProductAttribute apat = Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute)) as AssemblyProductAttribute;
                if (apat != null)
                {
                    _assemblyTitle.Text = apat.Product;
                }
                else
                {
                    _assemblyTitle.Text = asm.GetName().Name;
                }
            }

            _assembly.Text = asm.FullName;
 
            Array.Sort(types, new TypeComparer<Type>());
            foreach (var type in types)
            {
                if (type == null) continue;
                // Compiler-generated types such as closure and iterator classes are skipped;
                // inherited attributes are not consulted.
                if (Attribute.GetCustomAttribute(type, typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false) != null) continue;
                if (_baseTypes == null || IsOfTypeAny(type, _baseTypes))
                {
                    string typeDesc;
                    var dat = (Attribute.GetCustomAttribute(type,typeof(DescriptionAttribute)) as DescriptionAttribute);
                    if (dat != null)
                    {
                        typeDesc = dat.Description;
                    } 
                    else 
                    {
                        typeDesc = type.Name;
                    }
                    // Description, name and namespace fill the three mapped grid columns in that
                    // order; index 3 holds the Type and index 4 the highlight flag, which the row
                    // handlers read.
                    _classCollection.Add(new object[] {typeDesc, type.Name, type.Namespace, type, IsOfTypeAny(type,_highlightTypes)});
                }
            }

            // The grid starts disabled in InitializeComponent and is enabled once an assembly has
            // been loaded.
            _classList.Enabled = true;
            _classCollection.EndUpdate();
        }

        /// <summary>
        /// Walks the base chain up to but excluding object, then the interfaces, which
        /// GetInterfaces returns including inherited ones, comparing FullName with each entry.
        /// Example: for Foo : Bar : Base, with Base in namespace N and types {"N.Base"}, the chain
        /// Foo, Bar, Base matches on Base and returns true.
        /// </summary>
        private bool IsOfTypeAny(Type type, string[] types)
        {
            if (types == null || types.Length == 0) return false;
            foreach (string baseType in types)
            {
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (t.FullName == baseType) return true;
                }
                foreach (var iface in type.GetInterfaces())
                {
                    if (iface.FullName == baseType) return true;
                }               
            }
            return false;
        }

		/// <summary>
		/// Adds a read-only column at position 0 that InitializeRow looks up by the key "Icon".
		/// </summary>
		private void _classList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			var col = Toolbox.AddDeleteColumn(e.Layout, false, "Icon", 0);
			col.CellActivation = Activation.NoEdit;
		}

		private void _classList_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			var obj = _classCollection.GetRealObject(e.Row.ListObject) as object[];
			var cell = e.Row.Cells["Icon"];
			if ((bool)obj[4])
			{
				cell.Appearance.FontData.Bold = DefaultableBoolean.True;
			}
			var type = obj[3] as Type;
			// IsPublic is false for nested types even when declared public, so they get the second
			// icon along with non-public types.
			cell.Appearance.Image = type.IsPublic ?
				Icons.GetIconAt(CommonIconIndex.KeyHighlight) :
				Icons.GetIconAt(CommonIconIndex.KeyRelationship);
		}

		private void _classList_AfterRowActivate(object sender, EventArgs e)
		{
			// Keeps SelectedType in step with the active row, clearing it when no row is active.
			if (_classList.ActiveRow == null)
			{
				this._selectedType = null;
				return;
			}
			var obj = _classCollection.GetRealObject(_classList.ActiveRow.ListObject) as object[];
			_selectedType = obj[3] as Type;
		}

		private void _classList_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
		{
			// Double-click goes through the same check as the OK button.
			this._ok_Click(this._ok, e);
		}

		private void _ok_Click(object sender, EventArgs e)
		{
			if (_selectedType == null)
			{
				this.ShowError(this._classList, "Please select a class.");
				return;
			}
			// Cancel needs no handler because its DialogResult is set in InitializeComponent.
			this.DialogResult = DialogResult.OK;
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
			Infragistics.Win.Appearance gridAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand classBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("_classCollection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn descriptionColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
			Infragistics.Win.UltraWinGrid.UltraGridColumn nameColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn namespaceColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Namespace");
			Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance selectedCellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance selectedRowAppearance = new Infragistics.Win.Appearance();
			Elrora.Shared.CollectionMapper.MappedProperty descriptionProperty = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty nameProperty = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty namespaceProperty = new Elrora.Shared.CollectionMapper.MappedProperty();
			this.skinnedPanel1 = new Elrora.Shared.Skinning.SkinnedPanel();
			this._assemblyDescription = new Elrora.Shared.ShadowLabel();
			this._assemblyTitle = new Elrora.Shared.ShadowLabel();
			this._ok = new System.Windows.Forms.Button();
			this._cancel = new System.Windows.Forms.Button();
			this._browseAssembly = new Elrora.Shared.SkinnedButton();
			this._assembly = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._classList = new ZaltaVex.AppDom.v5.Grid();
			this._classCollection = new Elrora.Shared.CollectionMapper();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.InfoTip).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ErrorProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ErrorTips).BeginInit();
			this.skinnedPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this._assembly).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._classList).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._classCollection).BeginInit();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this._cancel);
			this.Footer.Controls.Add(this._ok);
			this.Footer.Location = new System.Drawing.Point(0, 405);
			this.Footer.Size = new System.Drawing.Size(633, 37);
			this.Footer.Controls.SetChildIndex(this._ok, 0);
			this.Footer.Controls.SetChildIndex(this._cancel, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this._classList);
			this.Body.Controls.Add(this.skinnedPanel1);
			this.Body.Controls.Add(this._browseAssembly);
			this.Body.Controls.Add(this._assembly);
			this.Body.Location = new System.Drawing.Point(0, 65);
			this.Body.Size = new System.Drawing.Size(633, 340);
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Size = new System.Drawing.Size(633, 64);
			// 
			// skinnedPanel1
			// 
			this.skinnedPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.skinnedPanel1.BackColor = System.Drawing.Color.Transparent;
			this.skinnedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.skinnedPanel1.Controls.Add(this._assemblyDescription);
			this.skinnedPanel1.Controls.Add(this._assemblyTitle);
			this.skinnedPanel1.Location = new System.Drawing.Point(8, 45);
			this.skinnedPanel1.Name = "skinnedPanel1";
			this.skinnedPanel1.Size = new System.Drawing.Size(616, 76);
			this.skinnedPanel1.TabIndex = 14;
			// 
			// _assemblyDescription
			// 
			this._assemblyDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._assemblyDescription.BackColor = System.Drawing.Color.Transparent;
			this._assemblyDescription.Location = new System.Drawing.Point(17, 31);
			this._assemblyDescription.Name = "_assemblyDescription";
			this._assemblyDescription.Size = new System.Drawing.Size(582, 30);
			this._assemblyDescription.TabIndex = 1;
			// 
			// _assemblyTitle
			// 
			this._assemblyTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._assemblyTitle.BackColor = System.Drawing.Color.Transparent;
			this._assemblyTitle.Location = new System.Drawing.Point(16, 14);
			this._assemblyTitle.Name = "_assemblyTitle";
			this._assemblyTitle.Size = new System.Drawing.Size(583, 23);
			this._assemblyTitle.TabIndex = 0;
			// 
			// _ok
			// 
			this._ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ok.Location = new System.Drawing.Point(413, 6);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(100, 25);
			this._ok.TabIndex = 11;
			this._ok.Text = "&OK";
			this._ok.UseVisualStyleBackColor = true;
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// _cancel
			// 
			this._cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cancel.Location = new System.Drawing.Point(519, 6);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(100, 25);
			this._cancel.TabIndex = 10;
			this._cancel.Text = "&Cancel";
			this._cancel.UseVisualStyleBackColor = true;
			// 
			// _browseAssembly
			// 
			this._browseAssembly.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._browseAssembly.Location = new System.Drawing.Point(588, 12);
			this._browseAssembly.Name = "_browseAssembly";
			this._browseAssembly.Size = new System.Drawing.Size(27, 23);
			this._browseAssembly.TabIndex = 8;
			this._browseAssembly.Text = "...";
			this._browseAssembly.UseVisualStyleBackColor = true;
			this._browseAssembly.Click += new System.EventHandler(this._browseAssembly_Click);
			// 
			// _assembly
			// 
			this._assembly.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._assembly.Location = new System.Drawing.Point(13, 12);
			this._assembly.Name = "_assembly";
			this._assembly.ReadOnly = true;
			this._assembly.Size = new System.Drawing.Size(569, 23);
			this._assembly.TabIndex = 7;
			this._assembly.Text = "Select assembly...";
			// 
			// _classList
			// 
			this._classList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._classList.AutoDeletePrompt = null;
			this._classList.DataSource = this._classCollection;
			gridAppearance.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
			this._classList.DisplayLayout.Appearance = gridAppearance;
			descriptionColumn.Header.VisiblePosition = 0;
			descriptionColumn.Width = 213;
			nameColumn.Header.VisiblePosition = 1;
			namespaceColumn.Header.VisiblePosition = 2;
			namespaceColumn.Width = 162;
			classBand.Columns.AddRange(new object[] { descriptionColumn, nameColumn, namespaceColumn });
			this._classList.DisplayLayout.BandsSerializer.Add(classBand);
			this._classList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this._classList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
			this._classList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
			headerAppearance.BackColor = System.Drawing.Color.FromArgb(231, 242, 255);
			headerAppearance.BackColor2 = System.Drawing.Color.FromArgb(201, 217, 237);
			headerAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			headerAppearance.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
			headerAppearance.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
			this._classList.DisplayLayout.Override.HeaderAppearance = headerAppearance;
			this._classList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			this._classList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
			selectedCellAppearance.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
			this._classList.DisplayLayout.Override.SelectedCellAppearance = selectedCellAppearance;
			selectedRowAppearance.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
			selectedRowAppearance.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
			selectedRowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			selectedRowAppearance.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
			this._classList.DisplayLayout.Override.SelectedRowAppearance = selectedRowAppearance;
			this._classList.Enabled = false;
			this._classList.ListMode = true;
			this._classList.Location = new System.Drawing.Point(13, 127);
			this._classList.Name = "_classList";
			this._classList.SelectedObject = null;
			this._classList.Size = new System.Drawing.Size(606, 198);
			this._classList.TabIndex = 15;
			this._classList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._classList_InitializeLayout);
			this._classList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._classList_InitializeRow);
			this._classList.AfterRowActivate += new System.EventHandler(this._classList_AfterRowActivate);
			this._classList.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this._classList_DoubleClickCell);
			// 
			// _classCollection
			// 
			this._classCollection.Name = "_classCollection";
			descriptionProperty.Name = "Description";
			descriptionProperty.VirtualType = "System.String";
			nameProperty.Name = "Name";
			nameProperty.VirtualType = "System.String";
			namespaceProperty.Name = "Namespace";
			namespaceProperty.VirtualType = "System.String";
			this._classCollection.Properties.Add(descriptionProperty);
			this._classCollection.Properties.Add(nameProperty);
			this._classCollection.Properties.Add(namespaceProperty);
			// 
			// PickTypeForm
			// 
			this.AcceptButton = this._ok;
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(633, 442);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "PickTypeForm";
			this.SubTitle = "Select the class from the assembly to load";
			this.Text = "+++";
			this.Title = "Pick Class";
			this.Footer.ResumeLayout(false);
			this.Body.ResumeLayout(false);
			this.Body.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.InfoTip).EndInit();
			((System.ComponentModel.ISupportInitialize)this.ErrorProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)this.ErrorTips).EndInit();
			this.skinnedPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this._assembly).EndInit();
			((System.ComponentModel.ISupportInitialize)this._classList).EndInit();
			((System.ComponentModel.ISupportInitialize)this._classCollection).EndInit();
			this.ResumeLayout(false);
		}

	}
}
