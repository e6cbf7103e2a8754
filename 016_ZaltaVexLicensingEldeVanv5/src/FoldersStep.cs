/*
 * A wizard page where the user picks a keys folder and then, when the step is committed, queues
 * the work needed to set that folder up. An empty folder box queues nothing. Otherwise the page
 * adds a "Configure Keys Folder" stage to the wizard group. That stage gets a create-folder task
 * if the create box is checked, and the group also gets a copy stage from the key manager's folder
 * if the copy box is checked. The typed text goes into the shared data under "KEYFOLDER".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

using Elrora.Shared;
using Elrora.Shared.Skinning;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.AppDom.Resources.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class FoldersStep : ZaltaVex.AppDom.Wizards.v5.StandardStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private SkinnedPanel _keysGroup;
        private ZaltaVex.AppDom.v5.OfficeTextBox _keysFolder;
		private ZaltaVex.AppDom.v5.SizeableLabel label1;
        private CheckBox _keysCreate;
		private CheckBox _keysCopy;

		public FoldersStep() : base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this._keysGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._keysCreate = new System.Windows.Forms.CheckBox();
            this._keysFolder = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this.label1 = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._keysCopy = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this._keysGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._keysFolder)).BeginInit();
            this.SuspendLayout();
            // 
            // _keysGroup
            // 
            this._keysGroup.Controls.Add(this._keysCreate);
            this._keysGroup.Controls.Add(this._keysFolder);
            this._keysGroup.Controls.Add(this.label1);
            this._keysGroup.Controls.Add(this._keysCopy);
            this._keysGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this._keysGroup.Location = new System.Drawing.Point(0, 0);
            this._keysGroup.Name = "_keysGroup";
            this._keysGroup.Size = new System.Drawing.Size(513, 139);
            this._keysGroup.TabIndex = 0;
            this._keysGroup.Text = "Keys";
            // 
            // _keysCreate
            // 
            this._keysCreate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._keysCreate.AutoSize = true;
            this._keysCreate.Checked = true;
            this._keysCreate.CheckState = System.Windows.Forms.CheckState.Checked;
            this._keysCreate.Location = new System.Drawing.Point(62, 69);
            this._keysCreate.Name = "_keysCreate";
            this._keysCreate.Size = new System.Drawing.Size(215, 18);
            this._keysCreate.TabIndex = 3;
            this._keysCreate.Text = "Create the folder if it doesn\'t exist";
            // 
            // _keysFolder
            // 
            this._keysFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.Image = Properties.Resources.FolderOpen;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            editorButton1.Appearance = appearance1;
            editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button2003;
            editorButton1.Width = 24;
            this._keysFolder.ButtonsLeft.Add(editorButton1);
            this._keysFolder.Location = new System.Drawing.Point(61, 40);
            this._keysFolder.Name = "_keysFolder";
            this._keysFolder.Size = new System.Drawing.Size(427, 23);
            this._keysFolder.TabIndex = 0;
            this._keysFolder.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._keysFolder_EditorButtonClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Folder:";
            // 
            // _keysCopy
            // 
            this._keysCopy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._keysCopy.AutoSize = true;
            this._keysCopy.Checked = true;
            this._keysCopy.CheckState = System.Windows.Forms.CheckState.Checked;
            this._keysCopy.Location = new System.Drawing.Point(62, 93);
            this._keysCopy.Name = "_keysCopy";
            this._keysCopy.Size = new System.Drawing.Size(354, 18);
            this._keysCopy.TabIndex = 3;
            this._keysCopy.Text = "Copy existing keys from the Key Manager to the new folder";
            // 
            // FoldersStep
            // 
            this.Controls.Add(this._keysGroup);
            this.Name = "FoldersStep";
            this.SubTitle = "Select the folders where the application should look for keys and templates.";
            this.Title = "Folder Options";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this._keysGroup.ResumeLayout(false);
            this._keysGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._keysFolder)).EndInit();
            this.ResumeLayout(false);

        }

		protected override void OnCommitStep(System.ComponentModel.CancelEventArgs e)
		{
			base.OnCommitStep (e);
			// A null or empty folder box leaves the group unchanged and sets no "KEYFOLDER" entry.
			if(this._keysFolder.Text != null && this._keysFolder.Text.Length > 0)
			{
				var keynamestage = new ZaltaVex.AppDom.Wizards.v5.Stage("Configure Keys Folder");
				this.Group.Stages.Add("configurekeysfolder", keynamestage);

				string configFile = this.WizardData.SharedData["CONFIGFILE"] as string;
				// A relative entry is resolved against the config file's directory, so
				// "C:\App\app.config" with "Keys" gives "C:\App\Keys". An absolute entry, such as
				// one chosen in the browser, is used as it is.
				string folder = Path.Combine(Path.GetDirectoryName(configFile), this._keysFolder.Text);
				if(this._keysCreate.Checked)
				{
					keynamestage.Tasks.Add("createfolder", new CreateFolderTask(folder));
				}

				if(this._keysCopy.Checked)
				{
					// The copy stage is added if the folder already exists or a create task was
					// queued. If neither holds, the user is asked, and the stage is added only on
					// Yes.
					if(Directory.Exists(folder) || this._keysCreate.Checked || 
						MessageBoxEx.Show(this, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} does not exist. It must be created to copy existing keys. Would you like to create it?", this._keysFolder.Text),
						"Error",
						 MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
					{
						this.Group.Stages.Add("keysfolder",
							new CopyFolderStage("Copy Keys", 
							Settings.LicensingEldeVan.KeyFolder, folder, true, false));
					}
				}
				// The raw text is stored here, not the resolved folder path.
				this.WizardData.SharedData["KEYFOLDER"] = this._keysFolder.Text;
			}
		}

		/// <summary>
		/// Sets the folder box only when the dialog returns OK, so cancelling keeps the current
		/// text.
		/// </summary>
		private void _keysFolder_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			using(FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.RootFolder = Environment.SpecialFolder.MyComputer;
				dialog.Description = "Where should the application look for license signing keys?";
				if(dialog.ShowDialog(this) == DialogResult.OK)
					this._keysFolder.Text = dialog.SelectedPath;
			}
		}
	}
}
