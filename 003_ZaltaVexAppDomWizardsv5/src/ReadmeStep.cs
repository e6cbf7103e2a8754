/*
 * Wizard step that shows rich text loaded fresh each time the step appears. With no ReferenceType
 * the text comes from Filename on disk; otherwise Filename names a manifest resource in the
 * assembly of that type, scoped by its namespace. Any load failure replaces the text with "File
 * not found." rather than throwing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace ZaltaVex.AppDom.Wizards.v5
{
	public class ReadmeStep : StandardStep
	{
		private System.Windows.Forms.RichTextBox _readme;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string _filename;
		private string _referenceType;

		public ReadmeStep()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Chaining to this() runs InitializeComponent before the properties are set.
		/// </summary>
		public ReadmeStep(string filename, string referenceType) : this()
		{
			Filename = filename;
			ReferenceType = referenceType;
		}

		public ReadmeStep(string filename, Type referenceType) : this()
		{
			Filename = filename;
			// A null type throws NullReferenceException here; the type is stored by its
			// assembly-qualified name so that Type.GetType can resolve it later.
			ReferenceType = referenceType.AssemblyQualifiedName;
		}

		public ReadmeStep(string filename) : this()
		{
			Filename = filename;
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._readme = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// _readme
			// 
			this._readme.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._readme.Dock = System.Windows.Forms.DockStyle.Fill;
			this._readme.Location = new System.Drawing.Point(0, 0);
			this._readme.Name = "_readme";
			this._readme.ReadOnly = true;
			this._readme.Size = new System.Drawing.Size(513, 252);
			this._readme.TabIndex = 0;
			this._readme.Text = "";
			// 
			// ReadmeStep
			// 
			this.Controls.Add(this._readme);
			this.Name = "ReadmeStep";
			this.SubTitle = "Please read the following before continuing.";
			this.Title = "Read Me";
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		[Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("The path to the file that contains the readme text.")]
		[Category("Wizard")]
		public string Filename
		{
			get 
			{
				if (_filename != null)
					return _filename;
				else
					return "";
			}
			set
			{
				_filename = value;
			}
		}

		/// <summary>
		/// The getter returns an empty string rather than null, and LoadContents uses that empty
		/// value to choose a disk file.
		/// </summary>
		[Description("The name of the Type used to resolve the location of the file. If empty file is relative to the current application directory. Used to load text from files embedded in an assembly.")]
		[Category("Wizard")]
		public string ReferenceType
		{
			get 
			{
				if (_referenceType != null)
					return _referenceType;
				else
					return "";
			}
			set
			{
				_referenceType = value;
			}
		}
		#endregion

		#region Public Methods
		protected void LoadContents() 
		{
			Stream stream = null;
			StreamReader reader = null;

			try 
			{
				if (ReferenceType == "") 
				{
					// A relative Filename is resolved by FileStream against the process's current
					// directory.
					stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
				else 
				{
					Type type = Type.GetType(ReferenceType);
					// This overload prefixes the name with the type's namespace, so type
					// My.Setup.Foo with "eula.rtf" loads resource "My.Setup.eula.rtf".
					stream = type.Assembly.GetManifestResourceStream(type, Filename);
				}

				reader = new StreamReader(stream);
				// The content must be RTF; plain text makes the Rtf setter throw, which lands in
				// the catch below.
				_readme.Rtf = reader.ReadToEnd();

			} 
			catch 
			{
				// Also reached when Type.GetType returns null or the resource is missing, since
				// either case throws before any text is set.
				_readme.Text = "File not found.";
			} 
			finally 
			{
				if (reader != null) 
					reader.Close();
				if (stream != null) 
					stream.Close();
			}
		}
		#endregion

		#region Event Overrides
		protected internal override void OnShowStep(EventArgs e)
		{
			base.OnShowStep (e);

			// Loading on every show means the text is re-read whenever the user comes back to this
			// step.
			LoadContents();
		}
		#endregion
	}
}
