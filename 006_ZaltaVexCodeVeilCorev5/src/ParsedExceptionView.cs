using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZaltaVex.CodeVeil.Core.v5
{
    /// <summary>A stack line chosen in a ParsedExceptionView, with its best map entry.</summary>
    public class ExceptionSelectedArgs : EventArgs
    {
        public ExceptionSelectedArgs(ParsedStackLine line)
        {
            Line = line;
        }

        public ParsedStackLine Line { get; }

        /// <summary>The map entry the line was translated through; null when untranslated.</summary>
        public ObfuscationMapEntry Match
        {
            get { return Line == null ? null : Line.BestTranslation; }
        }
    }

    public delegate void ExceptionSelectedEventHandler(object sender, ExceptionSelectedArgs e);

    /// <summary>
    /// Shows a parsed exception: each message (outermost first) and its translated stack lines,
    /// one per row. Selecting or double-clicking a stack line raises LineSelected or
    /// LineDoubleClick.
    /// </summary>
    public class ParsedExceptionView : ScrollableControl
    {
        private readonly ListBox _lines = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false, HorizontalScrollbar = true };
        private ParsedException _exception;

        public ParsedExceptionView()
        {
            Controls.Add(_lines);
            _lines.SelectedIndexChanged += (s, e) => OnLineSelected(new ExceptionSelectedArgs(_lines.SelectedItem as ParsedStackLine));
            _lines.DoubleClick += (s, e) =>
            {
                if (_lines.SelectedItem is ParsedStackLine line)
                    OnLineDoubleClick(new ExceptionSelectedArgs(line));
            };
        }

        public event ExceptionSelectedEventHandler LineSelected;
        public event ExceptionSelectedEventHandler LineDoubleClick;

        protected virtual void OnLineSelected(ExceptionSelectedArgs e)
        {
            LineSelected?.Invoke(this, e);
        }

        protected virtual void OnLineDoubleClick(ExceptionSelectedArgs e)
        {
            LineDoubleClick?.Invoke(this, e);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParsedException ParsedException
        {
            get { return _exception; }
            set
            {
                _exception = value;
                _lines.BeginUpdate();
                _lines.Items.Clear();
                for (ParsedException ex = value; ex != null; ex = ex.InnerException)
                {
                    _lines.Items.Add(ex.TranslatedMessage);
                    foreach (ParsedStackLine line in ex.Stack)
                        _lines.Items.Add(line);
                }
                _lines.EndUpdate();
            }
        }

        /// <summary>The same as ParsedException.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParsedException Exception
        {
            get { return ParsedException; }
            set { ParsedException = value; }
        }

        /// <summary>The rows shown: messages and "at" lines, as text.</summary>
        public string[] Lines
        {
            get
            {
                string[] result = new string[_lines.Items.Count];
                for (int i = 0; i < result.Length; i++)
                    result[i] = _lines.Items[i] is ParsedStackLine line ? "   at " + line.TranslatedText : _lines.Items[i].ToString();
                return result;
            }
        }
    }
}
