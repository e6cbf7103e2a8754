/*
 * An Infragistics grid creation filter that puts a checkbox into the header of every bool column.
 * After the grid builds a header's children, the filter reuses or creates a CheckBoxUIElement and
 * restores its state from ColumnHeader.Tag. It then places the checkbox and, depending on
 * ShowLabelFilter, moves or hides the header text. A header whose column is not bool loses any
 * checkbox it has. A click stores the new state back in Tag, which keeps it across header
 * rebuilds, then raises Clicked and writes the state into that column's cell in every row.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace ZaltaVex.AppDom.v5
{
    public class GridCheckColumnCreationFilter : IUIElementCreationFilter
    {
        public event GridCheckColumnEventHandler Clicked;
        public bool AutoCheck { get; set; }
        public Func<ColumnHeader, bool> ShowLabelFilter { get; set; }

        #region IUIElementCreationFilter Members
        public bool BeforeCreateChildElements(UIElement parent)
        {
            // Returning false lets the grid create the header's children as usual, so
            // AfterCreateChildElements only adjusts them.
            return false;
        }

        public void AfterCreateChildElements(UIElement parent)
        {
            if (!(parent is HeaderUIElement)) return;
            HeaderBase header = (parent as HeaderUIElement).Header;
            if (header.Column.DataType == typeof(bool))
            {
                // Reuses a checkbox left by an earlier pass when there is one, and creates one
                // otherwise.
                CheckBoxUIElement check = parent.GetDescendant(typeof(CheckBoxUIElement)) as CheckBoxUIElement ?? new CheckBoxUIElement(parent);
                TextUIElement text = parent.GetDescendant(typeof(TextUIElement)) as TextUIElement;
                // Without a text element the method stops before the checkbox is added to the
                // header.
                if (text == null) return;

                ColumnHeader columnHeader = header.Column.Header;
                // On the first pass Tag is set to Unchecked and the checkbox keeps its own state.
                // Later passes copy the stored state into the checkbox.
                if (columnHeader.Tag == null)
                    columnHeader.Tag = System.Windows.Forms.CheckState.Unchecked;
                else
                    check.CheckState = (System.Windows.Forms.CheckState)columnHeader.Tag;

                check.ElementClick += CheckBoxClick;
                parent.ChildElements.Add(check);

                // When ShowLabelFilter is null every header shows its label.
                bool showLabel = (ShowLabelFilter ?? ((ColumnHeader c) => true)).Invoke(columnHeader);
                // Example: header at X=100 with Width 80 and Height 20, and CheckSize 13x13. With
                // a label the box sits at X=103; without one it sits at 100+(80-13)/2 = 133. Y is
                // the header's Y plus (20-13)/2 = 3.
                check.Rect = new System.Drawing.Rectangle(
                    parent.Rect.X + (showLabel ? 3 : (parent.Rect.Width - check.CheckSize.Width) / 2),
                    parent.Rect.Y + (parent.Rect.Height - check.CheckSize.Height) / 2,
                    check.CheckSize.Width,
                    check.CheckSize.Height
                );
                // With a label the text starts 3 px right of the box; otherwise the 10000 px
                // offset pushes it out of view. Width is the header width minus the box's right
                // edge offset: in the example above that is 80-(116-100) = 64.
                text.Rect = new System.Drawing.Rectangle(
                    check.Rect.Right + (showLabel ? 3 : 10000),
                    text.Rect.Y,
                    parent.Rect.Width - (check.Rect.Right - parent.Rect.X),
                    text.Rect.Height
                );
            }
            else
            {
                // Removes and disposes any checkbox found under a non-bool column's header.
                UIElement ele = parent.GetDescendant(typeof(CheckBoxUIElement));
                if (ele != null)
                {
                    parent.ChildElements.Remove(ele);
                    ele.Dispose();
                }
            }
        }

        /// <summary>
        /// Works back from the clicked checkbox to its header element, and from there to the
        /// ColumnHeader and rows.
        /// </summary>
        void CheckBoxClick(object sender, UIElementEventArgs e)
        {
            CheckBoxUIElement check = e.Element as CheckBoxUIElement;
            HeaderUIElement header = check.GetAncestor(typeof(HeaderUIElement)) as HeaderUIElement;
            ColumnHeader columnHeader = header.GetContext(typeof(ColumnHeader)) as ColumnHeader;
            // Saving the state in Tag lets the next AfterCreateChildElements restore it when the
            // header is rebuilt.
            columnHeader.Tag = check.CheckState;

            // With no Clicked subscriber and AutoCheck off, the rows are not fetched and nothing
            // further happens.
            if (this.Clicked == null && !this.AutoCheck) return;
            RowsCollection rows = header.GetContext(typeof(RowsCollection)) as RowsCollection;
            GridCheckColumnEventArgs ee = new GridCheckColumnEventArgs(columnHeader, rows, check.CheckState);
            if (this.Clicked != null) this.Clicked(this, ee);
            HandleAutoCheck(columnHeader, rows, check.CheckState);
        }

        /// <summary>
        /// Each row's cell in this column gets true only for Checked. Unchecked and Indeterminate
        /// both write false. A non-bool column is left untouched.
        /// </summary>
        void HandleAutoCheck(ColumnHeader columnHeader, RowsCollection rows, System.Windows.Forms.CheckState checkState)
        {
            if (columnHeader.Column.DataType != typeof(bool)) return;
            foreach (UltraGridRow row in rows)
                row.Cells[columnHeader.Column.Index].Value = (checkState == System.Windows.Forms.CheckState.Checked);
        }
        #endregion
    }

    /// <summary>
    /// Carries the header, the rows it spans, and the checkbox state at the time of the click.
    /// </summary>
    public class GridCheckColumnEventArgs : EventArgs
    {
        public GridCheckColumnEventArgs(ColumnHeader columnHeader, RowsCollection rows, System.Windows.Forms.CheckState checkState)
        {
            this.ColumnHeader = columnHeader;
            this.Rows = rows;
            this.CheckState = checkState;
        }

        public ColumnHeader ColumnHeader { get; set; }
        public RowsCollection Rows { get; set; }
        public System.Windows.Forms.CheckState CheckState { get; set; }
    }
}
