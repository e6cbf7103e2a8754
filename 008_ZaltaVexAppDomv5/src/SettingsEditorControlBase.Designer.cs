namespace ZaltaVex.AppDom.v5
{
    partial class SettingsEditorControlBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected Controls.OfficePowerTip InfoTip;
        public Elrora.Shared.ObjectMapper Mapper;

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
            this.Mapper = new Elrora.Shared.ObjectMapper();
            this.InfoTip = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            this.SuspendLayout();
            // 
            // Mapper
            // 
            this.Mapper.ObjectInstance = null;
            this.Mapper.ObjectSource = null;
            // 
            // SettingsEditorControlBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "SettingsEditorControlBase";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
