/*
 * A menu command that holds sub-commands and raises two events carrying a WinForms control.
 * AttachContextMenu raises AttachingContextMenu for a target control. InvokeBeforeShow raises
 * BeforeShow. Its Adding handler rejects every CommandGroup and gives uncategorised children the
 * menu's category. Its Added handler registers each child in DomApplication.Commands.
 * ControlElementEventArgs pairs an element with a control.
 */
using System;

namespace ZaltaVex.AppDom.v5
{
    public class CommandMenu : Command
    {
        #region Events
        public event ControlEventHandler AttachingContextMenu;
        protected virtual void OnAttachingContextMenu(ControlEventArgs e)
        {
            // The null check makes raising the event with no subscribers a no-op.
            if (AttachingContextMenu != null) AttachingContextMenu(this, e);
        }
        public event ControlElementEventHandler BeforeShow;
        protected virtual void OnBeforeShow(ControlElementEventArgs e)
        {
            if (BeforeShow != null) BeforeShow(this, e);
        }

        /// <summary>
        /// Hidden from editor member lists, but public, so code outside the class can raise
        /// BeforeShow for a given control.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void InvokeBeforeShow(System.Windows.Forms.Control control)
        {
            this.OnBeforeShow(new ControlElementEventArgs(this, control));
        }
        #endregion

        CommandCollection _commands;
        bool _canClick;

        #region Construction
        /// <summary>
        /// (ImageOrIndex)0 goes through the implicit conversion from int and builds an icon index
        /// of 0. Since 0 is not -1, its IsSet is true.
        /// </summary>
        public CommandMenu() : this(null, null, System.Windows.Forms.Shortcut.None, (ImageOrIndex)0) { }
        public CommandMenu(string commandId, string name, System.Windows.Forms.Shortcut shortcut, ImageOrIndex icon) : base(commandId, name, shortcut, icon)
        {
            _commands = new CommandCollection(this);
            _commands.Adding += new Elrora.Shared.ListEventHandler<Element>(_commands_Adding);
            _commands.Added += new Elrora.Shared.ListEventHandler<Element>(_commands_Added);
        }
        public CommandMenu(string commandId, string name) : this(commandId, name, System.Windows.Forms.Shortcut.None, (ImageOrIndex)0) { }
        public CommandMenu(string commandId) : this(commandId, null, System.Windows.Forms.Shortcut.None, (ImageOrIndex)0) { }
        #endregion

        #region Properties
        public CommandCollection Commands
        {
            get { return _commands; }
        }

        public bool CanClick
        {
            get { return _canClick; }
            set
            {
                if (_canClick != value)
                {
                    _canClick = value;
                    OnChanged("CanClick");
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does no attaching itself: it wraps the control in ControlEventArgs and leaves the work
        /// to AttachingContextMenu subscribers.
        /// </summary>
        public void AttachContextMenu(System.Windows.Forms.Control targetControl)
        {
            ControlEventArgs e = new ControlEventArgs(this, targetControl);
            OnAttachingContextMenu(e);
        }
        #endregion

        #region Event Handlers
        void _commands_Added(object sender, Elrora.Shared.ListEventArgs<Element> e)
        {
            Command cmd = e.Element as Command;
            if (!DomApplication.Commands.Contains(cmd))
                DomApplication.Commands.Add(cmd);
        }

        void _commands_Adding(object sender, Elrora.Shared.ListEventArgs<Element> e)
        {
            // Stricter than CommandGroup's own rule: a menu refuses any CommandGroup, whatever its
            // parent.
            if (e.Element is CommandGroup)
                throw new AppDomException("E_CannotAddCommandGroup");

            Command cmd = e.Element as Command;
            // As in the gallery, an existing category on the child is kept, and only a null
            // category is replaced.
            if (cmd.CommandCategory == null)
                cmd.CommandCategory = CommandCategory;
        }
        #endregion
    }

    /// <summary>
    /// Event data carrying the element and a control. Control is settable, so a handler can replace
    /// it.
    /// </summary>
    public class ControlElementEventArgs : ElementEventArgs
    {
        System.Windows.Forms.Control _control;

        public ControlElementEventArgs(Element element, System.Windows.Forms.Control control) : base(element)
        {
            _control = control;
        }

        public System.Windows.Forms.Control Control
        {
            get { return _control; }
            set { _control = value; }
        }
    }
}
