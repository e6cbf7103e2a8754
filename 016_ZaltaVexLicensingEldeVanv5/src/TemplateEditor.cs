/*
 * A resizable dialog for editing a text template: it shows a title, a description and a list of
 * variable names, and previews the template filled in with sample values. Double-clicking a
 * variable inserts it as {name} into the template text. Text edits and preview tab switches do not
 * call UpdatePreview directly; they go through a call-once handler built with a delay argument of
 * 1000. The preview goes to a read-only text box or, if the HTML tab is kept, to an embedded
 * browser. Callers read the result back through Template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;
using System.IO;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class TemplateEditor : BaseDialog
	{
		private IDisposable fireOnce;
        private string[] variables = null;
        private string[] values = null;

        private IContainer components;
        private Elrora.Shared.CollectionMapper _uris;
        private SizeableLabel _templateDescriptionLabel;
        private Elrora.Shared.Skinning.SkinnedPanel _variablesGroup;
        private Button _cancel;
        private Button _ok;
        private SizeableLabel _variablesHelp;
        private ListBox _variableList;
        private SizeableLabel _templateLabel;
        private Button _loadDefault;
        private OfficeTextBox _preview;
        private TabControl _previewTabs;
        private Elrora.Shared.BufferedTabPage _previewPage;
        private Elrora.Shared.BufferedTabPage _htmlPreviewPage;
        private Elrora.Shared.SmallIe _previewBrowser;
        private Panel _hostPanel;
        private OfficeTextBox _templateText;
        private Panel _textHost;
        private OfficeCollapsibleSplitter _splitter;

        public TemplateEditor(string templateTitle, string templateDescription, string template, string defaultTemplate, string[] variables, string[] sampleValues, bool showHtmlPreview)
		{
			InitializeComponent();

            this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Template%20Editor%20Form.html";

			// This must be created before the template text is assigned below, since that
			// assignment raises TextChanged, which passes fireOnce to CallOnce.
			this.fireOnce = DomApplication.CreateCallOnceHandler(new MethodInvoker(this.UpdatePreview), 1000);

            this._templateLabel.Font = this.GetFont(Elrora.Shared.SizeableFontSize.Size150, false, true);
            this._templateLabel.Text = templateTitle;
            this._templateDescriptionLabel.Text = templateDescription;
            this._templateText.Text = template;
            this._templateText.Font = this.GetFont(Elrora.Shared.SizeableFontSize.Size150, true, false);

            this._variableList.Items.AddRange(variables);
            // The default template is kept in the button's Tag so the click handler can copy it
            // back; when none is given the button stays disabled.
            _loadDefault.Enabled = (defaultTemplate != null);
            _loadDefault.Tag = defaultTemplate;

            // With no sample values, the variable names themselves are passed as the values when
            // formatting the preview.
            if (sampleValues == null && variables != null)
                sampleValues = variables;

            this.variables = variables;
            this.values = sampleValues;

            if (showHtmlPreview == false)
                this._previewTabs.TabPages.Remove(this._htmlPreviewPage);
		}

        public string Template
        {
            get { return this._templateText.Text; }
            set { this._templateText.Text = value; }
        }

        private void _loadDefault_Click(object sender, EventArgs e)
        {
            this._templateText.Text = this._loadDefault.Tag as string;
        }

        public void UpdatePreview()
        {
            // When called from a thread other than the dialog's own, it re-invokes itself on the
            // dialog's thread and returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.UpdatePreview));
                return;
            }

            try
            {
                if (this._previewTabs.SelectedTab == this._previewPage)
                {
                    this._preview.Text = TemplateFormatter.Format(this._templateText.Text, this.variables, this.values);
                }
                else
                {
                    this._previewBrowser.Navigate("html://" + TemplateFormatter.Format(this._templateText.Text, this.variables, this.values));
                    this._templateText.Select();
                }
            }
            catch(Exception e)
            {
                // Any formatting or navigation error is shown as plain text, and the plain preview
                // tab is selected so the message is visible.
                this._preview.Text = e.Message;
                this._previewTabs.SelectedTab = this._previewPage;
            }
        }

		private void _templateText_TextChanged(object sender, EventArgs e)
		{
			DomApplication.CallOnce(this.fireOnce);
		}

		private void _previewTabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			DomApplication.CallOnce(this.fireOnce);
		}

        private void _variableList_DoubleClick(object sender, EventArgs e)
        {
            // SelectedText replaces the current selection or inserts at the caret, so choosing
            // "Name" inserts "{Name}".
            if (this._variableList.SelectedIndex != -1)
                this._templateText.SelectedText = '{' + (this._variableList.SelectedItem as string) + '}';
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			// The call-once handler is disposed even when disposing is false.
			this.fireOnce.Dispose();

			base.Dispose(disposing);
		}

        /// <summary>
        /// The splitter's ControlToHide is the preview tab control, so collapsing it leaves only
        /// the template text.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TemplateEditor));
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty3 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
            this._templateDescriptionLabel = new SizeableLabel();
            this._variablesGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._variableList = new ListBox();
            this._ok = new Button();
            this._cancel = new Button();
            this._variablesHelp = new SizeableLabel();
            this._templateLabel = new SizeableLabel();
            this._loadDefault = new Elrora.Shared.SkinnedButton();
            this._previewTabs = new TabControl();
            this._previewPage = new Elrora.Shared.BufferedTabPage();
            this._preview = new OfficeTextBox();
            this._htmlPreviewPage = new Elrora.Shared.BufferedTabPage();
            this._previewBrowser = new Elrora.Shared.SmallIe();
            this._hostPanel = new Panel();
            this._textHost = new Panel();
            this._templateText = new OfficeTextBox();
            this._splitter = new OfficeCollapsibleSplitter();
            this._uris = new Elrora.Shared.CollectionMapper();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((ISupportInitialize)this.InfoTip).BeginInit();
            ((ISupportInitialize)this.ErrorProvider).BeginInit();
            ((ISupportInitialize)this.ErrorTips).BeginInit();
            this._variablesGroup.SuspendLayout();
            this._previewTabs.SuspendLayout();
            this._previewPage.SuspendLayout();
            ((ISupportInitialize)this._preview).BeginInit();
            this._htmlPreviewPage.SuspendLayout();
            ((ISupportInitialize)this._previewBrowser).BeginInit();
            this._hostPanel.SuspendLayout();
            this._textHost.SuspendLayout();
            ((ISupportInitialize)this._templateText).BeginInit();
            ((ISupportInitialize)this._uris).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new Point(0, 502);
            this.Footer.Size = new Size(826, 37);
            this.Footer.TabIndex = 1;
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._hostPanel);
            this.Body.Controls.Add(this._loadDefault);
            this.Body.Controls.Add(this._variablesHelp);
            this.Body.Controls.Add(this._templateLabel);
            this.Body.Controls.Add(this._templateDescriptionLabel);
            this.Body.Controls.Add(this._variablesGroup);
            this.Body.Location = new Point(0, 65);
            this.Body.Size = new Size(826, 437);
            this.Body.TabIndex = 0;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new Size(826, 64);
            // 
            // _templateDescriptionLabel
            // 
            this._templateDescriptionLabel.BackColor = Color.Transparent;
            this._templateDescriptionLabel.Location = new Point(12, 41);
            this._templateDescriptionLabel.Name = "_templateDescriptionLabel";
            this._templateDescriptionLabel.Size = new Size(216, 68);
            this._templateDescriptionLabel.TabIndex = 3;
            // 
            // _variablesGroup
            // 
            this._variablesGroup.BackColor = Color.Transparent;
            this._variablesGroup.BackgroundImageLayout = ImageLayout.None;
            this._variablesGroup.Controls.Add(this._variableList);
            this._variablesGroup.Location = new Point(7, 112);
            this._variablesGroup.Name = "_variablesGroup";
            this._variablesGroup.Size = new Size(228, 180);
            this._variablesGroup.TabIndex = 4;
            this._variablesGroup.Text = "Variables";
            // 
            // _variableList
            // 
            this._variableList.BackColor = Color.White;
            this._variableList.ForeColor = Color.FromArgb(78, 90, 116);
            this._variableList.FormattingEnabled = true;
            this._variableList.ItemHeight = 14;
            this._variableList.Location = new Point(15, 37);
            this._variableList.Name = "_variableList";
            this._variableList.Size = new Size(196, 116);
            this._variableList.TabIndex = 0;
            this._variableList.DoubleClick += new EventHandler(this._variableList_DoubleClick);
            // 
            // _ok
            // 
            this._ok.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._ok.DialogResult = DialogResult.OK;
            this._ok.FlatStyle = FlatStyle.System;
            this._ok.ForeColor = SystemColors.ControlText;
            this._ok.Location = new Point(611, 7);
            this._ok.Name = "_ok";
            this._ok.Size = new Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "O&K";
            this._ok.UseVisualStyleBackColor = true;
            // 
            // _cancel
            // 
            this._cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._cancel.CausesValidation = false;
            this._cancel.DialogResult = DialogResult.Cancel;
            this._cancel.FlatStyle = FlatStyle.System;
            this._cancel.ForeColor = SystemColors.ControlText;
            this._cancel.Location = new Point(717, 7);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new Size(100, 25);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _variablesHelp
            // 
            this._variablesHelp.BackColor = Color.Transparent;
            this._variablesHelp.ForeColor = Color.FromArgb(105, 109, 114);
            this._variablesHelp.Light = true;
            this._variablesHelp.Location = new Point(12, 295);
            this._variablesHelp.Name = "_variablesHelp";
            this._variablesHelp.Size = new Size(216, 119);
            this._variablesHelp.TabIndex = 5;
            this._variablesHelp.Text = "When the template is prepared for display to the user the variables above will be replaced with their actual value available at runtime.\r\n\r\nDouble-click on a variable to insert it into the template.\r\n";
            // 
            // _templateLabel
            // 
            this._templateLabel.BackColor = Color.Transparent;
            this._templateLabel.Location = new Point(12, 16);
            this._templateLabel.Name = "_templateLabel";
            this._templateLabel.Size = new Size(216, 25);
            this._templateLabel.TabIndex = 2;
            // 
            // _loadDefault
            // 
            this._loadDefault.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._loadDefault.Location = new Point(128, 399);
            this._loadDefault.Name = "_loadDefault";
            this._loadDefault.Size = new Size(100, 25);
            this._loadDefault.TabIndex = 0;
            this._loadDefault.Text = "Load &Default";
            this._loadDefault.UseVisualStyleBackColor = true;
            this._loadDefault.Click += new EventHandler(this._loadDefault_Click);
            // 
            // _previewTabs
            // 
            this._previewTabs.Controls.Add(this._previewPage);
            this._previewTabs.Controls.Add(this._htmlPreviewPage);
            this._previewTabs.Dock = DockStyle.Bottom;
            this._previewTabs.HotTrack = true;
            this._previewTabs.Location = new Point(0, 239);
            this._previewTabs.Name = "_previewTabs";
            this._previewTabs.Padding = new Point(0, 0);
            this._previewTabs.SelectedIndex = 0;
            this._previewTabs.Size = new Size(574, 178);
            this._previewTabs.TabIndex = 9;
            this._previewTabs.SelectedIndexChanged += new EventHandler(this._previewTabs_SelectedIndexChanged);
            // 
            // _previewPage
            // 
            this._previewPage.Controls.Add(this._preview);
            this._previewPage.Location = new Point(4, 23);
            this._previewPage.Margin = new Padding(0);
            this._previewPage.Name = "_previewPage";
            this._previewPage.Size = new Size(566, 151);
            this._previewPage.TabIndex = 0;
            this._previewPage.Text = "Preview";
            this._previewPage.UseVisualStyleBackColor = true;
            // 
            // _preview
            // 
            appearance1.BackColor = SystemColors.Window;
            this._preview.Appearance = appearance1;
            this._preview.BackColor = SystemColors.Window;
            this._preview.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._preview.Dock = DockStyle.Fill;
            this._preview.Location = new Point(0, 0);
            this._preview.Margin = new Padding(0);
            this._preview.Multiline = true;
            this._preview.Name = "_preview";
            this._preview.ReadOnly = true;
            this._preview.Scrollbars = ScrollBars.Both;
            this._preview.Size = new Size(566, 151);
            this._preview.TabIndex = 0;
            this._preview.WordWrap = false;
            // 
            // _htmlPreviewPage
            // 
            this._htmlPreviewPage.Controls.Add(this._previewBrowser);
            this._htmlPreviewPage.Location = new Point(4, 23);
            this._htmlPreviewPage.Name = "_htmlPreviewPage";
            this._htmlPreviewPage.Padding = new Padding(3);
            this._htmlPreviewPage.Size = new Size(566, 151);
            this._htmlPreviewPage.TabIndex = 1;
            this._htmlPreviewPage.Text = "HTML Preview";
            this._htmlPreviewPage.UseVisualStyleBackColor = true;
            // 
            // _previewBrowser
            // 
            this._previewBrowser.Dock = DockStyle.Fill;
            this._previewBrowser.Enabled = true;
            this._previewBrowser.Location = new Point(3, 3);
            this._previewBrowser.Name = "_previewBrowser";
            this._previewBrowser.OcxState = (AxHost.State)resources.GetObject("_previewBrowser.OcxState");
            this._previewBrowser.Size = new Size(560, 145);
            this._previewBrowser.TabIndex = 0;
            this._previewBrowser.Text = "label1";
            // 
            // _hostPanel
            // 
            this._hostPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._hostPanel.BackColor = Color.Transparent;
            this._hostPanel.BackgroundImageLayout = ImageLayout.None;
            this._hostPanel.Controls.Add(this._textHost);
            this._hostPanel.Controls.Add(this._splitter);
            this._hostPanel.Controls.Add(this._previewTabs);
            this._hostPanel.Location = new Point(241, 10);
            this._hostPanel.Name = "_hostPanel";
            this._hostPanel.Size = new Size(574, 417);
            this._hostPanel.TabIndex = 6;
            // 
            // _textHost
            // 
            this._textHost.BackColor = SystemColors.Control;
            this._textHost.BackgroundImageLayout = ImageLayout.None;
            this._textHost.Controls.Add(this._templateText);
            this._textHost.Dock = DockStyle.Fill;
            this._textHost.Location = new Point(0, 0);
            this._textHost.Name = "_textHost";
            this._textHost.Size = new Size(574, 231);
            this._textHost.TabIndex = 11;
            // 
            // _templateText
            // 
            this._templateText.AcceptsReturn = true;
            this._templateText.AcceptsTab = true;
            this._templateText.Dock = DockStyle.Fill;
            this._templateText.Location = new Point(0, 0);
            this._templateText.Multiline = true;
            this._templateText.Name = "_templateText";
            this._templateText.Scrollbars = ScrollBars.Both;
            this._templateText.Size = new Size(574, 231);
            this._templateText.TabIndex = 0;
            this._templateText.WordWrap = false;
            this._templateText.TextChanged += new EventHandler(this._templateText_TextChanged);
            // 
            // _splitter
            // 
            this._splitter.BackColor = Color.Transparent;
            this._splitter.ControlToHide = this._previewTabs;
            this._splitter.Dock = DockStyle.Bottom;
            this._splitter.HotTrackColor = Color.FromArgb(255, 216, 107);
            this._splitter.Location = new Point(0, 231);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new Size(574, 8);
            this._splitter.TabIndex = 10;
            this._splitter.TabStop = false;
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
            this._uris.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
            // 
            // TemplateEditor
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this._cancel;
            this.ClientSize = new Size(826, 539);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new Size(842, 575);
            this.Name = "TemplateEditor";
            this.SubTitle = "Use the editor to customize the template. ";
            this.Text = "Template Editor";
            this.Title = "Template Editor";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((ISupportInitialize)this.InfoTip).EndInit();
            ((ISupportInitialize)this.ErrorProvider).EndInit();
            ((ISupportInitialize)this.ErrorTips).EndInit();
            this._variablesGroup.ResumeLayout(false);
            this._previewTabs.ResumeLayout(false);
            this._previewPage.ResumeLayout(false);
            this._previewPage.PerformLayout();
            ((ISupportInitialize)this._preview).EndInit();
            this._htmlPreviewPage.ResumeLayout(false);
            ((ISupportInitialize)this._previewBrowser).EndInit();
            this._hostPanel.ResumeLayout(false);
            this._textHost.ResumeLayout(false);
            this._textHost.PerformLayout();
            ((ISupportInitialize)this._templateText).EndInit();
            ((ISupportInitialize)this._uris).EndInit();
            this.ResumeLayout(false);
        }
	}
}
