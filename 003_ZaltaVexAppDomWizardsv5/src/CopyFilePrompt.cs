/*
 * A modal Windows Forms dialog asking whether to replace an existing file, showing each path's
 * size in KB, last write time and shell icon. The static Prompt builds the form, sets Source,
 * Destination, ShowDatePrompt and AllEnabled in that order, shows it modally, and returns the
 * chosen FilePromptResult. Each button click sets PromptResult, which also sets DialogResult and
 * so closes the dialog. ShowDatePrompt builds its message from Destination, so Destination must be
 * set first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using Elrora.Shared;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// Asks the user whether an existing file should be replaced.
	/// </summary>
	[DesignTimeVisible(true), ToolboxItem(true)]
	public class CopyFilePrompt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _no;
		private System.Windows.Forms.Button _noToAll;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _yesToAll;
		private System.Windows.Forms.Button _yes;
		private System.Windows.Forms.Label _message;
		private System.Windows.Forms.Label _newFile;
		private System.Windows.Forms.Label _existingLabel;
		private System.Windows.Forms.Label _oldFile;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string _source;
		private string _destination;
		/// <summary>
		/// Stays Nothing if the dialog is closed without a button, such as from the title bar;
		/// Prompt then returns Nothing, not Cancel.
		/// </summary>
		private FilePromptResult _result = FilePromptResult.Nothing;
		private Line _line;
		private System.Windows.Forms.PictureBox _exclPicture;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox _existingPicture;
		private System.Windows.Forms.PictureBox _newPicture;

		public CopyFilePrompt()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because the picture box only exists once that method
			// has created it.
			_exclPicture.Image = ResourceUtility.GetEmbeddedImage("Excl.png", typeof(CopyFilePrompt));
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._line = new Line();
			this.panel1 = new System.Windows.Forms.Panel();
			this._yes = new System.Windows.Forms.Button();
			this._yesToAll = new System.Windows.Forms.Button();
			this._cancel = new System.Windows.Forms.Button();
			this._noToAll = new System.Windows.Forms.Button();
			this._no = new System.Windows.Forms.Button();
			this._message = new System.Windows.Forms.Label();
			this._newFile = new System.Windows.Forms.Label();
			this._existingLabel = new System.Windows.Forms.Label();
			this._oldFile = new System.Windows.Forms.Label();
			this._exclPicture = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this._existingPicture = new System.Windows.Forms.PictureBox();
			this._newPicture = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._exclPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._existingPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._newPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// _line
			// 
			this._line.Beveled = true;
			this._line.Dock = System.Windows.Forms.DockStyle.Top;
			this._line.ForeColor = System.Drawing.SystemColors.ControlText;
			this._line.Highlight = System.Drawing.SystemColors.ControlLight;
			this._line.Location = new System.Drawing.Point(0, 0);
			this._line.Name = "_line";
			this._line.Orientation = Orientation.Horizontal;
			this._line.Shadow = System.Drawing.SystemColors.ControlDark;
			this._line.Size = new System.Drawing.Size(490, 2);
			this._line.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._yes);
			this.panel1.Controls.Add(this._yesToAll);
			this.panel1.Controls.Add(this._cancel);
			this.panel1.Controls.Add(this._noToAll);
			this.panel1.Controls.Add(this._no);
			this.panel1.Controls.Add(this._line);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 248);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(490, 56);
			this.panel1.TabIndex = 1;
			// 
			// _yes
			// 
			this._yes.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this._yes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._yes.Location = new System.Drawing.Point(66, 16);
			this._yes.Name = "_yes";
			this._yes.Size = new System.Drawing.Size(75, 23);
			this._yes.TabIndex = 5;
			this._yes.Text = "&Yes";
			this._yes.Click += new System.EventHandler(this._yes_Click);
			// 
			// _yesToAll
			// 
			this._yesToAll.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this._yesToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._yesToAll.Location = new System.Drawing.Point(146, 16);
			this._yesToAll.Name = "_yesToAll";
			this._yesToAll.Size = new System.Drawing.Size(75, 23);
			this._yesToAll.TabIndex = 4;
			this._yesToAll.Text = "Yes To &All";
			this._yesToAll.Click += new System.EventHandler(this._yesToAll_Click);
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point(402, 16);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(75, 23);
			this._cancel.TabIndex = 3;
			this._cancel.Text = "&Cancel";
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _noToAll
			// 
			this._noToAll.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this._noToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._noToAll.Location = new System.Drawing.Point(314, 16);
			this._noToAll.Name = "_noToAll";
			this._noToAll.Size = new System.Drawing.Size(75, 23);
			this._noToAll.TabIndex = 2;
			this._noToAll.Text = "No &To All";
			this._noToAll.Click += new System.EventHandler(this._noToAll_Click);
			// 
			// _no
			// 
			this._no.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this._no.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._no.Location = new System.Drawing.Point(234, 16);
			this._no.Name = "_no";
			this._no.Size = new System.Drawing.Size(75, 23);
			this._no.TabIndex = 1;
			this._no.Text = "&No";
			this._no.Click += new System.EventHandler(this._no_Click);
			// 
			// _message
			// 
			this._message.Location = new System.Drawing.Point(80, 16);
			this._message.Name = "_message";
			this._message.Size = new System.Drawing.Size(384, 56);
			this._message.TabIndex = 2;
			// 
			// _newFile
			// 
			this._newFile.Location = new System.Drawing.Point(144, 104);
			this._newFile.Name = "_newFile";
			this._newFile.Size = new System.Drawing.Size(320, 32);
			this._newFile.TabIndex = 3;
			// 
			// _existingLabel
			// 
			this._existingLabel.Location = new System.Drawing.Point(80, 152);
			this._existingLabel.Name = "_existingLabel";
			this._existingLabel.Size = new System.Drawing.Size(100, 23);
			this._existingLabel.TabIndex = 4;
			this._existingLabel.Text = "with this one";
			// 
			// _oldFile
			// 
			this._oldFile.Location = new System.Drawing.Point(144, 184);
			this._oldFile.Name = "_oldFile";
			this._oldFile.Size = new System.Drawing.Size(320, 32);
			this._oldFile.TabIndex = 5;
			// 
			// _exclPicture
			// 
			this._exclPicture.Location = new System.Drawing.Point(16, 16);
			this._exclPicture.Name = "_exclPicture";
			this._exclPicture.Size = new System.Drawing.Size(56, 50);
			this._exclPicture.TabIndex = 6;
			this._exclPicture.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(80, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Would you like to replace the existing file";
			// 
			// _existingPicture
			// 
			this._existingPicture.Location = new System.Drawing.Point(96, 104);
			this._existingPicture.Name = "_existingPicture";
			this._existingPicture.Size = new System.Drawing.Size(32, 32);
			this._existingPicture.TabIndex = 8;
			this._existingPicture.TabStop = false;
			// 
			// _newPicture
			// 
			this._newPicture.Location = new System.Drawing.Point(96, 184);
			this._newPicture.Name = "_newPicture";
			this._newPicture.Size = new System.Drawing.Size(32, 32);
			this._newPicture.TabIndex = 9;
			this._newPicture.TabStop = false;
			// 
			// CopyFilePrompt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(490, 304);
			this.Controls.Add(this._newPicture);
			this.Controls.Add(this._existingPicture);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._exclPicture);
			this.Controls.Add(this._oldFile);
			this.Controls.Add(this._existingLabel);
			this.Controls.Add(this._newFile);
			this.Controls.Add(this._message);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CopyFilePrompt";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Confirm File Replace";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._exclPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._existingPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._newPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public string Source
		{
			get { return _source; }
			set 
			{	
				_source = value;
				// Null or empty leaves the label and icon unchanged. A missing file makes
				// FileInfo.Length throw. The format keeps one decimal and at least one integer
				// digit, so 1536 bytes shows as "1.5 KB" and 512 bytes as "0.5 KB".
				if (_source != null && _source != "")
				{
					_oldFile.Text = String.Format("{0:#########0.0} KB\nmodified: {1}",
						new FileInfo(value).Length / 1024D , File.GetLastWriteTime(value));
					this._existingPicture.Image = GetFileIcon(value).ToBitmap();
				}
			}
		}

		public string Destination
		{
			get { return _destination; }
			set
			{	
				_destination = value;
				// Same formatting as Source, but filling _newFile and _newPicture.
				if (_destination != null && _destination != "")
				{
					_newFile.Text = String.Format("{0:#########0.0} KB\nmodified: {1}",
						new FileInfo(value).Length / 1024D, File.GetLastWriteTime(value));
					this._newPicture.Image = GetFileIcon(value).ToBitmap();
				}
			}
		}

		public FilePromptResult PromptResult
		{
			get { return _result; }
			set 
			{	
				_result = value; 
				// Assigning DialogResult on a modal form closes it. Cancel maps to
				// DialogResult.Cancel, and every other choice, Nothing included, maps to OK.
				if (_result == FilePromptResult.Cancel)
					this.DialogResult = DialogResult.Cancel;
				else
					this.DialogResult = DialogResult.OK;
			}
		}

		public bool ShowDatePrompt
		{
			// Derived from the message wording, not stored, so it is false until the setter has
			// run.
			get { return _message.Text.IndexOf("newer") != -1; }
			set 
			{	
				if (value)
					_message.Text = String.Format("The destination folder already contains a file named '{0}' that is newer then the file being copied.", 
						System.IO.Path.GetFileName(this.Destination));
				else
					_message.Text = String.Format("The destination folder already contains a file named '{0}'.", 
						System.IO.Path.GetFileName(this.Destination));
			}
		}

		public bool AllEnabled
		{
			// Reads only the No To All button; the setter keeps both "all" buttons in step.
			get { return _noToAll.Enabled; }
			set 
			{	
				_noToAll.Enabled = value;
				_yesToAll.Enabled = value;
			}
		}

		#region" Icon Handling"
		/// <summary>
		/// Layout must match the native structure SHGetFileInfo fills; the two strings are
		/// marshaled as fixed buffers of 260 and 80 characters.
		/// </summary>
		private struct SHFILEINFO
		{
			public IntPtr hIcon;
			public IntPtr iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		};

		[DllImport("shell32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

		/// <summary>
		/// Retrieves an icon for the given file name or folder path
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private static System.Drawing.Icon GetFileIcon(string name)
		{
			SHFILEINFO shinfo = new SHFILEINFO();
			
			uint flags = 0x000000100 | 0x000000010;
			SHGetFileInfo(name, 0x00000080, ref shinfo, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shinfo), flags);

			// Icon.FromHandle does not take ownership of the handle. The clone gives a managed
			// copy that survives DestroyIcon on the next line.
			System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shinfo.hIcon).Clone();
			DestroyIcon(shinfo.hIcon);
			return icon;
		}

		[DllImport("user32")]
		private static extern int DestroyIcon(IntPtr hIcon);
		#endregion
        
		#region" Event Handlers"
		private void _yes_Click(object sender, EventArgs e)
		{
			this.PromptResult = FilePromptResult.Yes;
		}

		private void _yesToAll_Click(object sender, EventArgs e)
		{
			this.PromptResult = FilePromptResult.YesToAll;
		}

		private void _no_Click(object sender, EventArgs e)
		{
			this.PromptResult = FilePromptResult.No;
		}

		private void _noToAll_Click(object sender, EventArgs e)
		{
			this.PromptResult = FilePromptResult.NoToAll;
		}

		private void _cancel_Click(object sender, EventArgs e)
		{
			this.PromptResult = FilePromptResult.Cancel;
		}
		#endregion


		/// <summary>
		/// Matches the five-argument Prompt so Control.Invoke can re-run it on the owner's thread.
		/// </summary>
		private delegate FilePromptResult PromptDelegate(IWin32Window owner, string source, string destination, bool showDatePrompt, bool allEnabled);
		public static FilePromptResult Prompt(string source, string destination, bool showDatePrompt, bool allEnabled)
		{
			return Prompt(null, source, destination, showDatePrompt, allEnabled);
		}

		public static FilePromptResult Prompt(IWin32Window owner, string source, string destination, bool showDatePrompt, bool allEnabled)
		{
			if (owner != null)
			{
				Control o = owner as Control;
				// Invoke blocks until the owner's UI thread has run Prompt. On that thread
				// InvokeRequired is false, so the call falls through to build the dialog there.
				// Owners that are not Controls skip this step.
				if (o != null && o.InvokeRequired)
					return (FilePromptResult)o.Invoke(new PromptDelegate(Prompt), owner, source, destination, showDatePrompt, allEnabled);
			}

			CopyFilePrompt prompt = new CopyFilePrompt();
			// Always overwritten from PromptResult after ShowDialog returns.
			FilePromptResult result = FilePromptResult.Cancel;
			prompt.Source = source;
			prompt.Destination = destination;
			prompt.ShowDatePrompt = showDatePrompt;
			prompt.AllEnabled = allEnabled;
			prompt.ShowDialog(owner);
			result = prompt.PromptResult;
			// ShowDialog does not dispose a modal form on close, so the form is disposed here,
			// after its result has been read.
			prompt.Dispose();
			prompt = null;
			return result;
		}
	}
}
