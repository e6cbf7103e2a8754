/*
 * Settings card made of a header, a host panel for setting controls, a background behind the host
 * and an optional notice panel at the bottom. OnLayout places these according to IsFull,
 * IsImportant and notice visibility. Clicks on the body or on non-focusable children move focus to
 * the first focusable setting control. After InitializeFrom, a subclass that supplies a feature
 * key and a license can have the host disabled and an upgrade notice shown, which grows the
 * control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using System.Linq;

using Infragistics.Win;
using Infragistics.Win.SuperToolTip;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

using Elrora.Shared;

using ZaltaVex.AppDom.v5.Ribbon;
using ZaltaVex.AppDom.v5.Properties;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.AppDom.v5 {
	public class SettingsEditorControl : SettingsEditorControlBase {
		private bool _isFull;
		private bool _noticeBumped;
		private HighlightPanel _optionsPanel;
		
		public SettingsEditorControl() {
			InitializeComponent();
			
			Click += BodyClicked;
			ControlSettingsHost.Click += BodyClicked;
			OptionsHeader.Click += BodyClicked;
			_notImportantBumper.Click += BodyClicked;
			
			DomApplication.OptionsChanged += (o, e) => UpdateColors();
			UpdateColors();
			
			// Controls added to the host later are hooked too, and the recursion also covers their
			// children at the time they are added.
			ControlSettingsHost.ControlAdded += (o, e) => WatchForClicksOnControl(e.Control, NonFocusedControlClicked);
		}
		
		[Browsable(false)]
		public override bool IsSelected {
			get { return base.IsSelected; }
			set {
				base.IsSelected = value;
				// The header's bottom corners are rounded only when the card is not selected, not
				// important and not full.
				OptionsHeader.RoundBottom = !value && !IsImportant && !IsFull;
			}
		}
		
		public string Title {
			get { return OptionsHeader.Header; }
			set { OptionsHeader.Header = value; }
		}
		
		public bool IsImportant {
			// This reads the panel's Visible, which OnLayout also sets from IsFull;
			// Control.Visible also reads false while any parent is hidden.
			get { return _optionsPanel != null && _optionsPanel.Visible; }
			set {
				if(_optionsPanel != null) {
					_optionsPanel.Visible = value;
				} else if(value) {
					// The highlight panel is created the first time the value is true and
					// afterwards only shown or hidden; setting false before then creates nothing.
					_optionsPanel = new HighlightPanel();
					_optionsPanel.IsLight = true;
					_optionsPanel.RoundTop = false;
					
					var panel = new RoundedPanel {
						PanelColor = SystemColors.Window,
						Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom,
						Radius = 4,
					};
					// Insets the inner panel by 4 pixels at the left, right and bottom and 5 at
					// the top, and the anchors keep that inset when the highlight panel is
					// resized.
					panel.SetBounds(4, 5, _optionsPanel.Width - 8, _optionsPanel.Height - 9);
					_optionsPanel.Controls.Add(panel);
					Controls.Add(_optionsPanel);
					_optionsPanel.SendToBack();
					
					_optionsPanel.Click += BodyClicked;
					panel.Click += BodyClicked;
				}
				
				OptionsHeader.RoundBottom = !value;
				
				_notImportantBumper.Visible = !value;
				
				PerformLayout();
			}
		}
		
		[DefaultValue(false)]
		public bool IsFull {
			get { return _isFull; }
			set {
				_isFull = value;
				PerformLayout();
			}
		}
		
		
		protected NoticePanel NoticePanel { get { return _noticePanel; } }
		
		protected override void OnLayout(LayoutEventArgs e) {
			base.OnLayout(e);
			
			// Layout can run before InitializeComponent creates the notice panel, and nothing is
			// placed until then.
			if(_noticePanel == null) return;

			int myHeight = Height;
			
			if(_noticePanel.Visible && Parent != null && !DesignMode) {
				// The notice overlaps the card by 6 pixels: with Height 183 and a 38-pixel notice,
				// the content area is 151 and the notice starts at y 151.
				myHeight -= _noticePanel.Height - 6;
				_noticePanel.SetBounds(0, Height - _noticePanel.Height + 6, Width, _noticePanel.Height);
			}
			
			OptionsHeader.SetBounds(8, 8, Width - 16, 29);
			
			if(_optionsPanel != null) _optionsPanel.Visible = !IsFull;
			
			// In full mode there is no background. Otherwise the host sits 10 pixels in from the
			// sides and bottom of its background, and 12 pixels from the top when important or 16
			// otherwise.
			if(IsFull) {
				ControlSettingsHost.SetBounds(8, 36, Width - 16, myHeight - 44);
				OptionsHeader.RoundBottom = false;
				_notImportantBumper.Visible = false;
			} else if(IsImportant) {
				ControlSettingsHost.SetBounds(18, 48, Width - 36, myHeight - 66);
				_optionsPanel.SetBounds(8, 36, Width - 16, myHeight - 44);
				OptionsHeader.RoundBottom = false;
				_notImportantBumper.Visible = false;
			} else {
				ControlSettingsHost.SetBounds(18, 52, Width - 36, myHeight - 70);
				_notImportantBumper.SetBounds(8, 36, Width - 16, myHeight - 44);
				OptionsHeader.RoundBottom = !IsSelected;
				_notImportantBumper.Visible = true;
			}
		}
		
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			
			WatchForClicksOnNonFocusableControls(Controls, NonFocusedControlClicked);
		}

		protected void WatchForClicksOnNonFocusableControls(Control.ControlCollection controls, EventHandler ClickHandler) {
			foreach(Control child in controls) {
				WatchForClicksOnControl(child, ClickHandler);
			}
		}
		
		private void WatchForClicksOnControl(Control control, EventHandler ClickHandler) {
			if(!control.CanFocus) {
				control.Click += ClickHandler;
			} 
			
			if(control.HasChildren) {
				WatchForClicksOnNonFocusableControls(control.Controls, ClickHandler);
			}
		}
		
		public override void InitializeFrom(IDataChange rootObject, Document document, DocumentEditor editor) {
			base.InitializeFrom(rootObject, document, editor);
			
			UpdateLicenseEditionStatus();
		}
		
		protected virtual string GetLicenseFeatureKey() {
			return null;
		}
		
		private void UpdateLicenseEditionStatus() {
			// The default GetLicenseFeatureKey and GetLicense both return null, so only subclasses
			// that override both ever disable anything.
			string featureKey = GetLicenseFeatureKey();
			// If there's no license key for this feature, we have nothing to do
			if(featureKey == null) return;
			
			var license = GetLicense();
			// Bail if we could not load the license
			if(license == null) return;
			
			// If this feature is enabled, we have nothing to do
			if(license.AreFeaturesEnabled(featureKey)) return;
			
			
			ControlSettingsHost.Enabled = false;
			
			NoticePanel.IsImportant = true;
			NoticePanel.Title = string.Format("Upgrade Required");
			NoticePanel.Text = string.Format("These features are not available in the {0} edition.", license.Type);
			NoticePanel.LearnMorePrompt = "Upgrade";
			// Showing the notice fires NoticePanel_VisibleChanged, which enlarges the control to
			// make room.
			NoticePanel.Visible = true;
		}
		
		protected virtual SecureLicense GetLicense() {
			return null;
		}
		
		void BodyClicked(object sender, EventArgs e) {
			// If we already have the focus internally, don't steal it from the first child
			if(ContainsFocus) return;
			
			// Pick the first focusable control and give it the focus
			var child = ControlSettingsHost.Controls.Cast<Control>().FirstOrDefault(x => x.CanFocus);
			if(child != null) {
				// Focus the control, so it behaves as if the user clicked on it
				child.Focus();
			}
		}
		
		void NonFocusedControlClicked(object sender, EventArgs e) {
			// Raising this control's Click also runs BodyClicked, which the constructor attached
			// to Click, so clicks on passive children end in focusing the first setting control.
			OnClick(e);
		}

		private void UpdateColors() {
			BackColor = IsSelected ? Office2010ColorTable.Colors.ButtonHighlightGradientLight : Color.Empty;

			InfoTip.Color = Office2010ColorTable.Colors.ToolTipGradientDark;
			InfoTip.GradientColor = Office2010ColorTable.Colors.ToolTipGradientLight;
			InfoTip.ForeColor = Office2010ColorTable.Colors.ToolTipForecolor;
			InfoTip.BorderColor = Office2010ColorTable.Colors.ToolTipBorder;
		}

		private void NoticePanel_VisibleChanged(object sender, EventArgs e) {
			if(Parent == null || DesignMode) return;
			
			// _noticeBumped keeps the resize one-for-one. A 38-pixel notice adds 32 to Height once
			// when shown (151 to 183) and removes it once when hidden, and the Parent and
			// DesignMode check matches the one in OnLayout.
			if(_noticePanel.Visible && !_noticeBumped) {
				Height += _noticePanel.Height - 6;
				_noticeBumped = true;
				PerformLayout();
			} else if(!_noticePanel.Visible && _noticeBumped) {
				Height -= _noticePanel.Height - 6;
				_noticeBumped = false;
				PerformLayout();
			}
		}
		
		private void Mapper_DataError(object sender, DataEventArgs e) {
			ShowError(e.Control, e.Error);
		}
		
		#region Dispose, Designer Code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			Mapper.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._noticePanel = new ZaltaVex.AppDom.v5.NoticePanel();
			this.OptionsHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._analyzeRuntime = new Elrora.Shared.SkinnedButton();
			this._notImportantBumper = new Elrora.Shared.RoundedPanel();
			this.ControlSettingsHost = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._noticePanel)).BeginInit();
			this.OptionsHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// Mapper
			// 
			this.Mapper.DataError += new Elrora.Shared.DataHandler(this.Mapper_DataError);
			// 
			// _noticePanel
			// 
			this._noticePanel.BackColor = System.Drawing.Color.Transparent;
			this._noticePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._noticePanel.IsImportant = true;
			this._noticePanel.Location = new System.Drawing.Point(8, 110);
			this._noticePanel.Message = "";
			this._noticePanel.Name = "_noticePanel";
			this._noticePanel.NoticeIcon = global::ZaltaVex.AppDom.v5.Properties.Resources.Help;
			this._noticePanel.Size = new System.Drawing.Size(840, 38);
			this._noticePanel.TabIndex = 14;
			this._noticePanel.Title = "";
			this._noticePanel.Visible = false;
			this._noticePanel.VisibleChanged += new System.EventHandler(this.NoticePanel_VisibleChanged);
			// 
			// OptionsHeader
			// 
			this.OptionsHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.OptionsHeader.Controls.Add(this._analyzeRuntime);
			this.OptionsHeader.Location = new System.Drawing.Point(8, 8);
			this.OptionsHeader.Name = "OptionsHeader";
			this.OptionsHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.OptionsHeader.Radius = 3;
			this.OptionsHeader.Size = new System.Drawing.Size(840, 29);
			this.OptionsHeader.TabIndex = 15;
			// 
			// _analyzeRuntime
			// 
			this._analyzeRuntime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._analyzeRuntime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._analyzeRuntime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
			this._analyzeRuntime.Image = global::ZaltaVex.AppDom.v5.Properties.Resources.Analyze;
			this._analyzeRuntime.Location = new System.Drawing.Point(814, 1);
			this._analyzeRuntime.Name = "_analyzeRuntime";
			this._analyzeRuntime.Size = new System.Drawing.Size(25, 25);
			this._analyzeRuntime.TabIndex = 3;
			this._analyzeRuntime.UseVisualStyleBackColor = true;
			this._analyzeRuntime.Visible = false;
			// 
			// _notImportantBumper
			// 
			this._notImportantBumper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._notImportantBumper.Location = new System.Drawing.Point(8, 36);
			this._notImportantBumper.Name = "_notImportantBumper";
			this._notImportantBumper.Radius = 4;
			this._notImportantBumper.RoundTop = false;
			this._notImportantBumper.Size = new System.Drawing.Size(840, 62);
			this._notImportantBumper.TabIndex = 16;
			// 
			// ControlSettingsHost
			// 
			this.ControlSettingsHost.BackColor = System.Drawing.SystemColors.Window;
			this.ControlSettingsHost.Location = new System.Drawing.Point(16, 44);
			this.ControlSettingsHost.Name = "ControlSettingsHost";
			this.ControlSettingsHost.Size = new System.Drawing.Size(824, 46);
			this.ControlSettingsHost.TabIndex = 17;
			// 
			// SettingsEditorControl
			// 
			this.Controls.Add(this.ControlSettingsHost);
			this.Controls.Add(this.OptionsHeader);
			this.Controls.Add(this._notImportantBumper);
			this.Controls.Add(this._noticePanel);
			this.Name = "SettingsEditorControl";
			this.Size = new System.Drawing.Size(856, 151);
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._noticePanel)).EndInit();
			this.OptionsHeader.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Designer Code
		
		private System.ComponentModel.IContainer components;
		private ZaltaVex.AppDom.v5.NoticePanel _noticePanel;
		protected ZaltaVex.AppDom.v5.HeaderPanel OptionsHeader;
		private Elrora.Shared.SkinnedButton _analyzeRuntime;
		private Elrora.Shared.RoundedPanel _notImportantBumper;
		/// <summary>
		/// Holds the individual setting controls; OnLayout sets its bounds, and the license check
		/// disables it as a whole.
		/// </summary>
		public System.Windows.Forms.Panel ControlSettingsHost;
		#endregion Dispose, Designer Code
	}
}
