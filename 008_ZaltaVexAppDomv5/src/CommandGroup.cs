/*
 * Groups child commands under one command and can carry a WinForms Control that represents it. Its
 * Adding handler refuses a CommandGroup whose Parent is already a CommandGroup. Its Added handler
 * registers each child in DomApplication.Commands if it is not there yet. Control raises
 * OnChanged("Control") only on a real change.
 */
using System;

namespace ZaltaVex.AppDom.v5
{
    public class CommandGroup : Command
    {
        #region Members
        CommandCollection _commands;
        System.Windows.Forms.Control _control;
        #endregion

        #region Construction
        public CommandGroup() : this((string)null, (string)null, System.Windows.Forms.Shortcut.None, (CommonIconIndex)0) { }
        public CommandGroup(string commandId, string name, System.Windows.Forms.Shortcut shortcut, CommonIconIndex icon)
            : base(commandId, name, shortcut, icon)
        {
            // Constructor overloads with fewer arguments chain here, so every instance gets the
            // collection and both handlers.
            _commands = new CommandCollection(this);

            _commands.Added += new Elrora.Shared.ListEventHandler<Element>(_commands_Added);
            _commands.Adding += new Elrora.Shared.ListEventHandler<Element>(_commands_Adding);
        }

        public CommandGroup(string commandId, string name) : this(commandId, name, System.Windows.Forms.Shortcut.None, (CommonIconIndex)0) { }
        public CommandGroup(string commandId) : this(commandId, (string)null, System.Windows.Forms.Shortcut.None, (CommonIconIndex)0) { }
        #endregion

        #region Properties
        public CommandCollection Commands
        {
            get { return _commands; }
        }

        public System.Windows.Forms.Control Control
        {
            get { return _control; }
            set
            {
                if (_control != value)
                {
                    _control = value;
                    OnChanged("Control");
                }
            }
        }
        #endregion

        #region Event Handlers
        void _commands_Adding(object sender, Elrora.Shared.ListEventArgs<Element> e)
        {
            // The throw needs both conditions to hold. A group whose Parent is not a CommandGroup,
            // or any non-group command, passes through.
            if (e.Element is CommandGroup && e.Element.Parent is CommandGroup)
                throw new AppDomException("E_CannotAddCommandGroup");
        }

        void _commands_Added(object sender, Elrora.Shared.ListEventArgs<Element> e)
        {
            Command cmd = e.Element as Command;
            // Adding a command that DomApplication.Commands already contains leaves that list
            // unchanged.
            if (!DomApplication.Commands.Contains(cmd))
                DomApplication.Commands.Add(cmd);
        }
        #endregion
    }
}
