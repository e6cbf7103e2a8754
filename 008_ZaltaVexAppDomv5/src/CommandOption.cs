/*
 * A command with no state of its own. Each constructor passes its arguments straight to the
 * matching Command constructor.
 */
namespace ZaltaVex.AppDom.v5
{
    public class CommandOption : Command
    {
        #region Construction
        public CommandOption() { }
        public CommandOption(string commandId, string name, System.Windows.Forms.Shortcut shortcut, CommonIconIndex icon) : base(commandId, name, shortcut, icon) { }
        public CommandOption(string commandId, string name) : base(commandId, name) { }
        public CommandOption(string commandId) : base(commandId) { }
        #endregion
    }
}
