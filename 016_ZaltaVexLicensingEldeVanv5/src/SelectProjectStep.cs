/*
 * A wizard page that checks the chosen Visual Studio project file on commit and passes what it
 * learns to later work through the wizard's shared data. The file is loaded as XML and matched
 * either as the old VisualStudioProject format or as an MSBuild project in the 2003 build
 * namespace. From it the page reads the assembly name, the project language, the client-profile
 * flag and the target framework version. Any failure sets e.Cancel, which keeps the wizard on this
 * page. On success the page stores the results with the two check-box options and adds an "Update"
 * stage that holds an AddToProjectTask.
 */
using System;
using System.Xml;

using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.Wizards.v5;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Elrora.Shared;
using Elrora.Shared.Skinning;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class SelectProjectStep : StandardStep
	{
		private SizeableLabel _noteLabel;
		private OfficeTextBox _fileText;
		private SkinnedPanel panel2;
		private System.Windows.Forms.OpenFileDialog _projectOFD;
		/// <summary>
		/// Its checked state is stored as "TargetIsUniversal" on commit.
		/// </summary>
		private System.Windows.Forms.CheckBox _targetIsUniversalOption;
		/// <summary>
		/// Its checked state is stored as "TargetNetworking" on commit.
		/// </summary>
		private System.Windows.Forms.CheckBox _targetNetworkOption;
		private System.Windows.Forms.Panel panel1;

		public SelectProjectStep() : base()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this._targetIsUniversalOption = new System.Windows.Forms.CheckBox();
            this._noteLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._fileText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._projectOFD = new System.Windows.Forms.OpenFileDialog();
            this.panel2 = new Elrora.Shared.Skinning.SkinnedPanel();
            this._targetNetworkOption = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fileText)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _targetIsUniversalOption
            // 
            this._targetIsUniversalOption.AutoSize = true;
            this._targetIsUniversalOption.Dock = System.Windows.Forms.DockStyle.Top;
            this._targetIsUniversalOption.Location = new System.Drawing.Point(16, 35);
            this._targetIsUniversalOption.Name = "_targetIsUniversalOption";
            this._targetIsUniversalOption.Size = new System.Drawing.Size(441, 19);
            this._targetIsUniversalOption.TabIndex = 1;
            this._targetIsUniversalOption.Text = "Target project will embed licensing source code directly";
            // 
            // _noteLabel
            // 
            this._noteLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._noteLabel.Location = new System.Drawing.Point(20, 36);
            this._noteLabel.Name = "_noteLabel";
            this._noteLabel.Size = new System.Drawing.Size(473, 46);
            this._noteLabel.TabIndex = 0;
            this._noteLabel.Text = "Select the location of your Visual Studio .NET project. This wizard currently sup" +
    "ports either C# or Visual Basic .NET projects.";
            // 
            // _fileText
            // 
            appearance3.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.FileOpen;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            editorButton1.Appearance = appearance3;
            editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button2003;
            editorButton1.Width = 24;
            this._fileText.ButtonsLeft.Add(editorButton1);
            this._fileText.Dock = System.Windows.Forms.DockStyle.Top;
            this._fileText.Location = new System.Drawing.Point(20, 82);
            this._fileText.Name = "_fileText";
            this._fileText.Size = new System.Drawing.Size(473, 23);
            this._fileText.TabIndex = 0;
            this._fileText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._fileText_EditorButtonClick);
            // 
            // _projectOFD
            // 
            this._projectOFD.DefaultExt = "csproj";
            this._projectOFD.Filter = "VisualStudio.NET Projects (*.csproj;*.vbproj)|*.csproj;*.vbproj|All Files (*.*)|*" +
    ".*";
            this._projectOFD.Title = "Select Project";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this._fileText);
            this.panel2.Controls.Add(this._noteLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(20, 36, 20, 20);
            this.panel2.Size = new System.Drawing.Size(513, 187);
            this.panel2.TabIndex = 2;
            this.panel2.Text = "Visual Studio .NET Project";
            // 
            // _targetNetworkOption
            // 
            this._targetNetworkOption.AutoSize = true;
            this._targetNetworkOption.Dock = System.Windows.Forms.DockStyle.Top;
            this._targetNetworkOption.Location = new System.Drawing.Point(16, 8);
            this._targetNetworkOption.Name = "_targetNetworkOption";
            this._targetNetworkOption.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this._targetNetworkOption.Size = new System.Drawing.Size(441, 27);
            this._targetNetworkOption.TabIndex = 2;
            this._targetNetworkOption.Text = "Include support for network licensing";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._targetIsUniversalOption);
            this.panel1.Controls.Add(this._targetNetworkOption);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(20, 105);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(16, 8, 16, 8);
            this.panel1.Size = new System.Drawing.Size(473, 60);
            this.panel1.TabIndex = 3;
            // 
            // SelectProjectStep
            // 
            this.Controls.Add(this.panel2);
            this.Name = "SelectProjectStep";
            this.SubTitle = "Select the location of your project";
            this.Title = "Select Project";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fileText)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Reads and writes the text box directly, so a preset path is checked only when the step
		/// is committed.
		/// </summary>
		public string ProjectPath
		{
			get { return _fileText.Text; }
			set { _fileText.Text = value; }
		}

		protected override void OnCommitStep(System.ComponentModel.CancelEventArgs e)
		{
			base.OnCommitStep (e);
			// An empty box or a path that names no existing file cancels the commit and shows an
			// inline error on the text box.
			if(_fileText.Text == "" || !System.IO.File.Exists(_fileText.Text))
			{
				e.Cancel = true;
				this.ShowError(_fileText, "Please select a project file.");
				return;
			}

			XmlDocument projectDoc = new XmlDocument();
			// With no resolver, the loader does not fetch external resources such as DTDs that the
			// file refers to.
			projectDoc.XmlResolver = null;
			// The manager shares the document's name table and is stored in the shared data, so
			// later code can run the same "vs20"-prefixed queries against the stored node.
			XmlNamespaceManager ns = new XmlNamespaceManager(projectDoc.NameTable);
			try
			{
				projectDoc.Load(_fileText.Text);
			}
			catch(Exception openException)
			{
				this.ShowInvalidProject(e, openException);
				return;
			}
			// For the old format, node becomes the language element, VisualBasic tried first and
			// CSHARP second, and its name later becomes the project type.
			XmlNode node = projectDoc.SelectSingleNode("VisualStudioProject/VisualBasic");
			if(node == null)
				node = projectDoc.SelectSingleNode("VisualStudioProject/CSHARP");

			bool msBuildProject = false;
			if(node == null)
			{
				// MSBuild elements live in this namespace, so the query needs a prefix bound to
				// it. A Project root without this namespace is not matched and falls through to
				// the unsupported message.
				ns.AddNamespace("vs20", "http://schemas.microsoft.com/developer/msbuild/2003");
				node = projectDoc.SelectSingleNode("vs20:Project", ns);
				// msBuildProject is set only when the matched element's qualified name is the bare
				// "Project".
				if(node != null && node.Name == "Project")
					msBuildProject = true;
			}
			// The unsupported-type box carries a link label whose link data is a help target.
			// Clicking it hands that data to ll_LinkClicked.
			if(node == null)
			{
				e.Cancel = true;
				MessageBoxEx box = new MessageBoxEx(
					"E_ProjectTypeNotSupported",
					"Cannot determine project type or the project is not one of the supported " +
					"types. Must be either a C# or Visual Basic project.", 
					"Project",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning,
					System.Windows.Forms.MessageBoxDefaultButton.Button1,
					MessageBoxExOptions.None,
					null);
				System.Windows.Forms.LinkLabel label = new System.Windows.Forms.LinkLabel();
				label.Text = "How to Manually Protect An Assembly";
				label.Links.Add(0, label.Text.Length, "garrovel-help://DLXL/5/html/Developers%20Guide/Advanced%20Licensing/How%20to%20Manually%20Protect%20An%20Assembly.html");
				label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(ll_LinkClicked);
				label.AutoSize = false;
				label.Width = 250;
				box.AddCustomControl(label);
				box.ShowDialog(this);
				return;
			}

			// Get project file, version,type, and configuration
			string assemblyName = null;
			string projectType = null;
			bool isClientProfile = false;
			// These defaults stay for old-format projects and for MSBuild projects that lack the
			// matching elements.
			string targetVersion = "v2.0";
			if(!msBuildProject)
			{
				// The SchemaVersion attribute must be present and exactly "2.0"; a missing
				// attribute or any other value rejects the project.
				if(node.Attributes["SchemaVersion"] == null || node.Attributes["SchemaVersion"].Value != "2.0")
				{
					this.ShowInvalidProject(e, "ZaltaVex Licensing only supports .NET 2.0 and above.");
					return;
				}

				// The first Build/Settings element under the language element supplies the
				// AssemblyName attribute.
				XmlNode configNode = node.SelectSingleNode(
					"Build/Settings");
				if(configNode == null)
				{
					this.ShowInvalidProject(e, "Project does not contain any build configurations.");
					return;
				}

				// Get assembly name
				assemblyName = configNode.Attributes["AssemblyName"].Value;

				// For the old format the type is the element name, either "VisualBasic" or
				// "CSHARP".
				projectType = node.Name;
			}
			else
			{
				// The "//" query searches the whole document, not only under node, and takes the
				// first AssemblyName found.
				XmlNode configNode = node.SelectSingleNode(
					"//vs20:AssemblyName",
					ns);
				if(configNode == null)
				{
					this.ShowInvalidProject(e, "Project does not contain any build configurations.");
					return;
				}

				// Get assembly name
				assemblyName = configNode.InnerText;
                // The language comes from the first Compile item whose Include ends in .cs or .vb,
                // ignoring case, so "Properties\AssemblyInfo.VB" gives "VB". Items with no Include
                // or with another extension are skipped.
                foreach (XmlNode child in node.SelectNodes("//vs20:Compile", ns))
                {
                    if (child.Attributes["Include"] != null)
                    {
                        string extension = System.IO.Path.GetExtension(child.Attributes["Include"].Value);
                        if (string.Compare(extension, ".cs", true) == 0)
                        {
                            projectType = "CSHARP";
                            break;
                        }
                        else if (string.Compare(extension, ".vb", true) == 0)
                        {
                            projectType = "VB";
                            break;
                        }
                    }
                }
                if (projectType == null)
                {
                    this.ShowInvalidProject(e, "Could not determine the project type.");
                    return;
                }

				// Get the project type and target framework
				{
					XmlNode profileTypeNode = node.SelectSingleNode("//vs20:TargetFrameworkProfile", ns);
					// Only the exact text "Client" marks a client profile.
					if(profileTypeNode != null && profileTypeNode.InnerText == "Client")
						isClientProfile = true;
				
					XmlNode versionNode = node.SelectSingleNode("//vs20:TargetFrameworkVersion", ns);
					if(versionNode != null)
						targetVersion = versionNode.InnerText;
				}
			}

			// From here the commit has passed every check. ProjectNode is the language element for
			// old projects and the Project root for MSBuild ones.
			this.WizardData.SharedData["AssemblyName"] = assemblyName;
			// A relative path typed into the box is made absolute against the process's current
			// directory.
			this.WizardData.SharedData["ProjectFile"] = System.IO.Path.GetFullPath(this._fileText.Text);
			this.WizardData.SharedData["ProjectType"] = projectType;
			this.WizardData.SharedData["ProjectNode"] = node;
			this.WizardData.SharedData["IsMsBuildProject"] = msBuildProject;
			this.WizardData.SharedData["NamespaceManager"] = ns;
			this.WizardData.SharedData["TargetIsUniversal"] = this._targetIsUniversalOption.Checked;
			this.WizardData.SharedData["TargetNetworking"] = this._targetNetworkOption.Checked;
			this.WizardData.SharedData["IsClientProfile"] = isClientProfile;
			this.WizardData.SharedData["TargetFrameworkVersion"] = targetVersion;

			// Add stage to update project
			var projectStage = this.Group.Stages.Add("Update", "Update Project");
			projectStage.Tasks.Add("project", new AddToProjectTask());
			
		}

		/// <summary>
		/// The link's data string is passed straight to DomApplication.ShowHelp as the help target.
		/// </summary>
		void ll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			DomApplication.ShowHelp(e.Link.LinkData as string, null);
		}

		/// <summary>
		/// Exceptions are shown in an exception message box, with AlwaysFire added for
		/// XmlException. Any other value is formatted into an inline error on the text box. Both
		/// paths cancel the commit.
		/// </summary>
		private void ShowInvalidProject(
			System.ComponentModel.CancelEventArgs e,
			object error)
		{
			if(error is Exception)
			{
				MessageBoxExOptions options = MessageBoxExOptions.Default;
				if(error is System.Xml.XmlException)
					options |= MessageBoxExOptions.AlwaysFire;
				MessageBoxEx.ShowException(this, "Invalid project file.",
					error as Exception, null, options);
			}
			else
				this.ShowError(
					_fileText, 
					string.Format("Invalid project file: {0}", error));
			e.Cancel = true;
		}

		private void _fileText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			// Sets the path only when the dialog returns OK.
			if(this._projectOFD.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				this._fileText.Text = this._projectOFD.FileName;
		}
	}
}
