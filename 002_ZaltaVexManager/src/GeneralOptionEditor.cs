/*
 * Edits the maximum number of recent files and offers buttons that clear the recent-file list and
 * the message box history. The buttons act at once. The count is written only on save, after
 * ValidateOptions has checked it is an integer; the text box takes at most three characters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Elrora.Shared;

using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Manager
{
	public class GeneralOptionEditor : OptionEditor
	{
		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private GroupBox groupBox1;
		private OfficeTextBox _historyCount;
		private SkinnedButton _clearHistory;
		private SkinnedButton _resetMessageBoxHistory;

		public GeneralOptionEditor()
		{
			InitializeComponent();
		}

		public override void LoadOptions()
		{
			_historyCount.Text = DomSettings.Dom.RecentFiles.MaxCount.ToString();
		}

		public override void SaveOptions()
		{
			// int.Parse throws on text that ValidateOptions would report, so validation must pass
			// before this runs.
			DomSettings.Dom.RecentFiles.MaxCount = int.Parse(_historyCount.Text);
		}

		public override void ValidateOptions(ErrorReporter reporter)
		{
			int val;
			// Only the format is checked: "0" and "-5" both pass.
			if (!int.TryParse(_historyCount.Text, out val))
				reporter.Invoke(_historyCount, null, SR.GetString("M_InvalidValue", _historyCount.Text, "history count"));
		}

		void _clearHistory_Click(object sender, EventArgs e)
		{
			DomApplication.RecentFiles.Clear();
		}

		void _resetMessageBoxHistory_Click(object sender, EventArgs e)
		{
			MessageBoxEx.ClearHistory();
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
			this._resetMessageBoxHistory = new Elrora.Shared.SkinnedButton();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._historyCount = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._clearHistory = new Elrora.Shared.SkinnedButton();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._historyCount)).BeginInit();
			this.SuspendLayout();
			// 
			// _resetMessageBoxHistory
			// 
			this._resetMessageBoxHistory.Location = new System.Drawing.Point(3, 98);
			this._resetMessageBoxHistory.Name = "_resetMessageBoxHistory";
			this._resetMessageBoxHistory.Size = new System.Drawing.Size(174, 25);
			this._resetMessageBoxHistory.TabIndex = 4;
			this._resetMessageBoxHistory.Text = "&Reset Message Box History";
			this._resetMessageBoxHistory.UseVisualStyleBackColor = true;
			this._resetMessageBoxHistory.Click += new System.EventHandler(this._resetMessageBoxHistory_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(60, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(230, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "Number of documents to keep in &history";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._historyCount);
			this.groupBox1.Controls.Add(this._clearHistory);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 89);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Recent Files";
			// 
			// _historyCount
			// 
			this._historyCount.Location = new System.Drawing.Point(19, 26);
			this._historyCount.MaxLength = 3;
			this._historyCount.Name = "_historyCount";
			this._historyCount.Size = new System.Drawing.Size(35, 23);
			this._historyCount.TabIndex = 1;
			// 
			// _clearHistory
			// 
			this._clearHistory.Location = new System.Drawing.Point(288, 25);
			this._clearHistory.Name = "_clearHistory";
			this._clearHistory.Size = new System.Drawing.Size(74, 23);
			this._clearHistory.TabIndex = 4;
			this._clearHistory.Text = "&Clear ";
			this._clearHistory.UseVisualStyleBackColor = true;
			this._clearHistory.Click += new System.EventHandler(this._clearHistory_Click);
			// 
			// GeneralOptionEditor
			// 
			this.Controls.Add(this._resetMessageBoxHistory);
			this.Controls.Add(this.groupBox1);
			this.Name = "GeneralOptionEditor";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._historyCount)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
