/*
 * A dialog for editing the custom character set stored in a SerialNumberInfo. Callers should use
 * the constructor that takes a SerialNumberInfo, because OK and Reset read and write _snInfo and
 * the parameterless constructor leaves it null. OK assigns the text box to
 * SerialNumberInfo.CharacterSet and closes the dialog only if that assignment does not throw.
 * Reset reloads the stored value and Default fills in a fixed set, and neither changes _snInfo.
 */
using System;
using Elrora.Shared;
using Elrora.Shared.Skinning;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class CharacterSetEditorForm : BaseDialog
	{
		#region Constructor
		private SerialNumberInfo _snInfo;

		public CharacterSetEditorForm() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this._characterSet.Font = this.GetFont(SizeableFontSize.Body, true);
			this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Character%20Set%20Editor%20Form.html";
		}
		#endregion Constructor
		#region Fields

        private SkinnedPanel _charactersGroup;
        private SizeableLabel _summaryNotice;
        private SkinnedButton _reset;
	    private SizeableLabel _requirementsNotice;
        private System.Windows.Forms.TextBox _characterSet;
        private SkinnedButton _default;
        private System.Windows.Forms.Button _ok;
        private System.Windows.Forms.Button _cancel;

		#endregion Fields

		/// <summary>
		/// Chains to the parameterless constructor first, so the controls exist before the text box
		/// is filled from snInfo.
		/// </summary>
		public CharacterSetEditorForm(SerialNumberInfo snInfo) : this()
		{
			this._snInfo = snInfo;
			this._characterSet.Text = snInfo.CharacterSet;
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CharacterSetEditorForm));
            this._cancel = new System.Windows.Forms.Button();
            this._ok = new System.Windows.Forms.Button();
            this._charactersGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._characterSet = new System.Windows.Forms.TextBox();
            this._default = new Elrora.Shared.SkinnedButton();
            this._reset = new Elrora.Shared.SkinnedButton();
            this._summaryNotice = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._requirementsNotice = new ZaltaVex.AppDom.v5.SizeableLabel();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this._charactersGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._ok);
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Location = new System.Drawing.Point(0, 240);
            this.Footer.Size = new System.Drawing.Size(443, 37);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._requirementsNotice);
            this.Body.Controls.Add(this._summaryNotice);
            this.Body.Controls.Add(this._charactersGroup);
            this.Body.RenderGlass = true;
            this.Body.Size = new System.Drawing.Size(443, 239);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(336, 6);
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
            this._ok.Location = new System.Drawing.Point(230, 6);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "O&K";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _charactersGroup
            // 
            this._charactersGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._charactersGroup.BackColor = System.Drawing.Color.Transparent;
            this._charactersGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._charactersGroup.Controls.Add(this._characterSet);
            this._charactersGroup.Controls.Add(this._default);
            this._charactersGroup.Controls.Add(this._reset);
            this._charactersGroup.Location = new System.Drawing.Point(10, 82);
            this._charactersGroup.Name = "_charactersGroup";
            this._charactersGroup.Size = new System.Drawing.Size(424, 109);
            this._charactersGroup.TabIndex = 0;
            this._charactersGroup.Text = "Custom Characters";
            // 
            // _characterSet
            // 
            this._characterSet.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._characterSet.Location = new System.Drawing.Point(15, 33);
            this._characterSet.Name = "_characterSet";
            this._characterSet.Size = new System.Drawing.Size(390, 22);
            this._characterSet.TabIndex = 0;
            // 
            // _default
            // 
            this._default.Location = new System.Drawing.Point(101, 62);
            this._default.Name = "_default";
            this._default.Size = new System.Drawing.Size(80, 25);
            this._default.TabIndex = 0;
            this._default.Text = "&Default";
            this._default.UseVisualStyleBackColor = true;
            this._default.Click += new System.EventHandler(this._default_Click);
            // 
            // _reset
            // 
            this._reset.Location = new System.Drawing.Point(15, 62);
            this._reset.Name = "_reset";
            this._reset.Size = new System.Drawing.Size(80, 25);
            this._reset.TabIndex = 0;
            this._reset.Text = "&Reset";
            this._reset.UseVisualStyleBackColor = true;
            this._reset.Click += new System.EventHandler(this._reset_Click);
            // 
            // _summaryNotice
            // 
            this._summaryNotice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._summaryNotice.BackColor = System.Drawing.Color.Transparent;
            this._summaryNotice.Location = new System.Drawing.Point(16, 9);
            this._summaryNotice.Name = "_summaryNotice";
            this._summaryNotice.Size = new System.Drawing.Size(408, 64);
            this._summaryNotice.TabIndex = 1;
            this._summaryNotice.Text = resources.GetString("_summaryNotice.Text");
            // 
            // _requirementsNotice
            // 
            this._requirementsNotice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._requirementsNotice.BackColor = System.Drawing.Color.Transparent;
            this._requirementsNotice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(109)))), ((int)(((byte)(114)))));
            this._requirementsNotice.Light = true;
            this._requirementsNotice.Location = new System.Drawing.Point(16, 196);
            this._requirementsNotice.Name = "_requirementsNotice";
            this._requirementsNotice.Size = new System.Drawing.Size(407, 43);
            this._requirementsNotice.TabIndex = 5;
            this._requirementsNotice.Text = "The custom character set can contain only numbers and uppercase ASCII letters, no whitespace and each character may appear only once.\r\n";
            // 
            // CharacterSetEditorForm
            // 
            this.AcceptButton = this._ok;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(443, 277);
            this.Name = "CharacterSetEditorForm";
            this.Text = "Character Set Editor";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this._charactersGroup.ResumeLayout(false);
            this._charactersGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

		#region Event handlers - Private

		private void _ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from this setter is caught below and shown next to the text box.
				this._snInfo.CharacterSet = this._characterSet.Text;
			}
			catch (Exception exception)
			{
				this.ShowError(this._characterSet, exception);
				return;
			}
			// The OK button has no DialogResult of its own, so the dialog closes only on this path
			// and a rejected set keeps it open for correction.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void _reset_Click(object sender, EventArgs e)
		{
			// Discards edits by reloading from _snInfo, which only changes when OK succeeds.
			this._characterSet.Text = this._snInfo.CharacterSet;
		}

		private void _default_Click(object sender, EventArgs e)
		{
			this._characterSet.Text = "U9VWT2FG3Q7RS0AC1DEYMNX6P8HJ4KL5";
		}
		#endregion Event handlers - Private
	}
}
