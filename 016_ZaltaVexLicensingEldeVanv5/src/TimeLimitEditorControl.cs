/*
 * Edits a TimeLimit through an ObjectMapper. The numeric box and unit combo both bind to Time,
 * which is kept in seconds; the type combo binds to TimeLimitType, the date picker to AbsoluteDate
 * and the checkbox to CanExtend. Format splits stored seconds into the largest whole unit plus a
 * count, and Parse multiplies them back. DataValidation sends each change through
 * SimpleLicenseEditorControl.ApplyChange under a path prefix when SetLimit supplied one; without a
 * path it edits the TimeLimit only for type changes. A type change also converts Time between a
 * duration in seconds and an absolute count of hours.
 */
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// A general purpose UserControl that integrates with the licensing
	/// system.
	/// </summary>
	public class TimeLimitEditorControl : UserControl, IMiniLimitEditor, ICanMapLimit
	{
		#region Private Fields
		
		/// <summary>
		/// The object edited directly by the checkbox and type handling when no apply path is set.
		/// </summary>
		private TimeLimit _timeLimit;
		private SimpleLicenseEditorControl _slec;
		/// <summary>
		/// Prefix for property names sent to _slec. Names are appended with no separator, so the
		/// prefix must carry its own. Null means edits go straight to the object.
		/// </summary>
		private string _applyPath;
		private bool _showExtensions = true;

		#endregion

		#region Private Controls
	
		private OfficeDateTimePicker _dateSelect;
		private OfficeComboBox _typeSelect;
		private OfficeNumericEditor _timeText;
		private CheckBox _extendOption;
		private OfficeComboBox _unitSelect;

		private ObjectMapper _mapper;
		private bool _useMiniMode;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeLimitEditorControl"/> class.
		/// </summary>
		public TimeLimitEditorControl()
		{
			this.InitializeComponent();

			// The type combo binds SelectedIndex, so its item order must match the numeric
			// TimeLimitType values that Format and Parse cast to and from.
			_mapper = new ObjectMapper();
			_mapper.ObjectSource = typeof(TimeLimit);
			_mapper.AddMapping(_timeText, "Time");
			_mapper.AddMapping(_unitSelect, "Time");
			_mapper.AddMapping(_typeSelect, "TimeLimitType", "SelectedIndex", null);
			_mapper.AddMapping(_dateSelect, "AbsoluteDate");
			_mapper.AddMapping(_extendOption, "CanExtend", "Checked", null);
			_mapper.Format += new DataHandler(TimeMapper_Format);
			_mapper.Parse += new DataHandler(TimeMapper_Parse);
			_mapper.DataValidation += new DataHandler(TimeMapper_DataValidation);
		}

		#endregion

		#region InitializeComponents

		/// <summary>
		/// The unit items' DataValue strings must match the unit names that Format produces and
		/// Parse switches on.
		/// </summary>
		private void InitializeComponent()
		{
			this._typeSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this._unitSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this._extendOption = new System.Windows.Forms.CheckBox();
			this._dateSelect = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
			this._timeText = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			((System.ComponentModel.ISupportInitialize)(this._typeSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._unitSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeText)).BeginInit();
			this.SuspendLayout();
			// 
			// _typeSelect
			// 
			this._typeSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._typeSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			valueListItem1.DataValue = 0;
			valueListItem1.DisplayText = "At a time";
			valueListItem2.DataValue = 1;
			valueListItem2.DisplayText = "Cumulative running time";
			valueListItem3.DataValue = 2;
			valueListItem3.DisplayText = "From first use";
			valueListItem4.DataValue = 3;
			valueListItem4.DisplayText = "A specific date";
			this._typeSelect.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
			this._typeSelect.LimitToList = true;
			this._typeSelect.Location = new System.Drawing.Point(0, 27);
			this._typeSelect.Name = "_typeSelect";
			this._typeSelect.Size = new System.Drawing.Size(144, 21);
			this._typeSelect.TabIndex = 0;
			// 
			// _unitSelect
			// 
			this._unitSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._unitSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
			valueListItem5.DataValue = "Seconds";
			valueListItem6.DataValue = "Minutes";
			valueListItem7.DataValue = "Hours";
			valueListItem8.DataValue = "Days";
			this._unitSelect.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8});
			this._unitSelect.Location = new System.Drawing.Point(74, 0);
			this._unitSelect.Name = "_unitSelect";
			this._unitSelect.Size = new System.Drawing.Size(70, 21);
			this._unitSelect.TabIndex = 0;
			// 
			// _extendOption
			// 
			this._extendOption.AutoCheck = false;
			this._extendOption.AutoSize = true;
			this._extendOption.BackColor = System.Drawing.Color.Transparent;
			this._extendOption.Location = new System.Drawing.Point(3, 54);
			this._extendOption.Name = "_extendOption";
			this._extendOption.Size = new System.Drawing.Size(110, 18);
			this._extendOption.TabIndex = 0;
			this._extendOption.Text = "Allow extensions";
			this._extendOption.UseVisualStyleBackColor = true;
			this._extendOption.Click += new System.EventHandler(this._extendOption_Click);
			// 
			// _dateSelect
			// 
			this._dateSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._dateSelect.Location = new System.Drawing.Point(0, 0);
			this._dateSelect.Name = "_dateSelect";
			this._dateSelect.Size = new System.Drawing.Size(144, 21);
			this._dateSelect.TabIndex = 0;
			this._dateSelect.Visible = false;
			// 
			// _timeText
			// 
			this._timeText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._timeText.Location = new System.Drawing.Point(0, 0);
			this._timeText.Name = "_timeText";
			this._timeText.Size = new System.Drawing.Size(68, 21);
			this._timeText.TabIndex = 0;
			this._timeText.ValueChanged += new System.EventHandler(this._timeText_ValueChanged);
			// 
			// TimeLimitEditorControl
			// 
			this.Controls.Add(this._timeText);
			this.Controls.Add(this._unitSelect);
			this.Controls.Add(this._typeSelect);
			this.Controls.Add(this._extendOption);
			this.Controls.Add(this._dateSelect);
			this.Name = "TimeLimitEditorControl";
			this.Size = new System.Drawing.Size(144, 75);
			((System.ComponentModel.ISupportInitialize)(this._typeSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._unitSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeText)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Public Properties
		public ObjectMapper Mapper
		{
			get { return _mapper; }
		}

		/// <summary>
		/// When false, hides the checkbox that allows the user to select whether to allow extensions or not.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowExtensions
		{
			get { return _showExtensions; }
			set
			{
				_showExtensions = value;
				// Example with the designer layout: the checkbox bottom 54+18=72 gives height 74,
				// and the type combo bottom 27+21=48 gives 50.
				this.Height = (value ? _extendOption.Bottom : _typeSelect.Bottom) + 2;
				_extendOption.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets the Limit object that is currently bound to the Edit UserControl.
		/// </summary>
		public Limit Limit
		{
			get 
			{
				// The limit is held wrapped in a DataChangeWrapper and unwrapped through
				// RealObject. Unlike SetLimit, the setter leaves _timeLimit, _slec and _applyPath
				// unchanged.
				if(_mapper.ObjectInstance != null)
					return _mapper.ObjectInstance.RealObject as Limit; 
				return null;
			}
			set 
			{ 
				_mapper.ObjectInstance = (value == null) ? null : new DataChangeWrapper(value);
			}
		}

		/// <summary>
		/// In mini mode, the text box that allows the user to enter the limit value is the only item shown.
		/// </summary>
		[DefaultValue(false)]
		public bool UseMiniMode
		{
			get { return _useMiniMode; }
			set
			{
				_useMiniMode = value;
				// Only the height changes; no child control is shown or hidden here.
				if (value) this.Height = 24;
				else this.Height = 100;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets up powertips for the editor
		/// </summary>
		/// <param name="tips"></param>
		public void InitTips(PowerTip tips)
		{
			tips.SetPowerTip(_timeText, "The amount of time based on the selected unit.");
			tips.SetPowerTip(_unitSelect, "Select the unit of time to measure.");
			tips.SetPowerTip(_typeSelect, "Select how the time should be measured.");
			tips.SetPowerTip(_extendOption, "Select to allow the user to extend the time limit by entering a code or connecting to a server.");
			tips.SetPowerTip(_dateSelect, "Select the exact date when the time should expire.");
		}

		/// <summary>
		/// Associates a limit with the editor.
		/// </summary>
		/// <param name="limit"></param>
		/// <param name="slec"></param>
		/// <param name="path"></param>
		public void SetLimit(TimeLimit limit, SimpleLicenseEditorControl slec, string path)
		{
			_slec = slec;
			_applyPath = path;

			_timeLimit = limit;
			_mapper.ObjectInstance = (limit == null) ? null : new DataChangeWrapper(limit);

			// A null limit disables the whole control.
			Enabled = (limit != null);
		}
		

		#endregion
		
		#region Private Methods

		#region Mapper Events

		private void _mapper_DataError(object sender, DataEventArgs e)
		{
			_slec.ShowError(e.Control,e.Error);
		}

		private void TimeMapper_DataValidation(object sender, DataEventArgs e)
		{
			// With a path, every property except TimeLimitType goes to _slec as one instruction,
			// and its error is returned in e.Error.
			if (_applyPath != null && e.Property != "TimeLimitType")
			{
				e.Error = _slec.ApplyChange(typeof(TimeLimit), new ChangeInstruction(_applyPath + e.Property, e.Value));
				return;
			}

			switch (e.Property)
			{
				case "TimeLimitType":
					TimeLimitType tltype = (TimeLimitType)e.Value;
					TimeLimitType oldType = (TimeLimitType)e.OriginalValue;

					TimeLimit tl = e.Instance as TimeLimit;

					int time = tl.Time;

					// Converting to a date: seconds become hours, the hours from AbsoluteBase to
					// today's UTC midnight are added, and the total is rounded up to the next day.
					// Example: Time 7200 gives 2 hours, and 1000 hours since the base gives 1002;
					// 1002 % 24 = 18, so the result is 1002 + 6 = 1008. A total already on a day
					// boundary still gains 24.
					if (tltype == TimeLimitType.AbsoluteDate)
					{
						int hours = tl.Time / 3600;
                        TimeSpan ts = DateTime.UtcNow.Date - TimeLimit.AbsoluteBase;
                        hours += Convert.ToInt32(ts.TotalHours);

						time = hours + (24 - (hours % 24));
					}
					else if (oldType == TimeLimitType.AbsoluteDate)
					{
						// Converting from a date: the hours left until AbsoluteDate become
						// seconds, so 30 hours ahead gives 108000. A date already past gives 60
						// seconds.
						int hours = Convert.ToInt32((tl.AbsoluteDate - DateTime.UtcNow).TotalHours);
						if (hours < 0) time = 60; // give the active time a minute
						else time = hours * 3600;
					}

					// Time is written only if it changed. With a path, the type itself is applied
					// only when the Time change reported no error.
					if (time != tl.Time)
					{
						if (_applyPath == null) tl.Time = time;
						else e.Error = _slec.ApplyChange(typeof(TimeLimit), new ChangeInstruction(_applyPath + "Time", time));
					}
					if (e.Error == null && _applyPath != null)
						e.Error = _slec.ApplyChange(typeof(TimeLimit), new ChangeInstruction(_applyPath + e.Property, e.Value));
					break;
			}
		}

		private void TimeMapper_Parse(object sender, DataEventArgs e)
		{
			switch (e.Property)
			{
				case "Time":
					string unit = e.Value as string;

					// When the unit combo changed, e.Value holds the unit name and the count is
					// read from _timeText. Example: 3 with Hours gives 10800.
					if (e.Control == _unitSelect)
					{
						int val = Convert.ToInt32(_timeText.Value);
						switch (unit)
						{
							case "Days":
								e.Value = val * 86400;
								return;
							case "Hours":
								e.Value = val * 3600;
								return;
							case "Minutes":
								e.Value = val * 60;
								return;
							default:
								e.Value = val;
								return;
						}
					}

					// When the number changed, it is scaled by the unit currently shown; Seconds
					// matches no case and leaves the value as entered.
					switch (_unitSelect.Text)
					{
						case "Days":
							e.Value = (int)e.Value * 86400;
							return;
						case "Hours":
							e.Value = (int)e.Value * 3600;
							return;
						case "Minutes":
							e.Value = (int)e.Value * 60;
							return;
					}
					break;
				case "AbsoluteDate":
					e.Value = (DateTime)e.Value;
					break;
				case "TimeLimitType":
					// The stored type is taken from the combo index, and the visible inputs are
					// switched to match.
					e.Value = (TimeLimitType)_typeSelect.SelectedIndex;

					ShowTimeLimitType((TimeLimitType)e.Value);
					break;
			}
		}
		
		private void TimeMapper_Format(object sender, DataEventArgs e)
		{
			switch(e.Property)
			{
				case "Time":
					int time = (int)e.Value;

					if (e.Control == _unitSelect)
					{
						// The largest unit that divides evenly is chosen: 7200 shows Hours and 2,
						// 90 shows Seconds and 90, and 0 shows Days and 0.
						if (time % 86400 == 0)
							e.Value = "Days";
						else if (time % 3600 == 0)
							e.Value = "Hours";
						else if (time % 60 == 0)
							e.Value = "Minutes";
						else
							e.Value = "Seconds";
					}
					else if (e.Control == _timeText)
					{
						if (time % 86400 == 0)
						{
							e.Value = time / 86400;
						}
						else if (time % 3600 == 0)
						{
							e.Value = time / 3600;
						}
						else if (time % 60 == 0)
						{
							e.Value = time / 60;
						}
						else
							e.Value = time;
					}

					break;
				case "AbsoluteDate":
					e.Value = (DateTime)e.Value;
					break;
				case "TimeLimitType":
					TimeLimitType timeLimit = (TimeLimitType)e.Value;
					
					ShowTimeLimitType(timeLimit);
					// Converted to int because the combo is bound through SelectedIndex.
					e.Value = (int)e.Value;
					break;
			}
		}

		# endregion

		private void ShowTimeLimitType(TimeLimitType type)
		{
			// Show or hide time specific limits
			if (type == TimeLimitType.AbsoluteDate)
			{
				_timeText.Visible = false;
				_unitSelect.Visible = false;
				_dateSelect.Visible = true;
			}
			else
			{
				_timeText.Visible = true;
				_unitSelect.Visible = true;
				_dateSelect.Visible = false;
			}
		}

		/// <summary>
		/// AutoCheck is off, so the checkbox changes state only through this handler.
		/// </summary>
		private void _extendOption_Click(object sender, EventArgs e)
		{
			// For Licensing Wizard
			if (_applyPath == null)
			{
				// Without a path, both extension flags and the checkbox are flipped together.
				_timeLimit.CanExtend = !_extendOption.Checked;
                _timeLimit.CanExtendByCode = _timeLimit.CanExtend;
				_extendOption.Checked = !_extendOption.Checked;
				return;
			}

			// For License Editor
			string error = _slec.ApplyChange(typeof(TimeLimit), 
				new ChangeInstruction(_applyPath + "CanExtend", !_extendOption.Checked),
				new ChangeInstruction(_applyPath + "CanExtendByCode", !_extendOption.Checked),
				new ChangeInstruction(_applyPath + "UseExtensionForm", !_extendOption.Checked)
			);

			_slec.ShowError(_extendOption, error);
		}


		#endregion

		private void _timeText_ValueChanged(object sender, EventArgs e)
		{
			// Validates the child controls on every value change, instead of waiting for focus to
			// leave.
			ValidateChildren();
		}
	}
}
