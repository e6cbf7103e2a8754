/*
 * A base panel that shows a generated result in a text box, with a grey label that can replace it
 * when the license is not eligible, and tracks the license selected on the main form. Once the
 * control has a parent, it subscribes to the form's SelectedLicenseChanged event; each change
 * stores the license and calls UpdateFromLicense, which derived editors override to refresh their
 * options. ValidateOptions gates generation on a license being selected. The result box selects
 * all of its text on keyboard entry, on the first click or on a double-click, so the whole value
 * can be copied easily.
 */
using System;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.SalesTool.v5
{
	public class GenerateEditorControl : BaseEditorControl
	{
		SecureLicense _license;
		/// <summary>
		/// Set when the result box has selected all its text on entry, so a later click can place
		/// the caret instead of selecting everything again; reset on Leave.
		/// </summary>
		bool _resultFocused = false;
		System.ComponentModel.IContainer components;
		Elrora.Shared.Skinning.SkinnedPanel _resultPanel;
		System.Windows.Forms.Label _notEligibleText;
		ZaltaVex.AppDom.v5.OfficeTextBox _resultText;

		public GenerateEditorControl()
		{
			InitializeComponent();
		}

		public GenerateEditorControl(MainForm mainForm) : base(mainForm)
		{
			InitializeComponent();
		}
		
		#region Properties

		public string ResultLabel
		{
			get { return _resultPanel.Text; }
			set { _resultPanel.Text = value; }
		}

		public string Result
		{
			get { return _resultText.Text; }
			set { _resultText.Text = value; }
		}

		public string NotEligibleText
		{
			get { return _notEligibleText.Text; }
			set
			{
				_notEligibleText.Text = value;
			}
		}

		public bool NotEligible
		{
			get { return _notEligibleText.Visible; }
			set
			{
				_notEligibleText.Visible = value;
			}
		}

		protected SecureLicense License
		{
			get { return _license; }
		}

		#endregion

		/// <summary>
		/// Empties the result and hides the not-eligible notice, then calls UpdateFromLicense so
		/// derived editors can refill their fields from the current license.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			Result = null;
			NotEligible = false;
			UpdateFromLicense();
		}

		#region Methods

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (Parent != null)
			{
				// The result font takes its family from the sized-label lookup, falling back to
				// the default label container when the first lookup yields null, and is then fixed
				// at 18 points.
				_resultText.Font = new System.Drawing.Font((Elrora.Shared.SizedLabel.DetermineFont(_resultText,
					Elrora.Shared.SizeableFontSize.Auto3, true, false)
					?? Elrora.Shared.SizedLabel.DetermineFont(_resultText,
					Elrora.Shared.SizeableFontSize.Auto3, true, false, Elrora.Shared.LabelFontContainer.DefaultContainer)).FontFamily, 18F);
				if (MainForm != null)
				{
					MainForm.SelectedLicenseChanged += new EventHandler(MainForm_SelectedLicenseChanged);
				}
			}
		}

		protected override void UpdateColors()
		{
			base.UpdateColors();
			_notEligibleText.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.ToolDisabledForecolor;
		}

		protected virtual void UpdateFromLicense()
		{
		}

		/// <summary>
		/// Clears earlier errors and returns false when no license is selected. The
		/// license-required prompt appears only for explicit calls (isImplicitCall false), so
		/// implicit checks stay quiet; with a license, the prompt is hidden and the result is true.
		/// </summary>
		protected virtual bool ValidateOptions(bool isImplicitCall)
		{
			MainForm.ErrorProvider.Clear();

			if (_license == null)
			{
				if (!isImplicitCall)
					MainForm.ShowLicenseRequired(true);

				return false;
			}

            MainForm.ShowLicenseRequired(false);

			return true;
		}

		#endregion

		#region Event Handlers

		void MainForm_SelectedLicenseChanged(object sender, EventArgs e)
		{
			_license = MainForm.SelectedLicense;
			UpdateFromLicense();
		}

		void _resultText_Enter(object sender, EventArgs e)
		{
			// Runs only when no mouse button is held, as when the box is reached by Tab; entry by
			// a click is handled in MouseDown instead.
			if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.None)
			{
				_resultText.SelectAll();
				_resultFocused = true;
			}
		}

		void _resultText_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Selects all only on the first click after entry, and only if nothing is already
			// selected, so later clicks and drag selections are left alone.
			if (!_resultFocused && _resultText.SelectionLength == 0)
			{
				_resultText.SelectAll();
				_resultFocused = true;
			}
		}

		void _resultText_Leave(object sender, EventArgs e)
		{
			_resultFocused = false;
		}

		void _resultText_DoubleClick(object sender, EventArgs e)
		{
			_resultText.SelectAll();
		}

		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			_resultPanel = new Elrora.Shared.Skinning.SkinnedPanel();
			_notEligibleText = new System.Windows.Forms.Label();
			_resultText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			_resultPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(_resultText)).BeginInit();
			SuspendLayout();
			//
			// _resultPanel
			//
			_resultPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			_resultPanel.BackColor = System.Drawing.Color.Transparent;
			_resultPanel.Controls.Add(_notEligibleText);
			_resultPanel.Controls.Add(_resultText);
			_resultPanel.Location = new System.Drawing.Point(3, 282);
			_resultPanel.Name = "_resultPanel";
			_resultPanel.Size = new System.Drawing.Size(702, 97);
			_resultPanel.TabIndex = 0;
			//
			// _notEligibleText
			//
			_notEligibleText.AutoSize = true;
			_notEligibleText.BackColor = System.Drawing.SystemColors.Window;
			_notEligibleText.ForeColor = System.Drawing.SystemColors.GrayText;
			_notEligibleText.Location = new System.Drawing.Point(17, 50);
			_notEligibleText.Name = "_notEligibleText";
			_notEligibleText.Size = new System.Drawing.Size(0, 14);
			_notEligibleText.TabIndex = 1;
			//
			// _resultText
			//
			_resultText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			appearance13.BackColor = System.Drawing.SystemColors.Window;
			_resultText.Appearance = appearance13;
			_resultText.BackColor = System.Drawing.SystemColors.Window;
			_resultText.Location = new System.Drawing.Point(13, 36);
			_resultText.Name = "_resultText";
			_resultText.Size = new System.Drawing.Size(671, 23);
			_resultText.TabIndex = 0;
			_resultText.DoubleClick += new System.EventHandler(_resultText_DoubleClick);
			_resultText.Enter += new System.EventHandler(_resultText_Enter);
			_resultText.Leave += new System.EventHandler(_resultText_Leave);
			_resultText.MouseDown += new System.Windows.Forms.MouseEventHandler(_resultText_MouseDown);
			//
			// GenerateEditorControl
			//
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			Controls.Add(_resultPanel);
			ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
			Name = "GenerateEditorControl";
			Controls.SetChildIndex(Host, 0);
			Controls.SetChildIndex(_resultPanel, 0);
			_resultPanel.ResumeLayout(false);
			_resultPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(_resultText)).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
