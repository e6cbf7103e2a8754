using System;
using System.Windows.Forms;
using System.Web;
using System.Drawing;

namespace Elrora.Shared
{
	/// <summary>
	/// Allows a RadioButton to display in a way that indicates it is not in its default state.
	/// </summary>
	public class InheritedRadioButton : RadioButton
	{
		private bool _boldOnOverride = true;
		private Color _foreColorOnOverride = Color.Empty;
		private bool _bold;

		/// <summary>
		/// Holds the font in use before bolding, so it can be restored. It stays null until an
		/// override is first shown.
		/// </summary>
		private Font _notBold;
		private Color _notForeColor = Color.Empty;
		/// <summary>
		/// Holds the last computed override state, so fonts and colors change only when that state
		/// flips.
		/// </summary>
		private bool _overridden;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Elrora.Shared.InheritedRadioButton"/> class.
		/// </summary>
		public InheritedRadioButton()
		{
			UpdateCheckImage();
			AttachContextMenu();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the button should be drawn in bold font when its state indicates it's been modified.
		/// </summary>
		/// <value><c>true</c> if bold on override; otherwise, <c>false</c>.</value>
		[System.ComponentModel.DefaultValue(true)]
		public bool BoldOnOverride
		{
			get { return _boldOnOverride; }
			set { _boldOnOverride = value; Invalidate(); }
		}

		// Hide this property from the Properties window.
		[System.ComponentModel.Browsable(false)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		/// <summary>
		/// Gets/sets the ForeColor tha should be used when this button indicates it's been modified.
		/// </summary>
		public virtual Color ForeColorOnOverride
		{
			get { return _foreColorOnOverride; }
			set { _foreColorOnOverride = value; Invalidate(); }
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				// Every ForeColor assignment becomes the color restored after an override. The
				// override color goes through base.ForeColor so it is not recorded here.
				_notForeColor = value;
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool Bold
		{
			get { return _bold; }
			set { _bold = value; }
		}

		#region Reset Handling

		public event System.ComponentModel.CancelEventHandler ResetClicked;
		protected virtual void OnResetClicked(System.ComponentModel.CancelEventArgs e)
		{
			if (ResetClicked != null)
				ResetClicked(this, e);
		}

		#endregion

		#region Private Helper Methods

		private void ResetForeColorOnOverride()
		{
			ForeColorOnOverride = Color.Empty;
		}

		#endregion

		public event InheritedTriStateEventHandler CalculatingInheritedState;
		protected virtual void OnCalculatingInheritedState(InheritedTriStateEventArgs e)
		{
			if (CalculatingInheritedState != null)
				CalculatingInheritedState(this, e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The inherited state is asked for on every paint, so a change in it shows on the next
			// repaint.
			UpdateCheckImage();
			base.OnPaint(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			if (Parent != null)
				Font = new Font(Parent.Font, _bold ? FontStyle.Bold : FontStyle.Regular);
		}

		protected override void OnParentFontChanged(EventArgs e)
		{
			base.OnParentFontChanged(e);

			Font = new Font(Parent.Font, _bold ? FontStyle.Bold : FontStyle.Regular);
		}

		protected void ResetChecked()
		{
			InheritedTriStateEventArgs args = new InheritedTriStateEventArgs();
			OnCalculatingInheritedState(args);
			// Checked takes whatever the CalculatingInheritedState handlers put into args.
			Checked = args.Checked;
		}

		// Give the control a context menu with no options. When you right click, only
		// the "reset" option is available.
		private void AttachContextMenu()
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			ToolStripMenuItem resetButton = new ToolStripMenuItem("&Reset");

			resetButton.Click += (o, evt) =>
			{
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				OnResetClicked(e);

				// Cancelling ResetClicked stops the reset of this button and of its siblings.
				if (e.Cancel)
					return;

				// Reset all properties
				ResetChecked();

				// Try setting all radio buttons in the group to reset. If they are InheritedRadioButtons, they'll be fixed up.
				foreach (Control control in Parent.Controls)
				{
					InheritedRadioButton inheritedButton = control as InheritedRadioButton;
					if (inheritedButton != null)
						inheritedButton.ResetChecked();
				}
			};
			menu.Items.Add(resetButton);
			ContextMenuStrip = menu;
		}

		private bool ShouldSerializeFont()
		{
			return false;
		}

		private void UpdateCheckImage()
		{
			if (DesignMode || Parent == null)
				return;

			InheritedTriStateEventArgs args = new InheritedTriStateEventArgs();
			OnCalculatingInheritedState(args);

			#region Compute new state

			// The button counts as overridden when its checked state differs from the inherited
			// one.
			bool newOverridden = args.Checked != Checked;
			if (newOverridden == _overridden)
				return;

			_overridden = newOverridden;
			// Only a checked, overridden button gets emphasis. An overridden but unchecked one is
			// shown plain. Before any capture _notBold is null, and assigning null to Font returns
			// the control to the parent's font.
			if (!newOverridden || !Checked) // no <Default>
			{
				Font = _notBold;
				ForeColor = _notForeColor;
			}
			else // <Default> shows in bold
			{
				if (_boldOnOverride)
				{
					// The plain font is captured once, and only if it is not already bold. That
					// way repeated overrides never record a bold font as the one to restore.
					if (_notBold == null && (Font.Style & FontStyle.Bold) == 0)
						_notBold = Font;
					Font = new Font(Font, FontStyle.Bold);
				}

				if (_foreColorOnOverride != Color.Empty)
					base.ForeColor = _foreColorOnOverride;
			}
			#endregion
		}
	}
}
