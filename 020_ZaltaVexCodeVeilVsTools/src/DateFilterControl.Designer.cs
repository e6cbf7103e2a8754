namespace ZaltaVex.CodeVeil.VsTools
{
    partial class DateFilterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DateTimePicker _fromDatePicker;
        private System.Windows.Forms.Label _fromLabel;
        private System.Windows.Forms.CheckBox _filterByDateOption;
        private System.Windows.Forms.GroupBox _group;
        private System.Windows.Forms.DateTimePicker _toDatePicker;
        private System.Windows.Forms.Label _toLabel;
        private System.Windows.Forms.Panel _dummy;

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
            this._fromDatePicker = new System.Windows.Forms.DateTimePicker();
            this._fromLabel = new System.Windows.Forms.Label();
            this._filterByDateOption = new System.Windows.Forms.CheckBox();
            this._group = new System.Windows.Forms.GroupBox();
            this._toDatePicker = new System.Windows.Forms.DateTimePicker();
            this._toLabel = new System.Windows.Forms.Label();
            this._dummy = new System.Windows.Forms.Panel();
            this._group.SuspendLayout();
            this.SuspendLayout();
            // 
            // _fromDatePicker
            // 
            this._fromDatePicker.CustomFormat = "MMM, dd yyyy";
            this._fromDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._fromDatePicker.Location = new System.Drawing.Point(63, 21);
            this._fromDatePicker.Name = "_fromDatePicker";
            this._fromDatePicker.Size = new System.Drawing.Size(104, 20);
            this._fromDatePicker.TabIndex = 1;
            // 
            // _fromLabel
            // 
            this._fromLabel.AutoSize = true;
            this._fromLabel.Location = new System.Drawing.Point(18, 25);
            this._fromLabel.Name = "_fromLabel";
            this._fromLabel.Size = new System.Drawing.Size(30, 13);
            this._fromLabel.TabIndex = 2;
            this._fromLabel.Text = "From";
            // 
            // _filterByDateOption
            // 
            this._filterByDateOption.Location = new System.Drawing.Point(12, 12);
            this._filterByDateOption.Name = "_filterByDateOption";
            this._filterByDateOption.Size = new System.Drawing.Size(203, 24);
            this._filterByDateOption.TabIndex = 3;
            this._filterByDateOption.Text = "Filter by date";
            this._filterByDateOption.UseVisualStyleBackColor = true;
            this._filterByDateOption.CheckedChanged += new System.EventHandler(this._filterByDateOption_CheckedChanged);
            // 
            // _group
            // 
            this._group.Controls.Add(this._toDatePicker);
            this._group.Controls.Add(this._toLabel);
            this._group.Controls.Add(this._fromDatePicker);
            this._group.Controls.Add(this._fromLabel);
            this._group.Enabled = false;
            this._group.Location = new System.Drawing.Point(12, 35);
            this._group.Name = "_group";
            this._group.Size = new System.Drawing.Size(191, 85);
            this._group.TabIndex = 4;
            this._group.TabStop = false;
            this._group.Text = "Date Range";
            // 
            // _toDatePicker
            // 
            this._toDatePicker.CustomFormat = "MMM, dd yyyy";
            this._toDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._toDatePicker.Location = new System.Drawing.Point(63, 47);
            this._toDatePicker.Name = "_toDatePicker";
            this._toDatePicker.Size = new System.Drawing.Size(104, 20);
            this._toDatePicker.TabIndex = 1;
            // 
            // _toLabel
            // 
            this._toLabel.AutoSize = true;
            this._toLabel.Location = new System.Drawing.Point(18, 51);
            this._toLabel.Name = "_toLabel";
            this._toLabel.Size = new System.Drawing.Size(20, 13);
            this._toLabel.TabIndex = 2;
            this._toLabel.Text = "To";
            // 
            // _dummy
            // 
            this._dummy.Location = new System.Drawing.Point(15, 121);
            this._dummy.Name = "_dummy";
            this._dummy.Size = new System.Drawing.Size(200, 10);
            this._dummy.TabIndex = 5;
            // 
            // DateFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._dummy);
            this.Controls.Add(this._group);
            this.Controls.Add(this._filterByDateOption);
            this.Name = "DateFilterControl";
            this.Size = new System.Drawing.Size(215, 132);
            this._group.ResumeLayout(false);
            this._group.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
