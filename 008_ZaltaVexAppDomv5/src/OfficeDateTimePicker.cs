/*
 * Date-time editor that reapplies its settings each time it gets a parent outside design mode. It
 * applies Office 2010 styling, reverts invalid text to the default and fills missing date parts
 * from the current date. Missing time parts are filled from the start of the hour, and no prompt
 * character is shown.
 */
namespace ZaltaVex.AppDom.v5
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinMaskedEdit;

	public class OfficeDateTimePicker : UltraDateTimeEditor
	{
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (DesignMode) return;

			this.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
			this.Appearance.BackColor = SystemColors.Window;
			this.InvalidTextBehavior = InvalidTextBehavior.RevertToDefault;
			this.AutoFillDate = AutoFillDate.Now;
			this.AutoFillTime = AutoFillTime.BeginningOfHour;
			this.PromptChar = '\0';
		}
	}
}
