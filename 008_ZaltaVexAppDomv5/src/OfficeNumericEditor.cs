/*
 * Numeric editor that, when it gets a parent, applies Office 2010 styling with spin buttons always
 * visible and a raw mask display mode. It centres the images on added editor buttons and raises
 * ControlChanged after every value change.
 */
namespace ZaltaVex.AppDom.v5
{
	using System;
	using System.Windows.Forms;

	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinMaskedEdit;
	using Elrora.Shared;

	public class OfficeNumericEditor : UltraNumericEditor, ISupportControlChangeNotification
	{
		public OfficeNumericEditor()
		{
			ButtonsLeft.ItemAdding += ButtonsAdding;
			ButtonsRight.ItemAdding += ButtonsAdding;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (DesignMode) return;

			this.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
			this.Appearance.BackColor = System.Drawing.SystemColors.Window;
			this.Appearance.BorderColor = Office2010ColorTable.Colors.EditorBorder;
			this.SpinButtonDisplayStyle = ButtonDisplayStyle.Always;
			this.PromptChar = '\0';
			this.MaskDisplayMode = MaskMode.Raw;
		}

		/// <summary>
		/// Runs as a button is added to either button collection. Only a button that already has an
		/// image is centred and widened to 24 pixels, so an image assigned later keeps the default
		/// layout.
		/// </summary>
		private void ButtonsAdding(object sender, EditorButtonEventArgs e)
		{
			EditorButton btn = e.Button as EditorButton;
			if(btn == null) return;

			if(btn.Appearance.Image != null)
			{
				btn.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
				btn.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
				btn.Width = 24;
			}

		}

		public event EventHandler ControlChanged;
		protected override void OnValueChanged(EventArgs args)
		{
			base.OnValueChanged(args);
			if(ControlChanged != null) ControlChanged(this, args);
		}
	}
}
