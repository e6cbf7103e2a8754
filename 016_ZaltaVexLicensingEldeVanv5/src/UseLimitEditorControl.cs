/*
 * Edits a UseLimit's Uses, UseLimitType and CanExtend through an ObjectMapper bound to a numeric
 * editor, a combo box and a checkbox. SetLimit supplies the limit, the SimpleLicenseEditorControl
 * and the apply path that the handlers read. When a path is set, each mapped edit is sent to
 * ApplyChange under the path-prefixed property name, and any returned message becomes the mapper
 * error. With no path, the checkbox writes straight to the limit. The Format and Parse handlers
 * convert between the UseLimitType value and the combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;
using Infragistics;
using Infragistics.Win;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class UseLimitEditorControl : UserControl, IMiniLimitEditor, ICanMapLimit
    {
        UseLimit _useLimit;
        SimpleLicenseEditorControl _slec;
        /// <summary>
        /// Prefix joined to property names, so a path P sends the change under P + "Uses".
        /// </summary>
        string _applyPath;
        ObjectMapper _mapper;
        bool _useMiniMode = false;
        bool _showExtensions = true;

        public UseLimitEditorControl()
        {
            InitializeComponent();

            _mapper = new ObjectMapper();
            _mapper.ObjectSource = typeof(UseLimit);
            _mapper.AddMapping(_useText, "Uses");
            _mapper.AddMapping(_typeSelect, "UseLimitType");
            // Binds the checkbox's Checked property; its clicks are handled in _extendOption_Click
            // because AutoCheck is off.
            _mapper.AddMapping(_extendOption, "CanExtend", "Checked", null);
            _mapper.Format += new DataHandler(UseMapper_Format);
            _mapper.Parse += new DataHandler(UseMapper_Parse);
            _mapper.DataValidation += new DataHandler(UseMapper_DataValidation);
        }

        #region Designer

        private void InitializeComponent()
        {
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			this._typeSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this._useText = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this._extendOption = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this._typeSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._useText)).BeginInit();
			this.SuspendLayout();
			// 
			// _typeSelect
			// 
			this._typeSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._typeSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			valueListItem1.DataValue = "At a time";
			valueListItem2.DataValue = "Cumulative";
			this._typeSelect.Items.AddRange(new Infragistics.Win.ValueListItem[] {
        valueListItem1,
        valueListItem2});
			this._typeSelect.Location = new System.Drawing.Point(59, 0);
			this._typeSelect.Name = "_typeSelect";
			this._typeSelect.Size = new System.Drawing.Size(85, 21);
			this._typeSelect.TabIndex = 0;
			// 
			// _useText
			// 
			this._useText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._useText.Location = new System.Drawing.Point(0, 0);
			this._useText.Name = "_useText";
			this._useText.Size = new System.Drawing.Size(53, 21);
			this._useText.TabIndex = 0;
			// 
			// _extendOption
			// 
			this._extendOption.AutoCheck = false;
			this._extendOption.AutoSize = true;
			this._extendOption.BackColor = System.Drawing.Color.Transparent;
			this._extendOption.Location = new System.Drawing.Point(3, 27);
			this._extendOption.Name = "_extendOption";
			this._extendOption.Size = new System.Drawing.Size(110, 18);
			this._extendOption.TabIndex = 0;
			this._extendOption.Text = "Allow extensions";
			this._extendOption.UseVisualStyleBackColor = true;
			this._extendOption.Click += new System.EventHandler(this._extendOption_Click);
			// 
			// UseLimitEditorControl
			// 
			this.Controls.Add(this._useText);
			this.Controls.Add(this._typeSelect);
			this.Controls.Add(this._extendOption);
			this.Name = "UseLimitEditorControl";
			this.Size = new System.Drawing.Size(144, 47);
			((System.ComponentModel.ISupportInitialize)(this._typeSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._useText)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        private OfficeComboBox _typeSelect;
        private OfficeNumericEditor _useText;
        private CheckBox _extendOption;

        #endregion

        public ObjectMapper Mapper
        {
            get { return _mapper; }
        }

        [DefaultValue(true)]
        public bool ShowExtensions
        {
            get { return _showExtensions; }
            set 
            {
                _showExtensions = value;
                // Height ends 2 px below the lowest visible control: extension checkbox bottom 27
                // + 18 = 45 gives 47, type combo bottom 0 + 21 gives 23.
                this.Height = (value ? _extendOption.Bottom : _typeSelect.Bottom) + 2;
                _extendOption.Visible = value;
            }
        }

        public Limit Limit
        {
            // Unwraps the DataChangeWrapper; returns null if there is no instance or it is not a
            // Limit.
            get { return _mapper.ObjectInstance == null ? null : _mapper.ObjectInstance.RealObject as Limit; }
            // Unlike SetLimit, this leaves the Enabled state, _useLimit, the apply path and the
            // editor control unchanged.
            set { _mapper.ObjectInstance = value == null ? null : new DataChangeWrapper(value); }
        }

        [DefaultValue(false)]
        public bool UseMiniMode
        {
            get { return _useMiniMode; }
            set
            {
                _useMiniMode = value;
                if (value)
                    this.Height = 24;
                else
                    this.Height = 100;
                // In mini mode the count type is fixed and only the number of uses can be edited.
                _typeSelect.Enabled = !value;
            }
        }


        public void InitTips(PowerTip tips)
        {
            tips.SetPowerTip(_useText, "The number of uses before the user must obtain a new license or extend the current one.");
            tips.SetPowerTip(_typeSelect, "Select how the uses should be counted.");
            tips.SetPowerTip(_extendOption, "Select to allow the user to extend the use limit by entering a code or connecting to a server.");
        }


        public void SetLimit(UseLimit limit, SimpleLicenseEditorControl slec, string path)
        {
            _slec = slec;
            _applyPath = path;

            _useLimit = limit;
            _mapper.ObjectInstance = limit == null ? null : new DataChangeWrapper(limit);
            // The control is disabled when no limit is given.
            this.Enabled = limit != null;
        }

        void _mapper_DataError(object sender, DataEventArgs e)
        {
            _slec.ShowError(e.Control, e.Error);
        }

        void UseMapper_DataValidation(object sender, DataEventArgs e)
        {
            // Without an apply path, no validation runs and the mapper keeps the value.
            if (_applyPath != null)
                e.Error = _slec.ApplyChange(typeof(UseLimit),
                    new ChangeInstruction(_applyPath + e.Property, e.Value));
        }

        void UseMapper_Parse(object sender, DataEventArgs e)
        {
            switch (e.Property)
            {
                case "UseLimitType":
                    // Casts the combo position to the enum, so item order must match the enum
                    // values (0 "At a time", 1 "Cumulative").
                    e.Value = (UseLimitType)_typeSelect.SelectedIndex;
                    break;
            }
        }

        void UseMapper_Format(object sender, DataEventArgs e)
        {
            switch (e.Property)
            {
                case "UseLimitType":
                    // Reverse of Parse: the enum value is used as an index into the combo items.
                    e.Value = _typeSelect.Items[(int)e.Value];
                    break;
            }
        }

        private void _extendOption_Click(object sender, EventArgs e)
        {
            // AutoCheck is off, so Checked still holds the old state; !Checked is the value the
            // click requests.
            if (_applyPath == null)
            {
                _useLimit.CanExtend = !_extendOption.Checked;
                _useLimit.CanExtendByCode = _useLimit.CanExtend;
                // Flipped by hand only in the direct branch, after both flags are written.
                _extendOption.Checked = !_extendOption.Checked;
            }
            else
            {
                // All three flags go in one ApplyChange call with the same requested value.
                string err = _slec.ApplyChange(typeof(UseLimit),
                    new ChangeInstruction(_applyPath + "CanExtend", !_extendOption.Checked),
                    new ChangeInstruction(_applyPath + "CanExtendByCode", !_extendOption.Checked),
                    new ChangeInstruction(_applyPath + "UseExtensionForm", !_extendOption.Checked)
                    );
                _slec.ShowError(_extendOption, err);
            }

        }
    }
}
