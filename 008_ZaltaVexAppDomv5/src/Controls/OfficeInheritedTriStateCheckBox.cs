/*
 * Tri-state check box whose override fore colour comes from the Office 2010 colour table. It is
 * applied once at construction and again on each DomApplication.OptionsChanged.
 */
namespace ZaltaVex.AppDom.v5.Controls
{
	using System.ComponentModel;
	using System.Drawing;
	using Elrora.Shared;
	using Infragistics.Win;

	public class OfficeInheritedTriStateCheckBox : InheritedTriStateCheckBox
	{
		public OfficeInheritedTriStateCheckBox()
		{
			DomApplication.OptionsChanged += (o, e) => UpdateColors();

			UpdateColors();
		}

		/// <summary>
		/// Hidden from the property grid and never serialized, so designer code cannot fix a colour
		/// that UpdateColors would otherwise replace.
		/// </summary>
		[Browsable(false)]
		public override Color ForeColorOnOverride
		{
			get { return base.ForeColorOnOverride; }
			set { base.ForeColorOnOverride = value; }
		}

		private bool ShouldSerializeForeColorOnOverride()
		{
			return false;
		}

		private void UpdateColors()
		{
			ForeColorOnOverride = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaSelectedItemGradientDark;
		}

	}
}
