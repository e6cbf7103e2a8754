/*
 * Drives a serial-number generator panel: the user ticks up to eight flag rows and may pick up to
 * two extendable limits, and the control turns those choices into a serial number for the current
 * license. Every edit, whether a flag toggle, a limit change or a new license, funnels into
 * Generate, which validates, looks up the license's key through the main form's repository and
 * publishes the string through Result. The flag rows live in a mapped collection of two-element
 * object arrays; row i maps to bit 1 << i of the flag word.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;

namespace ZaltaVex.Licensing.SalesTool.v5
{
    public class GenerateSerialNumberControl : GenerateEditorControl
    {
        /// <summary>
        /// Number of flag rows and of flag bits; Clear, GetSelectedFlags and UpdateFlagsCollection
        /// all index rows 0 to FlagsCount - 1.
        /// </summary>
        private const int FlagsCount = 8;

        private IContainer components;
        private Grid _flagList;
        private HighlightPanel _flagsPanel;
        private LimitExtensionControl _initializeLimit1;
        private LimitExtensionControl _initializeLimit2;
        /// <summary>
        /// Each row is an object[] of { bool Set, string Flag }, matching the grid's Set and Flag
        /// columns.
        /// </summary>
        private CollectionMapper _flagsCollection;
        private HeaderPanel _initializeLabel2;
        private HeaderPanel _initializeLabel1;

        public GenerateSerialNumberControl()
        {
            InitializeComponent();
        }

        public GenerateSerialNumberControl(MainForm mainForm) : base(mainForm)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unticks every flag in place, then rebinds the grid so the checkboxes redraw, and hides
        /// the second limit until a first one is picked again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            for (int i = 0; i < FlagsCount; i++)
            {
                object[] flagInfo = _flagsCollection.GetRealObject(_flagsCollection[i]) as object[];
                flagInfo[0] = false;
            }
            _flagList.DataBind();
            _initializeLimit1.Filter = LimitSelectControl.FilterExtendableLimits;
            _initializeLimit2.Filter = LimitSelectControl.FilterExtendableLimits;
            _initializeLimit1.SelectedLimit = null;
            _initializeLimit2.SelectedLimit = null;
            _initializeLimit2.Visible = false;
            _initializeLabel2.Visible = false;
            Result = null;
        }

        /// <summary>
        /// Called with isImplicitCall true from every change handler; a license that cannot be
        /// unlocked by serial clears Result instead of producing a number.
        /// </summary>
        public override void Generate(bool isImplicitCall)
        {
            bool isValid = ValidateOptions(isImplicitCall);
            if (isValid == false) return;

            if (License.CanUnlockBySerial == false)
            {
                Result = null;
                return;
            }
            ZaltaVex.Licensing.Management.v5.LicenseKey key = MainForm.Repository.GetKeyFor(License);
            string serialNumber = GenerateSerialNumber(License, key);
            Result = serialNumber;
        }

        /// <summary>
        /// Limit controls get the license first; flags are rebuilt before Generate because
        /// GetSelectedFlags reads that collection.
        /// </summary>
        protected override void UpdateFromLicense()
        {
            _initializeLimit1.License = License;
            _initializeLimit2.License = License;
            if (License != null && License.CanUnlockBySerial == false)
            {
                NotEligible = true;
                NotEligibleText = string.Format("'{0}' cannot be unlocked with a serial number.", License.Type);
            } else NotEligible = false;

            UpdateFlagsCollection();

            Generate(true);
        }

        protected override bool ValidateOptions(bool isImplicitCall)
        {
            if (base.ValidateOptions(isImplicitCall) == false) return false;

            if (_initializeLimit1.MatchesFilter == false || _initializeLimit2.MatchesFilter == false) return false;

            bool isValid = License.CanUnlockBySerial || true;
            return isValid;
        }

        /// <summary>
        /// Unset limits (ordinal -1) are normalized: if both are unset and the license file has
        /// serial-extendable limits, both become 0; if only one is unset it becomes 0, so first 2
        /// and second -1 yields 2 and 0. With both unset and no such limits, both stay -1.
        /// </summary>
        private string GenerateSerialNumber(SecureLicense selectedLicense, ZaltaVex.Licensing.Management.v5.LicenseKey key)
        {
            int firstOrdinal = _initializeLimit1.SelectedOrdinal;
            int firstValue = _initializeLimit1.SelectedValue;
            int secondOrdinal = _initializeLimit2.SelectedOrdinal;
            int secondValue = _initializeLimit2.SelectedValue;
            
            if (firstOrdinal == -1 && secondOrdinal == -1 && selectedLicense.LicenseFile.HasSerialNumberExtendableLimits())
            {
                firstOrdinal = 0;
                secondOrdinal = 0;
            }
            
            if (secondOrdinal == -1 && firstOrdinal != -1) secondOrdinal = 0;
            if (firstOrdinal == -1 && secondOrdinal != -1) firstOrdinal = 0;
            
            SerialNumberFlags flags = GetSelectedFlags(selectedLicense);
            return key.MakeSerialNumber(selectedLicense, 0, flags, firstOrdinal, firstValue, secondOrdinal, secondValue);
        }

        /// <summary>
        /// Ticked row i sets bit 1 &lt;&lt; i, so rows 0 and 2 ticked give 1 | 4 = 5.
        /// </summary>
        private SerialNumberFlags GetSelectedFlags(SecureLicense license)
        {
            int flag = 1;
            SerialNumberFlags result = 0;
            for (int i = 0; i < FlagsCount; i++)
            {
                object[] flagInfo = _flagsCollection.GetRealObject(_flagsCollection[i]) as object[];
                if ((bool)flagInfo[0])
                {
                    result = result | (SerialNumberFlags)flag;
                }
                flag = (flag << 1);
            }
            return result;
        }

        /// <summary>
        /// Rows always start unticked; labels come from the license's flag names, and missing ones
        /// fall back to F1..F8, so with three names rows 4 to 8 read F4 to F8.
        /// BeginUpdate/EndUpdate batch the rebuild.
        /// </summary>
        private void UpdateFlagsCollection()
        {
            _flagsCollection.BeginUpdate();
            _flagsCollection.Clear();
            for (int i = 0; i < FlagsCount; i++)
            {
                _flagsCollection.Add(new object[]{ false, License.SerialNumberInfo.FlagNames.Count > i ? License.SerialNumberInfo.FlagNames[i] : string.Format("F{0}",i+1) });
            }
            _flagsCollection.EndUpdate();
        }

        /// <summary>
        /// Handles StateUpdated for both limit controls; once the first limit has a selection, the
        /// second limit and its header are shown.
        /// </summary>
        private void _initializeLimit1_StateUpdated(object sender, EventArgs e)
        {
            Generate(true);
            if (_initializeLimit1.SelectedLimit != null)
            {
                _initializeLimit2.Visible = true;
                _initializeLabel2.Visible = true;
            }
        }

        /// <summary>
        /// Overrides the designer layout: the checkbox column is fixed at 24 pixels with no
        /// caption, and a click selects the cell instead of EditAndSelectText.
        /// </summary>
        private void _flagList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridColumn set = e.Layout.Bands[0].Columns["Set"];
            set.Header.Caption = "";
            set.MinWidth = 24;
            set.MaxWidth = 24;
            set.Style = ColumnStyle.CheckBox;

            e.Layout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            e.Layout.Bands[0].Override.MinRowHeight = 20;
            e.Layout.Bands[0].Override.CellClickAction = CellClickAction.CellSelect;
        }

        /// <summary>
        /// Every flag value change regenerates the serial number immediately.
        /// </summary>
        private void _flagsCollection_SetValue(object sender, CollectionMapperEventArgs e)
        {
            Generate(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid binds to _flagsCollection; the collection refuses added or removed rows, and
        /// the second limit and its header start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_keysCollection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Set");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Flag");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
            this._flagList = new ZaltaVex.AppDom.v5.Grid();
            this._flagsCollection = new Elrora.Shared.CollectionMapper();
            this._flagsPanel = new ZaltaVex.AppDom.v5.HighlightPanel();
            this._initializeLimit1 = new ZaltaVex.Licensing.EldeVan.v5.LimitExtensionControl();
            this._initializeLimit2 = new ZaltaVex.Licensing.EldeVan.v5.LimitExtensionControl();
            this._initializeLabel1 = new ZaltaVex.AppDom.v5.HeaderPanel();
            this._initializeLabel2 = new ZaltaVex.AppDom.v5.HeaderPanel();
            this.Host.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._flagList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._flagsCollection)).BeginInit();
            this._flagsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Host
            // 
            this.Host.Controls.Add(this._initializeLabel2);
            this.Host.Controls.Add(this._initializeLabel1);
            this.Host.Controls.Add(this._initializeLimit2);
            this.Host.Controls.Add(this._initializeLimit1);
            this.Host.Controls.Add(this._flagsPanel);
            // 
            // _flagList
            // 
            this._flagList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._flagList.AutoDeletePrompt = "";
            this._flagList.DataSource = this._flagsCollection;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._flagList.DisplayLayout.Appearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this._flagList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this._flagList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._flagList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this._flagList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this._flagList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this._flagList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this._flagList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this._flagList.DisplayLayout.MaxColScrollRegions = 1;
            this._flagList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._flagList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._flagList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this._flagList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._flagList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this._flagList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._flagList.DisplayLayout.Override.CellAppearance = appearance8;
            this._flagList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._flagList.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this._flagList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this._flagList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this._flagList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._flagList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this._flagList.DisplayLayout.Override.RowAppearance = appearance11;
            this._flagList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this._flagList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this._flagList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._flagList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._flagList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._flagList.ListMode = true;
            this._flagList.Location = new System.Drawing.Point(8, 8);
            this._flagList.Name = "_flagList";
            this._flagList.SelectedObject = null;
            this._flagList.Size = new System.Drawing.Size(381, 250);
            this._flagList.TabIndex = 0;
            this._flagList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._flagList_InitializeLayout);
            // 
            // _flagsCollection
            // 
            this._flagsCollection.AllowNew = false;
            this._flagsCollection.AllowRemove = false;
            this._flagsCollection.Name = "_keysCollection";
            mappedProperty1.Name = "Set";
            mappedProperty1.VirtualType = "System.Boolean";
            mappedProperty2.Name = "Flag";
            mappedProperty2.VirtualType = "System.String";
            this._flagsCollection.Properties.Add(mappedProperty1);
            this._flagsCollection.Properties.Add(mappedProperty2);
            this._flagsCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._flagsCollection_SetValue);
            // 
            // _flagsPanel
            // 
            this._flagsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._flagsPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._flagsPanel.Controls.Add(this._flagList);
            this._flagsPanel.IsLight = true;
            this._flagsPanel.Location = new System.Drawing.Point(9, 9);
            this._flagsPanel.Name = "_flagsPanel";
            this._flagsPanel.Size = new System.Drawing.Size(398, 267);
            this._flagsPanel.TabIndex = 0;
            // 
            // _initializeLimit1
            // 
            this._initializeLimit1.FilterMessage = "{0} has not been configured to accept initialization from a serial number.";
            this._initializeLimit1.Location = new System.Drawing.Point(413, 44);
            this._initializeLimit1.Name = "_initializeLimit1";
            this._initializeLimit1.Size = new System.Drawing.Size(286, 73);
            this._initializeLimit1.TabIndex = 1;
            this._initializeLimit1.StateUpdated += new System.EventHandler(this._initializeLimit1_StateUpdated);
            // 
            // _initializeLimit2
            // 
            this._initializeLimit2.FilterMessage = "{0} has not been configured to accept initialization from a serial number.";
            this._initializeLimit2.Location = new System.Drawing.Point(413, 158);
            this._initializeLimit2.Name = "_initializeLimit2";
            this._initializeLimit2.Size = new System.Drawing.Size(286, 90);
            this._initializeLimit2.TabIndex = 2;
            this._initializeLimit2.Visible = false;
            this._initializeLimit2.StateUpdated += new System.EventHandler(this._initializeLimit1_StateUpdated);
            // 
            // _initializeLabel1
            // 
            this._initializeLabel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._initializeLabel1.Header = "Initialize a Limit";
            this._initializeLabel1.Location = new System.Drawing.Point(413, 9);
            this._initializeLabel1.Name = "_initializeLabel1";
            this._initializeLabel1.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this._initializeLabel1.Radius = 3;
            this._initializeLabel1.Size = new System.Drawing.Size(286, 29);
            this._initializeLabel1.TabIndex = 12;
            // 
            // _initializeLabel2
            // 
            this._initializeLabel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._initializeLabel2.Header = "Initialize Another Limit";
            this._initializeLabel2.Location = new System.Drawing.Point(413, 123);
            this._initializeLabel2.Name = "_initializeLabel2";
            this._initializeLabel2.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this._initializeLabel2.Radius = 3;
            this._initializeLabel2.Size = new System.Drawing.Size(286, 29);
            this._initializeLabel2.TabIndex = 12;
            this._initializeLabel2.Visible = false;
            // 
            // GenerateSerialNumberControl
            // 
            this.Name = "GenerateSerialNumberControl";
            this.ResultLabel = "Generated Serial Number";
            this.Host.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._flagList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._flagsCollection)).EndInit();
            this._flagsPanel.ResumeLayout(false);
            this._flagsPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
