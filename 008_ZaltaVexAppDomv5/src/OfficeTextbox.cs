/*
 * Text editor that applies Office 2010 styling when it gets a parent outside design mode. Each
 * editor button added to it is made flat and borderless, and its image is centred at a button
 * width of 24. This happens whether the image is already present when the button is added or is
 * assigned later.
 */
namespace ZaltaVex.AppDom.v5
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;
	using Elrora.Shared;

	public class OfficeTextBox : UltraTextEditor
	{
		public OfficeTextBox()
		{
			ButtonsLeft.ItemAdding += ButtonsAdding;
			ButtonsRight.ItemAdding += ButtonsAdding;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (DesignMode) return;

			this.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
			this.Appearance.BackColor = SystemColors.Window;
			this.Appearance.BorderColor = Office2010ColorTable.Colors.EditorBorder;
		}

		private void ButtonsAdding(object sender, EditorButtonEventArgs e)
		{
			EditorButton btn = e.Button as EditorButton;
			if(btn == null) return;

			btn.ButtonStyle = UIElementButtonStyle.FlatBorderless;

			// Watching the button's appearance catches an image assigned after the button has been
			// added.
			btn.Appearance.SubObjectPropChanged += delegate(Infragistics.Shared.PropChangeInfo p)
			{
				if((AppearancePropIds)(object)p.PropId == AppearancePropIds.Image)
				{
					ApplyDefaultImageAppearance(btn);
				}
			};

			// Covers a button that already carries an image when it is added.
			if(btn.Appearance.Image != null)
			{
				ApplyDefaultImageAppearance(btn);
			}

		}

		private static void ApplyDefaultImageAppearance(EditorButton btn)
		{
			btn.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
			btn.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
			btn.Width = 24;
		}

	}
}
