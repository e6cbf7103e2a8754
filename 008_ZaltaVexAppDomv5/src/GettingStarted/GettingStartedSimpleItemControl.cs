/*
 * Shows one feed item as a clickable title over a description, and clicking the title opens the
 * item's address. The text is copied from the item each time the control gets a parent, and focus
 * changes switch the background between the window color and a ribbon-tab shade.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Elrora.Shared;
using System.Windows.Forms.Design;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;

namespace ZaltaVex.AppDom.v5.GettingStarted
{
    public partial class GettingStartedSimpleItemControl : UserControl
    {
        private readonly FeedItem _item;

        public GettingStartedSimpleItemControl()
        {
            InitializeComponent();
        }

        public GettingStartedSimpleItemControl(FeedItem item)
            :this ()
        {
            if (item == null)
                throw new ArgumentNullException("item");

            _item = item;
            // TabStop lets the control take focus, which drives the OnEnter and OnLeave
            // highlighting.
            TabStop = true;
            _titleLink.Click += (o, e) => Elrora.Shared.Toolbox.OpenUrl(_item.Address.ToString(), true);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (Parent != null)
                this.InitializeFromItem();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            BackColor = System.Drawing.SystemColors.Window;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // Uses the dark gradient color under the Blue Office 2010 scheme and the light one
            // under any other scheme.
            BackColor = Infragistics.Win.Office2010ColorTable.ColorScheme == Infragistics.Win.Office2010ColorScheme.Blue ? Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark : Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
        }

        private void InitializeFromItem()
        { 
            this._titleLink.Text = _item.Title;
            this._descriptionLabel.Text = _item.Description;
        }

        private void _control_Clicked(object sender, EventArgs e)
        {
            // Clicking the description focuses the whole control, which triggers the highlight.
            this.Focus();
        }
    }
}
