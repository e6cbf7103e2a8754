/*
 * Provides a dialog for editing the theme held by a license file: its colors, images, string
 * properties, form icon and default icons, with a live preview area and a separate preview window.
 * LoadTheme copies the theme's dictionaries into three CollectionMapper lists that feed the
 * Colors, Images and Properties grids, and the collection edit events write each change straight
 * back into the theme. Every row is an object array of key then value, and a BeforeEdit/AfterEdit
 * pair per list tracks which key is being edited so renames and removals can clear the old entry.
 * Theme Changed events reload everything unless the _updating flag is set.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
    using ZaltaVex.AppDom.v5;
    using ZaltaVex.Licensing.v5;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Elrora.Shared;

    /// <summary>
    /// Dialog that edits the license file's theme in place; there is no separate apply or cancel
    /// step, so every accepted grid edit or button action changes the license file immediately.
    /// </summary>
    public class ThemeEditorForm : BaseDialog
    {
        private Button _close;
        private Button _export;
        /// <summary>
        /// Binds single controls to theme entries; its instance is replaced with a new wrapper over
        /// the license file at the end of each LoadTheme.
        /// </summary>
        private ObjectMapper _themeMapper;
        private TabControl _themeTabs;
        /// <summary>
        /// Set while image edits or cell-button actions write to the theme, so that a Changed event
        /// raised meanwhile makes LoadTheme return at once instead of clearing and refilling the
        /// collections under the active grid row.
        /// </summary>
        private bool _updating;
        private LicenseFile _licenseFile;
        private BufferedTabPage _summaryPage;
        private GroupBox _themeDefaultIconsGroup;
        private SkinnedButton _themePickInfo;
        private SkinnedButton _themePickWarningIcon;
        private SkinnedButton _themePickDefaultIcon;
        private GroupBox _themeFooterLogoGroup;
        private SizeableLabel _themeFooterLogoUrlLabel;
        private SkinnedButton _themePickFooterLogo;
        private OfficeTextBox _themeFooterLogoUrlText;
        private SkinnedButton _themeReset;
        private SkinnedButton _themeLoadDefaultColors;
        private SizeableLabel _themeBaseColorLabel;
        private UltraColorPicker _themeBaseColorSelect;
        private BufferedTabPage _themeColorsPage;
        private Grid _themeColorsList;
        private SkinnedButton _themeLoadColorDefaults;
        private BufferedTabPage _themeImagesPage;
        private Grid _themeImagesList;
        private BufferedTabPage _themePropertiesPage;
        private Grid _themePropertiesList;
        private ShadowPanel _themePreviewPanel;
        private BufferedPictureBox _themePreviewPicture;
        private SkinnedButton _themePreviewExamine;
        private SizeableLabel _themePreviewLabel;
        private SkinnedButton _themePreviewForm;
        private CollectionMapper _colorsCollection;
        private CollectionMapper _imagesCollection;
        private CollectionMapper _propertiesCollection;
        private GroupBox _formIconGroup;
        private PictureBox _formIconImage;
        private SkinnedButton _formIconPick;
        /// <summary>
        /// Key of the color row being edited, captured by BeforeEdit and used by AfterEdit and
        /// AfterRemove to find the theme entry to update or clear; null means the row has no key
        /// yet.
        /// </summary>
        private string _currentColorKey;
        /// <summary>
        /// Same role as _currentColorKey for the Images list; BeforeAddNew resets it so a new row
        /// does not inherit the previous row's key.
        /// </summary>
        private string _currentImageKey;
        private string _currentPropertyKey;
        private Button _import;
        /// <summary>
        /// The single live preview window; it is reused while open and recreated after it has been
        /// closed and disposed.
        /// </summary>
        private SuperForm _previewForm;
        private LinkButton _browseTheme;

        /// <summary>
        /// Order matters here: controls and collection mappers must exist before LoadTheme fills
        /// them, and the Changed subscription is added only after the first load, so the initial
        /// fill does not trigger a second reload.
        /// </summary>
        public ThemeEditorForm(LicenseFile licenseFile)
        {
            InitializeComponent();

            this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Theme%20Editor%20Form.html";
            _licenseFile = licenseFile;
            _themePreviewForm.Image = ZaltaVex.AppDom.v5.Icons.GetIconAt(CommonIconIndex.SystemApplicationGo);
            this.LoadTheme();
            _licenseFile.SuperFormTheme.Changed += SuperFormTheme_Changed;
        }

        /// <summary>
        /// Disposes the "Preview Form..." button and nulls the field after the base class has
        /// cleaned up, so a second Dispose call finds null and skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (_themePreviewForm != null)
            {
                _themePreviewForm.Dispose();
                _themePreviewForm = null;
            }
        }


        /// <summary>
        /// Besides building the layout, this wires the theme mapper so the footer URL text box maps
        /// to the "CompanyUrl" entry of the theme's Properties and the base color picker's Color
        /// maps to the "Base" entry of its Colors. It also declares each grid's two columns to
        /// match the two-element rows LoadTheme creates, and hooks the collection edit and
        /// validation events that push changes into the theme.
        /// </summary>
        private void InitializeComponent()
        {
            Elrora.Shared.ObjectMapper.MapInfo _oMapInfo1 = new Elrora.Shared.ObjectMapper.MapInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemeEditorForm));
            Infragistics.Win.Appearance _oAppearance1 = new Infragistics.Win.Appearance();
            Elrora.Shared.ObjectMapper.MapInfo _oMapInfo3 = new Elrora.Shared.ObjectMapper.MapInfo();
            Infragistics.Win.Appearance _oAppearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand _oBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_colorsCollection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _oColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Key");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _oColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Color");
            Infragistics.Win.Appearance _oAppearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance13 = new Infragistics.Win.Appearance();
            Elrora.Shared.CollectionMapper.MappedProperty _mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty _mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Infragistics.Win.Appearance _oAppearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand _oBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_imagesCollection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _oColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Key");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _oColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Address");
            Infragistics.Win.Appearance _oAppearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance23 = new Infragistics.Win.Appearance();
            Elrora.Shared.CollectionMapper.MappedProperty _mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty _mappedProperty5 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Infragistics.Win.Appearance _oAppearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand _oBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_propertiesCollection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _oColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Key");
            Infragistics.Win.UltraWinGrid.UltraGridColumn _oColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance _oAppearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance33 = new Infragistics.Win.Appearance();
            Elrora.Shared.CollectionMapper.MappedProperty _mappedProperty7 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty _mappedProperty8 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Infragistics.Win.Appearance _oAppearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _oAppearance40 = new Infragistics.Win.Appearance();
            this._close = new System.Windows.Forms.Button();
            this._themeTabs = new System.Windows.Forms.TabControl();
            this._summaryPage = new Elrora.Shared.BufferedTabPage();
            this._themeDefaultIconsGroup = new System.Windows.Forms.GroupBox();
            this._themePickInfo = new Elrora.Shared.SkinnedButton();
            this._themePickWarningIcon = new Elrora.Shared.SkinnedButton();
            this._themePickDefaultIcon = new Elrora.Shared.SkinnedButton();
            this._themeReset = new Elrora.Shared.SkinnedButton();
            this._formIconGroup = new System.Windows.Forms.GroupBox();
            this._formIconImage = new System.Windows.Forms.PictureBox();
            this._formIconPick = new Elrora.Shared.SkinnedButton();
            this._themeFooterLogoGroup = new System.Windows.Forms.GroupBox();
            this._themeFooterLogoUrlLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._themePickFooterLogo = new Elrora.Shared.SkinnedButton();
            this._themeFooterLogoUrlText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._themeLoadDefaultColors = new Elrora.Shared.SkinnedButton();
            this._themeBaseColorSelect = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this._themeBaseColorLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._themeColorsPage = new Elrora.Shared.BufferedTabPage();
            this._themeLoadColorDefaults = new Elrora.Shared.SkinnedButton();
            this._themeColorsList = new ZaltaVex.AppDom.v5.Grid();
            this._colorsCollection = new Elrora.Shared.CollectionMapper();
            this._themeImagesPage = new Elrora.Shared.BufferedTabPage();
            this._themeImagesList = new ZaltaVex.AppDom.v5.Grid();
            this._imagesCollection = new Elrora.Shared.CollectionMapper();
            this._themePropertiesPage = new Elrora.Shared.BufferedTabPage();
            this._themePropertiesList = new ZaltaVex.AppDom.v5.Grid();
            this._propertiesCollection = new Elrora.Shared.CollectionMapper();
            this._themePreviewPanel = new Elrora.Shared.ShadowPanel();
            this._themePreviewPicture = new Elrora.Shared.BufferedPictureBox();
            this._themePreviewExamine = new Elrora.Shared.SkinnedButton();
            this._themePreviewLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._themePreviewForm = new Elrora.Shared.SkinnedButton();
            this._import = new System.Windows.Forms.Button();
            this._export = new System.Windows.Forms.Button();
            this._browseTheme = new ZaltaVex.AppDom.v5.LinkButton();
            this._themeMapper = new Elrora.Shared.ObjectMapper();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            this._themeTabs.SuspendLayout();
            this._summaryPage.SuspendLayout();
            this._themeDefaultIconsGroup.SuspendLayout();
            this._formIconGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._formIconImage)).BeginInit();
            this._themeFooterLogoGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._themeFooterLogoUrlText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._themeBaseColorSelect)).BeginInit();
            this._themeColorsPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._themeColorsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._colorsCollection)).BeginInit();
            this._themeImagesPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._themeImagesList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imagesCollection)).BeginInit();
            this._themePropertiesPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._themePropertiesList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._propertiesCollection)).BeginInit();
            this._themePreviewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._themePreviewPicture)).BeginInit();
            this._themePreviewPicture.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._export);
            this.Footer.Controls.Add(this._browseTheme);
            this.Footer.Controls.Add(this._import);
            this.Footer.Controls.Add(this._close);
            this.Footer.Location = new System.Drawing.Point(0, 335);
            this.Footer.Size = new System.Drawing.Size(756, 37);
            this.Footer.Controls.SetChildIndex(this._close, 0);
            this.Footer.Controls.SetChildIndex(this._import, 0);
            this.Footer.Controls.SetChildIndex(this._browseTheme, 0);
            this.Footer.Controls.SetChildIndex(this._export, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._themeTabs);
            this.Body.Controls.Add(this._themePreviewPanel);
            this.Body.Controls.Add(this._themePreviewForm);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(756, 265);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(756, 64);
            // 
            // _close
            // 
            this._close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._close.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._close.ForeColor = System.Drawing.SystemColors.ControlText;
            this._close.Location = new System.Drawing.Point(648, 6);
            this._close.Name = "_close";
            this._close.Size = new System.Drawing.Size(100, 25);
            this._close.TabIndex = 0;
            this._close.Text = "&Close";
            this._close.UseVisualStyleBackColor = true;
            // 
            // _themeTabs
            // 
            this._themeTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._themeTabs.Controls.Add(this._summaryPage);
            this._themeTabs.Controls.Add(this._themeColorsPage);
            this._themeTabs.Controls.Add(this._themeImagesPage);
            this._themeTabs.Controls.Add(this._themePropertiesPage);
            this._themeTabs.Location = new System.Drawing.Point(18, 15);
            this._themeTabs.Name = "_themeTabs";
            this._themeTabs.SelectedIndex = 0;
            this._themeTabs.Size = new System.Drawing.Size(503, 237);
            this._themeTabs.TabIndex = 15;
            this._themeTabs.SelectedIndexChanged += new System.EventHandler(this._themeTabs_SelectedIndexChanged);
            // 
            // _summaryPage
            // 
            this._summaryPage.Controls.Add(this._themeDefaultIconsGroup);
            this._summaryPage.Controls.Add(this._themeReset);
            this._summaryPage.Controls.Add(this._formIconGroup);
            this._summaryPage.Controls.Add(this._themeFooterLogoGroup);
            this._summaryPage.Controls.Add(this._themeLoadDefaultColors);
            this._summaryPage.Controls.Add(this._themeBaseColorSelect);
            this._summaryPage.Controls.Add(this._themeBaseColorLabel);
            this._summaryPage.ForeColor = System.Drawing.SystemColors.ControlText;
            this._summaryPage.Location = new System.Drawing.Point(4, 23);
            this._summaryPage.Name = "_summaryPage";
            this._summaryPage.Size = new System.Drawing.Size(495, 210);
            this._summaryPage.TabIndex = 3;
            this._summaryPage.Text = "Summary";
            this._summaryPage.UseVisualStyleBackColor = true;
            // 
            // _themeDefaultIconsGroup
            // 
            this._themeDefaultIconsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._themeDefaultIconsGroup.Controls.Add(this._themePickInfo);
            this._themeDefaultIconsGroup.Controls.Add(this._themePickWarningIcon);
            this._themeDefaultIconsGroup.Controls.Add(this._themePickDefaultIcon);
            this._themeDefaultIconsGroup.Location = new System.Drawing.Point(336, 90);
            this._themeDefaultIconsGroup.Name = "_themeDefaultIconsGroup";
            this._themeDefaultIconsGroup.Size = new System.Drawing.Size(145, 114);
            this._themeDefaultIconsGroup.TabIndex = 29;
            this._themeDefaultIconsGroup.TabStop = false;
            this._themeDefaultIconsGroup.Text = "Default Icons";
            // 
            // _themePickInfo
            // 
            this._themePickInfo.Location = new System.Drawing.Point(6, 81);
            this._themePickInfo.Name = "_themePickInfo";
            this._themePickInfo.Size = new System.Drawing.Size(133, 25);
            this._themePickInfo.TabIndex = 27;
            this._themePickInfo.Text = "Info...";
            this._themePickInfo.UseVisualStyleBackColor = true;
            this._themePickInfo.Click += new System.EventHandler(this._themePickInfo_Click);
            // 
            // _themePickWarningIcon
            // 
            this._themePickWarningIcon.Location = new System.Drawing.Point(6, 50);
            this._themePickWarningIcon.Name = "_themePickWarningIcon";
            this._themePickWarningIcon.Size = new System.Drawing.Size(133, 25);
            this._themePickWarningIcon.TabIndex = 27;
            this._themePickWarningIcon.Text = "Warning...";
            this._themePickWarningIcon.UseVisualStyleBackColor = true;
            this._themePickWarningIcon.Click += new System.EventHandler(this._themePickWarningIcon_Click);
            // 
            // _themePickDefaultIcon
            // 
            this._themePickDefaultIcon.Location = new System.Drawing.Point(6, 19);
            this._themePickDefaultIcon.Name = "_themePickDefaultIcon";
            this._themePickDefaultIcon.Size = new System.Drawing.Size(133, 25);
            this._themePickDefaultIcon.TabIndex = 27;
            this._themePickDefaultIcon.Text = "Default...";
            this._themePickDefaultIcon.UseVisualStyleBackColor = true;
            this._themePickDefaultIcon.Click += new System.EventHandler(this._themePickDefaultIcon_Click);
            // 
            // _themeReset
            // 
            this._themeReset.Anchor = (((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this._themeReset.ForeColor = System.Drawing.SystemColors.ControlText;
            this._themeReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._themeReset.Location = new System.Drawing.Point(195, 66);
            this._themeReset.Name = "_themeReset";
            this._themeReset.Size = new System.Drawing.Size(123, 25);
            this._themeReset.TabIndex = 27;
            this._themeReset.Text = "Reset All";
            this._themeReset.UseVisualStyleBackColor = false;
            this._themeReset.Click += new System.EventHandler(this._themeReset_Click);
            // 
            // _formIconGroup
            // 
            this._formIconGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._formIconGroup.Controls.Add(this._formIconImage);
            this._formIconGroup.Controls.Add(this._formIconPick);
            this._formIconGroup.Location = new System.Drawing.Point(336, 14);
            this._formIconGroup.Name = "_formIconGroup";
            this._formIconGroup.Size = new System.Drawing.Size(145, 70);
            this._formIconGroup.TabIndex = 28;
            this._formIconGroup.TabStop = false;
            this._formIconGroup.Text = "Form Icon";
            // 
            // _formIconImage
            // 
            this._formIconImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this._formIconImage.Location = new System.Drawing.Point(17, 25);
            this._formIconImage.Name = "_formIconImage";
            this._formIconImage.Size = new System.Drawing.Size(32, 32);
            this._formIconImage.TabIndex = 28;
            this._formIconImage.TabStop = false;
            this._formIconImage.Click += new System.EventHandler(this._formIconPick_Click);
            // 
            // _formIconPick
            // 
            this._formIconPick.Location = new System.Drawing.Point(65, 28);
            this._formIconPick.Name = "_formIconPick";
            this._formIconPick.Size = new System.Drawing.Size(57, 26);
            this._formIconPick.TabIndex = 27;
            this._formIconPick.Text = "Pick...";
            this._formIconPick.UseVisualStyleBackColor = true;
            this._formIconPick.Click += new System.EventHandler(this._formIconPick_Click);
            // 
            // _themeFooterLogoGroup
            // 
            this._themeFooterLogoGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._themeFooterLogoGroup.Controls.Add(this._themeFooterLogoUrlLabel);
            this._themeFooterLogoGroup.Controls.Add(this._themePickFooterLogo);
            this._themeFooterLogoGroup.Controls.Add(this._themeFooterLogoUrlText);
            this._themeFooterLogoGroup.Location = new System.Drawing.Point(8, 123);
            this._themeFooterLogoGroup.Name = "_themeFooterLogoGroup";
            this._themeFooterLogoGroup.Size = new System.Drawing.Size(322, 81);
            this._themeFooterLogoGroup.TabIndex = 28;
            this._themeFooterLogoGroup.TabStop = false;
            this._themeFooterLogoGroup.Text = "Footer Logo";
            // 
            // _themeFooterLogoUrlLabel
            // 
            this._themeFooterLogoUrlLabel.AutoSize = true;
            this._themeFooterLogoUrlLabel.Location = new System.Drawing.Point(6, 24);
            this._themeFooterLogoUrlLabel.Name = "_themeFooterLogoUrlLabel";
            this._themeFooterLogoUrlLabel.Size = new System.Drawing.Size(29, 13);
            this._themeFooterLogoUrlLabel.TabIndex = 1;
            this._themeFooterLogoUrlLabel.Text = "URL";
            // 
            // _themePickFooterLogo
            // 
            this._themePickFooterLogo.Location = new System.Drawing.Point(56, 49);
            this._themePickFooterLogo.Name = "_themePickFooterLogo";
            this._themePickFooterLogo.Size = new System.Drawing.Size(133, 25);
            this._themePickFooterLogo.TabIndex = 27;
            this._themePickFooterLogo.Text = "Pick Image...";
            this._themePickFooterLogo.UseVisualStyleBackColor = true;
            this._themePickFooterLogo.Click += new System.EventHandler(this._themePickFooterLogo_Click);
            // 
            // _themeFooterLogoUrlText
            // 
            this._themeFooterLogoUrlText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._themeFooterLogoUrlText.AutoSize = false;
            this._themeFooterLogoUrlText.Location = new System.Drawing.Point(56, 19);
            this._themeFooterLogoUrlText.Name = "_themeFooterLogoUrlText";
            _oMapInfo1.Key = "CompanyUrl";
            _oMapInfo1.SourceProperty = "SuperFormTheme.Properties";
            this._themeMapper.SetObjectMapping(this._themeFooterLogoUrlText, _oMapInfo1);
            this._themeFooterLogoUrlText.Size = new System.Drawing.Size(254, 24);
            this._themeFooterLogoUrlText.TabIndex = 26;
            // 
            // _themeLoadDefaultColors
            // 
            this._themeLoadDefaultColors.Image = ((System.Drawing.Image)(resources.GetObject("_themeLoadDefaultColors.Image")));
            this._themeLoadDefaultColors.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._themeLoadDefaultColors.Location = new System.Drawing.Point(195, 35);
            this._themeLoadDefaultColors.Name = "_themeLoadDefaultColors";
            this._themeLoadDefaultColors.Size = new System.Drawing.Size(123, 25);
            this._themeLoadDefaultColors.TabIndex = 27;
            this._themeLoadDefaultColors.Text = "Default Colors";
            this._themeLoadDefaultColors.UseVisualStyleBackColor = true;
            this._themeLoadDefaultColors.Click += new System.EventHandler(this._themeLoadColorDefaults_Click);
            // 
            // _themeBaseColorSelect
            // 
            _oAppearance1.BackColor = System.Drawing.SystemColors.Window;
            this._themeBaseColorSelect.Appearance = _oAppearance1;
            this._themeBaseColorSelect.BackColor = System.Drawing.SystemColors.Window;
            this._themeBaseColorSelect.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAllState;
            this._themeBaseColorSelect.Location = new System.Drawing.Point(8, 36);
            this._themeBaseColorSelect.Name = "_themeBaseColorSelect";
            _oMapInfo3.ControlProperty = "Color";
            _oMapInfo3.Key = "Base";
            _oMapInfo3.SourceProperty = "SuperFormTheme.Colors";
            this._themeMapper.SetObjectMapping(this._themeBaseColorSelect, _oMapInfo3);
            this._themeBaseColorSelect.Size = new System.Drawing.Size(181, 23);
            this._themeBaseColorSelect.TabIndex = 0;
            this._themeBaseColorSelect.Text = "Control";
            this._themeBaseColorSelect.ColorChanged += new System.EventHandler(this._themeBaseColorSelect_ColorChanged);
            this._themeBaseColorSelect.ValueChanged += new System.EventHandler(this._themeBaseColorSelect_ValueChanged);
            // 
            // _themeBaseColorLabel
            // 
            this._themeBaseColorLabel.AutoSize = true;
            this._themeBaseColorLabel.Location = new System.Drawing.Point(5, 20);
            this._themeBaseColorLabel.Name = "_themeBaseColorLabel";
            this._themeBaseColorLabel.Size = new System.Drawing.Size(58, 13);
            this._themeBaseColorLabel.TabIndex = 1;
            this._themeBaseColorLabel.Text = "Base Color";
            // 
            // _themeColorsPage
            // 
            this._themeColorsPage.Controls.Add(this._themeLoadColorDefaults);
            this._themeColorsPage.Controls.Add(this._themeColorsList);
            this._themeColorsPage.Location = new System.Drawing.Point(4, 22);
            this._themeColorsPage.Name = "_themeColorsPage";
            this._themeColorsPage.Padding = new System.Windows.Forms.Padding(3);
            this._themeColorsPage.Size = new System.Drawing.Size(495, 211);
            this._themeColorsPage.TabIndex = 0;
            this._themeColorsPage.Text = "Colors";
            this._themeColorsPage.UseVisualStyleBackColor = true;
            // 
            // _themeLoadColorDefaults
            // 
            this._themeLoadColorDefaults.Image = ((System.Drawing.Image)(resources.GetObject("_themeLoadColorDefaults.Image")));
            this._themeLoadColorDefaults.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._themeLoadColorDefaults.Location = new System.Drawing.Point(345, 8);
            this._themeLoadColorDefaults.Name = "_themeLoadColorDefaults";
            this._themeLoadColorDefaults.Size = new System.Drawing.Size(96, 25);
            this._themeLoadColorDefaults.TabIndex = 12;
            this._themeLoadColorDefaults.Text = "Defaults";
            this._themeLoadColorDefaults.UseVisualStyleBackColor = true;
            this._themeLoadColorDefaults.Click += new System.EventHandler(this._themeLoadColorDefaults_Click);
            // 
            // _themeColorsList
            // 
            this._themeColorsList.AutoDelete = true;
            this._themeColorsList.AutoDeletePrompt = null;
            this._themeColorsList.DataSource = this._colorsCollection;
            _oAppearance5.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            this._themeColorsList.DisplayLayout.Appearance = _oAppearance5;
            _oColumn1.Header.VisiblePosition = 0;
            _oColumn2.Header.VisiblePosition = 1;
            _oBand1.Columns.AddRange(new object[] { _oColumn1, _oColumn2 });
            this._themeColorsList.DisplayLayout.BandsSerializer.Add(_oBand1);
            this._themeColorsList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _oAppearance9.BackColor = System.Drawing.SystemColors.Window;
            this._themeColorsList.DisplayLayout.Override.ActiveCellAppearance = _oAppearance9;
            _oAppearance11.BackColor = System.Drawing.Color.FromArgb(10, 170, 170, 170);
            _oAppearance11.BackColor2 = System.Drawing.Color.FromArgb(48, 170, 170, 170);
            _oAppearance11.BorderColor = System.Drawing.Color.FromArgb(80, 170, 170, 170);
            this._themeColorsList.DisplayLayout.Override.ActiveRowAppearance = _oAppearance11;
            this._themeColorsList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._themeColorsList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            _oAppearance10.BackColor = System.Drawing.Color.FromArgb(231, 242, 255);
            _oAppearance10.BackColor2 = System.Drawing.Color.FromArgb(201, 217, 237);
            _oAppearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            _oAppearance10.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            _oAppearance10.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this._themeColorsList.DisplayLayout.Override.HeaderAppearance = _oAppearance10;
            this._themeColorsList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this._themeColorsList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            _oAppearance3.BackColor = System.Drawing.SystemColors.Window;
            this._themeColorsList.DisplayLayout.Override.SelectedCellAppearance = _oAppearance3;
            _oAppearance13.BackColor = System.Drawing.Color.FromArgb(10, 170, 170, 170);
            _oAppearance13.BackColor2 = System.Drawing.Color.FromArgb(48, 170, 170, 170);
            _oAppearance13.BorderColor = System.Drawing.Color.FromArgb(80, 170, 170, 170);
            this._themeColorsList.DisplayLayout.Override.SelectedRowAppearance = _oAppearance13;
            this._themeColorsList.DisplayLayout.Override.TemplateAddRowPrompt = "New Color...";
            this._themeColorsList.Location = new System.Drawing.Point(8, 8);
            this._themeColorsList.Name = "_themeColorsList";
            this._themeColorsList.NewPrompt = "New Color...";
            this._themeColorsList.SelectedObject = null;
            this._themeColorsList.Size = new System.Drawing.Size(331, 192);
            this._themeColorsList.TabIndex = 18;
            this._themeColorsList.UseAppStyling = false;
            this._themeColorsList.InitializeLayout += new InitializeLayoutEventHandler(this._themeColorsList_InitializeLayout);
            this._themeColorsList.AfterRowActivate += new System.EventHandler(this._themeColorsList_AfterRowActivate);
            // 
            // _colorsCollection
            // 
            this._colorsCollection.Name = "_colorsCollection";
            _mappedProperty1.Name = "Key";
            _mappedProperty1.VirtualType = "System.String";
            _mappedProperty2.Name = "Color";
            _mappedProperty2.VirtualType = "System.Drawing.Color";
            this._colorsCollection.Properties.Add(_mappedProperty1);
            this._colorsCollection.Properties.Add(_mappedProperty2);
            this._colorsCollection.BeforeEdit += new CollectionMapperEventHandler(this._colorsCollection_BeforeEdit);
            this._colorsCollection.AfterEdit += new CollectionMapperEventHandler(this._colorsCollection_AfterEdit);
            this._colorsCollection.AfterAddNew += new CollectionMapperEventHandler(this._colorsCollection_AfterAddNew);
            this._colorsCollection.AfterRemove += new CollectionMapperEventHandler(this._colorsCollection_AfterRemove);
            this._colorsCollection.Validate += new CollectionMapperEventHandler(this._colorsCollection_Validate);
            // 
            // _themeImagesPage
            // 
            this._themeImagesPage.Controls.Add(this._themeImagesList);
            this._themeImagesPage.Location = new System.Drawing.Point(4, 22);
            this._themeImagesPage.Name = "_themeImagesPage";
            this._themeImagesPage.Padding = new System.Windows.Forms.Padding(3);
            this._themeImagesPage.Size = new System.Drawing.Size(495, 211);
            this._themeImagesPage.TabIndex = 1;
            this._themeImagesPage.Text = "Images";
            this._themeImagesPage.UseVisualStyleBackColor = true;
            // 
            // _themeImagesList
            // 
            this._themeImagesList.AutoDelete = true;
            this._themeImagesList.AutoDeletePrompt = null;
            this._themeImagesList.DataSource = this._imagesCollection;
            _oAppearance15.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            this._themeImagesList.DisplayLayout.Appearance = _oAppearance15;
            _oColumn3.Header.VisiblePosition = 0;
            _oColumn4.Header.VisiblePosition = 1;
            _oBand2.Columns.AddRange(new object[] { _oColumn3, _oColumn4 });
            this._themeImagesList.DisplayLayout.BandsSerializer.Add(_oBand2);
            this._themeImagesList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _oAppearance19.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._themeImagesList.DisplayLayout.Override.ActiveCellAppearance = _oAppearance19;
            _oAppearance2.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            _oAppearance2.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            _oAppearance2.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalWithGlassTop50;
            _oAppearance2.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._themeImagesList.DisplayLayout.Override.ActiveRowAppearance = _oAppearance2;
            this._themeImagesList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._themeImagesList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            _oAppearance20.BackColor = System.Drawing.Color.FromArgb(231, 242, 255);
            _oAppearance20.BackColor2 = System.Drawing.Color.FromArgb(201, 217, 237);
            _oAppearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            _oAppearance20.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            _oAppearance20.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this._themeImagesList.DisplayLayout.Override.HeaderAppearance = _oAppearance20;
            this._themeImagesList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this._themeImagesList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            _oAppearance21.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._themeImagesList.DisplayLayout.Override.SelectedCellAppearance = _oAppearance21;
            _oAppearance23.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            _oAppearance23.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            _oAppearance23.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom20;
            _oAppearance23.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._themeImagesList.DisplayLayout.Override.SelectedRowAppearance = _oAppearance23;
            this._themeImagesList.DisplayLayout.Override.TemplateAddRowPrompt = "New Image...";
            this._themeImagesList.Location = new System.Drawing.Point(8, 8);
            this._themeImagesList.Name = "_themeImagesList";
            this._themeImagesList.NewPrompt = "New Image...";
            this._themeImagesList.SelectedObject = null;
            this._themeImagesList.Size = new System.Drawing.Size(481, 195);
            this._themeImagesList.TabIndex = 19;
            this._themeImagesList.UseAppStyling = false;
            this._themeImagesList.InitializeLayout += new InitializeLayoutEventHandler(this._themeImagesList_InitializeLayout);
            this._themeImagesList.InitializeRow += new InitializeRowEventHandler(this._themeImagesList_InitializeRow);
            this._themeImagesList.AfterRowActivate += new System.EventHandler(this._themeImagesList_AfterRowActivate);
            this._themeImagesList.ClickCellButton += new CellEventHandler(this._themeImagesList_ClickCellButton);
            // 
            // _imagesCollection
            // 
            this._imagesCollection.Name = "_imagesCollection";
            _mappedProperty4.Name = "Key";
            _mappedProperty4.VirtualType = "System.String";
            _mappedProperty5.Name = "Address";
            _mappedProperty5.VirtualType = "System.String";
            this._imagesCollection.Properties.Add(_mappedProperty4);
            this._imagesCollection.Properties.Add(_mappedProperty5);
            this._imagesCollection.BeforeEdit += new CollectionMapperEventHandler(this._imagesCollection_BeforeEdit);
            this._imagesCollection.AfterEdit += new CollectionMapperEventHandler(this._imagesCollection_AfterEdit);
            this._imagesCollection.BeforeAddNew += new CollectionMapperEventHandler(this._imagesCollection_BeforeAddNew);
            this._imagesCollection.AfterRemove += new CollectionMapperEventHandler(this._imagesCollection_AfterRemove);
            this._imagesCollection.Validate += new CollectionMapperEventHandler(this._imagesCollection_Validate);
            // 
            // _themePropertiesPage
            // 
            this._themePropertiesPage.Controls.Add(this._themePropertiesList);
            this._themePropertiesPage.Location = new System.Drawing.Point(4, 22);
            this._themePropertiesPage.Name = "_themePropertiesPage";
            this._themePropertiesPage.Size = new System.Drawing.Size(495, 211);
            this._themePropertiesPage.TabIndex = 2;
            this._themePropertiesPage.Text = "Properties";
            this._themePropertiesPage.UseVisualStyleBackColor = true;
            // 
            // _themePropertiesList
            // 
            this._themePropertiesList.AutoDeletePrompt = null;
            this._themePropertiesList.DataSource = this._propertiesCollection;
            _oAppearance25.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            this._themePropertiesList.DisplayLayout.Appearance = _oAppearance25;
            _oColumn5.Header.VisiblePosition = 0;
            _oColumn6.Header.VisiblePosition = 1;
            _oBand3.Columns.AddRange(new object[] { _oColumn5, _oColumn6 });
            this._themePropertiesList.DisplayLayout.BandsSerializer.Add(_oBand3);
            this._themePropertiesList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _oAppearance29.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._themePropertiesList.DisplayLayout.Override.ActiveCellAppearance = _oAppearance29;
            _oAppearance4.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            _oAppearance4.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            _oAppearance4.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalWithGlassTop50;
            _oAppearance4.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._themePropertiesList.DisplayLayout.Override.ActiveRowAppearance = _oAppearance4;
            this._themePropertiesList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._themePropertiesList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            _oAppearance30.BackColor = System.Drawing.Color.FromArgb(231, 242, 255);
            _oAppearance30.BackColor2 = System.Drawing.Color.FromArgb(201, 217, 237);
            _oAppearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            _oAppearance30.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            _oAppearance30.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this._themePropertiesList.DisplayLayout.Override.HeaderAppearance = _oAppearance30;
            this._themePropertiesList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this._themePropertiesList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            _oAppearance31.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._themePropertiesList.DisplayLayout.Override.SelectedCellAppearance = _oAppearance31;
            _oAppearance33.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            _oAppearance33.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            _oAppearance33.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom20;
            _oAppearance33.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._themePropertiesList.DisplayLayout.Override.SelectedRowAppearance = _oAppearance33;
            this._themePropertiesList.Location = new System.Drawing.Point(8, 8);
            this._themePropertiesList.Name = "_themePropertiesList";
            this._themePropertiesList.SelectedObject = null;
            this._themePropertiesList.Size = new System.Drawing.Size(331, 192);
            this._themePropertiesList.TabIndex = 19;
            this._themePropertiesList.UseAppStyling = false;
            this._themePropertiesList.InitializeLayout += new InitializeLayoutEventHandler(this._themePropertiesList_InitializeLayout);
            // 
            // _propertiesCollection
            // 
            this._propertiesCollection.Name = "_propertiesCollection";
            _mappedProperty7.Name = "Key";
            _mappedProperty7.VirtualType = "System.String";
            _mappedProperty8.Name = "Value";
            _mappedProperty8.VirtualType = "System.String";
            this._propertiesCollection.Properties.Add(_mappedProperty7);
            this._propertiesCollection.Properties.Add(_mappedProperty8);
            this._propertiesCollection.BeforeEdit += new CollectionMapperEventHandler(this._propertiesCollection_BeforeEdit);
            this._propertiesCollection.AfterEdit += new CollectionMapperEventHandler(this._propertiesCollection_AfterEdit);
            this._propertiesCollection.AfterRemove += new CollectionMapperEventHandler(this._propertiesCollection_AfterRemove);
            this._propertiesCollection.Validate += new CollectionMapperEventHandler(this._propertiesCollection_Validate);
            // 
            // _themePreviewPanel
            // 
            this._themePreviewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._themePreviewPanel.BackColor = System.Drawing.Color.Transparent;
            this._themePreviewPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._themePreviewPanel.ContentBorderColor = System.Drawing.Color.White;
            this._themePreviewPanel.Controls.Add(this._themePreviewPicture);
            this._themePreviewPanel.Controls.Add(this._themePreviewLabel);
            this._themePreviewPanel.Location = new System.Drawing.Point(527, 66);
            this._themePreviewPanel.Name = "_themePreviewPanel";
            this._themePreviewPanel.ShadowBackColor = System.Drawing.Color.Transparent;
            this._themePreviewPanel.Size = new System.Drawing.Size(220, 194);
            this._themePreviewPanel.TabIndex = 17;
            // 
            // _themePreviewPicture
            // 
            this._themePreviewPicture.BackColor = System.Drawing.Color.White;
            this._themePreviewPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._themePreviewPicture.Controls.Add(this._themePreviewExamine);
            this._themePreviewPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this._themePreviewPicture.Location = new System.Drawing.Point(10, 10);
            this._themePreviewPicture.Name = "_themePreviewPicture";
            this._themePreviewPicture.OffsetBackgroundImage = false;
            this._themePreviewPicture.Size = new System.Drawing.Size(200, 174);
            this._themePreviewPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._themePreviewPicture.TabIndex = 1;
            this._themePreviewPicture.TabStop = false;
            // 
            // _themePreviewExamine
            // 
            this._themePreviewExamine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._themePreviewExamine.Image = ((System.Drawing.Image)(resources.GetObject("_themePreviewExamine.Image")));
            this._themePreviewExamine.Location = new System.Drawing.Point(173, 147);
            this._themePreviewExamine.Name = "_themePreviewExamine";
            this._themePreviewExamine.Size = new System.Drawing.Size(24, 24);
            this._themePreviewExamine.TabIndex = 2;
            this._themePreviewExamine.UseVisualStyleBackColor = true;
            this._themePreviewExamine.Visible = false;
            this._themePreviewExamine.Click += new System.EventHandler(this._themePreviewExamine_Click);
            // 
            // _themePreviewLabel
            // 
            this._themePreviewLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._themePreviewLabel.ForeColor = System.Drawing.Color.FromArgb(46, 118, 171);
            this._themePreviewLabel.Location = new System.Drawing.Point(10, 10);
            this._themePreviewLabel.Name = "_themePreviewLabel";
            this._themePreviewLabel.Size = new System.Drawing.Size(200, 174);
            this._themePreviewLabel.TabIndex = 0;
            this._themePreviewLabel.Text = "Preview";
            this._themePreviewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _themePreviewForm
            // 
            this._themePreviewForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._themePreviewForm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._themePreviewForm.Location = new System.Drawing.Point(536, 35);
            this._themePreviewForm.Name = "_themePreviewForm";
            this._themePreviewForm.Size = new System.Drawing.Size(201, 25);
            this._themePreviewForm.TabIndex = 16;
            this._themePreviewForm.Text = "Preview Form...";
            this._themePreviewForm.UseVisualStyleBackColor = true;
            this._themePreviewForm.Click += new System.EventHandler(this._themePreviewForm_Click);
            // 
            // _import
            // 
            this._import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._import.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._import.ForeColor = System.Drawing.SystemColors.ControlText;
            this._import.Location = new System.Drawing.Point(355, 6);
            this._import.Name = "_import";
            this._import.Size = new System.Drawing.Size(80, 25);
            this._import.TabIndex = 0;
            this._import.Text = "&Import";
            this._import.Click += new System.EventHandler(this._import_Click);
            // 
            // _export
            // 
            this._export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._export.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._export.ForeColor = System.Drawing.SystemColors.ControlText;
            this._export.Location = new System.Drawing.Point(441, 6);
            this._export.Name = "_export";
            this._export.Size = new System.Drawing.Size(80, 25);
            this._export.TabIndex = 0;
            this._export.Text = "&Export";
            this._export.Click += new System.EventHandler(this._export_Click);
            // 
            // _browseTheme
            // 
            _oAppearance39.BorderColor = System.Drawing.Color.Transparent;
            _oAppearance39.ForeColor = System.Drawing.Color.FromArgb(27, 97, 193);
            _oAppearance39.TextHAlignAsString = "Left";
            this._browseTheme.Appearance = _oAppearance39;
            this._browseTheme.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this._browseTheme.Cursor = System.Windows.Forms.Cursors.Hand;
            _oAppearance40.FontData.UnderlineAsString = "True";
            _oAppearance40.ForeColor = System.Drawing.Color.FromArgb(98, 169, 248);
            this._browseTheme.HotTrackAppearance = _oAppearance40;
            this._browseTheme.Location = new System.Drawing.Point(221, 8);
            this._browseTheme.Name = "_browseTheme";
            this._browseTheme.ShowOutline = false;
            this._browseTheme.Size = new System.Drawing.Size(128, 23);
            this._browseTheme.TabIndex = 3;
            this._browseTheme.Text = "Browse themes online";
            this._browseTheme.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this._browseTheme.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this._browseTheme.Click += new System.EventHandler(this._browseTheme_Click);
            // 
            // _themeMapper
            // 
            this._themeMapper.ObjectInstance = null;
            this._themeMapper.ObjectSource = typeof(ZaltaVex.Licensing.v5.LicenseFile);
            this._themeMapper.ValidateMode = Elrora.Shared.ValidateMode.Basic;
            this._themeMapper.WrapperType = typeof(ZaltaVex.Licensing.EldeVan.v5.DataChangeWrapper);
            // 
            // ThemeEditorForm
            // 
            this.AcceptButton = this._close;
            this.CancelButton = this._close;
            this.ClientSize = new System.Drawing.Size(756, 372);
            this.Name = "ThemeEditorForm";
            this.SubTitle = "Customize the Super Form theme ";
            this.Text = "Theme Editor";
            this.Title = "Theme Editor";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            this._themeTabs.ResumeLayout(false);
            this._summaryPage.ResumeLayout(false);
            this._summaryPage.PerformLayout();
            this._themeDefaultIconsGroup.ResumeLayout(false);
            this._formIconGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._formIconImage)).EndInit();
            this._themeFooterLogoGroup.ResumeLayout(false);
            this._themeFooterLogoGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._themeFooterLogoUrlText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._themeBaseColorSelect)).EndInit();
            this._themeColorsPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._themeColorsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._colorsCollection)).EndInit();
            this._themeImagesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._themeImagesList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imagesCollection)).EndInit();
            this._themePropertiesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._themePropertiesList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._propertiesCollection)).EndInit();
            this._themePreviewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._themePreviewPicture)).EndInit();
            this._themePreviewPicture.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Any change to the theme, from this dialog or elsewhere, rebuilds all three lists;
        /// LoadTheme itself returns early while _updating is set.
        /// </summary>
        private void SuperFormTheme_Changed(object sender, ChangeEventArgs e)
        {
            this.LoadTheme();
        }

        /// <summary>
        /// Turns the Key column into a drop-down list, so a color row can only take one of these
        /// fixed names and not free text.
        /// </summary>
        private void _themeColorsList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ValueList keysList = new ValueList();
            keysList.ValueListItems.Add("Base");
            keysList.ValueListItems.Add("Panel");
            keysList.ValueListItems.Add("PanelFade");
            keysList.ValueListItems.Add("Text");
            keysList.ValueListItems.Add("TextShadowColor");
            keysList.ValueListItems.Add("PanelTitleText");
            keysList.ValueListItems.Add("TitleText");
            keysList.ValueListItems.Add("SubTitleText");
            keysList.ValueListItems.Add("GlassPanelText");
            keysList.ValueListItems.Add("BaseLight");
            keysList.ValueListItems.Add("BaseLightLight");
            keysList.ValueListItems.Add("BaseHigh");
            keysList.ValueListItems.Add("BaseHighHigh");
            keysList.ValueListItems.Add("BaseHighHighHigh");
            keysList.ValueListItems.Add("BaseDark");
            keysList.ValueListItems.Add("BaseDarkDark");
            keysList.ValueListItems.Add("BaseHighlight");
            keysList.ValueListItems.Add("GlassPanelHighlightText");
            keysList.ValueListItems.Add("FooterText");
            keysList.ValueListItems.Add("Footer");
            keysList.ValueListItems.Add("FooterFade");
            keysList.ValueListItems.Add("FooterLinkText");
            keysList.ValueListItems.Add("SidePanel");
            keysList.ValueListItems.Add("SideFade");
            keysList.ValueListItems.Add("SideSplitter");
            keysList.ValueListItems.Add("SideSplitterFade");
            keysList.ValueListItems.Add("Header");
            keysList.ValueListItems.Add("HeaderFade");
            keysList.ValueListItems.Add("HeaderSplitter");
            keysList.ValueListItems.Add("HeaderSplitterFade");
            keysList.ValueListItems.Add("HeaderText");
            keysList.ValueListItems.Add("SupportLabel");
            keysList.ValueListItems.Add("SupportLabelFade");
            keysList.ValueListItems.Add("SupportPanel");
            keysList.ValueListItems.Add("SupportPanelFade");
            keysList.ValueListItems.Add("SupportTitleText");
            keysList.ValueListItems.Add("SupportLabelText");
            keysList.ValueListItems.Add("WebBase");
            keysList.ValueListItems.Add("WebPanel");
            keysList.ValueListItems.Add("WebSide");
            keysList.ValueListItems.Add("WebText");
            keysList.ValueListItems.Add("WebSideText");
            keysList.ValueListItems.Add("WebSideLinkText");
            keysList.ValueListItems.Add("WebSideSplitterFadeText");
            keysList.ValueListItems.Add("WebSupportTitleText");
            keysList.ValueListItems.Add("WebHeader");
            keysList.ValueListItems.Add("WebHeaderText");
            UltraGridColumn keyColumn = e.Layout.Bands[0].Columns["Key"];
            keyColumn.Style = ColumnStyle.DropDownList;
            keyColumn.ValueList = keysList;
        }

        /// <summary>
        /// Setting CancelReason rejects the value for that cell. A key of null or "" is refused,
        /// and so is Color.Empty, which the rest of this class writes into the theme to clear an
        /// entry.
        /// </summary>
        private void _colorsCollection_Validate(object sender, CollectionMapperEventArgs e)
        {
            switch (e.Property)
            {
                case "Key":
                    string newKey = e.Value as string;
                    if (newKey == null || newKey.Length == 0)
                        e.CancelReason = "Colors must have a name.";
                    break;
                case "Color":
                    Color newColor = (Color)e.Value;
                    if (newColor == Color.Empty)
                        e.CancelReason = "A color must be selected.";
                    break;
            }
        }

        /// <summary>
        /// A new row is written to the theme only when it already carries a color in slot 1; a row
        /// with just a key is stored later through AfterEdit.
        /// </summary>
        private void _colorsCollection_AfterAddNew(object sender, CollectionMapperEventArgs e)
        {
            object[] rootInstance = e.RootInstance as object[];
            if (rootInstance != null && rootInstance[1] != null)
                _licenseFile.SuperFormTheme.Colors[rootInstance[0] as string] = (Color)rootInstance[1];
        }

        /// <summary>
        /// Renaming a row moves its color: the entry under the old key is cleared to Color.Empty,
        /// the new key is remembered, and the row's color is written under it. For example,
        /// renaming "Panel" to "Header" on a row holding red leaves Panel empty and Header red.
        /// </summary>
        private void _colorsCollection_AfterEdit(object sender, CollectionMapperEventArgs e)
        {
            object[] rootInstance = e.RootInstance as object[];
            switch (e.Property)
            {
                case "Key":
                    if (_currentColorKey != null)
                        _licenseFile.SuperFormTheme.Colors[_currentColorKey] = Color.Empty;
                    _currentColorKey = e.Value as string;
                    if (rootInstance != null && rootInstance[1] is Color)
                        _licenseFile.SuperFormTheme.Colors[_currentColorKey] = (Color)((object[])e.RootInstance)[1];
                    break;
                case "Color":
                    if (_currentColorKey == null)
                    {
                        e.CancelReason = "Please name the color before selecting value.";
                        return;
                    }
                    // "Base" is compared case-insensitively and goes through SetBaseColor instead
                    // of a plain assignment; LoadTheme then refills all three collections so the
                    // grid shows the dictionary as it stands after that call.
                    if (rootInstance != null && rootInstance[1] is Color)
                    {
                        if (string.Compare(_currentColorKey, "Base", true) == 0)
                        {
                            _licenseFile.SuperFormTheme.Colors.SetBaseColor((Color)((object[])e.RootInstance)[1], false);
                            LoadTheme();
                        }
                        else
                        {
                            _licenseFile.SuperFormTheme.Colors[_currentColorKey] = (Color)((object[])e.RootInstance)[1];
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// A null Property marks the start of an edit on the whole row; slot 0 of the row array
        /// holds the key that was in place before the edit.
        /// </summary>
        private void _colorsCollection_BeforeEdit(object sender, CollectionMapperEventArgs e)
        {
            if (e.Property == null)
                _currentColorKey = ((object[])(object)e.RootInstance)[0] as string;
        }

        /// <summary>
        /// Clears the removed row's key from the theme by writing Color.Empty, then forgets the key
        /// so a later edit cannot touch it.
        /// </summary>
        private void _colorsCollection_AfterRemove(object sender, CollectionMapperEventArgs e)
        {
            if (_currentColorKey != null)
                _licenseFile.SuperFormTheme.Colors[_currentColorKey] = Color.Empty;
            _currentColorKey = null;
        }

        /// <summary>
        /// Wired to both the Summary page's "Default Colors" button and the Colors page's
        /// "Defaults" button. After confirmation it empties the color dictionary and reapplies the
        /// default base color; the grid is refreshed only if the theme raises Changed.
        /// </summary>
        private void _themeLoadColorDefaults_Click(object sender, EventArgs e)
        {
            if (Confirm("ThemeColors", "You will loose all custom color choices. Continue?"))
            {
                _licenseFile.SuperFormTheme.Colors.Dictionary.Clear();
                _licenseFile.SuperFormTheme.Colors.SetBaseColor(SuperFormTheme.DefaultBaseColor, true);
                this.UpdateThemeImagePreview();
            }
        }

        /// <summary>
        /// Restricts image keys to a fixed drop-down list, gives the Address column an edit button
        /// that ClickCellButton handles, and adds a button column keyed "Add Resource" at position
        /// 2 for loading an image file.
        /// </summary>
        private void _themeImagesList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ValueList keysList = new ValueList();
            keysList.ValueListItems.Add("Panel");
            keysList.ValueListItems.Add("Side");
            keysList.ValueListItems.Add("Header");
            keysList.ValueListItems.Add("Footer");
            keysList.ValueListItems.Add("FooterLogo");
            keysList.ValueListItems.Add("Support");
            keysList.ValueListItems.Add("SupportHeader");
            keysList.ValueListItems.Add("SupportLabel");
            keysList.ValueListItems.Add("SideBrand");
            keysList.ValueListItems.Add("DefaultIcon");
            keysList.ValueListItems.Add("DefaultInfoIcon");
            keysList.ValueListItems.Add("DefaultWarningIcon");
            keysList.ValueListItems.Add("GlassPanelSkin");
            UltraGridColumn keyColumn = e.Layout.Bands[0].Columns["Key"];
            keyColumn.Style = ColumnStyle.DropDownList;
            keyColumn.ValueList = keysList;
            UltraGridColumn previewColumn = e.Layout.Bands[0].Columns["Address"];
            previewColumn.Style = ColumnStyle.EditButton;

            UltraGridColumn imageAddColumn = Toolbox.AddDeleteColumn(e.Layout, false, "Add Resource", 2);
            imageAddColumn.CellAppearance.Image = Icons.GetIconAt(CommonIconIndex.SystemImageAdd);
            imageAddColumn.CellButtonAppearance.Image = Icons.GetIconAt(CommonIconIndex.SystemImageAdd);
        }

        /// <summary>
        /// Rows whose address is the "(Embedded)" marker set by LoadTheme get a read-only plain
        /// text cell that ignores row and column activation, so neither typing nor the edit button
        /// can change them; every other row goes back to the default cell style.
        /// </summary>
        private void _themeImagesList_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            UltraGridCell cell = e.Row.Cells["Address"];
            if (cell.Value as string == "(Embedded)")
            {
                cell.Activation = Activation.NoEdit;
                cell.IgnoreRowColActivation = true;
                cell.Style = ColumnStyle.Edit;
            }
            else
            {
                cell.IgnoreRowColActivation = false;
                cell.Style = ColumnStyle.Default;
            }
        }

        /// <summary>
        /// The row must already have a key in slot 0, because each button action writes under that
        /// key or names a resource after it. Address opens the URI list editor on the current
        /// address and, on OK, stores the returned list in the cell and enters edit mode on the
        /// grid. Add Resource builds a resource named "Auto" plus the key, so key "Header" becomes
        /// resource "AutoHeader".
        /// </summary>
        private void _themeImagesList_ClickCellButton(object sender, CellEventArgs e)
        {
            object[] rootInstance = _imagesCollection.GetRealObject(e.Cell.Row.ListObject) as object[];
            if (rootInstance == null)
                return;
            if (rootInstance[0] == null)
                return;
            try
            {
                // The finally block clears this flag on every return path, including the early
                // returns inside the switch.
                _updating = true;
                switch (e.Cell.Column.Key)
                {
                    case "Preview":
                        if (_currentImageKey == null)
                            return;
                        Image previewImage = _licenseFile.SuperFormTheme.Images[this._currentImageKey];
                        if (previewImage != null)
                        {
                            using (ResourcePreviewForm form = new ResourcePreviewForm(previewImage))
                            {
                                form.ShowDialog(this);
                            }
                        }
                        break;
                    case "Address":
                        if (rootInstance[1] as string == "(Embedded)")
                            return;
                        using (UriCollectionEditor editor = new UriCollectionEditor(_licenseFile, rootInstance[1] as string, false, true))
                        {
                            if (editor.ShowDialog(this) == DialogResult.OK)
                            {
                                e.Cell.Value = editor.GetList();
                                _themeImagesList.PerformAction(UltraGridAction.EnterEditMode);
                            }
                        }
                        break;
                    case "Add Resource":
                        using (OpenFileDialog dialog = new OpenFileDialog())
                        {
                            dialog.Title = "Browse for Image";
                            dialog.Filter = "Image Files (*.png;*.jpg;*.gif;*.bmp)|*.png;*.jpg;*.gif;*.bmp|All Files (*.*)|*.*";
                            if (dialog.ShowDialog(this) == DialogResult.OK)
                            {
                                LicenseResource newResource = new LicenseResource("Auto" + rootInstance[0].ToString(), null);
                                // Yes stores only the file path as the resource source, No copies
                                // the file's bytes into the resource now, and Cancel returns
                                // before the cell or the resource collection is touched.
                                switch (MessageBoxEx.Show(this, "EmbedOrLinkResource", "Would you like to automatically embed this resource each time the license is signed? Select No to embed it just this time.",
                                    null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxExOptions.RightAlign))
                                {
                                    case DialogResult.Yes:
                                        newResource.Source = dialog.FileName;
                                        break;
                                    case DialogResult.No:
                                        using (Stream stream = dialog.OpenFile())
                                        {
                                            byte[] data = new byte[stream.Length];
                                            stream.Read(data, 0, data.Length);
                                            newResource.Data = data;
                                        }
                                        break;
                                    case DialogResult.Cancel:
                                        return;
                                }
                                // The cell gets a licres address naming the new resource, and
                                // Row.Update commits it through the collection's edit events
                                // before the resource itself is added with Set.
                                e.Cell.Row.Cells["Address"].Value = "licres://licensefile/" + newResource.Name;
                                e.Cell.Row.Update();
                                _licenseFile.Resources.Set(newResource);
                                this.UpdateThemeImagePreview();
                            }
                        }
                        break;
                }
            }
            finally
            {
                _updating = false;
            }
        }

        private void _themeImagesList_AfterRowActivate(object sender, EventArgs e)
        {
            this.UpdateThemeImagePreview();
        }

        /// <summary>
        /// Shows whatever suits the selected tab. Images shows the current key's image on white and
        /// reveals the examine button only when the image is wider or taller than the picture box,
        /// for example 300 by 100 in a 200 by 174 box. Colors fills the box with the active row's
        /// color, Summary with the theme's Base color, and any other tab with white.
        /// </summary>
        private void UpdateThemeImagePreview()
        {
            _themePreviewExamine.Visible = false;
            if (_themeTabs.SelectedTab == _themeImagesPage)
            {
                _themePreviewPicture.BackColor = Color.White;
                if (_currentImageKey == null)
                {
                    _themePreviewPicture.Image = null;
                    return;
                }
                Image previewImage = _licenseFile.SuperFormTheme.Images[_currentImageKey];
                if (previewImage == null)
                {
                    _themePreviewPicture.Image = previewImage;
                    return;
                }
                _themePreviewPicture.Image = previewImage;
                if (previewImage.Width > _themePreviewPicture.Width || previewImage.Height > _themePreviewPicture.Height)
                    _themePreviewExamine.Visible = true;
            }
            else
            {
                _themePreviewPicture.Image = null;
                if (_themeTabs.SelectedTab == _themeColorsPage)
                {
                    // The color comes from cell index 1 of the active row, the Color column
                    // declared in InitializeComponent.
                    if (_themeColorsList.ActiveRow == null || _currentColorKey == null)
                        _themePreviewPicture.BackColor = Color.White;
                    else
                        _themePreviewPicture.BackColor = (Color)_themeColorsList.ActiveRow.Cells[1].Value;
                }
                else if (_themeTabs.SelectedTab == _summaryPage)
                    _themePreviewPicture.BackColor = _licenseFile.SuperFormTheme.Colors["Base"];
                else
                    _themePreviewPicture.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Mirrors the color rename logic for images: the old key is set to null and the row's
        /// address is registered under the new key with AddExternalImage. Rows marked "(Embedded)"
        /// are skipped, because the marker is not a real address.
        /// </summary>
        private void _imagesCollection_AfterEdit(object sender, CollectionMapperEventArgs e)
        {
            object[] rootInstance = e.RootInstance as object[];
            _updating = true;
            try
            {
                switch (e.Property)
                {
                    case "Key":
                        if (_currentImageKey != null)
                            _licenseFile.SuperFormTheme.Images[_currentImageKey] = (Bitmap)null;
                        _currentImageKey = e.Value as string;
                        if (rootInstance != null && rootInstance[1] is string)
                            _licenseFile.SuperFormTheme.Images.AddExternalImage(_currentImageKey, rootInstance[1] as string);
                        break;
                    case "Address":
                        if (rootInstance[1] as string == "(Embedded)")
                            return;
                        if (_currentImageKey == null)
                        {
                            e.CancelReason = "Please name the image before selecting the address.";
                            return;
                        }
                        if (rootInstance != null && rootInstance[1] is string)
                        {
                            _licenseFile.SuperFormTheme.Images.AddExternalImage(_currentImageKey, rootInstance[1] as string);
                        }
                        break;
                }
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Unlike the color and property lists, nothing is cleared here when no key is being
        /// tracked; otherwise the key's image is set to null and the preview is refreshed.
        /// </summary>
        private void _imagesCollection_AfterRemove(object sender, CollectionMapperEventArgs e)
        {
            if (_currentImageKey != null)
            {
                _licenseFile.SuperFormTheme.Images[_currentImageKey] = null;
                _currentImageKey = null;
                this.UpdateThemeImagePreview();
            }
        }

        private void _imagesCollection_BeforeEdit(object sender, CollectionMapperEventArgs e)
        {
            if (e.Property == null)
                _currentImageKey = ((object[])(object)e.RootInstance)[0] as string;
        }

        /// <summary>
        /// Addresses equal to the "(Embedded)" marker pass unchecked. An empty address sets a
        /// reason, but ValidateUrl still runs afterwards, and if it throws, its message becomes the
        /// reason shown.
        /// </summary>
        private void _imagesCollection_Validate(object sender, CollectionMapperEventArgs e)
        {
            switch (e.Property)
            {
                case "Key":
                    string newKey = e.Value as string;
                    if (newKey == null || newKey.Length == 0)
                        e.CancelReason = "Images must have a name.";
                    break;
                case "Address":
                    if (e.Value as string == "(Embedded)")
                        return;
                    if (e.Value == null || (e.Value as string).Length == 0)
                        e.CancelReason = "An image address must be provided.";
                    try
                    {
                        SharedToolbox.ValidateUrl(e.Value as string, true);
                    }
                    catch (Exception ex)
                    {
                        e.CancelReason = ex.Message;
                    }
                    break;
            }
        }

        /// <summary>
        /// Forgets the previously edited image key so that a new row's first Address edit is
        /// refused until a key is chosen.
        /// </summary>
        private void _imagesCollection_BeforeAddNew(object sender, CollectionMapperEventArgs e)
        {
            _currentImageKey = null;
        }

        /// <summary>
        /// Opens the full preview only when an image is shown; the button itself is visible only
        /// for images larger than the picture box.
        /// </summary>
        private void _themePreviewExamine_Click(object sender, EventArgs e)
        {
            if (_themePreviewPicture.Image != null)
            {
                using (ResourcePreviewForm form = new ResourcePreviewForm(_themePreviewPicture.Image))
                {
                    form.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Same rename-and-write pattern as the color list: a rename clears the old property key to
        /// null and copies the row's string value under the new key, and a value edit needs a key
        /// first.
        /// </summary>
        private void _propertiesCollection_AfterEdit(object sender, CollectionMapperEventArgs e)
        {
            object[] rootInstance = e.RootInstance as object[];
            switch (e.Property)
            {
                case "Key":
                    if (_currentPropertyKey != null)
                        _licenseFile.SuperFormTheme.Properties[_currentPropertyKey] = (string)null;
                    _currentPropertyKey = e.Value as string;
                    if (rootInstance != null && rootInstance[1] is string)
                        _licenseFile.SuperFormTheme.Properties[_currentPropertyKey] = (string)((object[])e.RootInstance)[1];
                    break;
                case "Value":
                    if (_currentPropertyKey == null)
                    {
                        e.CancelReason = "Please name the property before entering a value.";
                        return;
                    }
                    if (rootInstance != null && rootInstance[1] is string)
                    {
                        _licenseFile.SuperFormTheme.Properties[_currentPropertyKey] = (string)((object[])e.RootInstance)[1];
                    }
                    break;
            }
        }

        private void _propertiesCollection_AfterRemove(object sender, CollectionMapperEventArgs e)
        {
            if (_currentPropertyKey != null)
                _licenseFile.SuperFormTheme.Properties[_currentPropertyKey] = (string)null;
            _currentPropertyKey = null;
        }

        private void _propertiesCollection_BeforeEdit(object sender, CollectionMapperEventArgs e)
        {
            if (e.Property == null)
                _currentPropertyKey = ((object[])(object)e.RootInstance)[0] as string;
        }

        /// <summary>
        /// Both the key and the value must be non-empty strings; any empty one sets CancelReason
        /// and the edit is refused.
        /// </summary>
        private void _propertiesCollection_Validate(object sender, CollectionMapperEventArgs e)
        {
            switch (e.Property)
            {
                case "Key":
                    string newKey = e.Value as string;
                    if (newKey == null || newKey.Length == 0)
                        e.CancelReason = "Properties must have a name.";
                    break;
                case "Value":
                    if (e.Value == null || ((string)e.Value).Length == 0)
                        e.CancelReason = "A value must be provided.";
                    break;
            }
        }

        /// <summary>
        /// Builds the resolve context from the license file's first license, or from a new
        /// SecureLicense when it has none, and stores it in the shared static
        /// SecureLicenseContext.ResolveContext before creating the preview form. An existing open
        /// window is just brought to the front.
        /// </summary>
        private void _themePreviewForm_Click(object sender, EventArgs e)
        {
            if (_previewForm == null || _previewForm.IsDisposed)
            {
                SecureLicenseContext.ResolveContext = SecureLicenseContext.CreateResolveContext(_licenseFile.Licenses.Count > 0 ? _licenseFile.Licenses[0] : new SecureLicense());
                _previewForm = new SuperForm(SecureLicenseContext.ResolveContext);
                _previewForm.Theme = _licenseFile.SuperFormTheme;
                _previewForm.Show(this);
                _previewForm.ShowPreviewPanel(new PreviewPanel());
            }
            else
                _previewForm.BringToFront();
        }

        /// <summary>
        /// Runs the dialog's control validation on the base color picker whenever its bound value
        /// changes.
        /// </summary>
        private void _themeBaseColorSelect_ValueChanged(object sender, EventArgs e)
        {
            ValidateControl(_themeBaseColorSelect);
        }

        private void _themePickFooterLogo_Click(object sender, EventArgs e)
        {
            PickThemeImage("FooterLogo", "Footer Logo Image");
        }

        private void _themePickInfo_Click(object sender, EventArgs e)
        {
            PickThemeImage("DefaultInfoIcon", "Info Icon Image");
        }

        private void _themePickWarningIcon_Click(object sender, EventArgs e)
        {
            PickThemeImage("DefaultWarningIcon", "Warning Icon Image");
        }

        private void _themePickDefaultIcon_Click(object sender, EventArgs e)
        {
            PickThemeImage("DefaultIcon", "Default Icon Image");
        }

        /// <summary>
        /// Reads the chosen file completely into memory and stores it as a resource named "Auto"
        /// plus the key, adding it when missing and overwriting its bytes otherwise. The image key
        /// is then pointed at that resource through a licres address. The Add Resource grid button
        /// uses the same naming, so both paths share one resource per key. Any failure is shown in
        /// a message box and the theme is left as it was before the failing step.
        /// </summary>
        public void PickThemeImage(string key, string title)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Image Files (*.png;*.bmp;*.jpg;*.gif)|*.png;*.bmp;*.jpg;*.gif";
                dialog.Title = "Pick " + title;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        string resourceName = "Auto" + key;
                        byte[] data;
                        using (Stream stream = dialog.OpenFile())
                        {
                            data = new byte[stream.Length];
                            stream.Read(data, 0, data.Length);
                        }
                        if (!_licenseFile.Resources.Contains(resourceName))
                            _licenseFile.Resources.Add(resourceName, data);
                        else
                            _licenseFile.Resources.SetBinary(resourceName, data);
                        _licenseFile.SuperFormTheme.Images.AddExternalImage(key, "licres://licensefile/" + resourceName);
                    }
                    catch (Exception e)
                    {
                        MessageBoxEx.ShowException(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate batch the clears into one update. Colors go back to the
        /// default base color, images and properties are emptied and the button skin is removed,
        /// while the form icon location is left unchanged.
        /// </summary>
        private void _themeReset_Click(object sender, EventArgs e)
        {
            if (Confirm("Theme", "You will lose all custom theme changes. Continue?"))
            {
                _licenseFile.SuperFormTheme.BeginUpdate();
                _licenseFile.SuperFormTheme.Colors.Dictionary.Clear();
                _licenseFile.SuperFormTheme.Colors.SetBaseColor(SuperFormTheme.DefaultBaseColor, true);
                _licenseFile.SuperFormTheme.Images.Dictionary.Clear();
                _licenseFile.SuperFormTheme.Properties.Dictionary.Clear();
                _licenseFile.SuperFormTheme.ButtonSkin = null;
                _licenseFile.SuperFormTheme.EndUpdate();
                this.UpdateThemeImagePreview();
            }
        }

        /// <summary>
        /// Rebuilds the three lists from the theme, creating a default theme first when the license
        /// file has none. Each collection is cleared and refilled between BeginUpdate and
        /// EndUpdate. Rows are two-element arrays of key and value, the layout every edit handler
        /// relies on.
        /// </summary>
        private void LoadTheme()
        {
            if (_updating)
                return;
            if (_licenseFile.SuperFormTheme == null)
                _licenseFile.SuperFormTheme = new SuperFormTheme(SuperFormTheme.DefaultBaseColor);

            _colorsCollection.BeginUpdate();
            _colorsCollection.Clear();
            SuperFormTheme theme = _licenseFile.SuperFormTheme;
            _formIconImage.Image = theme.FormIcon.ToBitmap();
            // Color keys are sorted, then any "base" entry is removed and "base" is inserted at
            // index 0, so the list always starts with a row named "base", followed by the rest in
            // sorted order.
            System.Collections.ArrayList keys = new System.Collections.ArrayList(theme.Colors.Dictionary.Keys);
            keys.Sort();
            keys.Remove("base");
            keys.Insert(0, "base");
            foreach (string name in keys)
                _colorsCollection.Add(new object[] { name, theme.Colors[name] });
            _colorsCollection.EndUpdate();

            _propertiesCollection.BeginUpdate();
            _propertiesCollection.Clear();
            foreach (System.Collections.DictionaryEntry item in theme.Properties.Dictionary)
                _propertiesCollection.Add(new object[] { item.Key, item.Value });
            _propertiesCollection.EndUpdate();

            _imagesCollection.BeginUpdate();
            _imagesCollection.Clear();
            string url;
            foreach (string key in theme.Images.Dictionary.Keys)
            {
                // A null URL means the image has no address to show; the row then gets the
                // "(Embedded)" marker that InitializeRow and the edit handlers recognise.
                url = theme.Images.GetValueUrl(key, new string[] { });
                _imagesCollection.Add(new object[] { key, url == null ? "(Embedded)" : url });
            }
            _imagesCollection.EndUpdate();

            // The single-control mappings are bound last, to a fresh wrapper, so they read values
            // from the theme as it stands after the lists are filled.
            _themeMapper.ObjectInstance = new DataChangeWrapper(_licenseFile);
        }

        /// <summary>
        /// Each tab gives the preview box a different meaning, so switching tabs redraws it.
        /// </summary>
        private void _themeTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateThemeImagePreview();
        }

        private void _themeColorsList_AfterRowActivate(object sender, EventArgs e)
        {
            this.UpdateThemeImagePreview();
        }

        private void _themeBaseColorSelect_ColorChanged(object sender, EventArgs e)
        {
            UpdateThemeImagePreview();
        }

        /// <summary>
        /// On OK the edited location list replaces the theme's form icon location, and the icon is
        /// converted to a bitmap again so the thumbnail matches the new location.
        /// </summary>
        private void _formIconPick_Click(object sender, EventArgs e)
        {
            using (UriCollectionEditor editor = new UriCollectionEditor(_licenseFile, _licenseFile.SuperFormTheme.FormIconLocation, true, false))
            {
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    _licenseFile.SuperFormTheme.FormIconLocation = editor.GetList();
                    _formIconImage.Image = _licenseFile.SuperFormTheme.FormIcon.ToBitmap();
                }
            }
        }

        /// <summary>
        /// Properties can only use these two fixed key names; the footer URL box on the Summary
        /// page edits the "CompanyUrl" entry through the theme mapper.
        /// </summary>
        private void _themePropertiesList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ValueList keysList = new ValueList();
            keysList.ValueListItems.Add("CompanyUrl");
            keysList.ValueListItems.Add("UseTextDropShadows");
            UltraGridColumn keyColumn = e.Layout.Bands[0].Columns["Key"];
            keyColumn.Style = ColumnStyle.DropDownList;
            keyColumn.ValueList = keysList;
        }

        private void _browseTheme_Click(object sender, EventArgs e)
        {
            Elrora.Shared.Toolbox.OpenUrl("http://themes.example/licensing-themes", true);
        }

        /// <summary>
        /// Packages the license file's theme and writes it to the chosen file; cancelling the
        /// dialog writes nothing.
        /// </summary>
        private void _export_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = "Export License Theme";
                dialog.Filter = "License Themes (*.lictheme)|*.lictheme";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                Management.v5.ThemePackage package = Management.v5.ThemePackage.CreateFromLicenseFile(_licenseFile);
                package.Save(dialog.FileName);
            }
        }

        /// <summary>
        /// Loads the chosen package and applies it to the license file; the grids reload only if
        /// that raises the theme's Changed event.
        /// </summary>
        private void _import_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Import License Theme";
                dialog.Filter = "License Themes (*.lictheme)|*.lictheme";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                Management.v5.ThemePackage package = new Management.v5.ThemePackage();
                package.Load(dialog.FileName);
                package.ApplyToLicenseFile(_licenseFile);
            }
        }
    }
}
