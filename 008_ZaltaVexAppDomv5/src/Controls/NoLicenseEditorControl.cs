/*
 * A placeholder editor shown when a component is not licensed, with a title, an icon, a message,
 * and Register and Purchase buttons. Handlers passed to the constructor are attached to the
 * Register and Purchase events, and the button clicks raise those events with this control as
 * sender. On load, Register is disabled and Purchase hidden when no handler is attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elrora.Shared;
using Elrora.Shared.Controls;
using Elrora.Shared.Skinning;

namespace ZaltaVex.AppDom.v5.Controls
{
    public class NoLicenseEditorControl : BaseEditorControl
    {
        public event EventHandler Register;
        public event EventHandler Purchase;

        private SkinnedPanel skinnedPanel1;
        private ShadowLabel _assemblyDescription;
        private Button _register;
        private Button _purchase;
        private PictureBox _errorIcon;
        private ShadowLabel _noLicenseTitle;

        /// <summary>
        /// Either handler may be null; the matching button is then disabled or hidden in OnLoad.
        /// </summary>
        public NoLicenseEditorControl(EventHandler register, EventHandler purchase)
        {
            if (register != null)
                Register += register;
            if (purchase != null)
                Purchase += purchase;

            InitializeComponent();

            _noLicenseTitle.Font = new Font(Font.FontFamily, 11.0f, FontStyle.Bold);

            _errorIcon.Image = Icons.GetIconAt(CommonIconIndex.DeployMeError_32, 32);


        }

        private void InitializeComponent()
        {
            this.skinnedPanel1 = new Elrora.Shared.Skinning.SkinnedPanel();
            this._errorIcon = new System.Windows.Forms.PictureBox();
            this._purchase = new System.Windows.Forms.Button();
            this._register = new System.Windows.Forms.Button();
            this._assemblyDescription = new Elrora.Shared.ShadowLabel();
            this._noLicenseTitle = new Elrora.Shared.ShadowLabel();
            this.skinnedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorIcon)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            // 
            // skinnedPanel1
            // 
            this.skinnedPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.skinnedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.skinnedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.skinnedPanel1.Controls.Add(this._errorIcon);
            this.skinnedPanel1.Controls.Add(this._purchase);
            this.skinnedPanel1.Controls.Add(this._register);
            this.skinnedPanel1.Controls.Add(this._assemblyDescription);
            this.skinnedPanel1.Controls.Add(this._noLicenseTitle);
            this.skinnedPanel1.Location = new System.Drawing.Point(11, 19);
            this.skinnedPanel1.Name = "skinnedPanel1";
            this.skinnedPanel1.Size = new System.Drawing.Size(845, 136);
            this.skinnedPanel1.TabIndex = 15;
            // 
            // _errorIcon
            // 
            this._errorIcon.Location = new System.Drawing.Point(19, 14);
            this._errorIcon.Name = "_errorIcon";
            this._errorIcon.Size = new System.Drawing.Size(32, 32);
            this._errorIcon.TabIndex = 3;
            this._errorIcon.TabStop = false;
            // 
            // _purchase
            // 
            this._purchase.Location = new System.Drawing.Point(121, 84);
            this._purchase.Name = "_purchase";
            this._purchase.Size = new System.Drawing.Size(96, 26);
            this._purchase.TabIndex = 2;
            this._purchase.Text = "&Purchase";
            this._purchase.UseVisualStyleBackColor = true;
            this._purchase.Click += new System.EventHandler(this._purchase_Click);
            // 
            // _register
            // 
            this._register.Location = new System.Drawing.Point(19, 84);
            this._register.Name = "_register";
            this._register.Size = new System.Drawing.Size(96, 26);
            this._register.TabIndex = 2;
            this._register.Text = "&Register";
            this._register.UseVisualStyleBackColor = true;
            this._register.Click += new System.EventHandler(this._register_Click);
            // 
            // _assemblyDescription
            // 
            this._assemblyDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._assemblyDescription.AutoSize = true;
            this._assemblyDescription.BackColor = System.Drawing.Color.Transparent;
            this._assemblyDescription.Location = new System.Drawing.Point(22, 59);
            this._assemblyDescription.Name = "_assemblyDescription";
            this._assemblyDescription.Size = new System.Drawing.Size(235, 15);
            this._assemblyDescription.TabIndex = 1;
            this._assemblyDescription.Text = "You are not licensed to use this component.";
            // 
            // _noLicenseTitle
            // 
            this._noLicenseTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._noLicenseTitle.AutoSize = true;
            this._noLicenseTitle.BackColor = System.Drawing.Color.Transparent;
            this._noLicenseTitle.Location = new System.Drawing.Point(57, 21);
            this._noLicenseTitle.Name = "_noLicenseTitle";
            this._noLicenseTitle.Size = new System.Drawing.Size(59, 15);
            this._noLicenseTitle.TabIndex = 0;
            this._noLicenseTitle.Text = "No License";
            // 
            // NoLicenseEditorControl
            // 
            this.Controls.Add(this.skinnedPanel1);
            this.Name = "NoLicenseEditorControl";
            this.Size = new System.Drawing.Size(867, 150);
            this.skinnedPanel1.ResumeLayout(false);
            this.skinnedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorIcon)).EndInit();
            this.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();

        }

        private void _register_Click(object sender, EventArgs e)
        {
            if ( Register != null )
                Register(this, e);
        }

        private void _purchase_Click(object sender, EventArgs e)
        {
            if ( Purchase != null )
                 Purchase(this, e);
        }

        /// <summary>
        /// The button states are decided at load time, so handlers added after loading do not
        /// change them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _register.Enabled = Register != null;
            _purchase.Visible = Purchase != null;
        }
    }
}
