/*
 * A text-box command holding text and a width. Text raises OnChanged("Text") when it changes. The
 * TextCommitted event is raised through a public virtual method, so outside code and subclasses
 * can fire it.
 */
namespace ZaltaVex.AppDom.v5
{
    public class CommandTextBox : Command
    {
        #region Members
        string _text;
        int _width;
        #endregion

        #region Construction
        public CommandTextBox() { }
        public CommandTextBox(string commandId, string name, System.Windows.Forms.Shortcut shortcut, CommonIconIndex icon) : base(commandId, name, shortcut, icon) { }
        public CommandTextBox(string commandId, string name) : base(commandId, name) { }
        public CommandTextBox(string commandId) : base(commandId) { }
        #endregion

        #region Properties
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    OnChanged("Text");
                }
            }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        #endregion

        #region Events
        public event TargetElementEventHandler TextCommitted;
        /// <summary>
        /// Public, so the code that hosts the box can report a commit. Does nothing when
        /// TextCommitted has no subscribers.
        /// </summary>
        public virtual void OnTextCommitted(TargetElementEventArgs e)
        {
            if (TextCommitted != null) TextCommitted(this, e);
        }
        #endregion
    }
}
