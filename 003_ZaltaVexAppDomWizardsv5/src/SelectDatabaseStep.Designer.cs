namespace ZaltaVex.AppDom.Wizards.v5
{
    public class SelectDatabaseStep : StandardStep
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private global::ZaltaVex.AppDom.v5.OfficeTextBox _location;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Elrora.Shared.SkinnedButton _browse;
        private System.Windows.Forms.Label _locationLabel;
        private System.Windows.Forms.Label _note;

        public SelectDatabaseStep()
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
            this._location = new global::ZaltaVex.AppDom.v5.OfficeTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._note = new System.Windows.Forms.Label();
            this._locationLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this._browse = new Elrora.Shared.SkinnedButton();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._location)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _location
            // 
            this._location.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._location.Location = new System.Drawing.Point(0, 87);
            this._location.Name = "_location";
            this._location.Size = new System.Drawing.Size(513, 23);
            this._location.TabIndex = 0;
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
            this.panel1.Size = new System.Drawing.Size(513, 150);
            this.panel1.TabIndex = 1;
            // 
            // _note
            // 
            this._note.Dock = System.Windows.Forms.DockStyle.Fill;
            this._note.Location = new System.Drawing.Point(0, 0);
            this._note.Name = "_note";
            this._note.Size = new System.Drawing.Size(513, 64);
            this._note.TabIndex = 3;
            // 
            // _locationLabel
            // 
            this._locationLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._locationLabel.Location = new System.Drawing.Point(0, 64);
            this._locationLabel.Name = "_locationLabel";
            this._locationLabel.Size = new System.Drawing.Size(513, 23);
            this._locationLabel.TabIndex = 2;
            this._locationLabel.Text = "Please enter the connection string for the database or click \"Select\" to build wi" +
                "th a wizard.";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._browse);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 110);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(513, 40);
            this.panel2.TabIndex = 1;
            // 
            // _browse
            // 
            this._browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browse.Location = new System.Drawing.Point(438, 8);
            this._browse.Name = "_browse";
            this._browse.Size = new System.Drawing.Size(75, 23);
            this._browse.TabIndex = 0;
            this._browse.Text = "&Select...";
            this._browse.UseVisualStyleBackColor = false;
            this._browse.Click += new System.EventHandler(this._browse_Click);
            // 
            // SelectDatabaseStep
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SelectDatabaseStep";
            this.SubTitle = "Either enter the name of the folder or select \"Browse\"";
            this.Title = "Select Folder";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._location)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        [System.ComponentModel.Description("The connection string to the database.")]
        [System.ComponentModel.Category("Wizard")]
        public string ConnectionString
        {
            get { return _location.Text; }
            set { _location.Text = value; }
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

        private void _browse_Click(object sender, System.EventArgs e)
        {
            string connectionString = DatabaseConnectionStringPrompt.ShowDialog(this, _location.Text == "" ? "Provider=SQLOLEDB" : _location.Text);
            if (connectionString != null) _location.Text = connectionString;
        }

    }
}
