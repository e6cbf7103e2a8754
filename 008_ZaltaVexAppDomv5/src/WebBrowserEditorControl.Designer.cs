namespace ZaltaVex.AppDom.v5
{
    partial class WebBrowserEditorControl
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _toolbars;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserEditorControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserEditorControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserEditorControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserEditorControl_Toolbars_Dock_Area_Top;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar mainToolbar;
            Infragistics.Win.UltraWinToolbars.ButtonTool backTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool forwardTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool refreshTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool stopTool;
            Infragistics.Win.UltraWinToolbars.TextBoxTool addressTool;
            Infragistics.Win.UltraWinToolbars.ProgressBarTool progressTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool sharedForwardTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool sharedStopTool;
            Infragistics.Win.UltraWinToolbars.ProgressBarTool sharedProgressTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool sharedRefreshTool;
            Infragistics.Win.UltraWinToolbars.TextBoxTool sharedAddressTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool sharedBackTool;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
            this.SuspendLayout();
            // 
            // _WebBrowserEditorControl_Toolbars_Dock_Area_Left
            // 
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 51);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.Name = "_WebBrowserEditorControl_Toolbars_Dock_Area_Left";
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 410);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
            // 
            // _WebBrowserEditorControl_Toolbars_Dock_Area_Right
            // 
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1072, 51);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.Name = "_WebBrowserEditorControl_Toolbars_Dock_Area_Right";
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 410);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
            // 
            // _WebBrowserEditorControl_Toolbars_Dock_Area_Top
            // 
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.Name = "_WebBrowserEditorControl_Toolbars_Dock_Area_Top";
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1072, 51);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
            // 
            // _WebBrowserEditorControl_Toolbars_Dock_Area_Bottom
            // 
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 461);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.Name = "_WebBrowserEditorControl_Toolbars_Dock_Area_Bottom";
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1072, 0);
            this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
            // 
            // _toolbars
            // 
            this._toolbars.DesignerFlags = 1;
            this._toolbars.DockWithinContainer = this;
            this._toolbars.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this._toolbars.ShowFullMenusDelay = 500;
            this._toolbars.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            mainToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
            backTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Back");
            forwardTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Forward");
            refreshTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            stopTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            addressTool = new Infragistics.Win.UltraWinToolbars.TextBoxTool("Address");
            progressTool = new Infragistics.Win.UltraWinToolbars.ProgressBarTool("Progress");
            mainToolbar.DockedColumn = 0;
            mainToolbar.DockedRow = 0;
            mainToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            backTool,
            forwardTool,
            refreshTool,
            stopTool,
            addressTool,
            progressTool});
            mainToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            mainToolbar.Text = "Main";
            this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            mainToolbar});
            this._toolbars.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            sharedForwardTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Forward");
            sharedForwardTool.SharedPropsInternal.Caption = "Forward";
            sharedStopTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            sharedStopTool.SharedPropsInternal.Caption = "Stop";
            sharedProgressTool = new Infragistics.Win.UltraWinToolbars.ProgressBarTool("Progress");
            sharedProgressTool.ProgressBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            sharedProgressTool.Style = Infragistics.Win.UltraWinToolbars.ProgressBarToolStyle.Continuous;
            sharedRefreshTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            sharedRefreshTool.SharedPropsInternal.Caption = "Refresh";
            sharedAddressTool = new Infragistics.Win.UltraWinToolbars.TextBoxTool("Address");
            sharedAddressTool.SharedPropsInternal.Caption = "Address";
            sharedAddressTool.SharedPropsInternal.Spring = true;
            sharedBackTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Back");
            sharedBackTool.SharedPropsInternal.Caption = "Back";
            sharedBackTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            sharedForwardTool,
            sharedStopTool,
            sharedProgressTool,
            sharedRefreshTool,
            sharedAddressTool,
            sharedBackTool});
            this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
            // 
            // WebBrowserEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._WebBrowserEditorControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._WebBrowserEditorControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._WebBrowserEditorControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._WebBrowserEditorControl_Toolbars_Dock_Area_Top);
            this.Name = "WebBrowserEditorControl";
            this.Size = new System.Drawing.Size(1072, 461);
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
