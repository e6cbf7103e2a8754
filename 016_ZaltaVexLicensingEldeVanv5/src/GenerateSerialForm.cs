using System;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class GenerateSerialForm : ZaltaVex.AppDom.v5.BaseDialog
	{
        private readonly SecureLicense _license;

		private System.ComponentModel.IContainer components;
        private Button _cancel;
        private Button _ok;
        private GroupBox _initialGroup1;
        private AppDom.v5.Grid _flagsList;
        private Elrora.Shared.CollectionMapper _flagsCollection;
        private GroupBox _initialGroup2;
        private Elrora.Shared.Skinning.SkinnedPanel _dataGroup;
        private LimitExtensionControl _initLimit2;
        private LimitExtensionControl _initLimit1;
        private AppDom.v5.NoticePanel _noKeysPanel;
        private Label _countLabel;
        private AppDom.v5.OfficeNumericEditor _serialCountText;
        private CheckBox _plainOption;
		
		public GenerateSerialForm(SecureLicense license)
		{
            _license = license;
            InitializeComponent();
            this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Generate%20Serial%20Numbers%20Form.html";
            this.InitializeForm();
        }
        
		#region IDisposable implementation

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}
		#endregion
		
		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		/// <remarks>
		/// Do not edit the contents of this method with the code editor.
		/// </remarks>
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
            Elrora.Shared.PowerTip.PowerTipInfo powerTip1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateSerialForm));
            Elrora.Shared.PowerTip.PowerTipInfo powerTip2 = new Elrora.Shared.PowerTip.PowerTipInfo();
            this._flagsList = new ZaltaVex.AppDom.v5.Grid();
            this._flagsCollection = new Elrora.Shared.CollectionMapper();
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._initialGroup1 = new System.Windows.Forms.GroupBox();
            this._initialGroup2 = new System.Windows.Forms.GroupBox();
            this._dataGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._noKeysPanel = new ZaltaVex.AppDom.v5.NoticePanel();
            this._plainOption = new System.Windows.Forms.CheckBox();
            this._serialCountText = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
            this._countLabel = new System.Windows.Forms.Label();
            this._initLimit2 = new ZaltaVex.Licensing.EldeVan.v5.LimitExtensionControl();
            this._initLimit1 = new ZaltaVex.Licensing.EldeVan.v5.LimitExtensionControl();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._flagsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._flagsCollection)).BeginInit();
            this._initialGroup1.SuspendLayout();
            this._initialGroup2.SuspendLayout();
            this._dataGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noKeysPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serialCountText)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 301);
            this.Footer.Size = new System.Drawing.Size(450, 37);
            this.Footer.TabIndex = 1;
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._noKeysPanel);
            this.Body.Controls.Add(this._countLabel);
            this.Body.Controls.Add(this._serialCountText);
            this.Body.Controls.Add(this._dataGroup);
            this.Body.Controls.Add(this._plainOption);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(450, 236);
            this.Body.TabIndex = 0;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(450, 64);
            // 
            // _flagsList
            // 
            this._flagsList.AutoDeletePrompt = null;
            this._flagsList.DataSource = this._flagsCollection;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
            this._flagsList.DisplayLayout.Appearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this._flagsList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this._flagsList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            this._flagsList.DisplayLayout.Override.ActiveCellAppearance = appearance2;
            this._flagsList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._flagsList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(237)))));
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this._flagsList.DisplayLayout.Override.HeaderAppearance = appearance3;
            this._flagsList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this._flagsList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
            this._flagsList.DisplayLayout.Override.SelectedCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(147)))));
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(197)))), ((int)(((byte)(123)))));
            this._flagsList.DisplayLayout.Override.SelectedRowAppearance = appearance5;
            this._flagsList.ListMode = true;
            this._flagsList.Location = new System.Drawing.Point(13, 14);
            this._flagsList.Name = "_flagsList";
            powerTip1.Control = this._flagsList;
            powerTip1.Hint = null;
            powerTip1.Tip = "Select the flags to set in the serial number.";
            this.InfoTip.SetPowerTip(this._flagsList, powerTip1);
            this._flagsList.SelectedObject = null;
            this._flagsList.Size = new System.Drawing.Size(254, 165);
            this._flagsList.TabIndex = 0;
            this._flagsList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._flagsList_InitializeLayout);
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
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(237, 7);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "&Generate";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.CausesValidation = false;
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(343, 7);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _initialGroup1
            // 
            this._initialGroup1.Controls.Add(this._initLimit1);
            this._initialGroup1.Location = new System.Drawing.Point(273, 12);
            this._initialGroup1.Name = "_initialGroup1";
            this._initialGroup1.Size = new System.Drawing.Size(157, 81);
            this._initialGroup1.TabIndex = 7;
            this._initialGroup1.TabStop = false;
            this._initialGroup1.Text = "Initialize...";
            // 
            // _initialGroup2
            // 
            this._initialGroup2.Controls.Add(this._initLimit2);
            this._initialGroup2.Location = new System.Drawing.Point(273, 98);
            this._initialGroup2.Name = "_initialGroup2";
            this._initialGroup2.Size = new System.Drawing.Size(157, 81);
            this._initialGroup2.TabIndex = 7;
            this._initialGroup2.TabStop = false;
            this._initialGroup2.Text = "Initialize...";
            // 
            // _dataGroup
            // 
            this._dataGroup.BackColor = System.Drawing.Color.Transparent;
            this._dataGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._dataGroup.Controls.Add(this._flagsList);
            this._dataGroup.Controls.Add(this._initialGroup2);
            this._dataGroup.Controls.Add(this._initialGroup1);
            this._dataGroup.Location = new System.Drawing.Point(2, 5);
            this._dataGroup.Name = "_dataGroup";
            this._dataGroup.Size = new System.Drawing.Size(448, 196);
            this._dataGroup.TabIndex = 18;
            // 
            // _noKeysPanel
            // 
            this._noKeysPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._noKeysPanel.IsImportant = true;
            this._noKeysPanel.LearnMorePrompt = "Pick Keys";
            this._noKeysPanel.Location = new System.Drawing.Point(0, 199);
            this._noKeysPanel.Message = "The license has not been signed.";
            this._noKeysPanel.Name = "_noKeysPanel";
            this._noKeysPanel.NoticeIcon = ((System.Drawing.Image)(resources.GetObject("_noKeysPanel.NoticeIcon")));
            this._noKeysPanel.Size = new System.Drawing.Size(449, 38);
            this._noKeysPanel.TabIndex = 25;
            this._noKeysPanel.Title = "Notice";
            this._noKeysPanel.LearnMoreClicked += new System.EventHandler(this._pickKeys_Click);
            // 
            // _plainOption
            // 
            this._plainOption.AutoSize = true;
            this._plainOption.BackColor = System.Drawing.Color.Transparent;
            this._plainOption.Location = new System.Drawing.Point(338, 206);
            this._plainOption.Name = "_plainOption";
            powerTip2.Control = this._plainOption;
            powerTip2.Hint = null;
            powerTip2.Tip = "When selected, the generated text will include only the generated serial numbers.";
            this.InfoTip.SetPowerTip(this._plainOption, powerTip2);
            this._plainOption.Size = new System.Drawing.Size(98, 19);
            this._plainOption.TabIndex = 13;
            this._plainOption.Text = "Plain output";
            this._plainOption.UseVisualStyleBackColor = true;
            // 
            // _serialCountText
            // 
            this._serialCountText.Location = new System.Drawing.Point(232, 203);
            this._serialCountText.MinValue = 1;
            this._serialCountText.Name = "_serialCountText";
            this._serialCountText.Size = new System.Drawing.Size(100, 23);
            this._serialCountText.TabIndex = 23;
            this._serialCountText.Value = 1;
            // 
            // _countLabel
            // 
            this._countLabel.AutoSize = true;
            this._countLabel.BackColor = System.Drawing.Color.Transparent;
            this._countLabel.Location = new System.Drawing.Point(10, 207);
            this._countLabel.Name = "_countLabel";
            this._countLabel.Size = new System.Drawing.Size(216, 14);
            this._countLabel.TabIndex = 24;
            this._countLabel.Text = "Number of serial numbers to generate";
            // 
            // _initLimit2
            // 
            this._initLimit2.AutoSize = true;
            this._initLimit2.FilterMessage = "{0} is not allowed.";
            this._initLimit2.Location = new System.Drawing.Point(6, 21);
            this._initLimit2.Name = "_initLimit2";
            this._initLimit2.Size = new System.Drawing.Size(145, 48);
            this._initLimit2.TabIndex = 0;
            // 
            // _initLimit1
            // 
            this._initLimit1.AutoSize = true;
            this._initLimit1.FilterMessage = "{0} is not allowed.";
            this._initLimit1.Location = new System.Drawing.Point(6, 21);
            this._initLimit1.Name = "_initLimit1";
            this._initLimit1.Size = new System.Drawing.Size(145, 40);
            this._initLimit1.TabIndex = 0;
            // 
            // GenerateSerialForm
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(450, 338);
            this.Name = "GenerateSerialForm";
            this.SubTitle = "Generate serial numbers for unlocking end user licenses";
            this.Text = "Generate Serial Numbers";
            this.Title = "Generate Serial Numbers";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._flagsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._flagsCollection)).EndInit();
            this._initialGroup1.ResumeLayout(false);
            this._initialGroup1.PerformLayout();
            this._initialGroup2.ResumeLayout(false);
            this._initialGroup2.PerformLayout();
            this._dataGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._noKeysPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serialCountText)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        protected void InitializeForm()
        {
            this.InitializeKeys();

            // Initilize the flags list
            _flagsCollection.BeginUpdate();
            _flagsCollection.Clear();
            for (int i = 0; i < 8; i++)
                _flagsCollection.Add(new object[] { false, (_license.SerialNumberInfo.FlagNames.Count > i ? _license.SerialNumberInfo.FlagNames[i] : String.Concat("F", (i+1)))});
            _flagsCollection.EndUpdate();

            this._initLimit1.License = _license;
            this._initLimit2.License = _license;
        }
        protected void InitializeKeys()
        {
            ZaltaVex.Licensing.Management.v5.LicenseKey key = KeyManager.SelectKeys( _license.LicenseFile, false );
            this._noKeysPanel.Visible = key == null ;
            this.CheckState( false );
        }

        protected bool CheckState( bool showNotice )
        {
            bool state = true;
            try
            {
                if ( !_license.CanUnlockBySerial )
                {
                    state = false;
                    return false;
                }

                ZaltaVex.Licensing.Management.v5.LicenseKey key = KeyManager.SelectKeys( _license.LicenseFile, false );
                if ( key == null )
                {
                    state = false;
                    return false;
                }

                if ( _initLimit1.MatchesFilter == false )
                {
                    if ( showNotice == true ) ShowError( _initLimit1, "Please select an extendable limit." );
                    state = false;
                    return false;
                }

                if ( _initLimit2.MatchesFilter == false )
                {
                    if ( showNotice == true ) ShowError( _initLimit2, "Please select an extendable limit." );
                    state = false;
                    return false;
                }

                return state;
            }
            catch(Exception ex)
            {
                state = false;
                Elrora.Shared.MessageBoxEx.ShowException(ex);
                return false;
            }
            finally
            {
                this._ok.Enabled = state;
            }
        }

        private void _pickKeys_Click(object sender, EventArgs e)
        {
            KeyManager.SelectKeys( _license.LicenseFile, true );
            this.InitializeKeys();
        }

        private void _flagsList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridColumn selectColumn = e.Layout.Bands[0].Columns["Set"];
            selectColumn.Header.Caption = "";
            selectColumn.MinWidth = 24;
            selectColumn.MaxWidth = 24;
            selectColumn.Style = ColumnStyle.CheckBox;
            selectColumn.CellActivation = Activation.AllowEdit;

            e.Layout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            e.Layout.Bands[0].Override.MinRowHeight = 20;
            e.Layout.Bands[0].Override.CellClickAction = CellClickAction.CellSelect;
        }

        private void _ok_Click(object sender, System.EventArgs e)
        {
            if ( this.CheckState( true ) == false ) return;

            // Get the limit inits
            SerialNumberFlags flag = 0;

            int extOrd1 = this._initLimit1.SelectedOrdinal;
            int extOrd2 = this._initLimit2.SelectedOrdinal;

            int extVal1 = this._initLimit1.SelectedValue;
            int extVal2 = this._initLimit2.SelectedValue;

            Limit extSet1 = this._initLimit1.SelectedLimit;
            Limit ext1 = null;

            Limit extSet2 = this._initLimit2.SelectedLimit;
            Limit ext2 = null;

            if (extOrd1 == -1 && extOrd2 == -1 && LicenseExtensions.HasSerialNumberExtendableLimits(_license.LicenseFile))
            {
                extOrd1 = 0;
                extOrd2 = 0;
            }
            if (extOrd2 == -1 && extOrd1 != -1) extOrd2 = 0;
            if (extOrd1 == -1 && extOrd2 != -1) extOrd1 = 0;

            // Get the flags
            int f = 1;
            System.Text.StringBuilder flagNames = new System.Text.StringBuilder();
            for (int i = 0; i < 8; i++)
            {
                object[] vals = _flagsCollection.GetRealObject(_flagsCollection[i]) as object[];
                if ((bool)vals[0])
                {
                    flag |= (SerialNumberFlags)f;
                    if (flagNames.Length > 0) flagNames.Append(", ");
                    flagNames.Append(vals[1]);
                }
                f <<= 1;
            }

            Settings.LicensingEldeVan.State.SerialSeed seed = Settings.LicensingEldeVan.State.SerialSeeds[_license.LicenseId];
            if (seed == null)
            {
                seed = Settings.LicensingEldeVan.State.SerialSeeds.Add(_license.LicenseId);
                seed.LastSeed = _license.SerialNumberInfo.MinSeed;
            }

            string[] serials = new string[Convert.ToInt32(this._serialCountText.Value)];
            int startseed = seed.LastSeed;
            int c = startseed;

            ZaltaVex.Licensing.Management.v5.LicenseKey key = KeyManager.SelectKeys( _license.LicenseFile );
            if ( key == null ) return;
            
            System.Text.StringBuilder build = new System.Text.StringBuilder();

            // Output the header
            if (this._plainOption.Checked == false)
                this.AddOuptutHeader(ext2, extOrd2, extSet2, extVal2, c, startseed, serials, flagNames, flag, build, extSet1, extVal1, ext1, extOrd1);

            this.Cursor = Cursors.WaitCursor;
            _ok.Enabled = false;
            _cancel.Enabled = false;

            // Generate all the serials
            c = startseed;
            for(int i = 0 ; i < serials.Length ; i++)
            {
                this.AddSerialNumbertoOutput(extVal1, extOrd1, extVal2, extOrd2, build, i, serials, key, flag, c);
                c = c + _license.SerialNumberInfo.Step;
                if (c > _license.SerialNumberInfo.MaxSeed) c = _license.SerialNumberInfo.MinSeed;
            }

            //show output
            using (GenerateResultViewerForm resultViewer = new GenerateResultViewerForm(build.ToString()))
            {
                resultViewer.ShowDialog(this);
            }

            seed.Count = Convert.ToInt32(this._serialCountText.Value);
            seed.LastSeed = c;

            this.DialogResult = DialogResult.OK;
        }
        private void AddSerialNumbertoOutput(int extVal1, int extOrd1, int extVal2, int extOrd2, System.Text.StringBuilder output, int index, string[] serials, ZaltaVex.Licensing.Management.v5.LicenseKey key, SerialNumberFlags flags, int seed)
        {
            serials[index] = key.MakeSerialNumber(_license.SerialNumberInfo.Prefix,
                                                  seed,
                                                  flags,
                                                  extOrd1,
                                                  extVal1, 
                                                  extOrd2, 
                                                  extVal2,
                                                  null,
                                                  _license.SerialNumberInfo.CharacterSet,
                                                  _license.SerialNumberInfo.Algorithm);

            if (this._plainOption.Checked == true)
                output.AppendFormat("{0}\r\n", serials[index]);
            else
                output.AppendFormat("{0,-10}\t{1}\r\n", seed, serials[index]);
        }

        private void AddOuptutHeader(Limit extSet2, int extOrd2, Limit ext2, int extVal2, int seed, int startseed, string[] serials, System.Text.StringBuilder flagNames, SerialNumberFlags flags, System.Text.StringBuilder output, Limit ext1, int extVal1, Limit extSet1, int extOrd1)
        {
            output.AppendFormat("Generated Serial Numbers\r\n{0} ({1})\r\n{2}\r\n\r\n", _license.Type, _license.LicenseId, DateTime.Now);
            if (flags != 0) output.AppendFormat("Flags: {0}\r\n", flagNames);
            if (ext1 != null) output.AppendFormat("Initialized Limit: {0} ({1}) @ {2} = {3}\r\n", ext1.Name, ext1.LimitId, extOrd1, extSet1 == null ? extVal1.ToString() : extSet1.SummaryText);
            if (ext2 != null) output.AppendFormat("Initialized Limit: {0} ({1}) @ {2} = {3}\r\n", ext2.Name, ext2.LimitId, extOrd2, extSet2 == null ? extVal2.ToString() : extSet2.SummaryText);
            output.AppendFormat("\r\n{0} Serials, from {1} to {2}\r\n\r\n", serials.Length, startseed, seed);
        }
    }
}
