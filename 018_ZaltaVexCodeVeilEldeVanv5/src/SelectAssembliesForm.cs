using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elrora.Shared;
using C = System.Drawing;
using W = System.Windows.Forms;
using G = Infragistics.Win.UltraWinGrid;
using ZaltaVex.AppDom.v5;
using ZaltaVex.CodeVeil.EldeVan.v5.Settings;
using ZaltaVex.CodeVeil.Core.v5;
using Mono.Cecil;
using ZaltaVex.CodeVeil.EldeVan.v5.Assets;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    public partial class SelectAssembliesForm : BaseDialog
    {
        /// <summary>
        /// Controls are built here, but the assembly list is only loaded in OnLoad, so Assemblies
        /// stays null until that load finishes.
        /// </summary>
        public SelectAssembliesForm()
        {
            InitializeComponent();
        }
        private List<SelectedAssembly> AssemblyList;
#pragma warning disable 0414
        private Thread LoadThread;
#pragma warning restore 0414
        private Func<IEnumerable<SelectedAssembly>> AssemblyGenerator;
        public Func<IEnumerable<SelectedAssembly>> Generator
        {
            get { return AssemblyGenerator;}
            set { AssemblyGenerator = value;}
        }
        public List<SelectedAssembly> Assemblies
        {
            get { return AssemblyList; }
        }

        

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Generator must be set before the form loads. It runs on this background thread so
            // the dialog can paint while the list builds.
            LoadThread = new Thread(new ThreadStart(ThreadWork));
            LoadThread.IsBackground = true;
            LoadThread.Start();
            Body.Cursor = Cursors.WaitCursor;
            GridCheckColumnCreationFilter filter = new GridCheckColumnCreationFilter();
            filter.ShowHeaderCheckBox = true;
            // Only the column whose header caption equals AppResources.ay gets the header check
            // box.
            filter.ColumnFilter = header => string.Equals(header.Caption, AppResources.ay);
            AssemblyGrid.CreationFilter = filter;
        }
        private void LoadProperties()
        {
            // Invoked from the worker thread. If the form has already closed, this returns before
            // touching any control.
            if(IsDisposed) return;
            AssemblyMapper.DataSource = AssemblyList;
            // OK is enabled only after the list is bound, so accepting the dialog always leaves
            // Assemblies filled.
            OkButton.Enabled = true;
            MessagePanel.Visible = false;
            AssemblyGrid.Visible = true;
            Body.Cursor = Cursors.Default;
        }

        private void grid_InitializeLayout(object sender, G::InitializeLayoutEventArgs e)
        {
            // Columns are taken by position, matching the designer's VisiblePosition 0 to 3.
            // Columns 0 and 3 are editable.
            G::UltraGridColumn column = e.Layout.Bands[0].Columns[0];
            column.CellActivation = G::Activation.AllowEdit;
            column.CellClickAction = G::CellClickAction.Edit;
            column.Width = 24;
            column.MaxWidth = 24;
            column = e.Layout.Bands[0].Columns[2];
            column.Width = 120;
            column.MaxWidth = 120;
            column = e.Layout.Bands[0].Columns[3];
            column.CellActivation = G::Activation.AllowEdit;
            column.CellClickAction = G::CellClickAction.Edit;
            column.Width = 64;
            column.MaxWidth = 64;
            // This is read when the grid lays out, so set ShowExactMatch before the form is shown.
            column.Hidden = ShowExactMatch==false;
        }


        private bool ExactMatchEnabled;
        public bool ShowExactMatch
        {
            get{return ExactMatchEnabled;}
            set { ExactMatchEnabled = value;}
        }

        

        private void ThreadWork()
        {
            // The generator is fully enumerated here, off the UI thread. Invoke then blocks until
            // LoadProperties has run.
            AssemblyList = AssemblyGenerator().ToList();
            LoadThread = null;
            Invoke(new MethodInvoker(LoadProperties));
        }
    }
}
