/*
 * A label command holding a text and a width. A change to Width raises OnChanged("Width"). Each
 * constructor passes its arguments straight to the matching Command base constructor.
 */
namespace ZaltaVex.AppDom.v5
{
    public class CommandLabel : Command
    {

        #region Members
        string _text;
        int _width;
        #endregion

        #region Construction
        public CommandLabel() { }
        public CommandLabel(string commandId, string name, System.Windows.Forms.Shortcut shortcut, CommonIconIndex icon) : base(commandId, name, shortcut, icon) { }
        public CommandLabel(string commandId, string name) : base(commandId, name) { }
        public CommandLabel(string commandId) : base(commandId) { }
        #endregion

        #region Properties
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnChanged("Width");
                }
            }
        }
        #endregion
    }
}
