/*
 * Tree that restyles its column headers, node borders and hot-tracked, active and selected nodes
 * with Office 2010 table colours. UpdateColors does all of the work. It is triggered by
 * DomApplication.OptionsChanged, by each visibility change and by setting RibbonHeader. It does
 * nothing until the tree has a parent, is visible and is outside design mode, so styling is first
 * applied when the tree is shown rather than in the constructor.
 */
namespace ZaltaVex.AppDom.v5.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinScrollBar;
	using Infragistics.Win.UltraWinTree;
	using Elrora.Shared;

	using GradientStyle = Infragistics.Win.GradientStyle;
	public class OfficeTree : UltraTree
	{
		/// <summary>
		/// Chooses the header palette in UpdateColors. True gives the toolbar gradient with a solid
		/// header border; false gives the hot-track editor gradient with tab border colours.
		/// </summary>
		private bool _ribbonHeader = true;
		public OfficeTree()
		{
			DomApplication.OptionsChanged += (o, e) => UpdateColors();
		}

		[DefaultValue(true)]
		[Category("Appearance")]
		public bool RibbonHeader
		{
			get { return _ribbonHeader; }
			set
			{
				_ribbonHeader = value;
				UpdateColors();
			}
		}

		/// <summary>
		/// The base call runs first, so Visible already holds the new state when UpdateColors
		/// checks it; hiding the tree therefore applies nothing.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			UpdateColors();
		}

		protected void UpdateColors()
		{
			// A change made while this guard blocks is not queued. It is picked up only by the
			// next OnVisibleChanged, RibbonHeader assignment or OptionsChanged that passes the
			// guard.
			if (this.Parent == null || !this.Visible || this.DesignMode) return;

			this.ColumnSettings.HeaderStyle = HeaderStyle.WindowsXPCommand;
			this.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.Office2007;
			this.ScrollBarLook.ViewStyle = ScrollBarViewStyle.Office2010;

			if (_ribbonHeader)
			{
				this.ColumnSettings.ColumnHeaderAppearance.BackColor2 = Office2010ColorTable.Colors.ToolbarGradientLight;
				this.ColumnSettings.ColumnHeaderAppearance.BackColor = Office2010ColorTable.Colors.ToolBorder;
				this.ColumnSettings.ColumnHeaderAppearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
				this.ColumnSettings.ColumnHeaderAppearance.BorderColor = Office2010ColorTable.Colors.ToolbarGradientDark;
				this.ColumnSettings.ColumnHeaderAppearance.BackGradientStyle = GradientStyle.Vertical;
				this.ColumnSettings.BorderStyleColumnHeader = UIElementBorderStyle.Solid;

				this.Appearance.BorderColor = Office2010ColorTable.Colors.EditorBorder;

			}
			else
			{
				// This branch does not touch BorderStyleColumnHeader, so after switching from true
				// the Solid header border style stays in place.
				this.ColumnSettings.ColumnHeaderAppearance.BackColor2 = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
				this.ColumnSettings.ColumnHeaderAppearance.BackColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;
				this.ColumnSettings.ColumnHeaderAppearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
				this.ColumnSettings.ColumnHeaderAppearance.BorderColor = Office2010ColorTable.Colors.TabSelectedBorderColor;
				this.ColumnSettings.ColumnHeaderAppearance.BackGradientStyle = GradientStyle.Vertical;

				this.Appearance.BorderColor = Office2010ColorTable.Colors.TabSelectedBorderColor;
			}

			// Normal nodes get a transparent border, so the SolidInnerRaised style shows only in
			// the hot-track, active and selected appearances, which set their own border colours.
			this.Override.NodeAppearance.BorderColor = Color.Transparent;
			this.Override.BorderStyleNode = UIElementBorderStyle.SolidInnerRaised;

			this.Override.HotTrackingNodeAppearance.BackColor = Office2010ColorTable.Colors.ButtonHighlightGradientLight;
			this.Override.HotTrackingNodeAppearance.BackColor2 = Office2010ColorTable.Colors.ButtonHighlightGradientDark;
			this.Override.HotTrackingNodeAppearance.BorderColor = Office2010ColorTable.Colors.ButtonHighlightBorderColor;

			this.Override.ActiveNodeAppearance.BackColor = Office2010ColorTable.Colors.ButtonHighlightCheckedGradientLight;
			this.Override.ActiveNodeAppearance.BackColor2 = Office2010ColorTable.Colors.ButtonHighlightCheckedGradientDark;
			this.Override.ActiveNodeAppearance.BorderColor = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderColor;
			this.Override.ActiveNodeAppearance.BorderColor2 = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderInner;

			this.Override.SelectedNodeAppearance.BackColor = Office2010ColorTable.Colors.ButtonHighlightCheckedGradientLight;
			this.Override.SelectedNodeAppearance.BackColor2 = Office2010ColorTable.Colors.ButtonHighlightCheckedGradientLight;
			this.Override.SelectedNodeAppearance.BorderColor = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderColor;
			this.Override.SelectedNodeAppearance.BorderColor2 = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderInner;

		}


	}
}
