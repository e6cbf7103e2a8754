namespace ZaltaVex.CodeVeil.VsTools
{
	partial class TranslateExceptionControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			this._toolstrip = new System.Windows.Forms.ToolStrip();
			this._separator = new System.Windows.Forms.ToolStripSeparator();
			this._recentMapsList = new System.Windows.Forms.ToolStripComboBox();
			_separator2 = new System.Windows.Forms.ToolStripSeparator();
			this._exceptionText = new System.Windows.Forms.TextBox();
			this._searchStatusLabel = new System.Windows.Forms.Label();
			this._exceptionView = new ZaltaVex.CodeVeil.Core.v5.ParsedExceptionView();
			this._line = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this._viewException = new System.Windows.Forms.ToolStripButton();
			this._viewTranslation = new System.Windows.Forms.ToolStripButton();
			this._pickMap = new System.Windows.Forms.ToolStripButton();
			this._clearTranslation = new System.Windows.Forms.ToolStripButton();
			this._toolstrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _toolstrip
			// 
			this._toolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._viewException,
            this._viewTranslation,
            this._separator,
            this._recentMapsList,
            this._pickMap,
            _separator2,
            this._clearTranslation});
			this._toolstrip.Location = new System.Drawing.Point(1, 0);
			this._toolstrip.Name = "_toolstrip";
			this._toolstrip.Size = new System.Drawing.Size(398, 27);
			this._toolstrip.TabIndex = 2;
			// 
			// _separator
			// 
			this._separator.Name = "_separator";
			this._separator.Size = new System.Drawing.Size(6, 27);
			// 
			// _recentMapsList
			// 
			this._recentMapsList.AutoSize = false;
			this._recentMapsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._recentMapsList.Margin = new System.Windows.Forms.Padding(1, 4, 1, 2);
			this._recentMapsList.Name = "_recentMapsList";
			this._recentMapsList.Size = new System.Drawing.Size(100, 21);
			this._recentMapsList.SelectedIndexChanged += new System.EventHandler(this._recentMapsList_SelectedIndexChanged);
			// 
			// _separator2
			// 
			_separator2.Name = "_separator2";
			_separator2.Size = new System.Drawing.Size(6, 27);
			// 
			// _exceptionText
			// 
			this._exceptionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._exceptionText.Dock = System.Windows.Forms.DockStyle.Fill;
			this._exceptionText.Location = new System.Drawing.Point(1, 27);
			this._exceptionText.Multiline = true;
			this._exceptionText.Name = "_exceptionText";
			this._exceptionText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._exceptionText.Size = new System.Drawing.Size(398, 372);
			this._exceptionText.TabIndex = 4;
			this._exceptionText.WordWrap = false;
			// 
			// _searchStatusLabel
			// 
			this._searchStatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._searchStatusLabel.BackColor = System.Drawing.SystemColors.Highlight;
			this._searchStatusLabel.ForeColor = System.Drawing.SystemColors.HighlightText;
			this._searchStatusLabel.Location = new System.Drawing.Point(1, 379);
			this._searchStatusLabel.Name = "_searchStatusLabel";
			this._searchStatusLabel.Size = new System.Drawing.Size(398, 20);
			this._searchStatusLabel.TabIndex = 6;
			this._searchStatusLabel.Text = "Searching...";
			this._searchStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._searchStatusLabel.Visible = false;
			this._searchStatusLabel.Click += new System.EventHandler(this._searchStatusLabel_Click);
			// 
			// _exceptionView
			// 
			this._exceptionView.AutoScroll = true;
			this._exceptionView.BackColor = System.Drawing.SystemColors.Window;
			this._exceptionView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._exceptionView.ForeColor = System.Drawing.SystemColors.WindowText;
			this._exceptionView.Location = new System.Drawing.Point(1, 27);
			this._exceptionView.Name = "_exceptionView";
			this._exceptionView.Padding = new System.Windows.Forms.Padding(8);
			this._exceptionView.ParsedException = null;
			this._exceptionView.Size = new System.Drawing.Size(398, 372);
			this._exceptionView.TabIndex = 5;
			this._exceptionView.Text = "parsedExceptionView1";
			this._exceptionView.LineSelected += new ZaltaVex.CodeVeil.Core.v5.ExceptionSelectedEventHandler(this._exceptionView_LineSelected);
			this._exceptionView.LineDoubleClick += new ZaltaVex.CodeVeil.Core.v5.ExceptionSelectedEventHandler(this._exceptionView_LineDoubleClick);
			// 
			// _line
			// 
			this._line.BackColor = System.Drawing.SystemColors.ControlDark;
			this._line.Dock = System.Windows.Forms.DockStyle.Top;
			this._line.Location = new System.Drawing.Point(1, 27);
			this._line.Name = "_line";
			this._line.Size = new System.Drawing.Size(398, 1);
			this._line.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1, 399);
			this.panel1.TabIndex = 9;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 399);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(400, 1);
			this.panel2.TabIndex = 10;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(399, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1, 399);
			this.panel3.TabIndex = 11;
			// 
			// _viewException
			// 
			this._viewException.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._viewException.Image = global::ZaltaVex.CodeVeil.VsTools.Properties.Resources.Exception;
			this._viewException.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._viewException.Name = "_viewException";
			this._viewException.Size = new System.Drawing.Size(23, 24);
			this._viewException.Text = "View Exception";
			this._viewException.Click += new System.EventHandler(this._viewException_Click);
			// 
			// _viewTranslation
			// 
			this._viewTranslation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._viewTranslation.Image = global::ZaltaVex.CodeVeil.VsTools.Properties.Resources.Translate;
			this._viewTranslation.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._viewTranslation.Name = "_viewTranslation";
			this._viewTranslation.Size = new System.Drawing.Size(23, 24);
			this._viewTranslation.Text = "View Translation";
			this._viewTranslation.Click += new System.EventHandler(this._translate_Click);
			// 
			// _pickMap
			// 
			this._pickMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._pickMap.Image = global::ZaltaVex.CodeVeil.VsTools.Properties.Resources.Open;
			this._pickMap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._pickMap.Name = "_pickMap";
			this._pickMap.Size = new System.Drawing.Size(23, 24);
			this._pickMap.Text = "Load Obfuscation Map";
			this._pickMap.Click += new System.EventHandler(this._pickMap_Click);
			// 
			// _clearTranslation
			// 
			this._clearTranslation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._clearTranslation.Image = global::ZaltaVex.CodeVeil.VsTools.Properties.Resources.Clear;
			this._clearTranslation.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._clearTranslation.Name = "_clearTranslation";
			this._clearTranslation.Size = new System.Drawing.Size(23, 24);
			this._clearTranslation.Text = "Clear";
			this._clearTranslation.Click += new System.EventHandler(this._clearTranslation_Click);
			// 
			// TranslateExceptionControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this._line);
			this.Controls.Add(this._searchStatusLabel);
			this.Controls.Add(this._exceptionText);
			this.Controls.Add(this._exceptionView);
			this.Controls.Add(this._toolstrip);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Name = "TranslateExceptionControl";
			this.Size = new System.Drawing.Size(400, 400);
			this._toolstrip.ResumeLayout(false);
			this._toolstrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.ToolStrip _toolstrip;
        private System.Windows.Forms.ToolStripComboBox _recentMapsList;
        private System.Windows.Forms.ToolStripButton _pickMap;
        private System.Windows.Forms.ToolStripButton _clearTranslation;
        private System.Windows.Forms.ToolStripButton _viewTranslation;
        private System.Windows.Forms.ToolStripSeparator _separator;
        private System.Windows.Forms.TextBox _exceptionText;
		private ZaltaVex.CodeVeil.Core.v5.ParsedExceptionView _exceptionView;
		private System.Windows.Forms.ToolStripButton _viewException;
		private System.Windows.Forms.ToolStripSeparator _separator2;
		private System.Windows.Forms.Label _searchStatusLabel;
		private System.Windows.Forms.Panel _line;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
	}
}
