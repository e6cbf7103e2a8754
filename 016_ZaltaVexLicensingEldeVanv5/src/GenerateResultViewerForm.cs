/*
 * Shows a block of result text in a resizable dialog and lets the user save it to a file. The
 * constructor builds the controls and fills a multiline, non-wrapping box with the text. Each time
 * the form becomes visible, the caret moves back to the start. Save writes whatever the box
 * currently holds, including any edits, to the file the user picks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using System.IO;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class GenerateResultViewerForm : BaseDialog
	{
		private IContainer components;
		private CollectionMapper _uris;
		private Button _ok;
		private Button _save;
		private OfficeTextBox _resultsText;

		public GenerateResultViewerForm(string results)
		{
			InitializeComponent();
			this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Generate%20Result%20Form.html";
			_resultsText.Font = this.GetFont(Elrora.Shared.SizeableFontSize.Confirmation, true, false);
			_resultsText.Text = results;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible)
			{
                // Posted with BeginInvoke so it runs after the current visibility handling
                // returns, leaving the caret at the start with nothing selected.
                this.BeginInvoke((MethodInvoker)(() =>
                    {
                        _resultsText.SelectionStart = 0;
                        _resultsText.SelectionLength = 0;
                    }));
			}
		}

		private void _save_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
				// Cancelling the dialog writes nothing.
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					using (Stream s = dlg.OpenFile())
					{
						using (StreamWriter w = new StreamWriter(s))
						{
							w.Write(_resultsText.Text);
							w.Flush();
						}
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			CollectionMapper.MappedProperty mappedProperty1 = new CollectionMapper.MappedProperty();
			CollectionMapper.MappedProperty mappedProperty2 = new CollectionMapper.MappedProperty();
			CollectionMapper.MappedProperty mappedProperty3 = new CollectionMapper.MappedProperty();
			CollectionMapper.MappedProperty mappedProperty4 = new CollectionMapper.MappedProperty();
			this._ok = new Button();
			this._resultsText = new OfficeTextBox();
			this._save = new Button();
			this._uris = new CollectionMapper();
			((ISupportInitialize)(this.InfoTip)).BeginInit();
			((ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((ISupportInitialize)(this.ErrorTips)).BeginInit();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((ISupportInitialize)(this.Notice)).BeginInit();
			((ISupportInitialize)(this._resultsText)).BeginInit();
			((ISupportInitialize)(this._uris)).BeginInit();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this._ok);
			this.Footer.Controls.Add(this._save);
			this.Footer.Location = new Point(0, 311);
			this.Footer.Size = new Size(630, 37);
			this.Footer.TabIndex = 1;
			this.Footer.Controls.SetChildIndex(this._save, 0);
			this.Footer.Controls.SetChildIndex(this._ok, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this._resultsText);
			this.Body.RenderGlass = true;
			this.Body.Size = new Size(630, 305);
			this.Body.TabIndex = 0;
			// 
			// _ok
			// 
			this._ok.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._ok.DialogResult = DialogResult.OK;
			this._ok.FlatStyle = FlatStyle.System;
			this._ok.ForeColor = SystemColors.ControlText;
			this._ok.Location = new Point(524, 6);
			this._ok.Name = "_ok";
			this._ok.Size = new Size(100, 25);
			this._ok.TabIndex = 0;
			this._ok.Text = "O&K";
			this._ok.UseVisualStyleBackColor = true;
			// 
			// _resultsText
			// 
			this._resultsText.AcceptsReturn = true;
			this._resultsText.AcceptsTab = true;
			this._resultsText.AlwaysInEditMode = true;
			this._resultsText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._resultsText.Location = new Point(7, 6);
			this._resultsText.Multiline = true;
			this._resultsText.Name = "_resultsText";
			this._resultsText.Scrollbars = ScrollBars.Vertical;
			this._resultsText.ShowOverflowIndicator = true;
			this._resultsText.Size = new Size(616, 292);
			this._resultsText.TabIndex = 6;
			this._resultsText.WordWrap = false;
			// 
			// _save
			// 
			this._save.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._save.FlatStyle = FlatStyle.System;
			this._save.ForeColor = SystemColors.ControlText;
			this._save.Location = new Point(418, 6);
			this._save.Name = "_save";
			this._save.Size = new Size(100, 25);
			this._save.TabIndex = 0;
			this._save.Text = "&Save...";
			this._save.UseVisualStyleBackColor = true;
			this._save.Click += new EventHandler(this._save_Click);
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
			// 
			// GenerateResultViewerForm
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.CancelButton = this._ok;
			this.ClientSize = new Size(630, 348);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.Name = "GenerateResultViewerForm";
			this.Text = "Generation Results";
			((ISupportInitialize)(this.InfoTip)).EndInit();
			((ISupportInitialize)(this.ErrorProvider)).EndInit();
			((ISupportInitialize)(this.ErrorTips)).EndInit();
			this.Footer.ResumeLayout(false);
			this.Body.ResumeLayout(false);
			this.Body.PerformLayout();
			((ISupportInitialize)(this.Notice)).EndInit();
			((ISupportInitialize)(this._resultsText)).EndInit();
			((ISupportInitialize)(this._uris)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
