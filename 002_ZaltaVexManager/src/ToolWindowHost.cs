/*
 * Hosts a tool window inside a user control, with the window's control filling the client area and
 * toolbar dock areas on all four sides. ToolbarMapper builds the toolbar from the tool window's
 * commands and routes them to it. Size and location come from the tool window's initial bounds.
 */
using ZaltaVex.AppDom.v5;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace ZaltaVex.Manager {
	public class ToolWindowHost : UserControl {
		ToolbarMapper _mapper;
		ToolWindow _toolWindow;
		private System.ComponentModel.IContainer components;

		private UltraToolbarsManager _toolbars;
		private UltraToolbarsDockArea _ToolWindowHost_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _ToolWindowHost_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _ToolWindowHost_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _ToolWindowHost_Toolbars_Dock_Area_Bottom;

		/// <summary>
		/// InitializeComponent has to run first because the mapper needs _toolbars. TargetElement
		/// is set before AttachEvents so that commands reach this tool window.
		/// </summary>
		public ToolWindowHost(ToolWindow toolWindow) {
			this.InitializeComponent();
			this._toolWindow = toolWindow;
			if (toolWindow.Control != null) {
				toolWindow.Control.Dock = DockStyle.Fill;
				this.Controls.Add(toolWindow.Control);
			}
			this.Size = toolWindow.InitialBounds.Size;
			this.Location = toolWindow.InitialBounds.Location;
			this._mapper = new ToolbarMapper(this._toolbars, this, toolWindow.Commands, null);
			this._mapper.TargetElement = toolWindow;
			this._mapper.AttachEvents();
		}

		/// <summary>
		/// The setter replaces only the reference: the hosted control and the mapper stay bound to
		/// the tool window given to the constructor.
		/// </summary>
		public ToolWindow ToolWindow {
			get {
				return this._toolWindow;
			}
			set {
				this._toolWindow = value;
			}
		}

		/// <summary>
		/// components owns the toolbars manager created in InitializeComponent, so disposing it
		/// also releases the toolbars.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar _mainToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar");
			this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._ToolWindowHost_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ToolWindowHost_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ToolWindowHost_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
			this.SuspendLayout();
			//
			// _toolbars
			//
			this._toolbars.DesignerFlags = 1;
			this._toolbars.DockWithinContainer = this;
			this._toolbars.LockToolbars = true;
			this._toolbars.MdiMergeable = false;
			this._toolbars.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this._toolbars.ShowFullMenusDelay = 500;
			this._toolbars.ShowMenuShadows = Infragistics.Win.DefaultableBoolean.True;
			this._toolbars.ShowQuickCustomizeButton = false;
			this._toolbars.ShowShortcutsInToolTips = true;
			this._toolbars.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			_mainToolbar.DockedColumn = 0;
			_mainToolbar.DockedRow = 0;
			_mainToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			_mainToolbar.Text = "Toolbar";
			_mainToolbar.Visible = false;
			this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _mainToolbar});
			//
			// _ToolWindowHost_Toolbars_Dock_Area_Left
			//
			this._ToolWindowHost_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolWindowHost_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._ToolWindowHost_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ToolWindowHost_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.WindowText;
			this._ToolWindowHost_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
			this._ToolWindowHost_Toolbars_Dock_Area_Left.Name = "_ToolWindowHost_Toolbars_Dock_Area_Left";
			this._ToolWindowHost_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 125);
			this._ToolWindowHost_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
			//
			// _ToolWindowHost_Toolbars_Dock_Area_Right
			//
			this._ToolWindowHost_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolWindowHost_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._ToolWindowHost_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ToolWindowHost_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.WindowText;
			this._ToolWindowHost_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(150, 25);
			this._ToolWindowHost_Toolbars_Dock_Area_Right.Name = "_ToolWindowHost_Toolbars_Dock_Area_Right";
			this._ToolWindowHost_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 125);
			this._ToolWindowHost_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
			//
			// _ToolWindowHost_Toolbars_Dock_Area_Top
			//
			this._ToolWindowHost_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolWindowHost_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._ToolWindowHost_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ToolWindowHost_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.WindowText;
			this._ToolWindowHost_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ToolWindowHost_Toolbars_Dock_Area_Top.Name = "_ToolWindowHost_Toolbars_Dock_Area_Top";
			this._ToolWindowHost_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(150, 25);
			this._ToolWindowHost_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
			//
			// _ToolWindowHost_Toolbars_Dock_Area_Bottom
			//
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.WindowText;
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 150);
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.Name = "_ToolWindowHost_Toolbars_Dock_Area_Bottom";
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(150, 0);
			this._ToolWindowHost_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
			//
			// ToolWindowHost
			//
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._ToolWindowHost_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ToolWindowHost_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ToolWindowHost_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ToolWindowHost_Toolbars_Dock_Area_Bottom);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ToolWindowHost";
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
