/*
 * A list command whose choices are a StringCollection of strings. SelectedValue must be one of
 * those strings. EmptyName holds a placeholder label, "[Empty]" by default. Any change event from
 * the Values list is forwarded as OnChanged("Values"), so listeners see edits to the list the same
 * way they see property changes. StringCollection is simply an event-raising list of strings with
 * no extra members.
 */
using System;

namespace ZaltaVex.AppDom.v5
{
    public class CommandList : Command
    {
        #region Members
        StringCollection _values = new StringCollection();
        string _emptyName = "[Empty]";
        string _selectedValue;
        bool _showSelection;
        #endregion

        #region Construction
        public CommandList() : this((string)null, (string)null, System.Windows.Forms.Shortcut.None, (CommonIconIndex)0) { }
        public CommandList(string commandId, string name, System.Windows.Forms.Shortcut shortcut, CommonIconIndex icon) : base(commandId, name, shortcut, icon)
        {
            // Subscribing here forwards list edits into the command's own change notification.
            // Shorter overloads chain to this constructor, so every instance is wired.
            _values.Changed += new Elrora.Shared.ListEventHandler<string>(_values_Changed);
        }
         
        public CommandList(string commandId, string name) : this(commandId, name, System.Windows.Forms.Shortcut.None, (CommonIconIndex)0) { }
        public CommandList(string commandId) : this(commandId, (string)null, System.Windows.Forms.Shortcut.None, (CommonIconIndex)0) { }
        #endregion

        #region Properties
        public string EmptyName
        {
            get { return _emptyName; }
            set
            {
                if (_emptyName != value)
                {
                    _emptyName = value;
                    OnChanged("EmptyName");
                }
            }
        }

        public StringCollection Values
        {
            get { return _values; }
        }

        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                // The membership test runs before the equality check. Assigning null or any string
                // not in Values throws, even when it equals the current selection.
                if (!_values.Contains(value))
                    throw new AppDomException("E_ListDoesNotContainValue");

                // Example: with Values holding "A" and "B", setting "B" stores it and raises
                // OnChanged once; setting "B" again passes the Contains check but raises nothing.
                if (_selectedValue != value)
                {
                    _selectedValue = value;
                    OnChanged("SelectedValue");
                }
            }
        }

        public bool ShowSelection
        {
            get { return _showSelection; }
            set
            {
                if (_showSelection != value)
                {
                    _showSelection = value;
                    OnChanged("ShowSelection");
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Covers every Changed event the list raises, without looking at which element was
        /// affected.
        /// </summary>
        void _values_Changed(object sender, Elrora.Shared.ListEventArgs<string> e)
        {
            OnChanged("Values");
        }
        #endregion
    }

    /// <summary>
    /// Adds no members; it gives WithEventsList&lt;string&gt; a named type for the Values property.
    /// </summary>
    public class StringCollection : Elrora.Shared.WithEventsList<string>
    {
    }
}
