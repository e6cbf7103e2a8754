namespace ZaltaVex.Licensing.Nlm.TrayService.v5 {
	partial class MainForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this._trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this._trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.openWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shutdownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deactivateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1 = new Elrora.Shared.GradientPanel();
			this._shutdown = new System.Windows.Forms.Button();
			this._log = new System.Windows.Forms.Button();
			this._countPanel = new Elrora.Shared.RoundedPanel();
			this._authorizeCountLabel = new System.Windows.Forms.Label();
			this.roundedPanel1 = new Elrora.Shared.RoundedPanel();
			this._activeCountLabel = new System.Windows.Forms.Label();
			this._start = new System.Windows.Forms.Button();
			this._authorityPanel = new Elrora.Shared.RoundedPanel();
			this._authorizedLabel = new System.Windows.Forms.Label();
			this._authorizedHeader = new System.Windows.Forms.Label();
			this._lastMessage = new System.Windows.Forms.Label();
			this._mainStatus = new System.Windows.Forms.Label();
			this.extendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._trayMenu.SuspendLayout();
			this.panel1.SuspendLayout();
			this._countPanel.SuspendLayout();
			this.roundedPanel1.SuspendLayout();
			this._authorityPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _trayIcon
			// 
			this._trayIcon.ContextMenuStrip = this._trayMenu;
			this._trayIcon.Text = "Network License Monitor";
			this._trayIcon.Visible = true;
			this._trayIcon.DoubleClick += new System.EventHandler(this.openWindowMenuItem_Click);
			// 
			// _trayMenu
			// 
			this._trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.openWindowMenuItem,
				this.toolStripSeparator1,
				this.startToolStripMenuItem,
				this.viewLogToolStripMenuItem,
				this.shutdownToolStripMenuItem,
				this.toolStripSeparator2,
				this.registerToolStripMenuItem,
				this.activateToolStripMenuItem,
				this.deactivateToolStripMenuItem,
				this.extendToolStripMenuItem});
			this._trayMenu.Name = "_trayMenu";
			this._trayMenu.Size = new System.Drawing.Size(153, 214);
			// 
			// openWindowMenuItem
			// 
			this.openWindowMenuItem.Name = "openWindowMenuItem";
			this.openWindowMenuItem.Size = new System.Drawing.Size(152, 22);
			this.openWindowMenuItem.Text = "&Open";
			this.openWindowMenuItem.Click += new System.EventHandler(this.openWindowMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
			// 
			// startToolStripMenuItem
			// 
			this.startToolStripMenuItem.Name = "startToolStripMenuItem";
			this.startToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.startToolStripMenuItem.Text = "&Start";
			this.startToolStripMenuItem.Click += new System.EventHandler(this._start_Click);
			// 
			// viewLogToolStripMenuItem
			// 
			this.viewLogToolStripMenuItem.Image = global::ZaltaVex.Licensing.Nlm.TrayService.v5.Properties.Resources.Log;
			this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
			this.viewLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.viewLogToolStripMenuItem.Text = "View &Log";
			this.viewLogToolStripMenuItem.Click += new System.EventHandler(this._log_Click);
			// 
			// shutdownToolStripMenuItem
			// 
			this.shutdownToolStripMenuItem.Image = global::ZaltaVex.Licensing.Nlm.TrayService.v5.Properties.Resources.Shutdown;
			this.shutdownToolStripMenuItem.Name = "shutdownToolStripMenuItem";
			this.shutdownToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.shutdownToolStripMenuItem.Text = "Shut&down";
			this.shutdownToolStripMenuItem.Click += new System.EventHandler(this._shutdown_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
			// 
			// registerToolStripMenuItem
			// 
			this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
			this.registerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.registerToolStripMenuItem.Text = "&Register...";
			this.registerToolStripMenuItem.Visible = false;
			this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
			// 
			// activateToolStripMenuItem
			// 
			this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
			this.activateToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.activateToolStripMenuItem.Text = "&Activate...";
			this.activateToolStripMenuItem.Visible = false;
			this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
			// 
			// deactivateToolStripMenuItem
			// 
			this.deactivateToolStripMenuItem.Name = "deactivateToolStripMenuItem";
			this.deactivateToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.deactivateToolStripMenuItem.Text = "&Deactivate...";
			this.deactivateToolStripMenuItem.Visible = false;
			this.deactivateToolStripMenuItem.Click += new System.EventHandler(this.deactivateToolStripMenuItem_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panel1.Controls.Add(this._shutdown);
			this.panel1.Controls.Add(this._log);
			this.panel1.Controls.Add(this._countPanel);
			this.panel1.Controls.Add(this._start);
			this.panel1.Controls.Add(this._authorityPanel);
			this.panel1.Controls.Add(this._lastMessage);
			this.panel1.Controls.Add(this._mainStatus);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.ForeColor = System.Drawing.Color.Black;
			this.panel1.GlassAlpha = 1F;
			this.panel1.GlassCoverage = 0.1F;
			this.panel1.GradientAngle = 90F;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(582, 155);
			this.panel1.TabIndex = 0;
			// 
			// _shutdown
			// 
			this._shutdown.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._shutdown.Location = new System.Drawing.Point(179, 97);
			this._shutdown.Name = "_shutdown";
			this._shutdown.Size = new System.Drawing.Size(131, 32);
			this._shutdown.TabIndex = 2;
			this._shutdown.Text = "&Shutdown";
			this._shutdown.UseVisualStyleBackColor = true;
			this._shutdown.Click += new System.EventHandler(this._shutdown_Click);
			// 
			// _log
			// 
			this._log.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._log.Location = new System.Drawing.Point(98, 97);
			this._log.Name = "_log";
			this._log.Size = new System.Drawing.Size(75, 32);
			this._log.TabIndex = 1;
			this._log.Text = "&Log";
			this._log.UseVisualStyleBackColor = true;
			this._log.Click += new System.EventHandler(this._log_Click);
			// 
			// _countPanel
			// 
			this._countPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._countPanel.Controls.Add(this._authorizeCountLabel);
			this._countPanel.Controls.Add(this.roundedPanel1);
			this._countPanel.ForeColor = System.Drawing.Color.LightSlateGray;
			this._countPanel.Location = new System.Drawing.Point(342, 12);
			this._countPanel.Name = "_countPanel";
			this._countPanel.PanelColor = System.Drawing.Color.Beige;
			this._countPanel.Size = new System.Drawing.Size(228, 62);
			this._countPanel.TabIndex = 3;
			// 
			// _authorizeCountLabel
			// 
			this._authorizeCountLabel.Location = new System.Drawing.Point(10, 9);
			this._authorizeCountLabel.Name = "_authorizeCountLabel";
			this._authorizeCountLabel.Size = new System.Drawing.Size(137, 44);
			this._authorizeCountLabel.TabIndex = 0;
			this._authorizeCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// roundedPanel1
			// 
			this.roundedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.roundedPanel1.Controls.Add(this._activeCountLabel);
			this.roundedPanel1.ForeColor = System.Drawing.Color.LightSlateGray;
			this.roundedPanel1.Location = new System.Drawing.Point(151, 9);
			this.roundedPanel1.Name = "roundedPanel1";
			this.roundedPanel1.PanelColor = System.Drawing.Color.White;
			this.roundedPanel1.Size = new System.Drawing.Size(66, 44);
			this.roundedPanel1.TabIndex = 4;
			// 
			// _activeCountLabel
			// 
			this._activeCountLabel.BackColor = System.Drawing.Color.Transparent;
			this._activeCountLabel.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._activeCountLabel.Location = new System.Drawing.Point(9, 8);
			this._activeCountLabel.Name = "_activeCountLabel";
			this._activeCountLabel.Size = new System.Drawing.Size(51, 25);
			this._activeCountLabel.TabIndex = 1;
			this._activeCountLabel.Text = "0";
			this._activeCountLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _start
			// 
			this._start.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._start.Location = new System.Drawing.Point(17, 97);
			this._start.Name = "_start";
			this._start.Size = new System.Drawing.Size(75, 32);
			this._start.TabIndex = 0;
			this._start.Text = "&Start";
			this._start.UseVisualStyleBackColor = true;
			this._start.Click += new System.EventHandler(this._start_Click);
			// 
			// _authorityPanel
			// 
			this._authorityPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._authorityPanel.Controls.Add(this._authorizedLabel);
			this._authorityPanel.Controls.Add(this._authorizedHeader);
			this._authorityPanel.ForeColor = System.Drawing.Color.LightSlateGray;
			this._authorityPanel.Location = new System.Drawing.Point(342, 80);
			this._authorityPanel.Name = "_authorityPanel";
			this._authorityPanel.PanelColor = System.Drawing.Color.AliceBlue;
			this._authorityPanel.Size = new System.Drawing.Size(228, 62);
			this._authorityPanel.TabIndex = 3;
			// 
			// _authorizedLabel
			// 
			this._authorizedLabel.AutoSize = true;
			this._authorizedLabel.Location = new System.Drawing.Point(10, 31);
			this._authorizedLabel.Name = "_authorizedLabel";
			this._authorizedLabel.Size = new System.Drawing.Size(120, 14);
			this._authorizedLabel.TabIndex = 0;
			this._authorizedLabel.Text = "Certificate Issued To";
			this._authorizedLabel.UseMnemonic = false;
			// 
			// _authorizedHeader
			// 
			this._authorizedHeader.AutoSize = true;
			this._authorizedHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._authorizedHeader.Location = new System.Drawing.Point(10, 11);
			this._authorizedHeader.Name = "_authorizedHeader";
			this._authorizedHeader.Size = new System.Drawing.Size(67, 14);
			this._authorizedHeader.TabIndex = 0;
			this._authorizedHeader.Text = "Authority";
			// 
			// _lastMessage
			// 
			this._lastMessage.AutoSize = true;
			this._lastMessage.BackColor = System.Drawing.Color.Transparent;
			this._lastMessage.ForeColor = System.Drawing.Color.LightSlateGray;
			this._lastMessage.Location = new System.Drawing.Point(18, 58);
			this._lastMessage.Name = "_lastMessage";
			this._lastMessage.Size = new System.Drawing.Size(0, 14);
			this._lastMessage.TabIndex = 2;
			// 
			// _mainStatus
			// 
			this._mainStatus.AutoSize = true;
			this._mainStatus.BackColor = System.Drawing.Color.Transparent;
			this._mainStatus.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._mainStatus.Location = new System.Drawing.Point(14, 23);
			this._mainStatus.Name = "_mainStatus";
			this._mainStatus.Size = new System.Drawing.Size(0, 25);
			this._mainStatus.TabIndex = 1;
			// 
			// extendToolStripMenuItem
			// 
			this.extendToolStripMenuItem.Name = "extendToolStripMenuItem";
			this.extendToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.extendToolStripMenuItem.Text = "&Extend...";
			this.extendToolStripMenuItem.Visible = false;
			this.extendToolStripMenuItem.Click += new System.EventHandler(this.extendToolStripMenuItem_Click);
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(582, 155);
			this.ContextMenuStrip = this._trayMenu;
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Network License Monitor";
			this._trayMenu.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this._countPanel.ResumeLayout(false);
			this.roundedPanel1.ResumeLayout(false);
			this._authorityPanel.ResumeLayout(false);
			this._authorityPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.NotifyIcon _trayIcon;
		private System.Windows.Forms.Label _lastMessage;
		private System.Windows.Forms.Label _mainStatus;
		private Elrora.Shared.GradientPanel panel1;
		private Elrora.Shared.RoundedPanel _authorityPanel;
		private System.Windows.Forms.Label _authorizedLabel;
		private System.Windows.Forms.Label _authorizedHeader;
		private Elrora.Shared.RoundedPanel _countPanel;
		private System.Windows.Forms.Button _shutdown;
		private System.Windows.Forms.Button _start;
		private System.Windows.Forms.Button _log;
		private System.Windows.Forms.ContextMenuStrip _trayMenu;
		private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem shutdownToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openWindowMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private Elrora.Shared.RoundedPanel roundedPanel1;
		private System.Windows.Forms.Label _activeCountLabel;
		private System.Windows.Forms.Label _authorizeCountLabel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deactivateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem extendToolStripMenuItem;
	}
}
