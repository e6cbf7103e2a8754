namespace ZaltaVex.Licensing.EldeVan.v5
{
	partial class ServerFinishStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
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
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// closeInstructions
			// 
			this.closeInstructions.Location = new System.Drawing.Point(0, 229);
			this.closeInstructions.Size = new System.Drawing.Size(353, 23);
			// 
			// note
			// 
			this.note.Size = new System.Drawing.Size(353, 77);
			this.note.Text = "This completes the wizard. The server has been created and configured.";
			// 
			// actionPanel
			// 
			this.actionPanel.Location = new System.Drawing.Point(0, 77);
			this.actionPanel.Size = new System.Drawing.Size(353, 152);
			// 
			// ServerFinishStep
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Name = "ServerFinishStep";
			this.SubTitle = "You can now use your new license server";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
