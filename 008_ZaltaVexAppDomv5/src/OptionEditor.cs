/*
 * Base control for one page of options. It is a fixed 438x300 user control with a balloon
 * PowerTip, an IsDirty flag, and session and help identifiers. The base LoadOptions, SaveOptions
 * and ValidateOptions throw NotImplementedException, so every usable page must override all three.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Elrora.Shared;
using System.Drawing;

namespace ZaltaVex.AppDom.v5
{
	public class OptionEditor : UserControl
	{
		public PowerTip InfoTip;
		
		private bool _isDirty;
		private string _sessionId;
		private string _contextHelpAddress;

		public OptionEditor()
		{
			InitializeComponent();

			// Setting both the minimum and maximum to this size pins the control at 438x300.
			// Together with the fixed-width and fixed-height styles and AutoScaleMode.None, it
			// does not rescale for fonts or DPI.
			this.Size = new System.Drawing.Size(438, 300);
			this.MaximumSize = this.Size;
			this.MinimumSize = this.Size;

			this.SetStyle(ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.FixedWidth |
				ControlStyles.FixedHeight, true);
			
			this.AutoScaleMode = AutoScaleMode.None;
			this.Font = new Font("Tahoma", 9f);
		}

		public bool IsDirty
		{
			get { return _isDirty; }
			set { _isDirty = value; }
		}

		public string SessionId
		{
			get { return _sessionId; }
			set { _sessionId = value; }
		}

		public virtual string ContextHelpAddress
		{
			get { return _contextHelpAddress; }
			set { _contextHelpAddress = value; }
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			
			// Colors are applied only at run time, when the editor is placed in a parent, so the
			// designer keeps its defaults. The transparent background lets the host's background
			// show through.
			if (!DesignMode)
			{
				this.BackColor = System.Drawing.Color.Transparent;
				this.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
			}
		}

		private void InitializeComponent()
		{
			this.InfoTip = new Elrora.Shared.PowerTip();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			this.SuspendLayout();
			// 
			// InfoTip
			// 
			this.InfoTip.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(182)))), ((int)(((byte)(22)))));
			this.InfoTip.Color = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(182)))), ((int)(((byte)(22)))));
			this.InfoTip.ForeColor = System.Drawing.Color.Black;
			this.InfoTip.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.InfoTip.InitialDelay = 2000;
			this.InfoTip.Style = Elrora.Shared.PowerTipStyle.Balloon;
			// 
			// OptionEditor
			// 
			this.Name = "OptionEditor";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			this.ResumeLayout(false);

		}
			

		public virtual void LoadOptions()
		{
			throw new NotImplementedException();
		}

		public virtual void SaveOptions()
		{
			throw new NotImplementedException();
		}

		public virtual void ValidateOptions(ErrorReporter reporter)
		{
			throw new NotImplementedException();
		}
	}
}
