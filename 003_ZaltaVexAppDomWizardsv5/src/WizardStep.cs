using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// Base page of the wizard. Each step owns one Group, created here and disposed with the step,
	/// which collects the stages and tasks this step commits.
	/// </summary>
	public class WizardStep : System.Windows.Forms.UserControl, IProvideLabelFonts
	{
		public const string AutoStep = "AUTO";

		public WizardStep()
		{
			// Scaling stays off so the fixed 9-point Tahoma font and the designer sizes are used
			// as laid out. It is set again after InitializeComponent in case designer code changes
			// it.
			AutoScaleMode = AutoScaleMode.None;
			Font = new Font("Tahoma", 9);
			_fontContainer = new LabelFontContainer(this);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			AutoScaleMode = AutoScaleMode.None;
			// The group takes Title as it stands at this point. Setting Title later does not
			// rename it.
			_group = new Group(Title);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// After disposal Group returns null.
				if(_group != null)
					_group.Dispose();
				_group = null;
				_fontContainer.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardStep));
			this.InfoTip = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
			this.ErrorTips = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
			this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// InfoTip
			// 
			this.InfoTip.InitialDelay = 1000;
			this.InfoTip.Style = Elrora.Shared.PowerTipStyle.Office;
			// 
			// ErrorTips
			// 
			this.ErrorTips.Footer = "Validation Error";
			this.ErrorTips.InitialDelay = 0;
			this.ErrorTips.InterceptContainer = this;
			this.ErrorTips.InterceptSystemTooltips = true;
			this.ErrorTips.StandardFooterIcon = Elrora.Shared.PowerTipIcon.Warning;
			this.ErrorTips.UseErrorColors = true;
			// 
			// ErrorProvider
			// 
			this.ErrorProvider.ContainerControl = this;
            this.ErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("ErrorProvider.Icon")));
			// 
			// WizardStep
			// 
            this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "WizardStep";
			this.Size = new System.Drawing.Size(513, 252);
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// The title of the current step
		/// </summary>
		[Category("Wizard")]
		[Description("The title of the current step.")]
		public string Title
		{
			get {return _title;}
			set 
			{
				_title = value;
				OnTitleChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The sub title of the current step.
		/// </summary>
		[Category("Wizard")]
		[Description("The sub title of the current step.")]
		public string SubTitle
		{
			get {return bTitle;}
			set 
			{
				bTitle = value;
				OnSubTitleChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The Wizard control that the step belongs to
		/// </summary>
		[Browsable(false)]
		public Wizard Wizard
		{
			get {return _wizard;}
			set 
			{
				// Moving a step that is registered in its current wizard re-adds it to the new
				// wizard's Steps under the same key. An unregistered step only changes the
				// reference. Null always throws.
				string temp = null;

				if(value == null)
					throw new ArgumentNullException("Wizard");
				
				if(_wizard != null && _wizard.Steps.Contains(this))
				{
					temp = _wizard.Steps.KeyOf(this);
					_wizard.Steps.Remove(this);
				}
				
				_wizard = value;

				if(temp != null)
					_wizard.Steps.Add(temp, this);
			}
		}

		/// <summary>
		/// The next step to transition to
		/// </summary>
		[Category("Wizard")]
		[Description("The key for the target of the next step.")]
		public string NextStep
		{
			get {return _nextStep;}
			set 
			{
				_nextStep = value;
				OnNextStepChanged(new StepEventArgs(this));
			}
		}

		/// <summary>
		/// AUTO lets the Wizard fill in the previous step itself.
		/// </summary>
		private string _previousStep = AutoStep;
		/// <summary>
		/// The previous step
		/// </summary>
		[Category("Wizard")]
		[Description("The key for the target of the previous step. If set to the special value 'AUTO' the Wizard will automatically assign a value to this property.")]
		public string PreviousStep
		{
			get {return _previousStep;}
			set 
			{
				_previousStep = value;
				OnPreviousStepChanged(new StepEventArgs(this));
			}
		}

		/// <summary>
		/// Indicates if the step is a finish step
		/// </summary>
		[Category("Wizard")]
		[Description("IUndicates if this step is a \"Finish\" step. Proceeding from this step will close the wizard.")]
		public bool IsFinish
		{
			// At run time, a null or empty NextStep also counts as finish. In the designer only
			// the stored flag is used, so the property shows what was actually set.
			get {return DesignMode ? _isFinish : _isFinish || NextStep == null || NextStep == "";}
			set {_isFinish = value;}
		}

		/// <summary>
		/// The group of options used for this step.
		/// </summary>
		public Group Group
		{
			get {return _group;}
		}

		/// <summary>
		/// Retrives the associated WizardData of the wizard this step belongs to.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WizardData WizardData
		{
			// Throws a NullReferenceException if Wizard has not been assigned.
			get {return Wizard.WizardData;}
		}

		public string Key
		{
			get {return _key;}
			set {_key = value;}
		}
		#endregion
				
		#region Events

		/// <summary>
		/// Fired when the target for the next step is changed
		/// </summary>
		[Category("Wizard")]
		[Description("Fired when the target for the next step is changed.")]
		public event EventHandler NextStepChanged;
		protected virtual void OnNextStepChanged(EventArgs e)
		{
			if(NextStepChanged != null)
				NextStepChanged(this, e);
		}

		/// <summary>
		/// Fired when the target for the previous step is changed
		/// </summary>
		[Category("Wizard")]
		[Description("Fired when the target for the previous step is changed.")]
		public event EventHandler PreviousStepChanged;
		protected virtual void OnPreviousStepChanged(EventArgs e)
		{
			if(PreviousStepChanged != null)
				PreviousStepChanged(this, e);
		}

		/// <summary>
		/// Fired when the step is shown in the wizard.
		/// </summary>
		[Category("Wizard")]
		[Description("Fired when the step is shown in the wizard.")]
		public event EventHandler ShowStep;
		/// <summary>
		/// The step must already be in Wizard.Steps, because its key names the group in WizardData.
		/// The Contains check registers the group only once, however often the step is shown.
		/// </summary>
		protected internal virtual void OnShowStep(EventArgs e)
		{
			this.Wizard.WizardStyle = WizardStyle.Standard;
			if(!Wizard.WizardData.Groups.Contains(Group))
				Wizard.WizardData.Groups.Add(Wizard.Steps.KeyOf(this), Group);
			if(ShowStep != null)
				ShowStep(this, e);
		}

		/// <summary>
		/// Fired when the step should be reset to it state.
		/// </summary>
		[Category("Wizard")]
		[Description("Fired when the step should reset it's data and state.")]
		public event EventHandler ResetStep;
		protected internal virtual void OnResetStep(EventArgs e)
		{
			if(ResetStep != null)
				ResetStep(this,  e);
		}
		
		/// <summary>
		/// Fired when the step is committed.
		/// </summary>
		[Category("Wizard")]
		[Description("Fired when the step is shown in the wizard.")]
		public event CancelEventHandler CommitStep;
		/// <summary>
		/// Stages are cleared before the handlers run, so each commit rebuilds the group instead of
		/// adding to the previous commit's stages. Handlers may cancel through e.Cancel.
		/// </summary>
		protected internal virtual void OnCommitStep(CancelEventArgs e)
		{
			Group.Stages.Clear();
			if(CommitStep != null)
				CommitStep(this, e);
		}
		
		/// <summary>
		/// Fired when the Title property is changed.
		/// </summary>
		[Category("Wizard")]
		[Description("Fired when the title changes.")]
		public event EventHandler TitleChanged;
		protected virtual void OnTitleChanged(EventArgs e)
		{
			if(TitleChanged != null)
				TitleChanged(this, e);
		}

		/// <summary>
		/// Fired when the SubTitle title is changed.
		/// </summary>
		[Category("Wizard")]
		[Description("Fired when the sub title changes.")]
		public event EventHandler SubTitleChanged;
		protected virtual void OnSubTitleChanged(EventArgs e)
		{
			if(SubTitleChanged != null)
				SubTitleChanged(this, e);
		}
		#endregion

		#region Methodss
		public virtual void ShowError(Control control, object error)
		{
			this.ErrorTips.ShowError(control, error, this.ErrorProvider);
		}

		/// <summary>
		/// Closes open notices when the step's parent changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Closes any open error tip so it is not left showing after the step is removed or
			// moved.
			this.ErrorTips.CloseNotice();
		}

		#endregion

		#region Variables
		private Wizard _wizard;
		private string _nextStep;
		private bool _isFinish;
		private string _title;
		private string bTitle;
		public ZaltaVex.AppDom.v5.Controls.OfficePowerTip InfoTip;
		private Group _group;
		public ZaltaVex.AppDom.v5.Controls.OfficePowerTip ErrorTips;
		public System.Windows.Forms.ErrorProvider ErrorProvider;
		private System.ComponentModel.IContainer components;
		private Elrora.Shared.LabelFontContainer _fontContainer;
		private string _key;

		#endregion

		/// <summary>
		/// Delegates to the font container for IProvideLabelFonts.
		/// </summary>
		public System.Drawing.Font GetFont(Elrora.Shared.SizeableFontSize size, bool monospace, bool bold)
		{
			return _fontContainer.GetFont(size, monospace, bold);
		}

	}
}
