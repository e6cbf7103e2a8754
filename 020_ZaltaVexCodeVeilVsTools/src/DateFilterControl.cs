/*
 * Lets the user pick an optional date range: the checkbox turns filtering on and enables the From
 * and To pickers, and the properties read or write those controls directly.
 */
using System;
using System.Windows.Forms;

namespace ZaltaVex.CodeVeil.VsTools
{
    public partial class DateFilterControl : UserControl
    {
        public DateFilterControl()
        {
            InitializeComponent();
        }

        public DateTime FromDate
        {
            get { return _fromDatePicker.Value; }
            set { _fromDatePicker.Value = value; }
        }

        public DateTime ToDate
        {
            get { return _toDatePicker.Value; }
            set { _toDatePicker.Value = value; }
        }

        public bool ShouldFilter
        {
            get { return _filterByDateOption.Checked; }
            set { _filterByDateOption.Checked = value; }
        }

        private void _filterByDateOption_CheckedChanged(object sender, EventArgs e)
        {
            // The group starts disabled, so this keeps it in step with the checkbox, including
            // when ShouldFilter is set in code.
            _group.Enabled = _filterByDateOption.Checked;
        }
    }
}
