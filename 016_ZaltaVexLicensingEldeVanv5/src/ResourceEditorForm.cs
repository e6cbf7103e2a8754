#region Imported Namespaces

	using System;
	using System.IO;
	using System.Drawing;
	using System.Security;
	using System.Security.Cryptography;
	using System.Windows.Forms;
	
	using Elrora.Shared;
	using ZaltaVex.AppDom.v5;
	using ZaltaVex.Licensing.v5;
	
	# if !lib
	using Elrora.Shared.Skinning;
	# endif

#endregion

# if !lib
namespace ZaltaVex.Licensing.EldeVan.v5 {
# endif

public class ResourceEditorForm : ZaltaVex.AppDom.v5.BaseDialog {
readonly ZaltaVex.Licensing.v5.LicenseFile _licenseFile;
readonly ZaltaVex.Licensing.v5.LicenseResource _licenseResource;

string _importedImageLocation;
byte[] _importedData;

    private System.Windows.Forms.Button _ok;
    private ZaltaVex.AppDom.v5.OfficeTextBox _text;
    private Elrora.Shared.ShadowPanel _imagePreviewPanel;
    private Elrora.Shared.BufferedPictureBox _imagePreview;
    private Elrora.Shared.SkinnedButton _reloadImage;
    private Elrora.Shared.SkinnedButton _browseForImage;
    private Elrora.Shared.SkinnedButton _saveImage;
    private System.Windows.Forms.RadioButton _localFileOption;
    private ZaltaVex.AppDom.v5.OfficeTextBox _remoteFileText;
    private ZaltaVex.AppDom.v5.OfficeTextBox _localFileText;
    private System.Windows.Forms.RadioButton _remoteFileOption;
    private Elrora.Shared.SkinnedButton _browseEmbeddedFile;
    private System.Windows.Forms.RadioButton _embedFileOption;
    private ZaltaVex.AppDom.v5.SizeableLabel _sizeLabel;
    private System.Windows.Forms.TabControl _tabs;
    private Elrora.Shared.BufferedTabPage _textPage;
    private Elrora.Shared.BufferedTabPage _imagePage;
    private Elrora.Shared.BufferedTabPage _filePage;
    private Elrora.Shared.Skinning.SkinnedPanel skinnedPanel1;
    private Elrora.Shared.SizedLabel _nameLabel;
    private ZaltaVex.AppDom.v5.OfficeTextBox _nameText;
    private System.Windows.Forms.Button _cancel;

	public ResourceEditorForm(LicenseFile licenseFile, LicenseResource resource) {
        InitializeComponent();
        
        this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Resource%20Editor%20Form.html";
   
		if (resource == null)
			resource = new LicenseResource();
        
		_licenseResource = resource;
		_licenseFile = licenseFile;

		_browseForImage.Image = Icons.GetIconAt(CommonIconIndex.FileImage16);
		_reloadImage.Image = Icons.GetIconAt(CommonIconIndex.Reload16);
		_saveImage.Image = Icons.GetIconAt(CommonIconIndex.FileSaveImage16);
		_browseEmbeddedFile.Image = Icons.GetIconAt(CommonIconIndex.FileImage16);
		_localFileText.ButtonsLeft[0].Appearance.Image = Icons.GetIconAt(CommonIconIndex.FileImage16);
		_remoteFileText.ButtonsLeft[0].Appearance.Image = Icons.GetIconAt(CommonIconIndex.Globe16);

		_nameText.Text = resource.Name;

		Image img = null;
		if (resource.Data != null) {
			_importedData = resource.Data;
			try {
				if (resource.Data != null) {
					using (MemoryStream stream = new MemoryStream(resource.Data))
						img = Image.FromStream(stream);
				}
			} catch {}
			if (img != null) {
				_imagePreview.Image = img;
				_saveImage.Enabled = true;
			}
			else {
				_importedData = resource.Data;
				_embedFileOption.Checked = true;
			}

			_sizeLabel.Text = string.Format("Size: {0} KB",  resource.Data.Length / 1024);
		}

		_localFileText.Text = resource.Source;
		_text.Text = resource.Text;
		_remoteFileText.Text = resource.Address;
					
		if (resource.IsText) {
			_tabs.SelectedTab = _textPage;
		}
		else if (resource.Source != null) {
			_localFileOption.Checked = true;
			if (resource.Data == null || img == null)
				_tabs.SelectedTab = _filePage;
		}
		else if (resource.Address != null) {
			_remoteFileOption.Checked = true;
			_tabs.SelectedTab = _filePage;
		}
		else if (img != null)
			_tabs.SelectedTab = _imagePage;
		else
			_tabs.SelectedTab = _filePage;
	}
    
    	private void InitializeComponent() {
            Elrora.Shared.PowerTip.PowerTipInfo _textPowerTipInfo = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo _imagePreviewPowerTipInfo = new Elrora.Shared.PowerTip.PowerTipInfo();
            Infragistics.Win.UltraWinEditors.EditorButton _localFileTextEditorButton = new Infragistics.Win.UltraWinEditors.EditorButton("Edit");
            Elrora.Shared.PowerTip.PowerTipInfo _localFileTextPowerTipInfo = new Elrora.Shared.PowerTip.PowerTipInfo();
            Infragistics.Win.UltraWinEditors.EditorButton _remoteFileTextEditorButton = new Infragistics.Win.UltraWinEditors.EditorButton("Edit");
            Elrora.Shared.PowerTip.PowerTipInfo _remoteFileTextPowerTipInfo = new Elrora.Shared.PowerTip.PowerTipInfo();
            this._text = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._imagePreview = new Elrora.Shared.BufferedPictureBox();
            this._localFileText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._remoteFileText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._browseForImage = new Elrora.Shared.SkinnedButton();
            this._reloadImage = new Elrora.Shared.SkinnedButton();
            this._saveImage = new Elrora.Shared.SkinnedButton();
            this._browseEmbeddedFile = new Elrora.Shared.SkinnedButton();
            this._cancel = new System.Windows.Forms.Button();
            this._ok = new System.Windows.Forms.Button();
            this._imagePreviewPanel = new Elrora.Shared.ShadowPanel();
            this._localFileOption = new System.Windows.Forms.RadioButton();
            this._remoteFileOption = new System.Windows.Forms.RadioButton();
            this._embedFileOption = new System.Windows.Forms.RadioButton();
            this._sizeLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._tabs = new System.Windows.Forms.TabControl();
            this._imagePage = new Elrora.Shared.BufferedTabPage();
            this._filePage = new Elrora.Shared.BufferedTabPage();
            this._textPage = new Elrora.Shared.BufferedTabPage();
            this.skinnedPanel1 = new Elrora.Shared.Skinning.SkinnedPanel();
            this._nameLabel = new Elrora.Shared.SizedLabel();
            this._nameText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._text)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imagePreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._localFileText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._remoteFileText)).BeginInit();
            this._imagePreviewPanel.SuspendLayout();
            this._tabs.SuspendLayout();
            this._imagePage.SuspendLayout();
            this._filePage.SuspendLayout();
            this._textPage.SuspendLayout();
            this.skinnedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nameText)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._ok);
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Location = new System.Drawing.Point(0, 375);
            this.Footer.Size = new System.Drawing.Size(530, 37);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this.skinnedPanel1);
            this.Body.Controls.Add(this._tabs);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(530, 305);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(530, 64);
            // 
            // _text
            // 
            this._text.AcceptsReturn = true;
            this._text.AcceptsTab = true;
            this._text.AlwaysInEditMode = true;
            this._text.Dock = System.Windows.Forms.DockStyle.Fill;
            this._text.Location = new System.Drawing.Point(3, 3);
            this._text.Multiline = true;
            this._text.Name = "_text";
            _textPowerTipInfo.Control = this._text;
            _textPowerTipInfo.Hint = null;
            _textPowerTipInfo.Tip = "Text to embed as the resource.";
            this.InfoTip.SetPowerTip(this._text, _textPowerTipInfo);
            this._text.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this._text.Size = new System.Drawing.Size(499, 194);
            this._text.TabIndex = 0;
            // 
            // _imagePreview
            // 
            this._imagePreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._imagePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this._imagePreview.Location = new System.Drawing.Point(10, 10);
            this._imagePreview.Name = "_imagePreview";
            this._imagePreview.OffsetBackgroundImage = false;
            _imagePreviewPowerTipInfo.Control = this._imagePreview;
            _imagePreviewPowerTipInfo.Hint = null;
            _imagePreviewPowerTipInfo.Tip = "Preview of the selected image.";
            this.InfoTip.SetPowerTip(this._imagePreview, _imagePreviewPowerTipInfo);
            this._imagePreview.Size = new System.Drawing.Size(357, 171);
            this._imagePreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._imagePreview.TabIndex = 0;
            this._imagePreview.TabStop = false;
            // 
            // _localFileText
            // 
            this._localFileText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            _localFileTextEditorButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.None;
            _localFileTextEditorButton.Key = "Edit";
            _localFileTextEditorButton.Text = "";
            _localFileTextEditorButton.Width = 24;
            this._localFileText.ButtonsLeft.Add(_localFileTextEditorButton);
            this._localFileText.Location = new System.Drawing.Point(34, 98);
            this._localFileText.Name = "_localFileText";
            _localFileTextPowerTipInfo.Control = this._localFileText;
            _localFileTextPowerTipInfo.Hint = null;
            _localFileTextPowerTipInfo.Tip = "The latest version of the file will automatically be embedded in the license each" +
                " time it is saved.";
            this.InfoTip.SetPowerTip(this._localFileText, _localFileTextPowerTipInfo);
            this._localFileText.Size = new System.Drawing.Size(452, 23);
            this._localFileText.TabIndex = 4;
            this._localFileText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._localFileText_EditorButtonClick);
            this._localFileText.TextChanged += new System.EventHandler(this._localFileText_TextChanged);
            // 
            // _remoteFileText
            // 
            this._remoteFileText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            _remoteFileTextEditorButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.None;
            _remoteFileTextEditorButton.Key = "Edit";
            _remoteFileTextEditorButton.Text = "";
            _remoteFileTextEditorButton.Width = 24;
            this._remoteFileText.ButtonsLeft.Add(_remoteFileTextEditorButton);
            this._remoteFileText.Location = new System.Drawing.Point(34, 155);
            this._remoteFileText.Name = "_remoteFileText";
            _remoteFileTextPowerTipInfo.Control = this._remoteFileText;
            _remoteFileTextPowerTipInfo.Hint = null;
            _remoteFileTextPowerTipInfo.Tip = "The actual file will be resolved at runtime when the license is validated.";
            this.InfoTip.SetPowerTip(this._remoteFileText, _remoteFileTextPowerTipInfo);
            this._remoteFileText.Size = new System.Drawing.Size(452, 23);
            this._remoteFileText.TabIndex = 4;
            this._remoteFileText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._remoteFileText_EditorButtonClick);
            this._remoteFileText.TextChanged += new System.EventHandler(this._remoteFileText_TextChanged);
            this._remoteFileText.Validating += new System.ComponentModel.CancelEventHandler(this._remoteFileText_Validating);
            // 
            // _browseForImage
            // 
            this._browseForImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseForImage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._browseForImage.Location = new System.Drawing.Point(389, 16);
            this._browseForImage.Name = "_browseForImage";
            this._browseForImage.Size = new System.Drawing.Size(100, 25);
            this._browseForImage.TabIndex = 0;
            this._browseForImage.Text = "Import...";
            this._browseForImage.UseVisualStyleBackColor = true;
            this._browseForImage.Click += new System.EventHandler(this._browseForImage_Click);
            // 
            // _reloadImage
            // 
            this._reloadImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._reloadImage.Enabled = false;
            this._reloadImage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._reloadImage.Location = new System.Drawing.Point(389, 47);
            this._reloadImage.Name = "_reloadImage";
            this._reloadImage.Size = new System.Drawing.Size(100, 25);
            this._reloadImage.TabIndex = 0;
            this._reloadImage.Text = "&Reload";
            this._reloadImage.UseVisualStyleBackColor = true;
            this._reloadImage.Click += new System.EventHandler(this._reloadImage_Click);
            // 
            // _saveImage
            // 
            this._saveImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._saveImage.Enabled = false;
            this._saveImage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._saveImage.Location = new System.Drawing.Point(389, 162);
            this._saveImage.Name = "_saveImage";
            this._saveImage.Size = new System.Drawing.Size(100, 25);
            this._saveImage.TabIndex = 0;
            this._saveImage.Text = "Save...";
            this._saveImage.UseVisualStyleBackColor = true;
            this._saveImage.Click += new System.EventHandler(this._saveImage_Click);
            // 
            // _browseEmbeddedFile
            // 
            this._browseEmbeddedFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._browseEmbeddedFile.Location = new System.Drawing.Point(34, 42);
            this._browseEmbeddedFile.Name = "_browseEmbeddedFile";
            this._browseEmbeddedFile.Size = new System.Drawing.Size(100, 25);
            this._browseEmbeddedFile.TabIndex = 0;
            this._browseEmbeddedFile.Text = "Browse...";
            this._browseEmbeddedFile.UseVisualStyleBackColor = true;
            this._browseEmbeddedFile.Click += new System.EventHandler(this._browseEmbeddedFile_Click);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.CausesValidation = false;
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(418, 5);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 0;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(315, 5);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "O&K";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _imagePreviewPanel
            // 
            this._imagePreviewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._imagePreviewPanel.BackColor = System.Drawing.SystemColors.Window;
            this._imagePreviewPanel.Controls.Add(this._imagePreview);
            this._imagePreviewPanel.Location = new System.Drawing.Point(6, 6);
            this._imagePreviewPanel.Name = "_imagePreviewPanel";
            this._imagePreviewPanel.Size = new System.Drawing.Size(377, 191);
            this._imagePreviewPanel.TabIndex = 0;
            // 
            // _localFileOption
            // 
            this._localFileOption.AutoSize = true;
            this._localFileOption.ForeColor = System.Drawing.SystemColors.ControlText;
            this._localFileOption.Location = new System.Drawing.Point(15, 73);
            this._localFileOption.Name = "_localFileOption";
            this._localFileOption.Size = new System.Drawing.Size(182, 19);
            this._localFileOption.TabIndex = 0;
            this._localFileOption.TabStop = true;
            this._localFileOption.Text = "File located on this machine";
            // 
            // _remoteFileOption
            // 
            this._remoteFileOption.AutoSize = true;
            this._remoteFileOption.ForeColor = System.Drawing.SystemColors.ControlText;
            this._remoteFileOption.Location = new System.Drawing.Point(15, 130);
            this._remoteFileOption.Name = "_remoteFileOption";
            this._remoteFileOption.Size = new System.Drawing.Size(297, 19);
            this._remoteFileOption.TabIndex = 0;
            this._remoteFileOption.TabStop = true;
            this._remoteFileOption.Text = "File located on an web server or client\'s machine";
            // 
            // _embedFileOption
            // 
            this._embedFileOption.AutoSize = true;
            this._embedFileOption.ForeColor = System.Drawing.SystemColors.ControlText;
            this._embedFileOption.Location = new System.Drawing.Point(15, 17);
            this._embedFileOption.Name = "_embedFileOption";
            this._embedFileOption.Size = new System.Drawing.Size(229, 19);
            this._embedFileOption.TabIndex = 0;
            this._embedFileOption.TabStop = true;
            this._embedFileOption.Text = "Embed a file directly into the license";
            // 
            // _sizeLabel
            // 
            this._sizeLabel.AutoSize = true;
            this._sizeLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._sizeLabel.Location = new System.Drawing.Point(140, 47);
            this._sizeLabel.Name = "_sizeLabel";
            this._sizeLabel.Size = new System.Drawing.Size(130, 13);
            this._sizeLabel.TabIndex = 5;
            this._sizeLabel.Text = "Size: (No data embedded)";
            // 
            // _tabs
            // 
            this._tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tabs.Controls.Add(this._imagePage);
            this._tabs.Controls.Add(this._filePage);
            this._tabs.Controls.Add(this._textPage);
            this._tabs.Location = new System.Drawing.Point(8, 69);
            this._tabs.Name = "_tabs";
            this._tabs.SelectedIndex = 0;
            this._tabs.Size = new System.Drawing.Size(513, 227);
            this._tabs.TabIndex = 2;
            // 
            // _imagePage
            // 
            this._imagePage.Controls.Add(this._imagePreviewPanel);
            this._imagePage.Controls.Add(this._saveImage);
            this._imagePage.Controls.Add(this._browseForImage);
            this._imagePage.Controls.Add(this._reloadImage);
            this._imagePage.Location = new System.Drawing.Point(4, 23);
            this._imagePage.Name = "_imagePage";
            this._imagePage.Padding = new System.Windows.Forms.Padding(3);
            this._imagePage.Size = new System.Drawing.Size(505, 200);
            this._imagePage.TabIndex = 1;
            this._imagePage.Text = "Image";
            this._imagePage.UseVisualStyleBackColor = true;
            // 
            // _filePage
            // 
            this._filePage.Controls.Add(this._sizeLabel);
            this._filePage.Controls.Add(this._localFileText);
            this._filePage.Controls.Add(this._browseEmbeddedFile);
            this._filePage.Controls.Add(this._localFileOption);
            this._filePage.Controls.Add(this._remoteFileText);
            this._filePage.Controls.Add(this._embedFileOption);
            this._filePage.Controls.Add(this._remoteFileOption);
            this._filePage.Location = new System.Drawing.Point(4, 23);
            this._filePage.Name = "_filePage";
            this._filePage.Size = new System.Drawing.Size(505, 200);
            this._filePage.TabIndex = 3;
            this._filePage.Text = "File";
            this._filePage.UseVisualStyleBackColor = true;
            // 
            // _textPage
            // 
            this._textPage.Controls.Add(this._text);
            this._textPage.Location = new System.Drawing.Point(4, 23);
            this._textPage.Name = "_textPage";
            this._textPage.Padding = new System.Windows.Forms.Padding(3);
            this._textPage.Size = new System.Drawing.Size(505, 200);
            this._textPage.TabIndex = 0;
            this._textPage.Text = "Text";
            this._textPage.UseVisualStyleBackColor = true;
            // 
            // skinnedPanel1
            // 
            this.skinnedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinnedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.skinnedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.skinnedPanel1.Controls.Add(this._nameLabel);
            this.skinnedPanel1.Controls.Add(this._nameText);
            this.skinnedPanel1.Location = new System.Drawing.Point(4, 10);
            this.skinnedPanel1.Name = "skinnedPanel1";
            this.skinnedPanel1.Size = new System.Drawing.Size(524, 53);
            this.skinnedPanel1.TabIndex = 15;
            // 
            // _nameLabel
            // 
            this._nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._nameLabel.AutoSize = true;
            this._nameLabel.BackColor = System.Drawing.Color.Transparent;
            this._nameLabel.Bold = true;
            this._nameLabel.Location = new System.Drawing.Point(11, 17);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(97, 13);
            this._nameLabel.TabIndex = 0;
            this._nameLabel.Text = "Resource Name";
            // 
            // _nameText
            // 
            this._nameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._nameText.Location = new System.Drawing.Point(124, 13);
            this._nameText.Name = "_nameText";
            this._nameText.Size = new System.Drawing.Size(378, 23);
            this._nameText.TabIndex = 4;
            this._nameText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._localFileText_EditorButtonClick);
            this._nameText.Validating += new System.ComponentModel.CancelEventHandler(this._nameText_Validating);
            // 
            // ResourceEditorForm
            // 
            this.AcceptButton = this._ok;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(530, 412);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "ResourceEditorForm";
            this.SubTitle = "Select the resource type and import or edit the data";
            this.Text = "Resource Editor";
            this.Title = "Resource Editor";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._text)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imagePreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._localFileText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._remoteFileText)).EndInit();
            this._imagePreviewPanel.ResumeLayout(false);
            this._tabs.ResumeLayout(false);
            this._imagePage.ResumeLayout(false);
            this._filePage.ResumeLayout(false);
            this._filePage.PerformLayout();
            this._textPage.ResumeLayout(false);
            this._textPage.PerformLayout();
            this.skinnedPanel1.ResumeLayout(false);
            this.skinnedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nameText)).EndInit();
            this.ResumeLayout(false);
        }
        

	public LicenseResource LicenseResource {
		get { return _licenseResource; }
	}

	private void _ok_Click(object sender, EventArgs e) {
		try {
			_licenseResource.Name = _nameText.Text;
			switch (_tabs.SelectedTab.Name) {
				case "_textPage":
					_licenseResource.Text = _text.Text;
					break;
				case "_imagePage":
					_licenseResource.IsText = false;
					_licenseResource.Data = _importedData;
					break;
				case "_filePage":
					if (_embedFileOption.Checked)
						_licenseResource.Data = _importedData;
					else if (_localFileOption.Checked) {
						_licenseResource.Data = null;
						try {
							using (FileStream st = new FileStream(_localFileText.Text, FileMode.Open, FileAccess.Read)) {
								_importedData = new byte[st.Length];
								st.Read(_importedData, 0, _importedData.Length);
								_licenseResource.Data = _importedData;
							}
						}
						catch {}
						_licenseResource.Source = _localFileText.Text;
					}
					else if (_remoteFileOption.Checked) {
						_licenseResource.Data = null;
						_licenseResource.Address = _remoteFileText.Text;
					}
					_licenseResource.IsText = false;
					break;
			}

			this.DialogResult = DialogResult.OK;
		}
		catch (Exception ex) {
			MessageBoxEx.ShowException(this, ex);
		}
	}

	private void _localFileText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e) {
		using (OpenFileDialog dialog = new OpenFileDialog()) {
			dialog.Filter = "All Files (*.*)|*.*";
			dialog.Title = "Locate Resource";
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				try {
					using (Stream st = dialog.OpenFile()) {
						_importedData = new byte[st.Length];
						st.Read(_importedData, 0, _importedData.Length);
						
						_sizeLabel.Text = string.Format("Size: {0} KB",  _importedData.Length / 1024);
					}
				}
				catch (Exception ex) {
					MessageBoxEx.ShowException(this, ex);
				}
				_localFileText.Text = dialog.FileName;
				
				if (_nameText.Text.Length == 0)
					_nameText.Text = Path.GetFileName(dialog.FileName);
				}
		}
	}

	private void _remoteFileText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e) {
		using (UriCollectionEditor editor = new UriCollectionEditor(_licenseFile, _remoteFileText.Text, false, true, null)) {
			if (editor.ShowDialog(this) == DialogResult.OK) {
				_remoteFileText.Text = editor.GetList();
			}
		}
	}

	private void _browseEmbeddedFile_Click(object sender, EventArgs e) {
		using (OpenFileDialog dialog = new OpenFileDialog()) {
			dialog.Filter = "All Files (*.*)|*.*";
			dialog.Title = "Locate Resource";
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				try {
					using (Stream st = dialog.OpenFile()) {
						_importedData = new byte[st.Length];
						st.Read(_importedData, 0, _importedData.Length);

						_sizeLabel.Text = string.Format("Size: {0} KB", _importedData.Length / 1024);
					}
					_embedFileOption.Checked = true;
				}
				catch (Exception ex) {
					MessageBoxEx.ShowException(this, ex);
				}
			}
		}
	}

	private void _browseForImage_Click(object sender, EventArgs e) {
		using (OpenFileDialog dialog = new OpenFileDialog()) {
			dialog.Filter = "Image Files (*.png;*.bmp;*.jpg;*.gif)|*.png;*.bmp;*.jpg;*.gif|All Files (*.*)|*.*";
			dialog.Title = "Locate Image";
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				_importedImageLocation = dialog.FileName;

				using (FileStream st = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read)) {
					_importedData = new byte[st.Length];
					st.Read(_importedData, 0, _importedData.Length);

					_licenseResource.Data = _importedData;
				}

				_imagePreview.ImageLocation = dialog.FileName;
				_saveImage.Enabled = true;
				_reloadImage.Enabled = true;

				if (_nameText.Text.Length == 0)
					_nameText.Text = Path.GetFileName(dialog.FileName);
			}
		}
	}

	private void _saveImage_Click(object sender, EventArgs e) {
		if (_imagePreview.Image != null) {
			using (SaveFileDialog dialog = new SaveFileDialog()) {
				dialog.Filter = "Image Files (*.png;*.bmp;*.jpg;*.gif)|*.png;*.bmp;*.jpg;*.gif|All Files (*.*)|*.*";
				dialog.Title = "Save Image";
				dialog.FileName = _importedImageLocation;
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					using (FileStream st = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write)) {
						st.Write(_importedData, 0, _importedData.Length);
					}
				}
			}
		}
	}

	private void _reloadImage_Click(object sender, EventArgs e) {
		if (_importedImageLocation != null) {
			_imagePreview.ImageLocation = null;
			_imagePreview.ImageLocation = _importedImageLocation;
		}
	}

	private void _localFileText_TextChanged(object sender, EventArgs e) {
		_localFileOption.Checked = true;
	}

	private void _remoteFileText_TextChanged(object sender, EventArgs e) {
		_remoteFileOption.Checked = true;
	}

	private void _remoteFileText_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
		try {
			SharedToolbox.ValidateUrl(_remoteFileText.Text, true);
			if (_nameText.Text.Length == 0) {
				Uri uri = SharedToolbox.ResolveUrl(_remoteFileText.Text, null, null, null);
				if (uri != null)
					_nameText.Text = Path.GetFileName(uri.LocalPath);
			}
		}
		catch (Exception ex) {
			e.Cancel = true; 
			ShowError(_remoteFileText, ex);
		}
	}

	private void _nameText_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
		if (_nameText.Text == _licenseResource.Name)
			return;
	
		if (_licenseResource.Name == null)
			return;
		
		if (MessageBoxEx.Show(this, "RenamedResource", "You will need to update any references if you rename this resource.", "Update References", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
			_nameText.Text = _licenseResource.Name;
	}
}
# if !lib
}
# endif
