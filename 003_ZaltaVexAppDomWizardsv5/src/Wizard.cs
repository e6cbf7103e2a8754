/*
 * Runs a Windows Forms dialog that shows a sequence of WizardStep controls one at a time inside a
 * content panel, with a shared header and Back/Next/Cancel/Help buttons. On load every step is
 * reset and the FirstStep key is shown. MoveNext asks the active step to commit and then follows
 * its NextStep key. MoveBack follows its PreviousStep key. Both go through MoveTo and
 * SetActiveStep, which swap the control, refresh the header and buttons, and raise
 * StepChanging/StepChanged. A null or empty key finishes the wizard. OnClosing applies
 * CloseAction, may ask the user to confirm, and can send an aborted wizard to IncompleteStep
 * instead of closing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.Wizards.v5
{
	public class Wizard : Form, IProvideLabelFonts
	{
		public Wizard()
		{
			// Scaling is kept off so the designer's pixel layout stays as laid out under the fixed
			// Tahoma 9 font.
			this.AutoScaleMode = AutoScaleMode.None;
			Font = new Font("Tahoma", 9);
			// GetFont reads _fontContainer, so the container must exist before the title font is
			// requested below.
			_fontContainer = new LabelFontContainer(this);
			InitializeComponent();
			this.AutoScaleMode = AutoScaleMode.None;
			_title.Font = this.GetFont(SizeableFontSize.Huge, false, true);
			_title.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.MenuItemForeColor;
			_subTitle.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.ApplicationMenu2010BorderColor;
			_help.ShouldDrawFocus = false;
			// At this point _wizardStyle still holds its default value; the WizardStyle setter
			// applies the background again whenever the style changes.
			SetStepContentBackground();
			_footerSep.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonGradientLight;
			_footerSep.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonGradientDark;
			_footerSep.GradientAngle = 90;
			_footerSepLine.BackColor = Infragistics.Win.Office2010ColorTable.Colors.TabBorderColor;
			_topBevel.Highlight = Infragistics.Win.Office2010ColorTable.Colors.TabBorderColor;
			_navPanel.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
			_navPanel.ForeColor	= Infragistics.Win.Office2010ColorTable.Colors.SelectedTabForeColor;
			_steps = new StepDictionary(this);

			// Default side image; the SplashImage property can replace it, and it is only visible
			// in Splash style.
			_splash.Image = ResourceUtility.GetEmbeddedImage("Side.png", typeof(Wizard));
		}

		/// <summary>
		/// Wizard style paints the content area with the ribbon gradient, and every other style
		/// paints it plain white. This is called from the constructor and from the WizardStyle
		/// setter.
		/// </summary>
		private void SetStepContentBackground()
		{
			if (_wizardStyle == WizardStyle.Wizard)
			{
				_stepContent.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
				_stepContent.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
				_stepContent.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.MenuItemForeColor;
			}
			else
			{
				_stepContent.BackColor = Color.White;
				_stepContent.BackColor2 = Color.White;
			}
		}

		#region Windows Forms Designer Code
		
		#region Designer Declarations
		
		/// <summary>
		/// Host for the active step: SetActiveStep removes the outgoing step from this panel and
		/// docks the incoming one to fill it.
		/// </summary>
		GradientPanel _stepContent;
		#endregion

		#region Designer Code
		private void InitializeComponent()
		{
			this._navPanel = new System.Windows.Forms.Panel();
			this._cancel = new System.Windows.Forms.Button();
			this._back = new System.Windows.Forms.Button();
			this._next = new System.Windows.Forms.Button();
			this._help = new Elrora.Shared.SkinnedButton();
			this._stepPanel = new System.Windows.Forms.Panel();
			this._stepContent = new Elrora.Shared.GradientPanel();
			this._bugLabel = new System.Windows.Forms.Label();
			this._headerPanel = new System.Windows.Forms.Panel();
			this._titlePanel = new System.Windows.Forms.Panel();
			this._subTitle = new System.Windows.Forms.Label();
			this._titleSpacer = new System.Windows.Forms.Panel();
			this._title = new System.Windows.Forms.Label();
			this._topBevel = new ZaltaVex.AppDom.Wizards.v5.Line();
			this._splash = new System.Windows.Forms.PictureBox();
			this._shadowText = new System.Windows.Forms.Label();
			this._footerSepLine = new System.Windows.Forms.Panel();
			this._footerSep = new Elrora.Shared.GradientPanel();
			this._navPanel.SuspendLayout();
			this._stepPanel.SuspendLayout();
			this._stepContent.SuspendLayout();
			this._headerPanel.SuspendLayout();
			this._titlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._splash)).BeginInit();
			this.SuspendLayout();
			// 
			// _navPanel
			// 
			this._navPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._navPanel.Controls.Add(this._cancel);
			this._navPanel.Controls.Add(this._back);
			this._navPanel.Controls.Add(this._next);
			this._navPanel.Controls.Add(this._help);
			this._navPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._navPanel.Location = new System.Drawing.Point(0, 352);
			this._navPanel.Name = "_navPanel";
			this._navPanel.Size = new System.Drawing.Size(594, 40);
			this._navPanel.TabIndex = 1;
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point(487, 8);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(100, 25);
			this._cancel.TabIndex = 0;
			this._cancel.Text = "&Cancel";
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _back
			// 
			this._back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._back.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._back.Location = new System.Drawing.Point(257, 8);
			this._back.Name = "_back";
			this._back.Size = new System.Drawing.Size(100, 25);
			this._back.TabIndex = 1;
			this._back.Text = "<< &Back";
			this._back.Click += new System.EventHandler(this._back_Click);
			// 
			// _next
			// 
			this._next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._next.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._next.Location = new System.Drawing.Point(363, 8);
			this._next.Name = "_next";
			this._next.Size = new System.Drawing.Size(100, 25);
			this._next.TabIndex = 2;
			this._next.Text = "&Next >>";
			this._next.Click += new System.EventHandler(this._next_Click);
			// 
			// _help
			// 
			this._help.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._help.Image = global::ZaltaVex.AppDom.Wizards.v5.Properties.Resources.Help;
			this._help.Location = new System.Drawing.Point(8, 8);
			this._help.Name = "_help";
			this._help.Size = new System.Drawing.Size(24, 24);
			this._help.TabIndex = 3;
			this._help.UseVisualStyleBackColor = false;
			this._help.Visible = false;
			this._help.Click += new System.EventHandler(this._help_Click);
			// 
			// _stepPanel
			// 
			this._stepPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._stepPanel.Controls.Add(this._stepContent);
			this._stepPanel.Controls.Add(this._headerPanel);
			this._stepPanel.Controls.Add(this._splash);
			this._stepPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._stepPanel.Location = new System.Drawing.Point(0, 0);
			this._stepPanel.Name = "_stepPanel";
			this._stepPanel.Size = new System.Drawing.Size(594, 347);
			this._stepPanel.TabIndex = 0;
			// 
			// _stepContent
			// 
			this._stepContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._stepContent.Controls.Add(this._bugLabel);
			this._stepContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._stepContent.GradientAngle = -90F;
			this._stepContent.Location = new System.Drawing.Point(161, 68);
			this._stepContent.Name = "_stepContent";
			this._stepContent.Padding = new System.Windows.Forms.Padding(19);
			this._stepContent.Size = new System.Drawing.Size(433, 279);
			this._stepContent.TabIndex = 0;
			// 
			// _bugLabel
			// 
			this._bugLabel.Location = new System.Drawing.Point(16, 214);
			this._bugLabel.Name = "_bugLabel";
			this._bugLabel.Size = new System.Drawing.Size(288, 40);
			this._bugLabel.TabIndex = 1;
			this._bugLabel.Text = "*Included to work around a bug in Forms library that prevents form from being clo" +
    "sed.*";
			this._bugLabel.Visible = false;
			// 
			// _headerPanel
			// 
			this._headerPanel.BackColor = System.Drawing.Color.White;
			this._headerPanel.Controls.Add(this._titlePanel);
			this._headerPanel.Controls.Add(this._topBevel);
			this._headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._headerPanel.Location = new System.Drawing.Point(161, 0);
			this._headerPanel.Name = "_headerPanel";
			this._headerPanel.Size = new System.Drawing.Size(433, 68);
			this._headerPanel.TabIndex = 2;
			// 
			// _titlePanel
			// 
			this._titlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._titlePanel.Controls.Add(this._subTitle);
			this._titlePanel.Controls.Add(this._titleSpacer);
			this._titlePanel.Controls.Add(this._title);
			this._titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._titlePanel.Location = new System.Drawing.Point(0, 0);
			this._titlePanel.Name = "_titlePanel";
			this._titlePanel.Padding = new System.Windows.Forms.Padding(9);
			this._titlePanel.Size = new System.Drawing.Size(433, 66);
			this._titlePanel.TabIndex = 6;
			// 
			// _subTitle
			// 
			this._subTitle.AutoSize = true;
			this._subTitle.BackColor = System.Drawing.Color.Transparent;
			this._subTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this._subTitle.Location = new System.Drawing.Point(19, 37);
			this._subTitle.Name = "_subTitle";
			this._subTitle.Size = new System.Drawing.Size(49, 13);
			this._subTitle.TabIndex = 1;
			this._subTitle.Text = "Sub Title";
			// 
			// _titleSpacer
			// 
			this._titleSpacer.BackColor = System.Drawing.Color.Transparent;
			this._titleSpacer.Dock = System.Windows.Forms.DockStyle.Left;
			this._titleSpacer.Location = new System.Drawing.Point(9, 37);
			this._titleSpacer.Name = "_titleSpacer";
			this._titleSpacer.Size = new System.Drawing.Size(10, 20);
			this._titleSpacer.TabIndex = 2;
			this._titleSpacer.Visible = false;
			// 
			// _title
			// 
			this._title.BackColor = System.Drawing.Color.Transparent;
			this._title.Dock = System.Windows.Forms.DockStyle.Top;
			this._title.Location = new System.Drawing.Point(9, 9);
			this._title.Name = "_title";
			this._title.Size = new System.Drawing.Size(415, 28);
			this._title.TabIndex = 0;
			this._title.Text = "Title";
			this._title.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _topBevel
			// 
			this._topBevel.Beveled = true;
			this._topBevel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._topBevel.Highlight = System.Drawing.SystemColors.ControlLight;
			this._topBevel.Location = new System.Drawing.Point(0, 66);
			this._topBevel.Name = "_topBevel";
			this._topBevel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this._topBevel.Shadow = System.Drawing.SystemColors.ControlDark;
			this._topBevel.Size = new System.Drawing.Size(433, 2);
			this._topBevel.TabIndex = 5;
			// 
			// _splash
			// 
			this._splash.Dock = System.Windows.Forms.DockStyle.Left;
			this._splash.Location = new System.Drawing.Point(0, 0);
			this._splash.Name = "_splash";
			this._splash.Size = new System.Drawing.Size(161, 347);
			this._splash.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._splash.TabIndex = 1;
			this._splash.TabStop = false;
			// 
			// _shadowText
			// 
			this._shadowText.AutoSize = true;
			this._shadowText.ForeColor = System.Drawing.SystemColors.GrayText;
			this._shadowText.Location = new System.Drawing.Point(9, 307);
			this._shadowText.Name = "_shadowText";
			this._shadowText.Size = new System.Drawing.Size(0, 13);
			this._shadowText.TabIndex = 2;
			// 
			// _footerSepLine
			// 
			this._footerSepLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._footerSepLine.Location = new System.Drawing.Point(0, 351);
			this._footerSepLine.Name = "_footerSepLine";
			this._footerSepLine.Size = new System.Drawing.Size(594, 1);
			this._footerSepLine.TabIndex = 20;
			// 
			// _footerSep
			// 
			this._footerSep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._footerSep.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._footerSep.Location = new System.Drawing.Point(0, 347);
			this._footerSep.Name = "_footerSep";
			this._footerSep.Size = new System.Drawing.Size(594, 4);
			this._footerSep.TabIndex = 19;
			// 
			// Wizard
			// 
			this.AcceptButton = this._next;
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(594, 392);
			this.Controls.Add(this._stepPanel);
			this.Controls.Add(this._footerSep);
			this.Controls.Add(this._footerSepLine);
			this.Controls.Add(this._shadowText);
			this.Controls.Add(this._navPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Wizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Wizard";
			this._navPanel.ResumeLayout(false);
			this._stepPanel.ResumeLayout(false);
			this._stepContent.ResumeLayout(false);
			this._headerPanel.ResumeLayout(false);
			this._titlePanel.ResumeLayout(false);
			this._titlePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._splash)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
		
		#region Designer Declarations
		Panel _navPanel;
		Button _cancel;
		Button _back;
		Button _next;
		Panel _stepPanel;
		#endregion

		#region Exposed Events
		[Category("Wizard"), Description("Fired before the active step is changed.")]
		public event CancelStepEventHandler StepChanging;
		/// <summary>
		/// Handlers may set Cancel to veto the switch. The arguments carry the step being left, not
		/// the one being entered.
		/// </summary>
		protected virtual void OnStepChanging(CancelStepEventArgs e)
		{
			if (StepChanging != null)
				StepChanging(this, e);
		}

		[Category("Wizard"), Description("Fired after the active step has changed.")]
		public event StepEventHandler StepChanged;
		protected virtual void OnStepChanged(StepEventArgs e)
		{
			if (StepChanged != null)
				StepChanged(this, e);
		}

		[Category("Wizard"), Description("Fired when the wizard is attempting to cancel, but before it is canceled.")]
		public event System.ComponentModel.CancelEventHandler Canceling;
		/// <summary>
		/// Raised by OnClosing only when the close counts as an abort, that is, the wizard is
		/// neither finished nor on a finish step. Setting Cancel keeps the form open without any
		/// prompt.
		/// </summary>
		protected virtual void OnCanceling(System.ComponentModel.CancelEventArgs e)
		{
			if (Canceling != null)
				Canceling(this, e);
		}

		[Category("Wizard"), Description("Fired when the wizard is canceled.")]
		public event System.EventHandler Canceled;
		/// <summary>
		/// Raised by OnClosing once an abort has passed the Canceling handlers and any confirmation
		/// prompt.
		/// </summary>
		protected virtual void OnCanceled(System.EventArgs e)
		{
			if (Canceled != null)
				Canceled(this, e);
		}

		[Category("Wizard"), Description("Fired after the wizard has moved to the next step.")]
		public event System.EventHandler Next;
		protected virtual void OnNext(System.EventArgs e)
		{
			if (Next != null)
				Next(this, e);
		}

		[Category("Wizard"), Description("Fired after the wizard has moved to the previous step.")]
		public event System.EventHandler Previous;
		protected virtual void OnPrevious(System.EventArgs e)
		{
			if (Previous != null)
				Previous(this, e);
		}

		[Category("Wizard"), Description("Fired after the wizard has finished regardless if successful or not.")]
		public event System.EventHandler Finish;
		/// <summary>
		/// Handlers run while the form is still visible. The form is then hidden, and with AutoKill
		/// the whole application is asked to exit, with any exception from that call swallowed.
		/// </summary>
		protected virtual void OnFinish(System.EventArgs e)
		{
			if (Finish != null)
				Finish(this, e);
			this.Hide();
			if (AutoKill)
			{
				try
				{
					Application.Exit();
				}
				catch{}
			}
		}

		[Category("Wizard"), Description("Fired after the wizard has been canceled.")]
		public event System.EventHandler Incomplete;
		protected virtual void OnIncomplete(System.EventArgs e)
		{
			if (Incomplete != null)
				Incomplete(this, e);
		}

		[Category("Wizard"), Description("Fired after the wizard has completed successfully.")]
		public event System.EventHandler Complete;
		/// <summary>
		/// Raised by SetActiveStep when the newly shown step is a finish step, unless
		/// MoveIncomplete has already run.
		/// </summary>
		protected virtual void OnComplete(System.EventArgs e)
		{
			if(Complete != null)
				Complete(this, e);
		}

		[Category("Wizard"), Description("Fired when the Help button is clicked.")]
		public event StepEventHandler Help;
		/// <summary>
		/// Reached from the Help button click and from F1 via OnHelpRequested.
		/// </summary>
		protected virtual void OnHelp(StepEventArgs e)
		{
			if (Help != null)
				Help(this, e);
		}
		#endregion

		#region Designer Declarations
		SkinnedButton _help;
		Elrora.Shared.LabelFontContainer _fontContainer;
		Label _shadowText;
		PictureBox _splash;
		Label _title;
		Label _subTitle;
		Panel _titleSpacer;
		Panel _headerPanel;
		Line _topBevel;
		Panel _titlePanel;
		Label _bugLabel;
		GradientPanel _footerSep;
		Panel _footerSepLine;

		#endregion

		#region Exposed Properties

		/// <summary>
		/// By default the user is asked to confirm only when closing before the wizard has
		/// finished.
		/// </summary>
		private CloseAction _closeAction = CloseAction.WarnIfNotFinished;

		[Category("Wizard"), Description("The title of the current step. Usually set automatically by the wizard.")]
		public string Title
		{
			get { return _title.Text;}
			set {_title.Text = value;}
		}
		[Category("Wizard"), Description("The sub title of the current step. Usually set automatically by the wizard.")]
		public string SubTitle
		{
			get { return _subTitle.Text;}
			set {_subTitle.Text = value;}
		}
		[Category("Wizard"), Description("The text to display shadowed on the edge of the button panel.")]
		public string ShadowText
		{
			get { return _shadowText.Text;}
			set {_shadowText.Text = value;}
		}

		private WizardStyle _wizardStyle;
		[Category("Wizard"), Description("The display style of the wizard.")]
		public WizardStyle WizardStyle
		{
			get { return _wizardStyle; }
			// Splash shows the side picture, Empty hides the whole title panel, and Standard adds
			// the spacer, bevel and shadow text. Layout is suspended so all the toggles are
			// applied in one pass.
			set
			{
				_wizardStyle = value;
				this.SuspendLayout();
				_splash.Visible = (value == WizardStyle.Splash);
				_titlePanel.Visible = (value != WizardStyle.Empty);
				_titleSpacer.Visible = (value == WizardStyle.Standard);
				_topBevel.Visible = (value == WizardStyle.Standard);
				_shadowText.Visible = (value == WizardStyle.Standard);
				SetStepContentBackground();
				this.ResumeLayout();
			}
		}

		[Browsable(false)]
		public bool HelpVisible
		{
			get { return _help.Visible; }
			// Also drives Form.HelpButton, the caption-bar help button, which Windows Forms shows
			// only because the minimize and maximize boxes are off.
			set { _help.Visible = HelpButton = value; }
		}

		[Browsable(false)]
		public bool BackEnabled
		{
			get { return _back.Enabled; }
			set { _back.Enabled = value; }
		}

		[Browsable(false)]
		public bool NextEnabled
		{
			get { return _next.Enabled; }
			set { _next.Enabled = value; }
		}

		[Browsable(false)]
		public bool CancelEnabled
		{
			get { return _cancel.Enabled; }
			// Under CloseAction.Prevent only disabling is accepted; a request to enable is
			// ignored. The value goes through SetEnabled, so this setter may be called from a
			// worker thread.
			set { if (CloseAction != CloseAction.Prevent || value == false) SetEnabled(_cancel, value); }
		}

		delegate void SetEnabledDelegate(Control ctl, bool enabled);
		/// <summary>
		/// When called off the UI thread, it re-enters itself on the control's thread through
		/// Invoke and blocks until that call completes.
		/// </summary>
		private void SetEnabled(Control ctl, bool enabled)
		{
			if (ctl.InvokeRequired)
				ctl.Invoke(new SetEnabledDelegate(SetEnabled), ctl, enabled);
			else
				ctl.Enabled = enabled;
		}

		private StepDictionary _steps;
		[Browsable(false)]
		public StepDictionary Steps
		{
			get { return _steps; }
		}

		private WizardStep _activeStep;
		[Browsable(false)]
		public WizardStep ActiveStep
		{
			get { return _activeStep; }
		}

		[Category("Wizard"), Description("The action to take when the form is closing.")]
		public CloseAction CloseAction
		{
			get { return _closeAction; }
			set
			{
				_closeAction = value;
				// Any value other than Prevent re-enables Cancel, even on a finish step where
				// UpdateUIForStep had disabled it.
				_cancel.Enabled = value != CloseAction.Prevent;
			}
		}

		bool _isFinished = false;

		[Browsable(false)]
		public bool IsFinished
		{
			get { return _isFinished; }
			set { _isFinished = true; }
		}

		[Browsable(false)]
		public bool IsOnFinishStep
		{
			// A step with no NextStep key counts as a finish step even when its IsFinish flag is
			// false, and so does having no active step at all.
			get { return (ActiveStep == null || ActiveStep.NextStep == null || ActiveStep.IsFinish); }
		}

		string _firstStep = null;
		/// <summary>
		/// MoveFirst throws unless this key is non-empty and present in Steps when the form loads.
		/// </summary>
		[Category("Wizard"), Description("The key for the first step.")]
		public string FirstStep
		{
			get { return _firstStep; }
			set { _firstStep = value; }
		}

		string _incompleteStep;
		/// <summary>
		/// When set, an aborted close is turned into a move to this step, and the form stays open.
		/// </summary>
		[Category("Wizard"), Description("The key of the step to display when incomplete.")]
		public string IncompleteStep
		{
			get { return _incompleteStep; }
			set { _incompleteStep = value; }
		}

		[Category("Wizard"), Description("The image to display when WizardStyle is set to Splash.")]
		public Image SplashImage
		{
			get { return _splash.Image; }
			set { _splash.Image = value; }
		}

		[Category("Appearance"), Description("The image to display behind the title text.")]
		public Image TitleImage
		{
			get { return _titlePanel.BackgroundImage; }
			set { _titlePanel.BackgroundImage = value; }
		}

		WizardData _wizardData = new WizardData();
		/// <summary>
		/// Disposed together with Steps by OnClosing once a close actually goes ahead.
		/// </summary>
		public WizardData WizardData { get { return _wizardData; } }

		private bool _autoKill = false;
		[Category("Behavior"), Description("Indicates if the application should be terminated when the wizard closes.")]
		public bool AutoKill
		{
			get { return _autoKill; }
			set { _autoKill = value; }
		}
		#endregion

		#region Overridable Methods
		/// <summary>
		/// The order matters. First, a close is blocked outright under Prevent, or when Cancel is
		/// disabled mid-wizard. Second, for an abort, Canceling may veto. Third, a prompt appears
		/// under Warn, or under WarnIfNotFinished before finishing. Fourth, a confirmed abort
		/// raises Canceled and may be redirected to IncompleteStep. For example, closing a middle
		/// step under WarnIfNotFinished raises Canceling and then prompts; on Yes it raises
		/// Canceled and then either redirects or disposes and hides.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			bool checkAbort = true;

			if (CloseAction == CloseAction.Prevent || (!CancelEnabled && !IsOnFinishStep))
			{
				e.Cancel = true;
				return;
			}
			if (IsOnFinishStep || IsFinished)
				checkAbort = false;

			if (checkAbort)
			{
				OnCanceling(e);
				if (e.Cancel)
					return;
			}

			if (CloseAction == CloseAction.Warn || (!IsFinished && !IsOnFinishStep && CloseAction == CloseAction.WarnIfNotFinished))
				e.Cancel = !ConfirmClose();
			if (checkAbort && !e.Cancel)
			{
				OnCanceled(EventArgs.Empty);
				if (IncompleteStep != null && IncompleteStep != "")
				{
					MoveIncomplete();
					// The redirect keeps the form open. MoveIncomplete has set CloseAction to
					// Nothing, so a later close of the incomplete step is not prompted again.
					e.Cancel = true;
				}
			}
			if (!e.Cancel)
			{
				WizardData.Dispose();
				Steps.Dispose();
				this.Hide();
			}
		}
		/// <summary>
		/// A WorkStep is paused while the modal prompt is open and resumed afterwards whatever the
		/// answer. The method returns true only for Yes.
		/// </summary>
		protected bool ConfirmClose()
		{
			if (ActiveStep is WorkStep)
				((WorkStep)ActiveStep).Pause();
			bool result = MessageBoxEx.Show(this, "The wizard has not yet finished. Closing the wizard now will cancel any pending tasks.\n\nAre you sure you want to close?"
				, "Confirm Cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
			if (ActiveStep is WorkStep)
				((WorkStep)ActiveStep).Resume();
			return result;
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// The designer skips navigation. At runtime, FirstStep and its step must be in place
			// before the form is shown, or MoveFirst throws.
			if (!DesignMode)
			{
				this.ResetSteps();
				this.MoveFirst();
			}
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Only the active step has these handlers attached, and UpdateUIForStep ignores any other
		/// sender anyway.
		/// </summary>
		private void Wizard_NextStepChanged(object sender, System.EventArgs e)
		{
			UpdateUIForStep(sender as WizardStep);
		}

		private void Wizard_PreviousStepChanged(object sender, System.EventArgs e)
		{
			UpdateUIForStep(sender as WizardStep);
		}

		/// <summary>
		/// Setting DialogResult closes a modal form on its own; a modeless form is closed
		/// explicitly. Either path goes through OnClosing.
		/// </summary>
		private void _cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			if (!Modal)
				this.Close();
		}

		private void _next_Click(object sender, System.EventArgs e)
		{
			MoveNext();
		}

		private void _back_Click(object sender, System.EventArgs e)
		{
			MoveBack();
		}
		#endregion


		private void _help_Click(object sender, System.EventArgs e)
		{
			OnHelp(new StepEventArgs(ActiveStep));
		}

		/// <summary>
		/// F1 is claimed for the Help event only while the Help button is visible; otherwise it
		/// keeps its default handling.
		/// </summary>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			if (_help.Visible)
			{
				OnHelp(new StepEventArgs(ActiveStep));
				hevent.Handled = true;
			}
			base.OnHelpRequested(hevent);
		}

		#region Public Functions

		/// <summary>
		/// On a finish step this finishes the wizard. The DialogResult is Abort if MoveIncomplete
		/// ran earlier and OK otherwise, unless a Finish handler already chose one. On any other
		/// step the active step commits first, and it can cancel the move.
		/// </summary>
		public void MoveNext()
		{
			if (!NextEnabled)
				return;

			if (IsOnFinishStep)
			{
				IsFinished = true;
				OnFinish(EventArgs.Empty);
				if (DialogResult == DialogResult.None)
					this.DialogResult = _canceled ? DialogResult.Abort : DialogResult.OK;
				if (!Modal)
					this.Close();
			}
			else
			{
				this.Cursor = Cursors.WaitCursor;
				// The navigation buttons are disabled during the commit and the move, so a second
				// click cannot start a second move. The finally block re-enables them even when
				// the commit cancels with the early return.
				_navPanel.Enabled = false;
				try
				{
					System.ComponentModel.CancelEventArgs cancelArgs;
					if (ActiveStep != null)
					{
						cancelArgs = new System.ComponentModel.CancelEventArgs();
						ActiveStep.ErrorProvider.Clear();
						ActiveStep.ErrorTips.CloseNotice();
						ActiveStep.ErrorTips.CloseTip();
						ActiveStep.OnCommitStep(cancelArgs);
						if (cancelArgs.Cancel)
							return;
					}
					// The outgoing key is captured before MoveTo replaces ActiveStep.
					string previousStep = ActiveStep != null ? Steps.KeyOf(ActiveStep) : "";
					this.MoveTo(ActiveStep.NextStep);
					// A PreviousStep of "AUTO" is resolved to the step actually arrived from. For
					// example, entering "b" from "a" sets b's PreviousStep to "a".
					if (ActiveStep.PreviousStep == "AUTO")
						ActiveStep.PreviousStep = previousStep;
					OnNext(EventArgs.Empty);
				}
				finally
				{
					this.Cursor = Cursors.Default;
					_navPanel.Enabled = true;
				}
            }
        }

		/// <summary>
		/// Ignored while Back is disabled. Previous is raised even if a StepChanging handler vetoed
		/// the move.
		/// </summary>
		public void MoveBack()
		{
			if (!BackEnabled)
				return;
			MoveTo(ActiveStep.PreviousStep);
			OnPrevious(EventArgs.Empty);
		}
		public void MovePrevious()
		{
			MoveBack();
		}
		
		public void MoveFirst()
		{
			if (FirstStep == null || FirstStep == "" || !Steps.Contains(FirstStep))
				throw new InvalidOperationException("FirstStep has not yet been set.");
			this.MoveTo(FirstStep);
		}

        bool _canceled = false;
		/// <summary>
		/// Setting _canceled makes a later finish report Abort and suppresses Complete. Setting
		/// CloseAction to Nothing also re-enables Cancel through its setter and stops further close
		/// prompts.
		/// </summary>
		public void MoveIncomplete()
		{
			_canceled = true;
			OnIncomplete(EventArgs.Empty);
			CloseAction = CloseAction.Nothing;
			if (IncompleteStep != null && IncompleteStep != "")
			{
				MoveTo(IncompleteStep);
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
				if (!Modal)
					this.Close();
			}
		}

		/// <summary>
		/// An empty or null key finishes the wizard with OK, unless a Finish handler set another
		/// result. Here, unlike MoveNext, an earlier cancel does not turn it into Abort.
		/// </summary>
		public void MoveTo(string stepKey)
		{
			if (stepKey == "" || stepKey == null)
			{
				IsFinished = true;
				OnFinish(EventArgs.Empty);
				if (DialogResult == DialogResult.None)
					this.DialogResult = DialogResult.OK;
				if (!Modal)
					this.Close();
				return;
			}
			WizardStep step = (WizardStep)Steps[stepKey];
			// An unknown key is reported when the dictionary lookup yields null.
			if (step == null)
				throw new ArgumentException(string.Format("The wizard does not currently have a step with the key '{0}'.", stepKey), "stepKey");
			SetActiveStep(step);
		}

		/// <summary>
		/// The step must be owned by Steps, and re-selecting the active step does nothing. The veto
		/// check comes before SuspendLayout, so an early return leaves layout balanced, and the
		/// finally block restores the cursor on every path.
		/// </summary>
		protected void SetActiveStep(WizardStep step)
		{
			if (step == null)
				throw new ArgumentNullException("step", "Can not set the ActiveStep to null");
			if (!Steps.Contains(step))
				throw new ArgumentException("The wizard does not currently own the step.", "step");
			if (this.ActiveStep == step)
				return;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				var changeArgs = new CancelStepEventArgs(ActiveStep);
				OnStepChanging(changeArgs);
				if (changeArgs.Cancel)
					return;
				this.SuspendLayout();
				if (_activeStep != null)
				{
					// Focus moves to Next before the outgoing step's controls leave the form.
					_next.Focus();
					_activeStep.NextStepChanged -= new EventHandler(Wizard_NextStepChanged);
					_activeStep.PreviousStepChanged -= new EventHandler(Wizard_PreviousStepChanged);
					_stepContent.Controls.Remove(this.ActiveStep);
				}

				_activeStep = step;
				// The step's tips are bound to this form before the step becomes visible.
				step.ErrorTips.SupplyForm(this);
				step.InfoTip.SupplyForm(this);
				_stepContent.Controls.Add(step);
				_activeStep.Dock = DockStyle.Fill;
				_activeStep.NextStepChanged += new EventHandler(Wizard_NextStepChanged);
				_activeStep.PreviousStepChanged += new EventHandler(Wizard_PreviousStepChanged);

				Title = _activeStep.Title;
				SubTitle = _activeStep.SubTitle;
				UpdateUIForStep(step);
				_next.Focus();

				// The step's OnShowStep runs after the header and buttons are updated, so it sees
				// the final button state and may change it.
				_activeStep.OnShowStep(EventArgs.Empty);
				if (IsOnFinishStep && !_canceled)
					OnComplete(EventArgs.Empty);
				this.ResumeLayout();
				OnStepChanged(new StepEventArgs(ActiveStep));
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// For a finish step, Cancel and Back are disabled and Next reads "Finish". For any other
		/// step, Back is enabled only when PreviousStep is a real key, not empty and not the
		/// unresolved "AUTO". Help is enabled only while the Help event has subscribers.
		/// </summary>
		public void UpdateUIForStep(WizardStep step)
		{
			if (step != this.ActiveStep)
				return;
			NextEnabled = true;
			if (step.IsFinish)
			{
				_cancel.Enabled = false;
				_next.Text = "&Finish";
				BackEnabled = false;
			}
			else
			{
				_cancel.Enabled = CloseAction != CloseAction.Prevent;
				_next.Text = "&Next >>";
				BackEnabled = step.PreviousStep != null && step.PreviousStep != "" && step.PreviousStep != "AUTO";
			}
			_help.Enabled = Help != null;
		}
		/// <summary>
		/// Called once from OnLoad, before the first step is shown.
		/// </summary>
		public void ResetSteps()
		{
			foreach(WizardStep step in Steps.Values)
				step.OnResetStep(EventArgs.Empty);
		}
		#endregion

		#region IProvideLabelFonts Members

		public Font GetFont(SizeableFontSize size, bool monospace, bool bold)
		{
			return _fontContainer.GetFont(size, monospace, bold);
		}

		#endregion
	}
}
