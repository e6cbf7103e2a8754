/*
 * Hosts a SmallIe browser under a toolbar with Back, Forward, Refresh, Stop, Address and Progress
 * tools, and keeps both in step. Browser events flow out: title and status text go to the owning
 * Document, while download, command-state and progress events set the visibility, enablement and
 * values of the tools. Toolbar clicks flow in and are turned into browser navigation calls. The
 * toolbar is built by InitializeComponent, so it exists before the browser is created and
 * subscribed in the Document constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
    public partial class WebBrowserEditorControl : UserControl
    {

        #region Fields (2) 

        /// <summary>
        /// Owning document; it receives the page title as its Name and status text through
        /// OnStatusChanged.
        /// </summary>
        private readonly Document _document;

        /// <summary>
        /// Stays null when the parameterless constructor is used, which makes Navigate return
        /// without doing anything.
        /// </summary>
        private readonly SmallIe _browser;

        #endregion Fields 

        #region Constructors (2) 

        public WebBrowserEditorControl()
        {
            // The tools must exist before their images are set by key.
            InitializeComponent();
            _toolbars.Tools["Back"].SharedProps.AppearancesSmall.Appearance.Image = Icons.GetIconAt(CommonIconIndex.Back);
            _toolbars.Tools["Forward"].SharedProps.AppearancesSmall.Appearance.Image = Icons.GetIconAt(CommonIconIndex.Forward);
            _toolbars.Tools["Stop"].SharedProps.AppearancesSmall.Appearance.Image = Icons.GetIconAt(CommonIconIndex.Stop);
            _toolbars.Tools["Refresh"].SharedProps.AppearancesSmall.Appearance.Image = Icons.GetIconAt(CommonIconIndex.Refresh);
        }

        public WebBrowserEditorControl(Document document)
            : this()
        {
            _document = document;
            _browser = new SmallIe { Dock = DockStyle.Fill };
            Controls.Add(_browser);
            _browser.TitleChanged += (o, t) => _document.Name = t;
            _browser.StatusTextChanged += (o, t) => _document.OnStatusChanged(new StringEventArgs(t));
            _browser.ProgressChanged += _browser_ProgressChanged;
            _browser.CommandStateChanged += _browser_CommandStateChanged;
            _browser.DownloadBegin += _browser_DownloadBegin;
            _browser.DownloadComplete += _browser_DownloadComplete;
        }

        #endregion Constructors 

        #region Methods (6) 

        private void _browser_DownloadComplete(object sender, EventArgs e)
        {
            // Once a download finishes, Refresh takes Stop's place; DownloadBegin does the
            // reverse.
            _toolbars.Tools["Refresh"].SharedProps.Visible = true;
            _toolbars.Tools["Stop"].SharedProps.Visible = false;
        }

        private void _browser_DownloadBegin(object sender, EventArgs e)
        {
            _toolbars.Tools["Refresh"].SharedProps.Visible = false;
            _toolbars.Tools["Stop"].SharedProps.Visible = true;
            var address = _toolbars.Tools["Address"] as TextBoxTool;
            // The address box is filled only when a download begins, not while the user types in
            // it.
            address.Text = _browser.LocationUrl;
        }

        private void _browser_CommandStateChanged(object sender, SmallIe.IeToolbarCommand command, bool enabled)
        {
            // Only Back and Forward are mapped to tools; any other command is ignored.
            switch (command)
            {
                case SmallIe.IeToolbarCommand.Back:
                    _toolbars.Tools["Back"].SharedProps.Enabled = enabled;
                    break;
                case SmallIe.IeToolbarCommand.Forward:
                    _toolbars.Tools["Forward"].SharedProps.Enabled = enabled;
                    break;
            }
        }

        public void Navigate(string path)
        {
            if (_browser == null)
            {
                return;
            }

            _browser.Navigate(path);
        }

        private void _browser_ProgressChanged(object sender, int progress, int max)
        {
            var progressBar = _toolbars.Tools["Progress"] as ProgressBarTool;
            // The bar stays hidden when there is no range, when loading is complete, or near the
            // start. For example, 3 of 100 hides it, 50 of 100 shows it at half, and 100 of 100
            // hides it again.
            if (max == 0 || progress == max || progress < 5)
            {
                progressBar.SharedProps.Visible = false;
                return;
            }
            progressBar.SharedProps.Visible = true;
            progressBar.Maximum = max;
            progressBar.Value = progress;
        }

        private void _toolbars_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Keys match the tool names set in InitializeComponent; clicks on Address or Progress
            // match no case and do nothing.
            switch (e.Tool.Key)
            {
                case "Back":
                    _browser.GoBack();
                    break;
                case "Forward":
                    _browser.GoForward();
                    break;
                case "Stop":
                    _browser.Stop();
                    break;
                case "Refresh":
                    _browser.RefreshBrowser();
                    break;
            }
        }

        #endregion Methods 

     }
}
