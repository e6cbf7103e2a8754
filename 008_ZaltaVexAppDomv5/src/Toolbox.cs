/*
 * Shared UI helpers for grids, trees and painted backgrounds. ApplyDefaultSettings loads a grid
 * layout that is built once into each grid. AddColumn makes narrow fixed-width icon columns such
 * as a delete column. BaseEditorControl finds the enclosing editor by walking up the parents.
 * PaintDimpledBackground paints a solid color, then a tiled dimple texture, then a shadow strip
 * along the top edge. The bitmaps and the texture brush are static and shared by every caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;
using System.Drawing.Drawing2D;

using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
namespace ZaltaVex.AppDom.v5
{
	public static partial class Toolbox
	{
		/// <summary>
		/// Both images are loaded once, with the class, in premultiplied 32-bit ARGB. The shadow's
		/// height sets the top strip in PaintDimpledBackground and its width sets the tiling step.
		/// </summary>
		private static readonly Bitmap _dimpledShadow = ResourceUtility.GetEmbeddedImage("DimpledShadow.png", typeof(Icons), PixelFormat.Format32bppPArgb) as Bitmap;
		private static readonly Bitmap _dimples = ResourceUtility.GetEmbeddedImage("DimpledBlack.png", typeof(Icons), PixelFormat.Format32bppPArgb) as Bitmap;

		/// <summary>
		/// Built on the first read of DefaultLayout and reused after that; grids take settings from
		/// it through Load in ApplyDefaultSettings.
		/// </summary>
		private static UltraGridLayout _defaultLayout;

		public static UltraGridLayout DefaultLayout
		{
			get
			{
				if (_defaultLayout == null)
				{
					var errorIcon = ZaltaVex.AppDom.v5.Icons.GetIconAt(CommonIconIndex.ExclamationMark);
					_defaultLayout = new UltraGridLayout()
					{
						AutoFitStyle = AutoFitStyle.ResizeAllColumns,
						Appearance =
						{
							ForeColor = System.Drawing.SystemColors.ControlText,
							BorderColor = System.Drawing.SystemColors.ControlLight
						},
						MaxColScrollRegions = 1,
						MaxRowScrollRegions = 1,
						ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill,
						ScrollStyle = ScrollStyle.Immediate,
						Override =
						{
							AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom,
							AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed,
							AllowDelete = Infragistics.Win.DefaultableBoolean.False,
							CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit,
							DataErrorCellAppearance = { Image = errorIcon },
							DataErrorRowAppearance = { Image = errorIcon },
							DataErrorRowSelectorAppearance = { Image = errorIcon },
							DefaultRowHeight = 24,
							SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells,
							RowSelectors = Infragistics.Win.DefaultableBoolean.False,
							RowSelectorWidth = 24,
							HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti,
							CellAppearance = { BorderColor = System.Drawing.SystemColors.ControlLight },
							RowAppearance = { BorderColor = System.Drawing.SystemColors.ControlLight },
							RowPreviewAppearance = { BackColor = System.Drawing.SystemColors.Window},
							SelectedCellAppearance = { ForeColor = System.Drawing.SystemColors.ControlText },
							SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single,
							SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None,
							SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single,
						},
					};
					_defaultLayout.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
					_defaultLayout.Override.RowPreviewAppearance.FontData.Italic = DefaultableBoolean.True;
					_defaultLayout.Override.TemplateAddRowAppearance.BackColor = System.Drawing.SystemColors.Window;
					_defaultLayout.Override.TemplateAddRowAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
					_defaultLayout.ScrollBarLook.MinimumThumbHeight = 50;
					_defaultLayout.ScrollBarLook.MinimumThumbWidth = 50;
				}
				return _defaultLayout;
			}
		}

		public static void ApplyDefaultSettings(UltraGrid grid)
		{
			// Only the property categories in this mask are taken from DefaultLayout.
			const PropertyCategories defaultSettings = PropertyCategories.Default | PropertyCategories.StyleLibraryName;
			grid.DisplayLayout.Load(Toolbox.DefaultLayout, defaultSettings);

			grid.UpdateMode = UpdateMode.OnValidation;
			// This is set after Load, so the window back color overrides whatever the layout
			// supplied.
			grid.DisplayLayout.Appearance.BackColor = Color.FromKnownColor(KnownColor.Window);
		}

		public static void ApplyDefaultSettings(Infragistics.Win.UltraWinTree.UltraTree tree)
		{
			if (tree == null)
				return;

			var color = System.Drawing.SystemColors.Highlight;
			// Selected nodes get a diagonal gradient of the highlight color that rises from alpha
			// 10 to alpha 48, with a border at alpha 80.
			tree.Override.SelectedNodeAppearance.BackColor = Color.FromArgb(10, color);
			tree.Override.SelectedNodeAppearance.BackColor2 = Color.FromArgb(48, color);
			tree.Override.SelectedNodeAppearance.BorderColor = Color.FromArgb(80, color);
			tree.Override.SelectedNodeAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
			tree.Override.SelectedNodeAppearance.ForeColor = System.Drawing.SystemColors.WindowText;
			tree.Override.SelectedNodeAppearance.BorderAlpha = Alpha.UseAlphaLevel;
			tree.Override.BorderStyleNode = UIElementBorderStyle.Solid;
			// Unselected nodes keep the solid border style but draw it fully transparent, so only
			// selected nodes show an outline.
			tree.Override.NodeAppearance.BorderAlpha = Alpha.Transparent;
		}

		/// <summary>
		/// Columns go into the first band, so the layout needs at least one band. A null key
		/// becomes "Delete"; index -1 appends, and any other index inserts at that position. Min
		/// and max width are both 24 and the width is locked, so the column stays 24 pixels wide;
		/// its cells are display-only.
		/// </summary>
		public static UltraGridColumn AddColumn(UltraGridLayout layout, bool addImage, string key, int index)
		{
			UltraGridBand band = layout.Bands[0];
			if (key == null)
				key = "Delete";
			UltraGridColumn column = index == -1 ? band.Columns.Add(key, "") : band.Columns.Insert(index, key);
			column.Header.Caption = "";
			column.LockedWidth = true;
			column.MinWidth = 24;
			column.MaxWidth = 24;
			column.Style = ColumnStyle.DisplayText;
			column.CellAppearance.ImageHAlign = HAlign.Center;
			column.CellAppearance.ImageVAlign = VAlign.Middle;
			column.CellButtonAppearance.ImageHAlign = HAlign.Center;
			column.CellButtonAppearance.ImageVAlign = VAlign.Middle;
			column.CellActivation = Activation.NoEdit;
			// With addImage, the cancel icon is shown centered in both the cell and the cell
			// button appearance.
			if (addImage)
			{
				column.CellAppearance.Image = Icons.GetIconAt(CommonIconIndex.Cancel);
				column.CellButtonAppearance.Image = Icons.GetIconAt(CommonIconIndex.Cancel);
			}
			return column;
		}

		public static UltraGridColumn AddDeleteColumn(UltraGridLayout layout, bool addImage)
		{
			// For example, AddDeleteColumn(layout, true) appends a column keyed "Delete" that
			// shows the cancel icon.
			return AddColumn(layout, addImage, null, -1);
		}

		public static BaseEditorControl BaseEditorControl(this Control fromControl)
		{
			// The walk starts at fromControl itself, so an editor control returns itself; a null
			// input, or no editor among the ancestors, gives null.
			for (Control current = fromControl; current != null; current = current.Parent)
			{
				if (current is BaseEditorControl)
					return (current as BaseEditorControl);
			}
			return null;
		}

		private static TextureBrush _dimplesBrush;

		public static Color MdiClientColor
		{
			get
			{
				// The Black scheme uses the task-pane border color and every other scheme uses the
				// inactive caption text color.
				return Office2010ColorTable.ColorScheme == Office2010ColorScheme.Black ?
					Office2010ColorTable.Colors.TaskPaneBorder : Office2010ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;
			}
		}

		public static void PaintDimpledBackground(Control control, Graphics g, System.Drawing.Rectangle clip)
		{
			// This overload creates the brush and disposes it after painting.
			using (var backgroundBrush = new SolidBrush(MdiClientColor))
			{
				PaintDimpledBackground(control, g, clip, backgroundBrush);
			}
		}

		public static void PaintDimpledBackground(Control control, Graphics g, System.Drawing.Rectangle clip, SolidBrush backgroundBrush)
		{
			// These modes are set on the caller's Graphics and stay in place after the call.
			g.SmoothingMode = SmoothingMode.HighSpeed;
			g.InterpolationMode = InterpolationMode.NearestNeighbor;

			// With a null brush, the dimples are drawn over whatever is already there.
			if (backgroundBrush != null)
				g.FillRectangle(backgroundBrush, clip);

			g.FillRectangle(_dimplesBrush ?? (_dimplesBrush = new TextureBrush(_dimples, WrapMode.Tile)), clip);
			// The shadow is drawn only when the clip touches the top band, which is as tall as the
			// shadow image. It is tiled from x = 0 across the full control width: width 500 with a
			// 64-pixel shadow draws 8 copies, at 0, 64, …, 448.
			if (clip.IntersectsWith(new Rectangle(0, 0, control.Width, _dimpledShadow.Height)))
			{
				for (var i = 0; i < control.Width; i += _dimpledShadow.Width)
				{
					g.DrawImage(_dimpledShadow, new Point(i, 0));
				}
			}
		}
	}
}
