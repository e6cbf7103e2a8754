/*
 * Lets the user check concrete types from an assembly, optionally only those deriving from a named
 * base class, and returns the checked ones as Type objects. The assembly comes either from
 * PickAssembly, which must be set before the form loads so that OnLoad can fill the list and
 * disable browsing, or from the browse button, which loads the chosen file. UpdateFromAssembly
 * clears and refills the checkable list, storing each Type in its item's Tag, and Types later
 * reads those Tags back from the checked items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using Elrora.Shared.Skinning;
using System.Reflection;

namespace ZaltaVex.Manager
{
    public partial class PickTypeForm : BaseDialog
    {
        #region Private fields
        /// <summary>
        /// Full type name matched against each candidate and its base classes; null turns the
        /// filter off.
        /// </summary>
        private string _baseType;
        /// <summary>
        /// When non-null at load time, the list is filled from this assembly at once and browsing
        /// is disabled.
        /// </summary>
        private Assembly _pickAssembly;
        #endregion

        #region Constructors
        public PickTypeForm()
        {
            InitializeComponent();
            // The image indexes assigned to items in UpdateFromAssembly refer to this list.
            _typeList.SmallImageList = Icons.GetImageList();
            
            _assemblyTitle.Font = GetFont(SizeableFontSize.Diag, false, true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the type name of the base type to pick from (e.g. <see langword="ZaltaVex.AppDom.v5.ApplicationContext"/>)
        /// </summary>
        public string BaseType
        {
            get { return _baseType; }
            set { _baseType = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Reflection.Assembly"/> to pick from. If this instance is initialized, 
        /// browsing for another assembly is disabled and only the types in the assembly will be shown.
        /// </summary>
        public Assembly PickAssembly
        {
            get { return _pickAssembly; }
            set { _pickAssembly = value; }
        }

        /// <summary>
        /// Gets an array of <see cref="System.Type"/> objects that are the result of the user's selections. 
        /// This is only valid after the form has been closed with OK.
        /// </summary>
        public Type[] Types
        {
            get
            {
                // Result follows list order; it is empty when nothing is checked or no assembly
                // has been loaded.
                List<Type> type = new List<Type>();
                foreach (ListViewItem item in _typeList.Items)
                {
                    if (item.Checked)
                        type.Add(item.Tag as Type);
                }

                return type.ToArray();
            }
        }

		public override string ContextHelpAddress
		{
			get	{
				// A help address already held by the base class wins over this form's own.
				if (base.ContextHelpAddress == null)
					return "garrovel-help://DLXS/5/html/Manager/Reference/UI/Pick Type Form.html";
				return base.ContextHelpAddress;
			}
		}

        #endregion

        #region Overriden methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Without a preset assembly the list and the All and None buttons stay disabled until
            // the user browses.
            if (_pickAssembly != null)
            {
                _browseAssembly.Enabled = false;
                UpdateFromAssembly(_pickAssembly);
            }
        }
        #endregion

        #region Event handlers
        private void _browseAssembly_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Assembly Files (*.dll;*.exe)|*.dll;*.exe";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Loads the chosen file into the current process; each browse replaces the
                    // earlier list contents.
                    Assembly asm = Assembly.LoadFrom(dlg.FileName);
                    UpdateFromAssembly(asm);
                }
            }
        }

        private void UpdateFromAssembly(Assembly asm)
        {
            // Cleared first so a newly chosen assembly replaces the previous items rather than
            // appending to them.
            _typeList.Items.Clear();

            Type[] types;
            try
            {
                types = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When only some types fail to load, the error is reported and the loaded types
                // are still listed; ex.Types holds null for the failed ones, which the loop below
                // skips.
                ExceptionManager.Process(ex, true);
                types = ex.Types;
            }

            AssemblyDescriptionAttribute attr = Attribute.GetCustomAttribute(asm, typeof(AssemblyDescriptionAttribute)) as AssemblyDescriptionAttribute;
            if (attr != null)
            {
                _assemblyDescription.Text = attr.Description;
            }
            else
            {
                _assemblyDescription.Text = null;
            }

            // Title falls back to the product name, then to the simple assembly name.
            AssemblyTitleAttribute attr2 = Attribute.GetCustomAttribute(asm, typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
            if (attr2 != null)
            {
                _assemblyTitle.Text = attr2.Title;
            }
            else
            {
                AssemblyProductAttribute attr3 = Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute)) as AssemblyProductAttribute;
                if (attr3 != null)
                    _assemblyTitle.Text = attr3.Product;
                else
                    _assemblyTitle.Text = asm.GetName().Name;
            }

            _assembly.Text = asm.FullName;

            foreach (Type t in types)
            {
                // Abstract classes and interfaces, which reflection reports as abstract, are never
                // listed.
                if (t != null && !t.IsAbstract)
                {
                    // Go up the chain looking for the proper base type
                    if (_baseType != null)
                    {
                        bool check = false;
                        // Walks t and its base classes, stopping before object, so a type named
                        // exactly as BaseType also matches; for example, with C : B and BaseType
                        // set to B's full name, C is checked first and B then matches. Interfaces
                        // are not examined, and BaseType naming System.Object never matches.
                        for (Type baseType = t; baseType != null && baseType != typeof(object); baseType = baseType.BaseType)
                        {
                            if (baseType.FullName == _baseType)
                            {
                                check = true;
                                break;
                            }
                        }
                        if (!check)
                            continue;
                    }

                    string desc;
                    // Description column shows the DescriptionAttribute text when present, else
                    // the short type name.
                    DescriptionAttribute att = Attribute.GetCustomAttribute(t, typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (att != null)
                        desc = att.Description;
                    else
                        desc = t.Name;

                    // Item key is the full type name; non-public types get a different image
                    // index.
                    ListViewItem item = _typeList.Items.Add(t.FullName, desc, 2616);
                    if (!t.IsPublic)
                        item.ImageIndex = 2618;
                    item.SubItems.Add(t.Name);
                    item.SubItems.Add(t.Namespace);

                    // Types returns exactly these Tag values for checked items.
                    item.Tag = t;
                }
            }

            // Enabled even when no type passed the filter.
            _typeList.Enabled = true;
            _all.Enabled = true;
            _none.Enabled = true;
        }

        private void _all_Click(object sender, EventArgs e)
        {
            SelectItems(true);
        }

        private void _none_Click(object sender, EventArgs e)
        {
            SelectItems(false);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Checks or unchecks every item; called by the All and None buttons.
        /// </summary>
        private void SelectItems(bool selected)
        {
            foreach (ListViewItem item in _typeList.Items)
            {
                item.Checked = selected;
            }
        }
        #endregion
    }
}
