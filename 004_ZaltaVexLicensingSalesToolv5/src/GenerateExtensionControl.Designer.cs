using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using System.Drawing;
using Elrora.Shared;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.EldeVan.v5;

namespace ZaltaVex.Licensing.SalesTool.v5
{
   partial class GenerateExtensionControl
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private IContainer components = null;

      private LicenseCodeTextBox _serialNumberText;
      private LimitExtensionControl _extendLimit;
      private CheckBox _threeXRuntimeOption;
      private AppleLabel _limitCodeLabel;
      private AppleLabel _serialNumberLabel;
      private LicenseCodeTextBox _limitCodeText;
      private HeaderPanel panel4;
      private HeaderPanel headerPanel1;
      private RadioButton _exactOption;
      private RadioButton _addOption;
      private OfficeDateTimePicker _expiresPicker;
      private AppleLabel _expiresLabel;
      private CheckBox _reportToLicenseServerOption;            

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
         this._serialNumberText = new LicenseCodeTextBox();
         this._extendLimit = new LimitExtensionControl();
         this._serialNumberLabel = new AppleLabel();
         this._threeXRuntimeOption = new CheckBox();
         this._limitCodeLabel = new AppleLabel();
         this._limitCodeText = new LicenseCodeTextBox();
         this.panel4 = new HeaderPanel();
         this.headerPanel1 = new HeaderPanel();
         this._addOption = new RadioButton();
         this._exactOption = new RadioButton();
         this._expiresLabel = new AppleLabel();
         this._expiresPicker = new OfficeDateTimePicker();
         this._reportToLicenseServerOption = new CheckBox();
         this.Host.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._expiresPicker)).BeginInit();
         this.SuspendLayout();
         // 
         // Host
         // 
         this.Host.Controls.Add(this._expiresPicker);
         this.Host.Controls.Add(this._exactOption);
         this.Host.Controls.Add(this._addOption);
         this.Host.Controls.Add(this.headerPanel1);
         this.Host.Controls.Add(this.panel4);
         this.Host.Controls.Add(this._serialNumberLabel);
         this.Host.Controls.Add(this._reportToLicenseServerOption);
         this.Host.Controls.Add(this._threeXRuntimeOption);
         this.Host.Controls.Add(this._expiresLabel);
         this.Host.Controls.Add(this._limitCodeLabel);
         this.Host.Controls.Add(this._extendLimit);
         this.Host.Controls.Add(this._serialNumberText);
         this.Host.Controls.Add(this._limitCodeText);
         this.Host.Paint += new System.Windows.Forms.PaintEventHandler(this.Host_Paint);
         // 
         // _serialNumberText
         // 
         this._serialNumberText.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                     | AnchorStyles.Right)));
         this._serialNumberText.CharacterSet = null;
         this._serialNumberText.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
         this._serialNumberText.Location = new System.Drawing.Point(146, 56);
         this._serialNumberText.Mask = null;
         this._serialNumberText.Name = "_serialNumberText";
         this._serialNumberText.Prompt = null;
         this._serialNumberText.Size = new System.Drawing.Size(541, 22);
         this._serialNumberText.TabIndex = 1;
         this._serialNumberText.TextChanged += new System.EventHandler(this._control_TextChanged);
         // 
         // _extendLimit
         // 
         this._extendLimit.FilterMessage = "{0} has not been configured to accept initialization from a serial number.";
         this._extendLimit.Location = new System.Drawing.Point(20, 181);
         this._extendLimit.Name = "_extendLimit";
         this._extendLimit.Size = new System.Drawing.Size(279, 53);
         this._extendLimit.TabIndex = 5;
         this._extendLimit.StateUpdated += new System.EventHandler(this._extendLimit_StateUpdated);
         // 
         // _serialNumberLabel
         // 
         this._serialNumberLabel.Location = new System.Drawing.Point(17, 61);
         this._serialNumberLabel.Name = "_serialNumberLabel";
         this._serialNumberLabel.Size = new System.Drawing.Size(96, 15);
         this._serialNumberLabel.TabIndex = 0;
         this._serialNumberLabel.Text = "Serial Number";
         // 
         // _threeXRuntimeOption
         // 
         this._threeXRuntimeOption.AutoSize = true;
         this._threeXRuntimeOption.Location = new System.Drawing.Point(285, 96);
         this._threeXRuntimeOption.Name = "_threeXRuntimeOption";
         this._threeXRuntimeOption.Size = new System.Drawing.Size(146, 18);
         this._threeXRuntimeOption.TabIndex = 4;
         this._threeXRuntimeOption.Text = "ZaltaVex 3.x Runtime";
         this._threeXRuntimeOption.UseVisualStyleBackColor = true;
         this._threeXRuntimeOption.CheckedChanged += new System.EventHandler(this._control_TextChanged);
         // 
         // _limitCodeLabel
         // 
         this._limitCodeLabel.AutoSize = true;
         this._limitCodeLabel.Location = new System.Drawing.Point(17, 97);
         this._limitCodeLabel.Name = "_limitCodeLabel";
         this._limitCodeLabel.Size = new System.Drawing.Size(64, 14);
         this._limitCodeLabel.TabIndex = 2;
         this._limitCodeLabel.Text = "Limit Code";
         this._limitCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _limitCodeText
         // 
         this._limitCodeText.CharacterSet = null;
         this._limitCodeText.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
         this._limitCodeText.Location = new System.Drawing.Point(146, 90);
         this._limitCodeText.Mask = null;
         this._limitCodeText.Name = "_limitCodeText";
         this._limitCodeText.Prompt = null;
         this._limitCodeText.Size = new System.Drawing.Size(131, 22);
         this._limitCodeText.TabIndex = 3;
         this._limitCodeText.TextChanged += new System.EventHandler(this._control_TextChanged);
         // 
         // panel4
         // 
         this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
         this.panel4.Header = "Customer Information";
         this.panel4.IsLight = true;
         this.panel4.Location = new System.Drawing.Point(9, 9);
         this.panel4.Name = "panel4";
         this.panel4.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
         this.panel4.Radius = 3;
         this.panel4.Size = new System.Drawing.Size(689, 29);
         this.panel4.TabIndex = 11;
         // 
         // headerPanel1
         // 
         this.headerPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
         this.headerPanel1.Header = "Extension";
         this.headerPanel1.IsLight = true;
         this.headerPanel1.Location = new System.Drawing.Point(9, 129);
         this.headerPanel1.Name = "headerPanel1";
         this.headerPanel1.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
         this.headerPanel1.Radius = 3;
         this.headerPanel1.Size = new System.Drawing.Size(689, 29);
         this.headerPanel1.TabIndex = 11;
         // 
         // _addOption
         // 
         this._addOption.AutoSize = true;
         this._addOption.Checked = true;
         this._addOption.Location = new System.Drawing.Point(159, 243);
         this._addOption.Name = "_addOption";
         this._addOption.Size = new System.Drawing.Size(140, 18);
         this._addOption.TabIndex = 7;
         this._addOption.TabStop = true;
         this._addOption.Text = "Add to existing value";
         this._addOption.UseVisualStyleBackColor = true;
         this._addOption.CheckedChanged += new System.EventHandler(this._control_TextChanged);
         // 
         // _exactOption
         // 
         this._exactOption.AutoSize = true;
         this._exactOption.Location = new System.Drawing.Point(19, 243);
         this._exactOption.Name = "_exactOption";
         this._exactOption.Size = new System.Drawing.Size(133, 18);
         this._exactOption.TabIndex = 6;
         this._exactOption.Text = "Set the exact value";
         this._exactOption.UseVisualStyleBackColor = true;
         this._exactOption.CheckedChanged += new System.EventHandler(this._control_TextChanged);
         // 
         // _expiresLabel
         // 
         this._expiresLabel.Location = new System.Drawing.Point(364, 181);
         this._expiresLabel.Name = "_expiresLabel";
         this._expiresLabel.Size = new System.Drawing.Size(285, 18);
         this._expiresLabel.TabIndex = 8;
         this._expiresLabel.Text = "The customer must enter the extension before";
         this._expiresLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _expiresPicker
         // 
         this._expiresPicker.InvalidTextBehavior = Infragistics.Win.UltraWinEditors.InvalidTextBehavior.RevertValue;
         this._expiresPicker.Location = new System.Drawing.Point(365, 203);
         this._expiresPicker.Name = "_expiresPicker";
         this._expiresPicker.Size = new System.Drawing.Size(233, 23);
         this._expiresPicker.TabIndex = 9;
         this._expiresPicker.ValueChanged += new System.EventHandler(this._control_TextChanged);
         // 
         // _reportToLicenseServerOption
         // 
         this._reportToLicenseServerOption.AutoSize = true;
         this._reportToLicenseServerOption.Location = new System.Drawing.Point(367, 243);
         this._reportToLicenseServerOption.Name = "_reportToLicenseServerOption";
         this._reportToLicenseServerOption.Size = new System.Drawing.Size(226, 18);
         this._reportToLicenseServerOption.TabIndex = 10;
         this._reportToLicenseServerOption.Text = "Record extension with license server";
         this._reportToLicenseServerOption.UseVisualStyleBackColor = true;
         // 
         // GenerateExtensionControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
         this.Name = "GenerateExtensionControl";
         this.ResultLabel = "Generated Extension Code";
         this.Host.ResumeLayout(false);
         this.Host.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this._expiresPicker)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion     
   }
}
