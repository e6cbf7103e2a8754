/*
 * Shows a license resource in a dialog: it first tries to load the resource as an image and show
 * it in a white scrolling panel, and if that load fails it shows the resource in an embedded
 * browser. When neither is possible, it shows a not-found label instead. The license constructor
 * saves the static resolve context and replaces it with one built from the license. Dispose puts
 * the saved context back and removes this form's entry from the protocol handler that all forms
 * share.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
    using System;
    using System.Windows.Forms;
    using Elrora.Shared;
    using System.Drawing;
    using ZaltaVex.Licensing.v5;
    using System.IO;
    using ZaltaVex.AppDom.v5;

    public class ResourcePreviewForm : BaseDialog
    {
		/// <summary>
		/// Key for this form's license in the shared protocol handler, also appended to licres
		/// addresses; the license constructor assigns a new one.
		/// </summary>
		private string _instanceId = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Created once in the static constructor and used by every form.
        /// </summary>
        private static LicResProtocol _licResProtocol;
        private BufferedPictureBox _imagePreview;
        private SecureLicenseContext _context;
        private System.Windows.Forms.Button _close;
        private Elrora.Shared.ShadowPanel _shadowPanel;
        private ZaltaVex.AppDom.v5.SizeableLabel _noPreviewLabel;

		public ResourcePreviewForm(Image image)
		{
			InitializeComponent();
			InitializeFromImage(image);
		}

		private void InitializeFromImage(Image image)
		{
			if (image == null)
			{
				_noPreviewLabel.Visible = true;
				return;
			}

			_imagePreview = new BufferedPictureBox();
			_imagePreview.Image = image;
			_imagePreview.BackColor = Color.White;
			_imagePreview.Size = image.Size;
			Panel p = new Panel() { BackColor = Color.White, AutoScroll = true, Dock = DockStyle.Fill };
			p.Controls.Add(_imagePreview);

			this._shadowPanel.Controls.Add(p);

			// Example: padding 10 on each side, a 300×100 image and a 37 high footer give 340 by
			// 183, and the minimum below raises the height to 200.
			Size defaultSize = new Size(_shadowPanel.Padding.Left + _shadowPanel.Padding.Right + image.Width + 20, _shadowPanel.Padding.Bottom + _shadowPanel.Padding.Top + Footer.Height + image.Height + 26);
			if (defaultSize.Width < 250) defaultSize.Width = 250;
			if (defaultSize.Height < 200) defaultSize.Height = 200;

			Screen screen = Screen.FromControl(this);
			if (screen != null)
			{
				// Caps the size at three quarters of the working area, so a 1920 wide screen
				// allows at most 1440.
				int w = screen.WorkingArea.Width * 3 / 4;
				int h = screen.WorkingArea.Height * 3 / 4;

				if (defaultSize.Width > w)
					defaultSize.Width = w;

				if (defaultSize.Height > h)
					defaultSize.Height = h;
			}

			this.ClientSize = defaultSize;
		}

		public ResourcePreviewForm(SecureLicense license, string resource)
		{
			_instanceId = Guid.NewGuid().ToString("N");

			InitializeComponent();

			// Saved so Dispose can restore it once the form is gone.
			_context = SecureLicenseContext.ResolveContext;
			SecureLicenseContext.ResolveContext = SecureLicenseContext.CreateResolveContext(license);

			bool licResAdded = false;

			if (license != null)
			{

				// The resource name is passed by ref, so the licres check and Navigate below use
				// whatever value GetResource leaves in it.
				using (Stream stream = SecureLicense.GetResource(ref resource))
				{
					if (stream != null)
					{
						// If Image.FromStream throws, the content is treated as something other
						// than an image, and the license is registered so the browser path can use
						// it.
						try
						{
							Image image = Image.FromStream(stream);
							InitializeFromImage(image);
							UpdateFromLicenseTheme(license);
							// Returning here skips both the browser and the label.
							return;
						}
						catch { _licResProtocol.AddLicense(_instanceId, license); licResAdded = true; }
					}
				}
			}

			if (licResAdded)
			{
				// The suffix ties the address to the license registered under this form's key.
				if (resource.StartsWith("licres://"))
					resource += "?" + _instanceId;

				_shadowPanel.ContentBorderColor = Color.Transparent;

				SmallIe webBrowser = new SmallIe();
				webBrowser.Dock = DockStyle.Fill;
				this._shadowPanel.Controls.Add(webBrowser);
				webBrowser.Navigate(resource);
			}
			else
			{
				_noPreviewLabel.Visible = true;
			}

			UpdateFromLicenseTheme(license);
		}

        private void UpdateFromLicenseTheme(SecureLicense license)
        {
            if (license != null && license.LicenseFile != null)
            {
                this.PreviewBackColor = license.LicenseFile.SuperFormTheme.Colors["Panel", "Base"];
            }
        }

        /// <summary>
        /// Runs once before the first form, registering the handler under a fixed protocol name.
        /// </summary>
        static ResourcePreviewForm()
        {
            _licResProtocol = new LicResProtocol();

            SmallIe.RegisterCustomProtocol("ResourcePreviewFormLicRes", _licResProtocol);
        }

 
		private void InitializeComponent()
		{
            this._close = new System.Windows.Forms.Button();
            this._shadowPanel = new Elrora.Shared.ShadowPanel();
            this._noPreviewLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            this._shadowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._close);
            this.Footer.Location = new System.Drawing.Point(0, 444);
            this.Footer.Size = new System.Drawing.Size(665, 37);
            this.Footer.Controls.SetChildIndex(this._close, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._shadowPanel);
            this.Body.Size = new System.Drawing.Size(665, 438);
            // 
            // _close
            // 
            this._close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._close.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._close.ForeColor = System.Drawing.SystemColors.ControlText;
            this._close.Location = new System.Drawing.Point(557, 6);
            this._close.Name = "_close";
            this._close.Size = new System.Drawing.Size(100, 25);
            this._close.TabIndex = 0;
            this._close.Text = "&Close";
            this._close.UseVisualStyleBackColor = true;
            // 
            // _shadowPanel
            // 
            this._shadowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._shadowPanel.BackColor = System.Drawing.Color.Transparent;
            this._shadowPanel.Controls.Add(this._noPreviewLabel);
            this._shadowPanel.Location = new System.Drawing.Point(0, 0);
            this._shadowPanel.Name = "_shadowPanel";
            this._shadowPanel.ShadowBackColor = System.Drawing.Color.Transparent;
            this._shadowPanel.Size = new System.Drawing.Size(665, 438);
            this._shadowPanel.TabIndex = 1;
            // 
            // _noPreviewLabel
            // 
            this._noPreviewLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._noPreviewLabel.Location = new System.Drawing.Point(84, 10);
            this._noPreviewLabel.Name = "_noPreviewLabel";
            this._noPreviewLabel.Size = new System.Drawing.Size(490, 418);
            this._noPreviewLabel.TabIndex = 2;
            this._noPreviewLabel.Text = "The resource could not be found. This may be because the address contains replacab" +
                "le variables that cannot be resolved until the license is validated.";
            this._noPreviewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._noPreviewLabel.Visible = false;
            // 
            // ResourcePreviewForm
            // 
            this.AcceptButton = this._close;
            this.CancelButton = this._close;
            this.ClientSize = new System.Drawing.Size(665, 481);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "ResourcePreviewForm";
            this.Text = "Resource Preview";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            this._shadowPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			_licResProtocol.RemoveLicense(_instanceId);

			if (_context != null)
			{
				SecureLicenseContext.ResolveContext = _context;
				_context = null;
			}
		}

		#region Properties

		public Color PreviewBackColor
		{
			get
			{
				return _imagePreview.BackColor;
			}
			set
			{
				// In the browser and label cases there is no image, so the setter does nothing.
				if (_imagePreview == null)
					return;

				_imagePreview.BackColor = value;
				// The parent is the white scrolling panel built in InitializeFromImage.
				_imagePreview.Parent.BackColor = value;

			}
		}
		#endregion
		#region Overrides

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			if (_imagePreview != null)
			{
				// Centers the image when it fits and pins it to the edge otherwise, so scrolling
				// starts at the corner. Example: in a 400 wide parent, a 300 wide image gets Left
				// 50.
				if (_imagePreview.Width < this.ClientSize.Width - _shadowPanel.Padding.Left - _shadowPanel.Padding.Right)
					_imagePreview.Left = (_imagePreview.Parent.Width - _imagePreview.Width) / 2;
				else
					_imagePreview.Left = 0;

				if (_imagePreview.Height < _shadowPanel.ClientRectangle.Height)
					_imagePreview.Top = (_imagePreview.Parent.Height - _imagePreview.Height) / 2;
				else
					_imagePreview.Top = 0;
			}
		}
		#endregion
    }
}
