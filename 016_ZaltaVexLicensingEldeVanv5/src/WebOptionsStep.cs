/*
 * A wizard step that gathers settings for a license-server web service: the target .asmx path, C#
 * or Visual Basic, an OLEDB connection string, a table name prefix and whether to create the
 * tables. On commit it validates every field, then probes the database for existing tables. It
 * reads an embedded service template and fills its placeholders with serial numbers, the key
 * folder, the connection string and the prefix. It then adds a "configure" stage to the wizard
 * group that writes the service and copies two assemblies. If table creation is on, it also adds a
 * "database" stage. It reads CONFIGFILE and KEYFOLDER from the shared wizard data and stores
 * CONNECTIONSTRING back there.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.AppDom.Wizards.v5;
using Elrora.Shared.Skinning;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class WebOptionsStep : StandardStep
	{
		private System.ComponentModel.IContainer components = null;
		private ZaltaVex.AppDom.v5.SizeableLabel label1;
		private ZaltaVex.AppDom.v5.OfficeTextBox _connectionString;
		private SkinnedButton _connectionSelect;
		private ZaltaVex.AppDom.v5.SizeableLabel _licensePathLabel;
		private ZaltaVex.AppDom.v5.OfficeTextBox _licensePath;
		private ZaltaVex.AppDom.v5.OfficeTextBox _tablePrefixText;
		private ZaltaVex.AppDom.v5.SizeableLabel _tablePrefixLabel;
		private SkinnedPanel _dataGroup;
		private SkinnedPanel _licenseServiceGroup;
		private RadioButton _licenseLanguageCS;
		private RadioButton _licenseLanguageVB;
		private ZaltaVex.AppDom.v5.SizeableLabel label2;
		private SaveFileDialog _serviceSFD;
		private CheckBox _licenseCreateTable;

		public WebOptionsStep()
		{
			InitializeComponent();
		}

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
			Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this._connectionString = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._tablePrefixText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._connectionSelect = new Elrora.Shared.SkinnedButton();
			this._licenseCreateTable = new CheckBox();
			this.label1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._dataGroup = new SkinnedPanel();
			this._tablePrefixLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._licensePathLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._serviceSFD = new SaveFileDialog();
			this._licenseServiceGroup = new SkinnedPanel();
			this._licenseLanguageCS = new RadioButton();
			this._licenseLanguageVB = new RadioButton();
			this._licensePath = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this.label2 = new ZaltaVex.AppDom.v5.SizeableLabel();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._connectionString)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tablePrefixText)).BeginInit();
			this._dataGroup.SuspendLayout();
			this._licenseServiceGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._licensePath)).BeginInit();
			this.SuspendLayout();
			// 
			// _connectionString
			// 
			this._connectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._connectionString.Location = new System.Drawing.Point(123, 34);
			this._connectionString.Name = "_connectionString";
			powerTipInfo1.Control = this._connectionString;
			powerTipInfo1.Hint = null;
			powerTipInfo1.Tip = "The database connection string to use when connecting to the OLEDB database.";
			this.InfoTip.SetPowerTip(this._connectionString, powerTipInfo1);
			this._connectionString.Size = new System.Drawing.Size(292, 23);
			this._connectionString.TabIndex = 1;
			// 
			// _tablePrefixText
			// 
			this._tablePrefixText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._tablePrefixText.Location = new System.Drawing.Point(123, 63);
			this._tablePrefixText.Name = "_tablePrefixText";
			powerTipInfo2.Control = this._tablePrefixText;
			powerTipInfo2.Hint = null;
			powerTipInfo2.Tip = "Name to prefix before the License and Activation tables. For example a prefix of " +
				"COMPANY_ will result in two tables COMPANY_License and COMPANY_Activation.";
			this.InfoTip.SetPowerTip(this._tablePrefixText, powerTipInfo2);
			this._tablePrefixText.Size = new System.Drawing.Size(292, 23);
			this._tablePrefixText.TabIndex = 4;
			// 
			// _connectionSelect
			// 
			this._connectionSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._connectionSelect.Location = new System.Drawing.Point(421, 33);
			this._connectionSelect.Name = "_connectionSelect";
			this._connectionSelect.Size = new System.Drawing.Size(72, 25);
			this._connectionSelect.TabIndex = 2;
			this._connectionSelect.Text = "&Select...";
			this._connectionSelect.UseVisualStyleBackColor = true;
			this._connectionSelect.Click += new System.EventHandler(this._connectionSelect_Click);
			// 
			// _licenseCreateTable
			// 
			this._licenseCreateTable.AutoSize = true;
			this._licenseCreateTable.Location = new System.Drawing.Point(123, 94);
			this._licenseCreateTable.Name = "_licenseCreateTable";
			this._licenseCreateTable.Size = new System.Drawing.Size(376, 19);
			this._licenseCreateTable.TabIndex = 5;
			this._licenseCreateTable.Text = "Create table in database. Must support CREATE TABLE syntax.";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(13, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(107, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Connection String";
			// 
			// _dataGroup
			// 
			this._dataGroup.Controls.Add(this._connectionSelect);
			this._dataGroup.Controls.Add(this._licenseCreateTable);
			this._dataGroup.Controls.Add(this._tablePrefixText);
			this._dataGroup.Controls.Add(this._tablePrefixLabel);
			this._dataGroup.Controls.Add(this._connectionString);
			this._dataGroup.Controls.Add(this.label1);
			this._dataGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this._dataGroup.Location = new System.Drawing.Point(0, 104);
			this._dataGroup.Name = "_dataGroup";
			this._dataGroup.Size = new System.Drawing.Size(513, 138);
			this._dataGroup.TabIndex = 1;
			this._dataGroup.Text = "Database";
			// 
			// _tablePrefixLabel
			// 
			this._tablePrefixLabel.BackColor = System.Drawing.Color.Transparent;
			this._tablePrefixLabel.Location = new System.Drawing.Point(13, 67);
			this._tablePrefixLabel.Name = "_tablePrefixLabel";
			this._tablePrefixLabel.Size = new System.Drawing.Size(110, 13);
			this._tablePrefixLabel.TabIndex = 3;
			this._tablePrefixLabel.Text = "Table Name Prefix";
			// 
			// _licensePathLabel
			// 
			this._licensePathLabel.BackColor = System.Drawing.Color.Transparent;
			this._licensePathLabel.Location = new System.Drawing.Point(13, 24);
			this._licensePathLabel.Name = "_licensePathLabel";
			this._licensePathLabel.Size = new System.Drawing.Size(100, 24);
			this._licensePathLabel.TabIndex = 8;
			this._licensePathLabel.Text = "Path";
			// 
			// _serviceSFD
			// 
			this._serviceSFD.DefaultExt = "asmx";
			this._serviceSFD.Filter = "WebService Files (*.asmx)|*.asmx|All Files (*.*)|*.*";
			this._serviceSFD.Title = "Select WebService Location";
			// 
			// _licenseServiceGroup
			// 
			this._licenseServiceGroup.Controls.Add(this._licenseLanguageCS);
			this._licenseServiceGroup.Controls.Add(this._licenseLanguageVB);
			this._licenseServiceGroup.Controls.Add(this._licensePath);
			this._licenseServiceGroup.Controls.Add(this.label2);
			this._licenseServiceGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this._licenseServiceGroup.Location = new System.Drawing.Point(0, 0);
			this._licenseServiceGroup.Name = "_licenseServiceGroup";
			this._licenseServiceGroup.Size = new System.Drawing.Size(513, 104);
			this._licenseServiceGroup.TabIndex = 0;
			this._licenseServiceGroup.Text = "ASP.NET Service";
			// 
			// _licenseLanguageCS
			// 
			this._licenseLanguageCS.BackColor = System.Drawing.Color.Transparent;
			this._licenseLanguageCS.Location = new System.Drawing.Point(64, 64);
			this._licenseLanguageCS.Name = "_licenseLanguageCS";
			this._licenseLanguageCS.Size = new System.Drawing.Size(43, 24);
			this._licenseLanguageCS.TabIndex = 4;
			this._licenseLanguageCS.Text = "C#";
			this._licenseLanguageCS.UseVisualStyleBackColor = true;
			// 
			// _licenseLanguageVB
			// 
			this._licenseLanguageVB.BackColor = System.Drawing.Color.Transparent;
			this._licenseLanguageVB.Location = new System.Drawing.Point(113, 64);
			this._licenseLanguageVB.Name = "_licenseLanguageVB";
			this._licenseLanguageVB.Size = new System.Drawing.Size(86, 24);
			this._licenseLanguageVB.TabIndex = 3;
			this._licenseLanguageVB.Text = "Visual Basic";
			this._licenseLanguageVB.UseVisualStyleBackColor = true;
			// 
			// _licensePath
			// 
			this._licensePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			appearance3.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.FileOpen;
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton1.Appearance = appearance3;
			editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
			editorButton1.Width = 24;
			this._licensePath.ButtonsLeft.Add(editorButton1);
			this._licensePath.Location = new System.Drawing.Point(64, 35);
			this._licensePath.Name = "_licensePath";
			this._licensePath.Size = new System.Drawing.Size(429, 23);
			this._licensePath.TabIndex = 1;
			this._licensePath.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._licensePath_EditorButtonClick);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(13, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Path";
			// 
			// WebOptionsStep
			// 
			this.Controls.Add(this._dataGroup);
			this.Controls.Add(this._licenseServiceGroup);
			this.Name = "WebOptionsStep";
			this.SubTitle = "Options for configuring your website and servers";
			this.Title = "Web Options";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._connectionString)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tablePrefixText)).EndInit();
			this._dataGroup.ResumeLayout(false);
			this._dataGroup.PerformLayout();
			this._licenseServiceGroup.ResumeLayout(false);
			this._licenseServiceGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._licensePath)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Fills in a default path only while the box is empty, so a path the user already chose
		/// survives a return to this step; for example a CONFIGFILE of C:\site\web.config gives
		/// C:\site\LicenseServer.asmx.
		/// </summary>
		protected override void OnShowStep(EventArgs e)
		{
			base.OnShowStep(e);

			string fileName = WizardData.SharedData["CONFIGFILE"] as string;
			string configPath = Path.GetDirectoryName(fileName);

			if (_licensePath.Text.Length == 0)
			{
				_licensePath.Text = Path.Combine(configPath, "LicenseServer.asmx");
			}
		}

		protected override void OnCommitStep(CancelEventArgs e)
		{
			base.OnCommitStep (e);

			// If the edition check fails, the method returns at once without adding stages and
			// leaves e.Cancel as the base call set it.
			if (!LicenseComponent.ConfirmEdition("servers", "create a license server"))
			{
				return;
			}

			// Each check sets e.Cancel and carries on instead of returning, so all invalid fields
			// show their errors together; the return below stops before any stage is built.
			if (_licensePath.Text == null || _licensePath.Text.Length == 0)
			{
				this.ShowError(_licensePath, "Please select a location where the license server WebService should be created.");
				e.Cancel = true;
			}

			if (File.Exists(_licensePath.Text))
			{
				if (MessageBoxEx.Show(this, String.Format("The file '{0}' already exists. Do you want to overwrite the existing file?", Path.GetFileName(_licensePath.Text)), "Overwrite?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					e.Cancel = true;
				}
			}

			if (!_licenseLanguageVB.Checked && !_licenseLanguageCS.Checked)
			{
				this.ShowError(_licenseLanguageVB, "Please select a language for the license server WebService.");
				e.Cancel = true;
			}

			if (_connectionString.Text.Trim().Length == 0)
			{
				this.ShowError(_connectionString, "Please provide a valid OLEDB connection string.");
				e.Cancel = true;
			}

			if (!IsValidTablePrefix(_tablePrefixText.Text))
			{
				this.ShowError(_tablePrefixText, "The table name prefix may only contain letters, digits and underscores.");
				e.Cancel = true;
			}

			if (e.Cancel)
				return;

			// A prefix of COMPANY_ gives COMPANY_License and COMPANY_Activation; an empty prefix
			// gives plain License and Activation.
			string licenseTable = _tablePrefixText.Text + "License";
			string activationTable = _tablePrefixText.Text + "Activation";

			// These flags record which tables were found to exist and later decide which DROP
			// TABLE tasks are queued; they can only become true when table creation is checked.
			bool singleTable = false;
			bool multiTable = false;
			try
			{
				using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(_connectionString.Text))
				{
					conn.Open();

					if (_licenseCreateTable.Checked)
					{
						// A COUNT(*) that succeeds marks the table as existing; an error, such as
						// a missing table, is swallowed and leaves the flag false. Only an int
						// result sets the flag.
						try
						{
							using (System.Data.OleDb.OleDbCommand countCmd = new System.Data.OleDb.OleDbCommand("SELECT COUNT(*) FROM " + licenseTable, conn))
							{
								object result = countCmd.ExecuteScalar();
								if (result is int && (int)result >= 0)
									singleTable = true;
							}
						}
						catch { }

						try
						{
							using (System.Data.OleDb.OleDbCommand countCmd = new System.Data.OleDb.OleDbCommand("SELECT COUNT(*) FROM " + activationTable, conn))
							{
								object result = countCmd.ExecuteScalar();
								if (result is int && (int)result >= 0)
									multiTable = true;
							}
						}
						catch { }

						if (singleTable || multiTable)
						{
							if (MessageBoxEx.Show(this, "One or more of the database tables already exists. Do you want delete all existing data and overwrite?", "Overwrite Existing?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
							{
								e.Cancel = true;
								return;
							}
						}
					}
				}
			}
			catch
			{
				// If the connection fails while table creation is on, the step is cancelled
				// outright because the tables could not be probed or built.
				if (_licenseCreateTable.Checked)
				{
					this.ShowError(_connectionString, "Could not connect to the database. Please double check the connection string to ensure that you can connect to the server.");
					e.Cancel = true;
					return;
				}

				// Without table creation the failure is only a warning: No cancels the step, and
				// Yes falls through and queues the stages with both table flags still false.
				switch (MessageBoxEx.Show(this,
					"ServerWizard_CannotConnectToDB",
					"The database server could not be reached. If you know the connection string is correct you may ignore this warning, otherwise select No to correct the connection string.\r\n\r\n" +
					"Do you want to contine anyway?", "Cannot Connect to Data Base", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxExOptions.NeverShowAgain))
				{
					case DialogResult.No:
						e.Cancel = true;
						return;
				}
			}

			
			{
				string licenseSource;
				string langExt = null;

				// Validation has already ensured one language is checked, so anything other than
				// Visual Basic means C#.
				if (_licenseLanguageVB.Checked)
					langExt = ".vb";
				else
					langExt = ".cs";

				// The resource name ends in the chosen extension, for example
				// Wizards.ServerWizard.LicenseServer.asmx.cs.
				using (Stream s = ResourceUtility.GetEmbeddedResource("Wizards.ServerWizard.LicenseServer.asmx" + langExt, typeof(ServerWizard)))
				using (StreamReader sr = new StreamReader(s))
					licenseSource = sr.ReadToEnd();

				ZaltaVex.Licensing.v5.SecureLicense license = LicenseComponent.GetLicense(false);

				// Builds a comma-separated list of quoted serial numbers: the main license first,
				// then each upgrade limit whose serial number is not null, e.g. "A", "B". With no
				// license the placeholder becomes an empty string.
				StringBuilder serialNumbers = new StringBuilder();
				if (license != null)
				{
					serialNumbers.AppendFormat("\"{0}\"", license.SerialNumber);
					ZaltaVex.Licensing.v5.Limit[] upgrades = license.Limits.FindLimitsByType(typeof(ZaltaVex.Licensing.v5.UpgradeLimit), true);
					if (upgrades != null)
					{
						foreach (ZaltaVex.Licensing.v5.UpgradeLimit upgrade in upgrades)
						{
							if (upgrade.SerialNumber != null)
							{
								serialNumbers.AppendFormat(", \"{0}\"", upgrade.SerialNumber);
							}
						}
					}
				}
	
				licenseSource = licenseSource.Replace("{SERIALNUMBER}", serialNumbers.ToString());
				// A missing or non-string KEYFOLDER entry gives null, and String.Replace with a
				// null replacement removes the placeholder.
				licenseSource = licenseSource.Replace("{KEYFOLDER}", WizardData.SharedData["KEYFOLDER"] as string);

				licenseSource = licenseSource.Replace("{CONNECTIONSTRING}", _connectionString.Text);
				licenseSource = licenseSource.Replace("{TABLEPREFIX}", _tablePrefixText.Text);
				// Stores the connection string in the shared wizard data so other code reading
				// that data can use it.
				WizardData.SharedData["CONNECTIONSTRING"] = _connectionString.Text;

				Stage licenseStage = new Stage("Create License Server");
				licenseStage.Tasks.Add("createlicenseservice", new WriteToFileTask(_licensePath.Text, licenseSource, false));
				{
					string srcPath = null;
					// The two assemblies are taken from a Redistributable folder beside the
					// running assembly. They are copied into the Bin folder under the config
					// file's directory.
					srcPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Redistributable\.NET 2.0\Any CPU");
					string fileName = WizardData.SharedData["CONFIGFILE"] as string;
					string destPath = Path.GetDirectoryName(fileName);
					licenseStage.Tasks.Add("copylicensingdll", new CopyFileTask(Path.Combine(srcPath, "ZaltaVex.Licensing.v5.dll"), Path.Combine(destPath, @"Bin\ZaltaVex.Licensing.v5.dll")));
					licenseStage.Tasks.Add("copymanagementdll", new CopyFileTask(Path.Combine(srcPath, "ZaltaVex.Licensing.Management.v5.dll"), Path.Combine(destPath, @"Bin\ZaltaVex.Licensing.Management.v5.dll")));
				}
				Group.Stages.Add("configure", licenseStage);

				if (_licenseCreateTable.Checked)
				{
					licenseStage = new Stage("Create Database Tables");
					System.Data.OleDb.OleDbCommand sqlCmd;

					// Drop tasks are queued only for the tables the probe found. They are added to
					// this stage before the CREATE TABLE tasks.
					if (singleTable)
					{
						sqlCmd = new System.Data.OleDb.OleDbCommand("DROP TABLE " + licenseTable);
						licenseStage.Tasks.Add("droplicensetable", new ExecuteDatabaseCommandTask(_connectionString.Text, sqlCmd, "Drop license table"));
					}
					if (multiTable)
					{
						sqlCmd = new System.Data.OleDb.OleDbCommand("DROP TABLE " + activationTable);
						licenseStage.Tasks.Add("dropactivationtable", new ExecuteDatabaseCommandTask(_connectionString.Text, sqlCmd, "Drop activation table"));
					}

					// In the license table SerialNumber alone is the primary key. In the
					// activation table below, the key is the pair of SerialNumber and ReferenceId.
					sqlCmd = new System.Data.OleDb.OleDbCommand(
								"	CREATE TABLE [dbo].[" + licenseTable + "](\r\n" +
								"    [SerialNumber] [nvarchar](256) NOT NULL PRIMARY KEY,\r\n" +
								"    [IsValid] [bit] NOT NULL,\r\n" +
								"    [LicenseXml] [text]\r\n"+
								"	)");
					licenseStage.Tasks.Add("createlicensetable", new ExecuteDatabaseCommandTask(_connectionString.Text, sqlCmd, "Create license table"));

					// The key name embeds the table name so that each prefix gets its own
					// constraint name, for example PK_ELRORA_Activation_COMPANY_Activation.
					sqlCmd = new System.Data.OleDb.OleDbCommand("	CREATE TABLE [dbo].[" + activationTable + "](\r\n" +
								"	[SerialNumber] [nvarchar](256) NOT NULL,\r\n" +
								"	[ReferenceId] [int] NOT NULL,\r\n" +
								"	[ProfileHash] [nvarchar](256) NOT NULL,\r\n" +
								"	[DateActivated] [datetime] NOT NULL,\r\n" +
								"	[AllowNewMachine] [bit] NOT NULL,\r\n" +
								"		CONSTRAINT [PK_ELRORA_Activation_" + activationTable + "] PRIMARY KEY CLUSTERED \r\n" +
								"		(\r\n" +
								"			[SerialNumber],\r\n" +
								"			[ReferenceId]\r\n" +
								"		)\r\n" +
								"	)");
					licenseStage.Tasks.Add("createactivationtable", new ExecuteDatabaseCommandTask(_connectionString.Text, sqlCmd, "Create activation table"));

					Group.Stages.Add("database", licenseStage);
				}
			}
		}

		/// <summary>
		/// A null or empty prefix passes. Any character other than a letter, digit or underscore
		/// fails, so "A-B" is rejected at the '-'. Char.IsLetterOrDigit also accepts non-ASCII
		/// letters.
		/// </summary>
		private static bool IsValidTablePrefix(string prefix)
		{
			if (prefix == null)
				return true;

			foreach (char c in prefix)
			{
				if (!Char.IsLetterOrDigit(c) && c != '_')
					return false;
			}
			return true;
		}

		private void _connectionSelect_Click(object sender, EventArgs e)
		{
			// An empty box seeds the prompt with "Provider=SQLOLEDB". A null result leaves the
			// current text unchanged.
			string connStr = DatabaseConnectionStringPrompt.ShowDialog(this, _connectionString.Text == null || _connectionString.Text.Length == 0 ? "Provider=SQLOLEDB" : _connectionString.Text);
			if (connStr != null)
				_connectionString.Text = connStr;
		}

		private void _licensePath_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			// The dialog starts at the current path. When that is empty, it starts at
			// LicensingServer.asmx in the config file's directory.
			_serviceSFD.FileName = _licensePath.Text;

			if (_serviceSFD.FileName.Length == 0)
			{
				_serviceSFD.FileName = Path.GetDirectoryName(WizardData.SharedData["ConfigFile"] as string) + "\\LicensingServer.asmx";
			}

			// The path box is updated only when the user confirms with OK.
			if (_serviceSFD.ShowDialog(this) == DialogResult.OK)
				_licensePath.Text = _serviceSFD.FileName;
		}
	}
}
