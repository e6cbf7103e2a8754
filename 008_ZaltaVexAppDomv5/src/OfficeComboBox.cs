/*
 * Combo editor that applies Office 2010 styling when it gets a parent outside design mode. It
 * raises ControlChanged on selection changes and on real text changes. It also keeps the mouse
 * wheel from acting while the list is closed, both on itself and on any TextBox child it hosts.
 */
namespace ZaltaVex.AppDom.v5
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;
	using Elrora.Shared;

	public class OfficeComboBox : UltraComboEditor, ISupportControlChangeNotification
	{
		public OfficeComboBox()
		{
			// The delegate is stored once so the same instance that was added can later be removed
			// in OnControlRemoved.
			_wheelHandler = WheelHandler;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (DesignMode) return;

			this.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
			this.Appearance.BackColor = SystemColors.Window;
			this.Appearance.BorderColor = Office2010ColorTable.Colors.EditorBorder;
			this.UseOsThemes = DefaultableBoolean.True;
		}

		public event EventHandler ControlChanged;
		protected override void OnSelectionChanged(EventArgs args)
		{
			base.OnSelectionChanged(args);
			OnControlChanged(args);
		}

		private void OnControlChanged(EventArgs args)
		{
			if(ControlChanged != null) ControlChanged(this, args);
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Assigning the current text returns early, so ControlChanged fires only on an
				// actual change.
				if(base.Text == value) return;
				base.Text = value;
				OnControlChanged(EventArgs.Empty);
			}
		}

		protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if(e.Control is TextBox)
				e.Control.MouseWheel += _wheelHandler;
		}

		protected override void OnControlRemoved(System.Windows.Forms.ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			if(e.Control is TextBox)
				e.Control.MouseWheel -= _wheelHandler;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			HandledMouseEventArgs hm = e as HandledMouseEventArgs;
			// While the list is closed, the base handling sees the event as already handled. The
			// flag is cleared afterwards so the framework treats the wheel message as unhandled.
			if(hm != null && !DroppedDown)
				hm.Handled = true;
			base.OnMouseWheel(e);
			if(hm != null && !DroppedDown)
				hm.Handled = false;
		}
		private MouseEventHandler _wheelHandler ;
		private void WheelHandler(object sender, MouseEventArgs e)
		{
			HandledMouseEventArgs hm = e as HandledMouseEventArgs;
			if(hm != null && !DroppedDown)
				hm.Handled = true;
		}
	}
}
