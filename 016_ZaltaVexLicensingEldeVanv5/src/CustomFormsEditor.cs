/*
 * A two-column grid editor that pairs page IDs with custom form types. Once the grid lays out,
 * column 0 gets a drop-down of the strings in PageIds, and column 1 gets an edit button. The
 * button opens a type picker limited to SuperFormPanel or ICustomForm types, and the chosen type's
 * non-versioned assembly-qualified name becomes the cell value. PageIds must be filled before
 * layout, because it is read only in OnInitializeLayout.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using ZaltaVex.AppDom.v5;
using Infragistics.Win;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class CustomFormsEditor : ValuesCollectionEditor
	{
		public CustomFormsEditor()
		{
			NewPrompt = "New Form...";
			PropertyName = "Page ID";
			PageIds = new List<string>();
			Height = 100;

		}

		private ValueList _pageIds;

		public List<string> PageIds { get; private set; }

		protected override void OnInitializeLayout(InitializeLayoutEventArgs e)
		{
			base.OnInitializeLayout(e);
			// With no page IDs, no drop-down is attached and column 0 stays a free-text cell.
			if (PageIds.Count > 0)
			{
				_pageIds = new ValueList();
                foreach (string id in PageIds)
					_pageIds.ValueListItems.Add(id);

				DisplayLayout.Bands[0].Columns[0].ValueList = _pageIds;
			}

            UltraGridColumn cColumn = DisplayLayout.Bands[0].Columns[1];
			cColumn.Style = ColumnStyle.EditButton;
			cColumn.CellButtonAppearance.Image = Icons.GetIconAt(CommonIconIndex.TypeEditor2);
        }

		protected override void OnClickCellButton(CellEventArgs e)
		{
			base.OnClickCellButton(e);
			if (e.Cell.Column.Index == 1)
			{
				using (PickTypeForm form = new PickTypeForm())
				{
					form.BaseTypes = new string[] { typeof(SuperFormPanel).FullName, typeof(ICustomForm).FullName };
					if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						Type t = form.SelectedType;
						// A null selection confirmed with OK writes null into the cell instead of
						// leaving the previous name.
						e.Cell.Value = (t == null) ? null : TypeHelper.GetNonVersionedAssemblyQualifiedName(t);
					}
				}
			}
		}
	}
}
