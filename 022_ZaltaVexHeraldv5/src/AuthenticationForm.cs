/*
 * Modal sign-in dialog. Sign In, which is also the Enter key, checks that both boxes are
 * non-empty, copies them into Username and Password and returns OK. Cancel, also the Escape key,
 * returns Cancel and leaves both properties unset.
 */
namespace ZaltaVex.Herald.v5
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Elrora.Shared.Skinning;

	public class AuthenticationForm : Form
	{
		/// <summary>
		/// Owns the notify icon, its menu and the error provider, which Dispose releases.
		/// </summary>
		private IContainer components;
		private Button _close;
		private Elrora.Shared.GradientPanel _bodyPanel;
		protected Elrora.Shared.GradientPanel Footer;
		private SkinnedPanel _contentPanel;
		private Elrora.Shared.GradientPanel _footerHighlight;
		private Button _signIn;
		private NotifyIcon _notifyIcon;
		private ContextMenuStrip _notifyMenu;
		private ToolStripMenuItem _showMenuItem;
		private ToolStripMenuItem _cancelMenuItem;
		private GroupBox _credentialsGroup;
		private Label _titleLabel;
		private Label _noteLabel;
		private TextBox _passwordTextBox;
		private Label _passwordLabel;
		private TextBox _usernameTextBox;
		private Label _usernameLabel;
		private ErrorProvider _errors;

		public AuthenticationForm()
		{
			InitializeComponent();
			// This runs after InitializeComponent because the label must exist first. The bold
			// font is built from the form font, so it keeps the form's family and size.
			_titleLabel.Font = new Font(this.Font, FontStyle.Bold);
		}

		public String Username { get; set; }
		public String Password { get; set; }

		private void _signIn_Click(object sender, EventArgs e)
		{
			bool hasError = false;

			// Clears the marks from an earlier attempt. Both fields are checked before returning,
			// so every empty field is flagged at once.
			_errors.Clear();

			if (_usernameTextBox.Text.Length == 0)
			{
				_errors.SetError(_usernameTextBox, "Username is required.");
				hasError = true;
			}

			if (_passwordTextBox.Text.Length == 0)
			{
				_errors.SetError(_passwordTextBox, "Password is required.");
				hasError = true;
			}

			if (hasError)
				return;

			this.Username = _usernameTextBox.Text;
			this.Password = _passwordTextBox.Text;

			this.DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			var resources = new ComponentResourceManager(typeof(AuthenticationForm));
			this._close = new Button();
			this._footerHighlight = new Elrora.Shared.GradientPanel();
			this.Footer = new Elrora.Shared.GradientPanel();
			this._signIn = new Button();
			this._bodyPanel = new Elrora.Shared.GradientPanel();
			this._contentPanel = new SkinnedPanel();
			this._credentialsGroup = new GroupBox();
			this._passwordTextBox = new TextBox();
			this._passwordLabel = new Label();
			this._usernameTextBox = new TextBox();
			this._usernameLabel = new Label();
			this._noteLabel = new Label();
			this._titleLabel = new Label();
			this._notifyIcon = new NotifyIcon(this.components);
			this._notifyMenu = new ContextMenuStrip(this.components);
			this._showMenuItem = new ToolStripMenuItem();
			this._cancelMenuItem = new ToolStripMenuItem();
			this._errors = new ErrorProvider(this.components);
			this.Footer.SuspendLayout();
			this._bodyPanel.SuspendLayout();
			this._contentPanel.SuspendLayout();
			this._credentialsGroup.SuspendLayout();
			this._notifyMenu.SuspendLayout();
			((ISupportInitialize)this._errors).BeginInit();
			this.SuspendLayout();
			// 
			// _close
			// 
			this._close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._close.DialogResult = DialogResult.Cancel;
			this._close.FlatStyle = FlatStyle.System;
			this._close.Location = new Point(328, 7);
			this._close.Name = "_close";
			this._close.Size = new Size(95, 26);
			this._close.TabIndex = 1;
			this._close.Text = "&Cancel";
			this._close.UseVisualStyleBackColor = true;
			// 
			// _footerHighlight
			// 
			this._footerHighlight.BackColor = SystemColors.ControlDarkDark;
			this._footerHighlight.BackColor2 = Color.White;
			this._footerHighlight.BackgroundImageLayout = ImageLayout.None;
			this._footerHighlight.Dock = DockStyle.Bottom;
			this._footerHighlight.GradientAngle = -90F;
			this._footerHighlight.Location = new Point(0, 203);
			this._footerHighlight.Name = "_footerHighlight";
			this._footerHighlight.Size = new Size(432, 3);
			this._footerHighlight.TabIndex = 22;
			// 
			// Footer
			// 
			this.Footer.BackColor = SystemColors.GradientActiveCaption;
			this.Footer.BackColor2 = SystemColors.ActiveCaption;
			this.Footer.BackgroundImageLayout = ImageLayout.None;
			this.Footer.Controls.Add(this._signIn);
			this.Footer.Controls.Add(this._close);
			this.Footer.Dock = DockStyle.Bottom;
			this.Footer.GlassAlpha = 1F;
			this.Footer.GradientAngle = 90F;
			this.Footer.GradientStyle = Elrora.Shared.GradientStyle.Glass;
			this.Footer.Location = new Point(0, 206);
			this.Footer.Name = "Footer";
			this.Footer.Size = new Size(432, 39);
			this.Footer.TabIndex = 5;
			// 
			// _signIn
			// 
			this._signIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._signIn.FlatStyle = FlatStyle.System;
			this._signIn.Location = new Point(227, 7);
			this._signIn.Name = "_signIn";
			this._signIn.Size = new Size(95, 26);
			this._signIn.TabIndex = 0;
			this._signIn.Text = "&Sign In";
			this._signIn.UseVisualStyleBackColor = true;
			this._signIn.Click += new EventHandler(this._signIn_Click);
			// 
			// _bodyPanel
			// 
			this._bodyPanel.BackColor2 = SystemColors.ControlDark;
			this._bodyPanel.BackgroundImageLayout = ImageLayout.None;
			this._bodyPanel.Controls.Add(this._contentPanel);
			this._bodyPanel.Dock = DockStyle.Fill;
			this._bodyPanel.GlassCoverage = 0.4F;
			this._bodyPanel.GradientAngle = -90F;
			this._bodyPanel.Location = new Point(0, 0);
			this._bodyPanel.Name = "_bodyPanel";
			this._bodyPanel.Size = new Size(432, 245);
			this._bodyPanel.TabIndex = 0;
			// 
			// _contentPanel
			// 
			this._contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._contentPanel.BackColor = Color.Transparent;
			this._contentPanel.Controls.Add(this._credentialsGroup);
			this._contentPanel.Controls.Add(this._noteLabel);
			this._contentPanel.Controls.Add(this._titleLabel);
			this._contentPanel.Location = new Point(4, 4);
			this._contentPanel.Name = "_contentPanel";
			this._contentPanel.Size = new Size(425, 198);
			this._contentPanel.TabIndex = 0;
			// 
			// _credentialsGroup
			// 
			this._credentialsGroup.Controls.Add(this._passwordTextBox);
			this._credentialsGroup.Controls.Add(this._passwordLabel);
			this._credentialsGroup.Controls.Add(this._usernameTextBox);
			this._credentialsGroup.Controls.Add(this._usernameLabel);
			this._credentialsGroup.Location = new Point(22, 89);
			this._credentialsGroup.Name = "_credentialsGroup";
			this._credentialsGroup.Size = new Size(374, 85);
			this._credentialsGroup.TabIndex = 1;
			this._credentialsGroup.TabStop = false;
			this._credentialsGroup.Text = "Credentials";
			// 
			// _passwordTextBox
			// 
			this._passwordTextBox.Location = new Point(82, 50);
			this._passwordTextBox.Name = "_passwordTextBox";
			this._passwordTextBox.PasswordChar = '*';
			this._passwordTextBox.Size = new Size(170, 20);
			this._passwordTextBox.TabIndex = 3;
			this._passwordTextBox.UseSystemPasswordChar = true;
			// 
			// _passwordLabel
			// 
			this._passwordLabel.AutoSize = true;
			this._passwordLabel.Location = new Point(21, 53);
			this._passwordLabel.Name = "_passwordLabel";
			this._passwordLabel.Size = new Size(53, 13);
			this._passwordLabel.TabIndex = 2;
			this._passwordLabel.Text = "&Password";
			// 
			// _usernameTextBox
			// 
			this._usernameTextBox.Location = new Point(82, 24);
			this._usernameTextBox.Name = "_usernameTextBox";
			this._usernameTextBox.Size = new Size(170, 20);
			this._usernameTextBox.TabIndex = 1;
			// 
			// _usernameLabel
			// 
			this._usernameLabel.AutoSize = true;
			this._usernameLabel.Location = new Point(21, 27);
			this._usernameLabel.Name = "_usernameLabel";
			this._usernameLabel.Size = new Size(55, 13);
			this._usernameLabel.TabIndex = 0;
			this._usernameLabel.Text = "&Username";
			// 
			// _noteLabel
			// 
			this._noteLabel.Location = new Point(24, 45);
			this._noteLabel.Name = "_noteLabel";
			this._noteLabel.Size = new Size(374, 27);
			this._noteLabel.TabIndex = 0;
			this._noteLabel.Text = "You must enter your username and password to continue downloading. Use the same username and password used to log into the website.";
			// 
			// _titleLabel
			// 
			this._titleLabel.AutoSize = true;
			this._titleLabel.Location = new Point(24, 23);
			this._titleLabel.Name = "_titleLabel";
			this._titleLabel.Size = new Size(121, 13);
			this._titleLabel.TabIndex = 0;
			this._titleLabel.Text = "Authentication Required";
			// 
			// _notifyIcon
			// 
			this._notifyIcon.ContextMenuStrip = this._notifyMenu;
			this._notifyIcon.Icon = (Icon)resources.GetObject("_notifyIcon.Icon");
			// 
			// _notifyMenu
			// 
			this._notifyMenu.Items.AddRange(new ToolStripItem[] { this._showMenuItem, this._cancelMenuItem });
			this._notifyMenu.Name = "_notifyMenu";
			this._notifyMenu.Size = new Size(111, 48);
			// 
			// _showMenuItem
			// 
			this._showMenuItem.Name = "_showMenuItem";
			this._showMenuItem.Size = new Size(110, 22);
			this._showMenuItem.Text = "&Show";
			// 
			// _cancelMenuItem
			// 
			this._cancelMenuItem.Name = "_cancelMenuItem";
			this._cancelMenuItem.Size = new Size(110, 22);
			this._cancelMenuItem.Text = "&Cancel";
			// 
			// _errors
			// 
			this._errors.ContainerControl = this;
			// 
			// AuthenticationForm
			// 
			this.AcceptButton = this._signIn;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._close;
			this.ClientSize = new Size(432, 245);
			this.Controls.Add(this._footerHighlight);
			this.Controls.Add(this.Footer);
			this.Controls.Add(this._bodyPanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "AuthenticationForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Authentication Required";
			this.Footer.ResumeLayout(false);
			this._bodyPanel.ResumeLayout(false);
			this._contentPanel.ResumeLayout(false);
			this._contentPanel.PerformLayout();
			this._credentialsGroup.ResumeLayout(false);
			this._credentialsGroup.PerformLayout();
			this._notifyMenu.ResumeLayout(false);
			((ISupportInitialize)this._errors).EndInit();
			this.ResumeLayout(false);
		}
	}
}
