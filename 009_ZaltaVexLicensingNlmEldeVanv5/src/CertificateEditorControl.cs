/*
 * Shows the certificate of an INetworkLimit in four value labels beside bold headers, and lets the
 * user load a certificate from a file or swap in one from a factory. Both the Browse and Reset
 * handlers call SetCertificate on Limit and then UpdateLabels, which fills or clears the labels.
 * The limit comes from the constructor or the Limit property.
 */
#pragma warning disable 1591
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.Nlm.EldeVan.v5 {
	
	
	public class CertificateEditorControl : System.Windows.Forms.UserControl {
		internal System.ComponentModel.IContainer Components;
		internal System.Windows.Forms.Label NameHeaderLabel;
		internal System.Windows.Forms.Label NameValueLabel;
		internal System.Windows.Forms.Label ExpiryHeaderLabel;
		internal System.Windows.Forms.Label ExpiryValueLabel;
		internal System.Windows.Forms.Label CountHeaderLabel;
		internal System.Windows.Forms.Label CountValueLabel;
		internal System.Windows.Forms.Label ProductHeaderLabel;
		internal System.Windows.Forms.Label ProductValueLabel;
		internal ZaltaVex.AppDom.v5.HighlightPanel DetailsPanel;
		internal Elrora.Shared.SkinnedButton BrowseButton;
		internal Elrora.Shared.SkinnedButton ResetButton;
		internal Elrora.Shared.SkinnedButton CloseButton;
		/// <summary>
		/// Backs Limit; the Browse and Reset handlers dereference it without a null check, so it
		/// must be set before those buttons are used.
		/// </summary>
		internal ZaltaVex.Licensing.Nlm.v5.INetworkLimit CurrentLimit;
		
		public CertificateEditorControl() {
			this.InitializeComponent();
		}

		public CertificateEditorControl(ZaltaVex.Licensing.Nlm.v5.INetworkLimit limit) : this() {
			this.CurrentLimit = limit;
			// Labels are filled only when a certificate exists; otherwise they keep the empty text
			// set by InitializeComponent.
			if ((limit != null) && (limit.Certificate != null)) {
				this.UpdateLabels();
			}
		}
		
		public ZaltaVex.Licensing.Nlm.v5.INetworkLimit Limit {
			get {
				return this.CurrentLimit;
			}
			// Setting does not call UpdateLabels, so the labels keep showing the previous
			// certificate until a handler refreshes them.
			set {
				CurrentLimit = value;
			}
		}
		
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			// Built once the handle exists, so it derives from the control's Font at that moment;
			// the other three headers share this one Font instance.
			this.NameHeaderLabel.Font = new System.Drawing.Font(this.Font, FontStyle.Bold);
			this.ExpiryHeaderLabel.Font = this.NameHeaderLabel.Font;
			this.CountHeaderLabel.Font = this.NameHeaderLabel.Font;
			this.ProductHeaderLabel.Font = this.NameHeaderLabel.Font;
		}
		
		private void CloseButton_Click(object sender, EventArgs System) {
			Bindings.ActionBindings.ot.Invoke(Strings.Msg.NetLimitText, false);
		}
		
		private void BrowseButton_Click(object sender, EventArgs System) {
			var d = new OpenFileDialog();
			try {
				d.Title = Strings.Msg.SelectNetLicenseTitle;
				if (d.ShowDialog(this) != DialogResult.OK) {
					return;
				}
				// A failed load or SetCertificate skips UpdateLabels, so the labels keep their old
				// values and the exception goes to pt.
				try {
					var certificate = new ZaltaVex.Licensing.Nlm.v5.NetworkLicenseCertificate(d.FileName);
					this.Limit.SetCertificate(certificate);
					UpdateLabels();
				} catch (Exception ex) {
					Bindings.ErrorBindings.pt.Invoke(ex);
				}
			} finally {
				// Runs on every path, including the early return on cancel.
				if (!(d == null)) {
					d.Dispose();
				}
			}
		}
		
		private void ResetButton_Click(object sender, EventArgs System) {
			this.Limit.SetCertificate(Bindings.CertificateFactories.pv.Invoke());
			this.UpdateLabels();
		}
		
		
		private void UpdateLabels() {
			if (Limit != null && Limit.Certificate != null) {
				this.NameValueLabel.Text = this.Limit.Certificate.CertificateID;
				// DateTime.MinValue shows the NoExpDate text; any other date is formatted with the
				// current culture's short date pattern.
				this.ExpiryValueLabel.Text = (this.Limit.Certificate.Expires == DateTime.MinValue ? Strings.Msg.NoExpDate : this.Limit.Certificate.Expires.ToShortDateString());
				// No int exceeds int.MaxValue, so only exactly int.MaxValue shows Unlimited; a
				// limit of 25 shows "25".
				this.CountValueLabel.Text = (this.Limit.Certificate.SeatLimit >= int.MaxValue ? Strings.Msg.Unlimited : this.Limit.Certificate.SeatLimit.ToString());
				this.ProductValueLabel.Text = this.Limit.Certificate.Subscription;
			} else {
				this.NameValueLabel.Text = null;
				this.ExpiryValueLabel.Text = null;
				this.CountValueLabel.Text = null;
				this.ProductValueLabel.Text = null;
			}
		}
		#region "  Dispose "
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (!(this.Components == null)) {
					this.Components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region " Windows Form Designer generated code "
		/// <summary>
		/// Places DetailsPanel at the top and the three buttons along the bottom at y 126,
		/// suspending layout until all controls are added.
		/// </summary>
		private void InitializeComponent() {
			this.NameHeaderLabel = new Label();
			this.NameValueLabel = new Label();
			this.ExpiryHeaderLabel = new Label();
			this.ExpiryValueLabel = new Label();
			this.CountHeaderLabel = new Label();
			this.CountValueLabel = new Label();
			this.DetailsPanel = new ZaltaVex.AppDom.v5.HighlightPanel();
			this.ProductValueLabel = new Label();
			this.ProductHeaderLabel = new Label();
			this.CloseButton = new Elrora.Shared.SkinnedButton();
			this.ResetButton = new Elrora.Shared.SkinnedButton();
			this.BrowseButton = new Elrora.Shared.SkinnedButton();
			this.DetailsPanel.SuspendLayout();
			this.SuspendLayout();
			//
			//NameHeaderLabel
			//
			this.NameHeaderLabel.AutoSize = true;
			this.NameHeaderLabel.Location = new System.Drawing.Point(16, 14);
			this.NameHeaderLabel.Name = Bindings.ResourceStrings.no.Invoke(24);
			this.NameHeaderLabel.Size = new System.Drawing.Size(57, 13);
			this.NameHeaderLabel.TabIndex = 0;
			this.NameHeaderLabel.Text = "Certificate";
			//
			//NameValueLabel
			//
			this.NameValueLabel.AutoSize = true;
			this.NameValueLabel.Location = new System.Drawing.Point(131, 14);
			this.NameValueLabel.Name = Bindings.ResourceStrings.no.Invoke(26);
			this.NameValueLabel.Size = new System.Drawing.Size(0, 13);
			this.NameValueLabel.TabIndex = 0;
			//
			//ExpiryHeaderLabel
			//
			this.ExpiryHeaderLabel.AutoSize = true;
			this.ExpiryHeaderLabel.Location = new System.Drawing.Point(16, 38);
			this.ExpiryHeaderLabel.Name = Bindings.ResourceStrings.no.Invoke(27);
			this.ExpiryHeaderLabel.Size = new System.Drawing.Size(44, 13);
			this.ExpiryHeaderLabel.TabIndex = 0;
			this.ExpiryHeaderLabel.Text = "Expires";
			//
			//ExpiryValueLabel
			//
			this.ExpiryValueLabel.AutoSize = true;
			this.ExpiryValueLabel.Location = new System.Drawing.Point(131, 38);
			this.ExpiryValueLabel.Name = Bindings.ResourceStrings.no.Invoke(29);
			this.ExpiryValueLabel.Size = new System.Drawing.Size(0, 13);
			this.ExpiryValueLabel.TabIndex = 0;
			//
			//CountHeaderLabel
			//
			this.CountHeaderLabel.AutoSize = true;
			this.CountHeaderLabel.Location = new System.Drawing.Point(16, 62);
			this.CountHeaderLabel.Name = Bindings.ResourceStrings.no.Invoke(30);
			this.CountHeaderLabel.Size = new System.Drawing.Size(79, 13);
			this.CountHeaderLabel.TabIndex = 0;
			this.CountHeaderLabel.Text = "Seat allowance";
			//
			//CountValueLabel
			//
			this.CountValueLabel.AutoSize = true;
			this.CountValueLabel.Location = new System.Drawing.Point(131, 62);
			this.CountValueLabel.Name = Bindings.ResourceStrings.no.Invoke(32);
			this.CountValueLabel.Size = new System.Drawing.Size(0, 13);
			this.CountValueLabel.TabIndex = 0;
			//
			//DetailsPanel
			//
			this.DetailsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.DetailsPanel.BackgroundImageLayout = ImageLayout.None;
			this.DetailsPanel.Controls.Add(this.NameHeaderLabel);
			this.DetailsPanel.Controls.Add(this.NameValueLabel);
			this.DetailsPanel.Controls.Add(this.ProductValueLabel);
			this.DetailsPanel.Controls.Add(this.CountValueLabel);
			this.DetailsPanel.Controls.Add(this.ProductHeaderLabel);
			this.DetailsPanel.Controls.Add(this.ExpiryHeaderLabel);
			this.DetailsPanel.Controls.Add(this.ExpiryValueLabel);
			this.DetailsPanel.Controls.Add(this.CountHeaderLabel);
			Bindings.ControlVisibility.py.Invoke(this.DetailsPanel, true);
			this.DetailsPanel.Location = new System.Drawing.Point(0, 0);
			this.DetailsPanel.Name = Bindings.ResourceStrings.no.Invoke(33);
			Bindings.ControlSettings.qm.Invoke(this.DetailsPanel, 3);
			this.DetailsPanel.Size = new System.Drawing.Size(550, 118);
			this.DetailsPanel.TabIndex = 2;
			//
			//ProductValueLabel
			//
			this.ProductValueLabel.AutoSize = true;
			this.ProductValueLabel.Location = new System.Drawing.Point(131, 86);
			this.ProductValueLabel.Name = Bindings.ResourceStrings.no.Invoke(34);
			this.ProductValueLabel.Size = new System.Drawing.Size(0, 13);
			this.ProductValueLabel.TabIndex = 0;
			//
			//ProductHeaderLabel
			//
			this.ProductHeaderLabel.AutoSize = true;
			this.ProductHeaderLabel.Location = new System.Drawing.Point(16, 86);
			this.ProductHeaderLabel.Name = Bindings.ResourceStrings.no.Invoke(35);
			this.ProductHeaderLabel.Size = new System.Drawing.Size(71, 13);
			this.ProductHeaderLabel.TabIndex = 0;
			this.ProductHeaderLabel.Text = "Subscription";
			//
			//CloseButton
			//
			this.CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.CloseButton.Location = new System.Drawing.Point(456, 126);
			this.CloseButton.Name = Bindings.ResourceStrings.no.Invoke(37);
			this.CloseButton.Size = new System.Drawing.Size(94, 25);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "&Remove";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += CloseButton_Click;
			//
			//ResetButton
			//
			this.ResetButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.ResetButton.Location = new System.Drawing.Point(100, 126);
			this.ResetButton.Name = Bindings.ResourceStrings.no.Invoke(39);
			this.ResetButton.Size = new System.Drawing.Size(94, 25);
			this.ResetButton.TabIndex = 1;
			this.ResetButton.Text = "Free Use";
			this.ResetButton.UseVisualStyleBackColor = true;
			this.ResetButton.Click += ResetButton_Click;
			//
			//BrowseButton
			//
			this.BrowseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.BrowseButton.Location = new System.Drawing.Point(0, 126);
			this.BrowseButton.Name = Bindings.ResourceStrings.no.Invoke(41);
			this.BrowseButton.Size = new System.Drawing.Size(94, 25);
			this.BrowseButton.TabIndex = 1;
			this.BrowseButton.Text = "Browse";
			this.BrowseButton.UseVisualStyleBackColor = true;
			this.BrowseButton.Click += BrowseButton_Click;
			//
			//CertificateEditorControl
			//
			this.Controls.Add(this.DetailsPanel);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.ResetButton);
			this.Controls.Add(this.BrowseButton);
			this.Name = "CertificateEditorControl";
			this.Size = new System.Drawing.Size(550, 151);
			this.DetailsPanel.ResumeLayout(false);
			this.DetailsPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
#pragma warning restore 1591
