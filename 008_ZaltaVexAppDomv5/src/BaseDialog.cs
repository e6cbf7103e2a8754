/*
 * Base form for dialogs, with a header holding a title and subtitle, a filling body, an optional
 * notice strip and a footer holding a help button, all coloured from the Office 2010 colour table
 * once the controls exist. A dirty flag adds '*' to the caption and makes closing ask for
 * confirmation, and the answer is remembered until IsDirty is assigned again. Validation errors go
 * to the ErrorProvider, with the icon side chosen from neighbouring controls, and to a popup error
 * tip. F1 and the help button open ContextHelpAddress.
 */
namespace ZaltaVex.AppDom.v5
{
    using System;
	using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
	using Infragistics.Win;
	using Elrora.Shared;

    public class BaseDialog : Form, IErrorAndTips, IProvideLabelFonts
	{
		public ZaltaVex.AppDom.v5.Controls.OfficePowerTip InfoTip;
		public ErrorProvider ErrorProvider;
		public ZaltaVex.AppDom.v5.Controls.OfficePowerTip ErrorTips;
		protected System.Windows.Forms.Panel Footer;
		protected Elrora.Shared.GradientPanel Body;
		protected Elrora.Shared.GradientPanel HeaderPanel;
		private readonly Elrora.Shared.LabelFontContainer _fontContainer;
        private Label _subtitleLabel;
        private SizeableLabel _titleLabel;
        private System.ComponentModel.IContainer components;
		private Elrora.Shared.GradientPanel _headerHighlight;
		private Elrora.Shared.SkinnedButton _help;
		private Elrora.Shared.GradientPanel _footerSep;
		private System.Windows.Forms.Panel _footerSepLine;
		protected NoticePanel Notice;
		
		public BaseDialog()
		{
			// The font is set before InitializeComponent so child controls inherit Tahoma 9 and
			// the font container is created with this form, while AutoScaleMode None keeps the
			// laid-out pixel sizes.
			this.Font = new Font("Tahoma", 9);
			_fontContainer = new LabelFontContainer(this);
			AutoScaleMode = AutoScaleMode.None;
			
			InitializeComponent();

			// Both tips are created inside InitializeComponent, so they can only be given the form
			// after it runs.
			ErrorTips.SupplyForm(this);
			InfoTip.SupplyForm(this);

			// The title is two points larger than the form font, 9 becoming 11.
			_titleLabel.Font = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Regular);
			_help.Image = Icons.GetIconAt(CommonIconIndex.HelpCircle);

            Body.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.MenuItemForeColor;
            Body.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
            Body.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
			BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
			HeaderPanel.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
			HeaderPanel.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
			HeaderPanel.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.SelectedTabForeColor;
			Footer.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
			Footer.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.SelectedTabForeColor;
			_footerSep.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonGradientLight;
			_footerSep.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonGradientDark;
			_footerSep.GradientAngle = 90;
			_footerSepLine.BackColor = Infragistics.Win.Office2010ColorTable.Colors.TabBorderColor;
			
            _help.Skin.Shadow.Visible = false;

			InfoTip.Color = ((Infragistics.Win.MicrosoftColorTable)Infragistics.Win.Office2010ColorTable.Colors).ToolTipGradientDark;
			InfoTip.GradientColor = ((Infragistics.Win.MicrosoftColorTable)Infragistics.Win.Office2010ColorTable.Colors).ToolTipGradientLight;
			InfoTip.ForeColor = ((Infragistics.Win.MicrosoftColorTable)Infragistics.Win.Office2010ColorTable.Colors).ToolTipForecolor;
			InfoTip.BorderColor = ((Infragistics.Win.MicrosoftColorTable)Infragistics.Win.Office2010ColorTable.Colors).ToolTipBorder;
		}


        #region Windows Form Designer generated code
        
		/// <summary>
		/// Body is added first and docked Fill, so it gets whatever space remains once the header,
		/// highlight line, notice, separators and footer have docked.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseDialog));
            this._help = new Elrora.Shared.SkinnedButton();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._headerHighlight = new global::Elrora.Shared.GradientPanel();
            this.Footer = new System.Windows.Forms.Panel();
            this.HeaderPanel = new global::Elrora.Shared.GradientPanel();
            this._subtitleLabel = new System.Windows.Forms.Label();
            this.Body = new global::Elrora.Shared.GradientPanel();
            this._footerSep = new global::Elrora.Shared.GradientPanel();
            this._footerSepLine = new System.Windows.Forms.Panel();
            this.Notice = new global::ZaltaVex.AppDom.v5.NoticePanel();
            this._titleLabel = new SizeableLabel();
            this.InfoTip = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
            this.ErrorTips = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.Footer.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.SuspendLayout();
            // 
            // _help
            // 
            this._help.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._help.Location = new System.Drawing.Point(5, 6);
            this._help.Name = "_help";
            powerTipInfo1.Control = this._help;
            powerTipInfo1.Hint = null;
            powerTipInfo1.Tip = "Help with this form.";
            this.InfoTip.SetPowerTip(this._help, powerTipInfo1);
            this._help.ShouldDrawFocus = false;
            this._help.Size = new System.Drawing.Size(25, 25);
            this._help.TabIndex = 2;
            this._help.UseVisualStyleBackColor = true;
            this._help.Click += new System.EventHandler(this._help_Click);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            this.ErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("ErrorProvider.Icon")));
            // 
            // _headerHighlight
            // 
            this._headerHighlight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(222)))), ((int)(((byte)(247)))));
            this._headerHighlight.BackColor2 = System.Drawing.Color.White;
            this._headerHighlight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._headerHighlight.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerHighlight.GradientStyle = global::Elrora.Shared.GradientStyle.Vertical;
            this._headerHighlight.Location = new System.Drawing.Point(0, 64);
            this._headerHighlight.Name = "_headerHighlight";
            this._headerHighlight.Size = new System.Drawing.Size(684, 1);
            this._headerHighlight.TabIndex = 17;
            // 
            // Footer
            // 
            this.Footer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Footer.Controls.Add(this._help);
            this.Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Footer.Location = new System.Drawing.Point(0, 427);
            this.Footer.Name = "Footer";
            this.Footer.Size = new System.Drawing.Size(684, 37);
            this.Footer.TabIndex = 14;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.HeaderPanel.Controls.Add(this._titleLabel);
            this.HeaderPanel.Controls.Add(this._subtitleLabel);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderPanel.GlassAlpha = 0.7F;
            this.HeaderPanel.GlassCoverage = 0.4F;
            this.HeaderPanel.GradientAngle = 90;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.RenderGlass = true;
            this.HeaderPanel.Size = new System.Drawing.Size(684, 64);
            this.HeaderPanel.TabIndex = 13;
            this.HeaderPanel.Visible = false;
            // 
            // _subtitleLabel
            // 
            this._subtitleLabel.AutoSize = true;
            this._subtitleLabel.BackColor = System.Drawing.Color.Transparent;
            this._subtitleLabel.Location = new System.Drawing.Point(13, 35);
            this._subtitleLabel.Name = "_subtitleLabel";
            this._subtitleLabel.Size = new System.Drawing.Size(0, 13);
            this._subtitleLabel.TabIndex = 1;
            // 
            // Body
            // 
            this.Body.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Body.GradientAngle = -90;
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Name = "Body";
            this.Body.Padding = new System.Windows.Forms.Padding(10, 16, 10, 10);
            this.Body.Size = new System.Drawing.Size(684, 357);
            this.Body.TabIndex = 15;
            // 
            // _footerSep
            // 
            this._footerSep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._footerSep.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footerSep.Location = new System.Drawing.Point(0, 422);
            this._footerSep.Name = "_footerSep";
            this._footerSep.Size = new System.Drawing.Size(684, 4);
            this._footerSep.TabIndex = 18;
            // 
            // _footerSepLine
            // 
            this._footerSepLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footerSepLine.Location = new System.Drawing.Point(0, 426);
            this._footerSepLine.Name = "_footerSepLine";
            this._footerSepLine.Size = new System.Drawing.Size(684, 1);
            this._footerSepLine.TabIndex = 19;
            // 
            // Notice
            // 
            this.Notice.Location = new System.Drawing.Point(0, 65);
            this.Notice.Message = "";
            this.Notice.Name = "Notice";
            this.Notice.NoticeIcon = ((System.Drawing.Image)(resources.GetObject("Notice.NoticeIcon")));
            this.Notice.Size = new System.Drawing.Size(684, 37);
            this.Notice.TabIndex = 20;
            this.Notice.Title = "";
            this.Notice.Visible = false;
            this.Notice.VisibleChanged += new System.EventHandler(this.Notice_VisibleChanged);
            // 
            // _titleLabel
            // 
            this._titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._titleLabel.BackColor = System.Drawing.Color.Transparent;
            this._titleLabel.Bold = true;
            this._titleLabel.FontSize = Elrora.Shared.SizeableFontSize.Automatic;
            this._titleLabel.Location = new System.Drawing.Point(11, 11);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Size = new System.Drawing.Size(652, 26);
            this._titleLabel.TabIndex = 0;
            this._titleLabel.UseCompatibleTextRendering = true;
            // 
            // InfoTip
            // 
            this.InfoTip.InitialDelay = 1000;
            this.InfoTip.Style = global::Elrora.Shared.PowerTipStyle.DarkBlue;
            // 
            // ErrorTips
            // 
            this.ErrorTips.AutoPopDelay = 10000;
            this.ErrorTips.Footer = "Validation Error";
            this.ErrorTips.InitialDelay = 0;
            this.ErrorTips.InterceptSystemTooltips = true;
            this.ErrorTips.StandardFooterIcon = Elrora.Shared.PowerTipIcon.Caution;
            this.ErrorTips.StandardIcon = Elrora.Shared.PowerTipIcon.Question;
            this.ErrorTips.UseErrorColors = true;
            // 
            // BaseDialog
            // 
            this.ClientSize = new System.Drawing.Size(684, 464);
            this.Controls.Add(this.Body);
            this.Controls.Add(this.Notice);
            this.Controls.Add(this._footerSep);
            this.Controls.Add(this._footerSepLine);
            this.Controls.Add(this._headerHighlight);
            this.Controls.Add(this.Footer);
            this.Controls.Add(this.HeaderPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.Footer.ResumeLayout(false);
            this.HeaderPanel.ResumeLayout(false);
            this.HeaderPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion

		/// <summary>
		/// Null or empty values keep the current caption, and the header's visibility is recomputed
		/// after either kind of value.
		/// </summary>
		[DefaultValue(null)]
		public string Title
		{
			get {  return _titleLabel.Text; }
			set 
			{ 
				_titleLabel.Text = value;
				if (value != null && value.Length > 0)
					Text = value;
				SetHeaderVisible(Title.Length > 0 || SubTitle.Length > 0);
			}
		}
		
		[DefaultValue(null)]
		public string SubTitle
		{
			get { return _subtitleLabel.Text; }
			set 
			{
				_subtitleLabel.Text = value;
				// Sets visibility directly, without the form height change that SetHeaderVisible
				// makes.
				HeaderPanel.Visible = Title.Length > 0 || SubTitle.Length > 0;
			}
		}

		/// <summary>
		/// The caption changes only when the value actually flips, for example Title "Edit"
		/// becoming "Edit*". Any assignment, including the same value, clears the remembered
		/// confirmation, so the next close asks again.
		/// </summary>
		[Browsable(false)]
		public bool IsDirty
		{
			get { return _isDirty; }
			set
			{
				if (_isDirty != value)
				{
					_isDirty = value;
					if (value)
						Text = Title + '*';
					else
						Text = Title;
				}

				_isDirtyConfirmed = false;
			}
		}

		public virtual string ContextHelpAddress { get; set; }

		public bool ShowHelp
		{
			get { return _help.Visible; }
			set { _help.Visible = value; }
		}

		/// <summary>
		/// Ensures a closed dialog never reports DialogResult.None.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			if (DialogResult == DialogResult.None)
				this.DialogResult = DialogResult.Cancel;
		}
	
		/// <summary>
		/// Runs after the base raises Closing, so a handler that already cancelled is respected.
		/// Resetting DialogResult to None keeps a modal dialog open when the user declines to lose
		/// changes.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			if (!e.Cancel && _isDirty)
			{
				if (!ConfirmLoseChanges())
				{
					e.Cancel = true;
					if (DialogResult != DialogResult.None)
						DialogResult = DialogResult.None;
				}
			}
		}


		/// <summary>
		/// Footer buttons are reset to ControlText because they would otherwise inherit the
		/// footer's colour-table fore colour, and the help button appears only when a help address
		/// exists.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (Visible == false)
				return;

			SetHeaderVisible(Title.Length > 0 || SubTitle.Length > 0);

            _help.Visible = ContextHelpAddress != null;
			foreach (object control in Footer.Controls)
			{
				Button button = control as Button;
				if (button != null)
					button.ForeColor = SystemColors.ControlText;
			}
		}


		/// <summary>
		/// The icon side is only adjusted while it is still MiddleRight, and is skipped for a check
		/// box or radio button not anchored right. It defaults to left. It goes right when the
		/// control sits within 20 px of its parent's left edge with room to spare on the right, for
		/// example Left 10 and Right 200 in a 400-wide parent. Otherwise it goes right when the
		/// previous control in tab order shares the parent, overlaps vertically and reaches into
		/// the 20 px to the left, unless the next control lies within 20 px on the right or the
		/// control is within 20 px of the parent's right edge.
		/// </summary>
		public virtual void ShowError(Control control, object error)
		{
			ErrorIconAlignment iconAlign = ErrorProvider.GetIconAlignment(control);
            if (iconAlign == ErrorIconAlignment.MiddleRight && (!(control is CheckBox || control is RadioButton) || 0 != (control.Anchor & AnchorStyles.Right)))
            {
                iconAlign = ErrorIconAlignment.MiddleLeft;
                if (control.Left < 20 && control.Parent != null && control.Right < control.Parent.Width - 20)
                    iconAlign = ErrorIconAlignment.MiddleRight;
                else
                {
                    Form form = FindForm();
                    if (form != null)
                    {
                        Control next = GetNextControl(control, false);
                        if (next != null && next.Parent == control.Parent && next.Right > control.Left - 20 && next.Bottom > control.Top && next.Top < control.Bottom)
                        {
                            iconAlign = ErrorIconAlignment.MiddleRight;
                            next = GetNextControl(control, true);
                            if (next != null && next.Parent == control.Parent && next.Left < control.Right + 20 && next.Bottom > control.Top && next.Top < control.Bottom)
                                iconAlign = ErrorIconAlignment.MiddleLeft;
                            if (control.Parent != null && control.Right + 20 > control.Parent.Width)
                                iconAlign = ErrorIconAlignment.MiddleLeft;
                        }
                    }
                }
                ErrorProvider.SetIconAlignment(control, iconAlign);
            }
            ErrorProvider.SetIconPadding(control, 4);

            // Objects that are neither an Exception nor a string give a null message, which clears
            // the error and closes the tip.
            string message = error is Exception ? (error as Exception).Message : error as string;
			if (message != null)
				message = SR.GetString(message);

			ErrorProvider.SetError(control, null);
			if (message != null)
				ErrorProvider.SetError(control, message);

			if (message == null)
				ErrorTips.CloseNotice();
            else
            {
                // The tip is shown only for a visible control, but the ErrorProvider error is set
                // either way.
                if (control.Visible)
                    ErrorTips.ShowNotice(control, message);
            }
		}

		public void HideErrorNotice()
		{
			ErrorTips.CloseNotice();
			ErrorTips.CloseNotice();
		}

		public void SetTip(Control control, string tip)
		{
			InfoTip.SetPowerTip(control, tip);
		}


		/// <summary>
		/// Moving focus on and then back to ctrl lets its validation run, after which an empty
		/// error string counts as valid. A null ctrl returns false.
		/// </summary>
		public bool ValidateControl(Control ctrl)
		{
			if (ctrl == null)
				return false;

			SelectNextControl(ctrl, true, true, true, true);
			ctrl.Select();
			return ErrorProvider.GetError(ctrl) == "";
		}
		

		/// <summary>
		/// The flag is set whatever the answer, so later calls return true without asking until
		/// IsDirty is assigned again.
		/// </summary>
		public bool ConfirmLoseChanges()
		{
			bool confirmed = !_isDirty || _isDirtyConfirmed || Confirm("M_UnsavedChangedInDialog", "You have made changes to this form. Are you sure you want to close without saving your changes?");
			_isDirtyConfirmed = true;
			return confirmed;
		}

		public Font GetFont(SizeableFontSize size, bool monospace, bool bold)
		{
			return _fontContainer.GetFont(size, monospace, bold);
		}
		
		/// <summary>
		/// The message id is prefixed with "Change", No is the default button, and only Yes gives
		/// true.
		/// </summary>
		protected bool Confirm(string id, string text)
		{
			return MessageBoxEx.Show(this, "Change" + id, text, "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2, MessageBoxExOptions.Modeless, null) == DialogResult.Yes;
		}


		/// <summary>
		/// The return value feeds ProcessCmdKey, so F1 is consumed only when a help address exists.
		/// </summary>
		protected virtual bool ShowContextHelp()
		{
			if (ContextHelpAddress != null)
			{
				DomApplication.ShowHelp(ContextHelpAddress, null);
				return true;
			}
			return false;
		}


		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
				return ShowContextHelp();

			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// While the form is shown, it grows or shrinks by the header height so the body keeps its
		/// size, for example 464 + 64 = 528. While hidden it does nothing, and OnVisibleChanged
		/// applies the header state on the next show.
		/// </summary>
		private void SetHeaderVisible(bool visible)
		{
			if (HeaderPanel.Visible != visible)
			{
				if (Visible)
				{
					if (visible)
					{
						HeaderPanel.Visible = true;
						this.Height = this.Height + HeaderPanel.Height;
					}
					else
					{
						HeaderPanel.Visible = false;
						this.Height = this.Height - HeaderPanel.Height;
					}
				}
			}
		}

		private void _help_Click(object sender, EventArgs e)
		{
			ShowContextHelp();
		}

		private bool _isDirty;

		private bool _isDirtyConfirmed;

		/// <summary>
		/// Docking to the top only while visible lets the notice push the body down, and undocking
		/// when hidden gives that space back. Nothing happens at design time.
		/// </summary>
		private void Notice_VisibleChanged(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

			if (Notice.Visible)
				Notice.Dock = DockStyle.Top;

			else
				Notice.Dock = DockStyle.None;
			
		}
	}
}
