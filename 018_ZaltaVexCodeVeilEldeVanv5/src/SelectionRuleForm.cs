using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Elrora.Shared;
using Elrora.Shared.Controls;
using Elrora.Shared.Skinning;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.v5.Controls;
using ZaltaVex.CodeVeil.Core.v5;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
	public class SelectionRuleForm : BaseDialog
	{
		internal System.Windows.Forms.Button OkButton;
		internal SkinnedPanel ScopePanel;
		internal ObjectMapper Mapper;
		internal System.Windows.Forms.TextBox ExcludeBox;
		internal System.Windows.Forms.TextBox IncludeBox;
		internal System.Windows.Forms.CheckBox MatchCheckBox;
		internal SkinnedButton PrivateVisibilityButton;
		internal SkinnedButton ProtectedVisibilityButton;
		internal SkinnedButton AllVisibilityButton;
		internal System.Windows.Forms.Panel ExcludePanel;
		internal System.Windows.Forms.Panel IncludePanel;
		internal EnumEditor ObjectTypesEditor;
		internal EnumEditor VisibilitiesEditor;
		internal SkinnedButton AllObjectTypesButton;
		internal SkinnedButton NoObjectTypesButton;
		internal OfficeInheritedTriStateCheckBox InheritedCheckBox;
		internal SizeableLabel ExcludeLabel;
		internal SizeableLabel ObjectTypesLabel;
		internal SizeableLabel VisibilitiesLabel;
		internal SizeableLabel HintLabel;
		internal System.Windows.Forms.Button CloseButton;

		public SelectionRuleForm ()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			HelpTopic = IntegrityGuard.FeedSlotBf.aoi.Invoke(623);
			// The designer sets Cancel here; None keeps the dialog open until CancelButton_Click
			// confirms that unsaved edits may be dropped.
			CloseButton.DialogResult = DialogResult.None;
			InheritedCheckBox.Font = GetFont(SizeableFontSize.Normal, false, true);
			IncludeBox.Font = GetFont(SizeableFontSize.Normal, true, false);
			
			// Only these five values are offered as checkboxes; the All and None buttons set the
			// combined values directly.
			ObjectTypesEditor.SetValues(new object[]{RuleObjectTypes.Assemblies, RuleObjectTypes.Namespaces, RuleObjectTypes.Members, RuleObjectTypes.Arguments, RuleObjectTypes.GenericParameters});
			VisibilitiesEditor.SetValues(new object[]{RuleVisibilities.Public, RuleVisibilities.Protected, RuleVisibilities.ProtectedInternal, RuleVisibilities.Assembly, RuleVisibilities.Private});

			ExcludeLabel.Font = GetFont(SizeableFontSize.Small, false, false);
			InheritedCheckBox.Font = GetFont(SizeableFontSize.Small, false, false);
			ObjectTypesLabel.Font = GetFont(SizeableFontSize.Small, false, false);
			VisibilitiesLabel.Font = GetFont(SizeableFontSize.Small, false, false);
			HintLabel.Font = GetFont(SizeableFontSize.Small, false, false);
		}

		private void InitializeComponent()
		{
			ObjectMapper.MapInfo includeMapInfo = new ObjectMapper.MapInfo();
			PowerTip.PowerTipInfo includeTip = new PowerTip.PowerTipInfo();
			ObjectMapper.MapInfo excludeMapInfo = new ObjectMapper.MapInfo();
			PowerTip.PowerTipInfo excludeTip = new PowerTip.PowerTipInfo();
			PowerTip.PowerTipInfo privateVisibilityTip = new PowerTip.PowerTipInfo();
			PowerTip.PowerTipInfo protectedVisibilityTip = new PowerTip.PowerTipInfo();
			PowerTip.PowerTipInfo allVisibilityTip = new PowerTip.PowerTipInfo();
			PowerTip.PowerTipInfo allObjectTypesTip = new PowerTip.PowerTipInfo();
			PowerTip.PowerTipInfo noObjectTypesTip = new PowerTip.PowerTipInfo();
			ObjectMapper.MapInfo inheritedMapInfo = new ObjectMapper.MapInfo();
			PowerTip.PowerTipInfo inheritedTip = new PowerTip.PowerTipInfo();
			ObjectMapper.MapInfo matchMapInfo = new ObjectMapper.MapInfo();
			ObjectMapper.MapInfo objectTypesMapInfo = new ObjectMapper.MapInfo();
			ObjectMapper.MapInfo visibilitiesMapInfo = new ObjectMapper.MapInfo();
			this.IncludeBox = new System.Windows.Forms.TextBox();
			this.ExcludeBox = new System.Windows.Forms.TextBox();
			this.PrivateVisibilityButton = new SkinnedButton();
			this.ProtectedVisibilityButton = new SkinnedButton();
			this.AllVisibilityButton = new SkinnedButton();
			this.AllObjectTypesButton = new SkinnedButton();
			this.NoObjectTypesButton = new SkinnedButton();
			this.InheritedCheckBox = new OfficeInheritedTriStateCheckBox();
			this.MatchCheckBox = new System.Windows.Forms.CheckBox();
			this.ObjectTypesEditor = new EnumEditor();
			this.VisibilitiesEditor = new EnumEditor();
			this.CloseButton = new System.Windows.Forms.Button();
			this.OkButton = new System.Windows.Forms.Button();
			this.ScopePanel = new SkinnedPanel();
			this.IncludePanel = new System.Windows.Forms.Panel();
			this.HintLabel = new SizeableLabel();
			this.Mapper = new ObjectMapper();
			this.ExcludePanel = new System.Windows.Forms.Panel();
			this.ExcludeLabel = new SizeableLabel();
			this.ObjectTypesLabel = new SizeableLabel();
			this.VisibilitiesLabel = new SizeableLabel();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			this.ScopePanel.SuspendLayout();
			this.IncludePanel.SuspendLayout();
			this.ExcludePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this.OkButton);
			this.Footer.Controls.Add(this.CloseButton);
			this.Footer.Location = new System.Drawing.Point(0, 410);
			this.Footer.Size = new System.Drawing.Size(462, 37);
			this.Footer.Controls.SetChildIndex(this.CloseButton, 0);
			this.Footer.Controls.SetChildIndex(this.OkButton, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this.VisibilitiesEditor);
			this.Body.Controls.Add(this.PrivateVisibilityButton);
			this.Body.Controls.Add(this.ObjectTypesEditor);
			this.Body.Controls.Add(this.ProtectedVisibilityButton);
			this.Body.Controls.Add(this.AllObjectTypesButton);
			this.Body.Controls.Add(this.AllVisibilityButton);
			this.Body.Controls.Add(this.InheritedCheckBox);
			this.Body.Controls.Add(this.NoObjectTypesButton);
			this.Body.Controls.Add(this.ExcludePanel);
			this.Body.Controls.Add(this.ScopePanel);
			this.Body.Controls.Add(this.VisibilitiesLabel);
			this.Body.Controls.Add(this.ObjectTypesLabel);
			this.Body.Controls.Add(this.ExcludeLabel);
			this.Body.Location = new System.Drawing.Point(0, 65);
			this.Body.Size = new System.Drawing.Size(462, 345);
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Size = new System.Drawing.Size(462, 64);
			// 
			// IncludeBox
			// 
			this.IncludeBox.BackColor = System.Drawing.SystemColors.Window;
			this.IncludeBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.IncludeBox.Location = new System.Drawing.Point(0, 0);
			this.IncludeBox.Multiline = true;
			this.IncludeBox.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(624);
			includeMapInfo.Property = IntegrityGuard.FeedSlotBf.aoi.Invoke(295);
			this.Mapper.SetMapInfo(this.IncludeBox, includeMapInfo);
			includeTip.Control = this.IncludeBox;
			includeTip.HelpTopic = null;
			includeTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(625);
			this.InfoTip.SetPowerTip(this.IncludeBox, includeTip);
			this.IncludeBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.IncludeBox.Size = new System.Drawing.Size(419, 40);
			this.IncludeBox.TabIndex = 0;
			// 
			// ExcludeBox
			// 
			this.ExcludeBox.BackColor = System.Drawing.SystemColors.Window;
			this.ExcludeBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ExcludeBox.Location = new System.Drawing.Point(0, 0);
			this.ExcludeBox.Multiline = true;
			this.ExcludeBox.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(626);
			excludeMapInfo.Property = IntegrityGuard.FeedSlotBf.aoi.Invoke(627);
			this.Mapper.SetMapInfo(this.ExcludeBox, excludeMapInfo);
			excludeTip.Control = this.ExcludeBox;
			excludeTip.HelpTopic = null;
			excludeTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(628);
			this.InfoTip.SetPowerTip(this.ExcludeBox, excludeTip);
			this.ExcludeBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.ExcludeBox.Size = new System.Drawing.Size(433, 53);
			this.ExcludeBox.TabIndex = 0;
			// 
			// PrivateVisibilityButton
			// 
			this.PrivateVisibilityButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PrivateVisibilityButton.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.PrivateVisibilityButton.Location = new System.Drawing.Point(395, 214);
			this.PrivateVisibilityButton.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(629);
			privateVisibilityTip.Control = this.PrivateVisibilityButton;
			privateVisibilityTip.HelpTopic = null;
			privateVisibilityTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(630);
			this.InfoTip.SetPowerTip(this.PrivateVisibilityButton, privateVisibilityTip);
			this.PrivateVisibilityButton.Size = new System.Drawing.Size(58, 27);
			this.PrivateVisibilityButton.TabIndex = 16;
			this.PrivateVisibilityButton.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(631);
			this.PrivateVisibilityButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PrivateVisibilityButton.UseVisualStyleBackColor = true;
			this.PrivateVisibilityButton.Click += new System.EventHandler(this.btnVisAddPrivate_Click);
			// 
			// ProtectedVisibilityButton
			// 
			this.ProtectedVisibilityButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ProtectedVisibilityButton.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.ProtectedVisibilityButton.Location = new System.Drawing.Point(395, 187);
			this.ProtectedVisibilityButton.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(632);
			protectedVisibilityTip.Control = this.ProtectedVisibilityButton;
			protectedVisibilityTip.HelpTopic = null;
			protectedVisibilityTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(633);
			this.InfoTip.SetPowerTip(this.ProtectedVisibilityButton, protectedVisibilityTip);
			this.ProtectedVisibilityButton.Size = new System.Drawing.Size(58, 27);
			this.ProtectedVisibilityButton.TabIndex = 16;
			this.ProtectedVisibilityButton.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(634);
			this.ProtectedVisibilityButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ProtectedVisibilityButton.UseVisualStyleBackColor = true;
			this.ProtectedVisibilityButton.Click += new System.EventHandler(this.btnVisAddAccessible_Click);
			// 
			// AllVisibilityButton
			// 
			this.AllVisibilityButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.AllVisibilityButton.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.AllVisibilityButton.Location = new System.Drawing.Point(395, 160);
			this.AllVisibilityButton.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(635);
			allVisibilityTip.Control = this.AllVisibilityButton;
			allVisibilityTip.HelpTopic = null;
			allVisibilityTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(636);
			this.InfoTip.SetPowerTip(this.AllVisibilityButton, allVisibilityTip);
			this.AllVisibilityButton.Size = new System.Drawing.Size(58, 27);
			this.AllVisibilityButton.TabIndex = 16;
			this.AllVisibilityButton.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(637);
			this.AllVisibilityButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AllVisibilityButton.UseVisualStyleBackColor = true;
			this.AllVisibilityButton.Click += new System.EventHandler(this.btnVisAddAll_Click);
			// 
			// AllObjectTypesButton
			// 
			this.AllObjectTypesButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.AllObjectTypesButton.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.AllObjectTypesButton.Location = new System.Drawing.Point(160, 159);
			this.AllObjectTypesButton.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(638);
			allObjectTypesTip.Control = this.AllObjectTypesButton;
			allObjectTypesTip.HelpTopic = null;
			allObjectTypesTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(639);
			this.InfoTip.SetPowerTip(this.AllObjectTypesButton, allObjectTypesTip);
			this.AllObjectTypesButton.Size = new System.Drawing.Size(58, 27);
			this.AllObjectTypesButton.TabIndex = 16;
			this.AllObjectTypesButton.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(640);
			this.AllObjectTypesButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AllObjectTypesButton.UseVisualStyleBackColor = true;
			this.AllObjectTypesButton.Click += new System.EventHandler(this.btnItemsAddAll_Click);
			// 
			// NoObjectTypesButton
			// 
			this.NoObjectTypesButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.NoObjectTypesButton.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			this.NoObjectTypesButton.Location = new System.Drawing.Point(160, 184);
			this.NoObjectTypesButton.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(641);
			noObjectTypesTip.Control = this.NoObjectTypesButton;
			noObjectTypesTip.HelpTopic = null;
			noObjectTypesTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(642);
			this.InfoTip.SetPowerTip(this.NoObjectTypesButton, noObjectTypesTip);
			this.NoObjectTypesButton.Size = new System.Drawing.Size(58, 27);
			this.NoObjectTypesButton.TabIndex = 16;
			this.NoObjectTypesButton.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(643);
			this.NoObjectTypesButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NoObjectTypesButton.UseVisualStyleBackColor = true;
			this.NoObjectTypesButton.Click += new System.EventHandler(this.btnItemsAddNone_Click);
			// 
			// InheritedCheckBox
			// 
			this.InheritedCheckBox.AutoSize = true;
			this.InheritedCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.InheritedCheckBox.Location = new System.Drawing.Point(17, 20);
			this.InheritedCheckBox.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(258);
			inheritedMapInfo.Property = IntegrityGuard.FeedSlotBf.aoi.Invoke(250);
			this.Mapper.SetMapInfo(this.InheritedCheckBox, inheritedMapInfo);
			inheritedTip.Control = this.InheritedCheckBox;
			inheritedTip.HelpTopic = null;
			inheritedTip.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(644);
			this.InfoTip.SetPowerTip(this.InheritedCheckBox, inheritedTip);
			this.InheritedCheckBox.Size = new System.Drawing.Size(157, 15);
			this.InheritedCheckBox.TabIndex = 0;
			this.InheritedCheckBox.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(645);
			this.InheritedCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MatchCheckBox
			// 
			this.MatchCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.MatchCheckBox.AutoSize = true;
			this.MatchCheckBox.Location = new System.Drawing.Point(246, 13);
			this.MatchCheckBox.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(646);
			matchMapInfo.ControlProperty = IntegrityGuard.FeedSlotBf.aoi.Invoke(322);
			matchMapInfo.Property = IntegrityGuard.FeedSlotBf.aoi.Invoke(647);
			this.Mapper.SetMapInfo(this.MatchCheckBox, matchMapInfo);
			this.MatchCheckBox.Size = new System.Drawing.Size(189, 19);
			this.MatchCheckBox.TabIndex = 1;
			this.MatchCheckBox.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(648);
			this.MatchCheckBox.UseVisualStyleBackColor = true;
			// 
			// ObjectTypesEditor
			// 
			this.ObjectTypesEditor.CheckBoxes = true;
			this.ObjectTypesEditor.EnumType = null;
			this.ObjectTypesEditor.Flags = true;
			this.ObjectTypesEditor.IntegralHeight = false;
			this.ObjectTypesEditor.Location = new System.Drawing.Point(15, 164);
			this.ObjectTypesEditor.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(649);
			objectTypesMapInfo.ControlProperty = IntegrityGuard.FeedSlotBf.aoi.Invoke(650);
			objectTypesMapInfo.Property = IntegrityGuard.FeedSlotBf.aoi.Invoke(651);
			this.Mapper.SetMapInfo(this.ObjectTypesEditor, objectTypesMapInfo);
			this.ObjectTypesEditor.Size = new System.Drawing.Size(145, 72);
			this.ObjectTypesEditor.TabIndex = 0;
			this.ObjectTypesEditor.Value = null;
			// 
			// VisibilitiesEditor
			// 
			this.VisibilitiesEditor.CheckBoxes = true;
			this.VisibilitiesEditor.EnumType = null;
			this.VisibilitiesEditor.Flags = true;
			this.VisibilitiesEditor.IntegralHeight = false;
			this.VisibilitiesEditor.Location = new System.Drawing.Point(224, 164);
			this.VisibilitiesEditor.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(652);
			visibilitiesMapInfo.ControlProperty = IntegrityGuard.FeedSlotBf.aoi.Invoke(650);
			visibilitiesMapInfo.Property = IntegrityGuard.FeedSlotBf.aoi.Invoke(653);
			this.Mapper.SetMapInfo(this.VisibilitiesEditor, visibilitiesMapInfo);
			this.VisibilitiesEditor.Size = new System.Drawing.Size(171, 72);
			this.VisibilitiesEditor.TabIndex = 0;
			this.VisibilitiesEditor.Value = null;
			// 
			// CloseButton
			// 
			this.CloseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CloseButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CloseButton.Location = new System.Drawing.Point(355, 6);
			this.CloseButton.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(188);
			this.CloseButton.Size = new System.Drawing.Size(100, 25);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(189);
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// OkButton
			// 
			this.OkButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OkButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.OkButton.Location = new System.Drawing.Point(249, 6);
			this.OkButton.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(190);
			this.OkButton.Size = new System.Drawing.Size(100, 25);
			this.OkButton.TabIndex = 0;
			this.OkButton.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(191);
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// ScopePanel
			// 
			this.ScopePanel.BackColor = System.Drawing.Color.Transparent;
			this.ScopePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ScopePanel.Controls.Add(this.IncludePanel);
			this.ScopePanel.Controls.Add(this.MatchCheckBox);
			this.ScopePanel.Controls.Add(this.HintLabel);
			this.ScopePanel.Location = new System.Drawing.Point(8, 45);
			this.ScopePanel.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(654);
			this.ScopePanel.Size = new System.Drawing.Size(449, 95);
			this.ScopePanel.TabIndex = 0;
			// 
			// IncludePanel
			// 
			this.IncludePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.IncludePanel.BackColor = System.Drawing.SystemColors.Window;
			this.IncludePanel.Controls.Add(this.IncludeBox);
			this.IncludePanel.Location = new System.Drawing.Point(15, 33);
			this.IncludePanel.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(655);
			this.IncludePanel.Size = new System.Drawing.Size(419, 40);
			this.IncludePanel.TabIndex = 2;
			// 
			// HintLabel
			// 
			this.HintLabel.AutoSize = true;
			this.HintLabel.BackColor = System.Drawing.Color.Transparent;
			this.HintLabel.ForeColor = System.Drawing.Color.White;
			this.HintLabel.Location = new System.Drawing.Point(12, 11);
			this.HintLabel.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(656);
			this.HintLabel.Size = new System.Drawing.Size(41, 13);
			this.HintLabel.TabIndex = 1;
			this.HintLabel.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(295);
			// 
			// Mapper
			// 
			this.Mapper.Object = null;
			this.Mapper.ObjectType = typeof(SelectionRule);
			this.Mapper.DataLoad += new Elrora.Shared.DataHandler(this.mapper_DataLoad);
			this.Mapper.DataSave += new Elrora.Shared.DataHandler(this.mapper_DataSave);
			// 
			// ExcludePanel
			// 
			this.ExcludePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ExcludePanel.BackColor = System.Drawing.SystemColors.Window;
			this.ExcludePanel.Controls.Add(this.ExcludeBox);
			this.ExcludePanel.Location = new System.Drawing.Point(15, 274);
			this.ExcludePanel.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(657);
			this.ExcludePanel.Size = new System.Drawing.Size(433, 53);
			this.ExcludePanel.TabIndex = 1;
			// 
			// ExcludeLabel
			// 
			this.ExcludeLabel.AutoSize = true;
			this.ExcludeLabel.BackColor = System.Drawing.Color.Transparent;
			this.ExcludeLabel.ForeColor = System.Drawing.Color.FromArgb(105, 109, 114);
			this.ExcludeLabel.Italic = true;
			this.ExcludeLabel.Location = new System.Drawing.Point(12, 256);
			this.ExcludeLabel.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(658);
			this.ExcludeLabel.Size = new System.Drawing.Size(65, 14);
			this.ExcludeLabel.TabIndex = 1;
			this.ExcludeLabel.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(627);
			// 
			// ObjectTypesLabel
			// 
			this.ObjectTypesLabel.AutoSize = true;
			this.ObjectTypesLabel.BackColor = System.Drawing.Color.Transparent;
			this.ObjectTypesLabel.Location = new System.Drawing.Point(12, 147);
			this.ObjectTypesLabel.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(659);
			this.ObjectTypesLabel.Size = new System.Drawing.Size(81, 14);
			this.ObjectTypesLabel.TabIndex = 1;
			this.ObjectTypesLabel.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(660);
			// 
			// VisibilitiesLabel
			// 
			this.VisibilitiesLabel.AutoSize = true;
			this.VisibilitiesLabel.BackColor = System.Drawing.Color.Transparent;
			this.VisibilitiesLabel.Location = new System.Drawing.Point(221, 147);
			this.VisibilitiesLabel.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(661);
			this.VisibilitiesLabel.Size = new System.Drawing.Size(48, 14);
			this.VisibilitiesLabel.TabIndex = 1;
			this.VisibilitiesLabel.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(653);
			// 
			// SelectionRuleForm
			// 
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(462, 447);
			this.Name = IntegrityGuard.FeedSlotBf.aoi.Invoke(662);
			this.SubTitle = IntegrityGuard.FeedSlotBf.aoi.Invoke(663);
			this.Text = IntegrityGuard.FeedSlotBf.aoi.Invoke(664);
			this.Title = IntegrityGuard.FeedSlotBf.aoi.Invoke(664);
			this.Footer.ResumeLayout(false);
			this.Body.ResumeLayout(false);
			this.Body.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			this.ScopePanel.ResumeLayout(false);
			this.ScopePanel.PerformLayout();
			this.IncludePanel.ResumeLayout(false);
			this.IncludePanel.PerformLayout();
			this.ExcludePanel.ResumeLayout(false);
			this.ExcludePanel.PerformLayout();
			this.ResumeLayout(false);
		}

		public SelectionRule Rule
		{ 
			get {return Mapper.Object as SelectionRule;}
			set 
			{
				Mapper.Object = value;
				if (value != null)
				{
					// Any later change to the rule, including one made by the preset buttons,
					// marks the dialog dirty.
					value.PropertyChanged += new DataChangeEventHandler(DataHandler);
					// Copies the new rule's values into the mapped controls. A null rule leaves
					// them as they are.
					Mapper.UpdateComponent();
				}
			}
		}

		private void DataHandler(object sender, DataChangeEventArgs e)
		{
			IsDirty = true;
		}

		private void OKButton_Click (object sender, System.EventArgs e)
		{
			// Cleared before closing so accepted edits are not treated as unsaved changes.
			IsDirty = false;
			DialogResult = DialogResult.OK;
		}

		private void CancelButton_Click (object sender, System.EventArgs e)
		{
			if (ConfirmLoseChanges())
			{
				Mapper.EditState = MapEditState.None;
				IsDirty=false;
				DialogResult = DialogResult.Cancel;
			}
		}

		private void mapper_DataLoad(object sender, DataEventArgs e)
		{
			// A bool property shown in an int control: true becomes 0, false becomes 1.
			if (e.Value is bool && e.Type == typeof(int))
				e.ControlValue =  ((bool)e.Value) ? 0 : 1;
		}

		private void mapper_DataSave(object sender, DataEventArgs e)
		{
			// The reverse of mapper_DataLoad: 0 becomes true, and any other int becomes false.
			if (e.Type == typeof(bool) && e.Value is int)
				e.ControlValue =  ((int)e.Value == 0);
		}

		/// <summary>
		/// Each preset replaces the whole value rather than adding to it. Rule must be set before
		/// any of them is clicked.
		/// </summary>
		private void btnVisAddAll_Click(object sender, System.EventArgs e)
		{
			Rule.Visibilities = RuleVisibilities.All;
		}
		
		private void btnVisAddAccessible_Click(object sender, System.EventArgs e)
		{
			Rule.Visibilities = RuleVisibilities.Public | RuleVisibilities.Protected | RuleVisibilities.ProtectedInternal;
		}
				
		private void btnVisAddPrivate_Click(object sender, System.EventArgs e)
		{
			Rule.Visibilities = RuleVisibilities.Assembly | RuleVisibilities.Private;
		}

		private void btnItemsAddAll_Click(object sender, System.EventArgs e)
		{
			Rule.ItemTypes = RuleObjectTypes.All;
		}

		private void btnItemsAddNone_Click(object sender, System.EventArgs e)
		{
			Rule.ItemTypes = RuleObjectTypes.None;
		}

	}
}
