using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elrora.Shared.IE;

namespace Elrora.Shared
{
    /// <summary>
    /// A small browser: it loads a page (custom schemes through their registered ICustomProtocol,
    /// others through WebRequest), shows its text, keeps back/forward history and reports title,
    /// status, progress and command states. HTML is shown as plain text, since Mono has no
    /// browser engine to host.
    /// </summary>
    public class SmallIe : UserControl
    {
        public enum IeToolbarCommand
        {
            Back,
            Forward,
        }

        public delegate void TextChangedHandler(object sender, string text);
        public delegate void ProgressHandler(object sender, int progress, int max);
        public delegate void CommandStateHandler(object sender, IeToolbarCommand command, bool enabled);

        private readonly TextBox _view = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };
        private readonly List<string> _history = new List<string>();
        private int _position = -1;

        public SmallIe()
        {
            Controls.Add(_view);
        }

        public event TextChangedHandler TitleChanged;
        public event TextChangedHandler StatusTextChanged;
        public event ProgressHandler ProgressChanged;
        public event CommandStateHandler CommandStateChanged;
        public event EventHandler DownloadBegin;
        public event EventHandler DownloadComplete;

        public string LocationUrl
        {
            get { return _position < 0 ? null : _history[_position]; }
        }

        /// <summary>The text of the page shown.</summary>
        public string DocumentText
        {
            get { return _view.Text; }
        }

        public static void RegisterCustomProtocol(string scheme, ICustomProtocol protocol)
        {
            CustomProtocols.Register(scheme, protocol);
        }

        public void Navigate(string url)
        {
            _history.RemoveRange(_position + 1, _history.Count - _position - 1);
            _history.Add(url);
            _position = _history.Count - 1;
            Load();
        }

        public void GoBack()
        {
            if (_position > 0)
            {
                _position--;
                Load();
            }
        }

        public void GoForward()
        {
            if (_position < _history.Count - 1)
            {
                _position++;
                Load();
            }
        }

        public void RefreshBrowser()
        {
            if (_position >= 0)
                Load();
        }

        public void Stop()
        {
            StatusTextChanged?.Invoke(this, "");
        }

        private void Load()
        {
            string url = LocationUrl;
            DownloadBegin?.Invoke(this, EventArgs.Empty);
            ProgressChanged?.Invoke(this, 0, 100);
            StatusTextChanged?.Invoke(this, "Opening " + url);
            string text;
            try
            {
                text = Read(url);
            }
            catch (Exception ex)
            {
                text = ex.Message;
            }
            Match title = Regex.Match(text, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            _view.Text = Regex.Replace(Regex.Replace(text, "<[^>]+>", " "), "[ \t]+", " ").Trim();
            TitleChanged?.Invoke(this, title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value.Trim()) : url);
            ProgressChanged?.Invoke(this, 100, 100);
            StatusTextChanged?.Invoke(this, "Done");
            DownloadComplete?.Invoke(this, EventArgs.Empty);
            CommandStateChanged?.Invoke(this, IeToolbarCommand.Back, _position > 0);
            CommandStateChanged?.Invoke(this, IeToolbarCommand.Forward, _position < _history.Count - 1);
        }

        private static string Read(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                uri = new Uri(Path.GetFullPath(url));
            ICustomProtocol protocol = CustomProtocols.Find(uri);
            Stream stream = protocol != null ? protocol.GetResourceStream(uri) : WebRequest.Create(uri).GetResponse().GetResponseStream();
            if (stream == null)
                return "The page " + url + " could not be found.";
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
