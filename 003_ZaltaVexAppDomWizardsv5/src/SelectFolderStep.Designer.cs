namespace ZaltaVex.AppDom.Wizards.v5
{
    public class SelectFolderStep : StandardStep
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private global::ZaltaVex.AppDom.v5.OfficeTextBox _location;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label _locationLabel;
        private System.Windows.Forms.Label _note;

        public SelectFolderStep()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this._location = new global::ZaltaVex.AppDom.v5.OfficeTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._note = new System.Windows.Forms.Label();
            this._locationLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._location)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _location
            // 
            appearance1.Image = global::ZaltaVex.AppDom.Wizards.v5.Properties.Resources.FolderOpen;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            editorButton1.Appearance = appearance1;
            editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            editorButton1.Width = 24;
            this._location.ButtonsLeft.Add(editorButton1);
            this._location.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._location.Location = new System.Drawing.Point(0, 93);
            this._location.Name = "_location";
            this._location.Size = new System.Drawing.Size(513, 23);
            this._location.TabIndex = 0;
            this._location.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._location_EditorButtonClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._note);
            this.panel1.Controls.Add(this._locationLabel);
            this.panel1.Controls.Add(this._location);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(513, 156);
            this.panel1.TabIndex = 1;
            // 
            // _note
            // 
            this._note.Dock = System.Windows.Forms.DockStyle.Fill;
            this._note.Location = new System.Drawing.Point(0, 0);
            this._note.Name = "_note";
            this._note.Size = new System.Drawing.Size(513, 70);
            this._note.TabIndex = 3;
            // 
            // _locationLabel
            // 
            this._locationLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._locationLabel.Location = new System.Drawing.Point(0, 70);
            this._locationLabel.Name = "_locationLabel";
            this._locationLabel.Size = new System.Drawing.Size(513, 23);
            this._locationLabel.TabIndex = 2;
            this._locationLabel.Text = "Please enter the location of the folder or click \"Browse\" to select from a list:" +
                "";
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 116);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(513, 40);
            this.panel2.TabIndex = 1;
            // 
            // SelectFolderStep
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SelectFolderStep";
            this.SubTitle = "Either enter the name of the folder or select \"Browse\"";
            this.Title = "Select Folder";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._location)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The path to the folder.
        /// </summary>
        [System.ComponentModel.Category("Wizard"), System.ComponentModel.Description("The path to the folder.")]
        public string Folder
        {
            get
            {
                return _location.Text;
            }
            set
            {
                _location.Text = value;
            }
        }

        /// <summary>
        /// The text to display in the note area.
        /// </summary>
        [System.ComponentModel.Category("Wizard"), System.ComponentModel.Description("The text to display in the note area.")]
        public string Note
        {
            get
            {
                return _note.Text;
            }
            set
            {
                _note.Text = value;
            }
        }

        private void _location_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (folderBrowser.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    return;

                _location.Text = folderBrowser.SelectedPath;
            }
        }

    }
}
