/*
 * A command that carries a WinForms Control, created with no shortcut and the default icon index.
 * All constructors funnel into the three-argument one, and the control can be replaced later
 * through Control.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
	public class CommandControl : Command
	{
		public CommandControl() : this(null, null, null) { }

		private Control _control;

		public CommandControl(string commandId, string name, Control control)
			: base(commandId, name, Shortcut.None, default(CommonIconIndex))
		{
			_control = control;
		}

		public CommandControl(string commandId, string name)
			: this(commandId, name, null)
		{
		}

		public CommandControl(string commandId)
			: this(commandId, null, null)
		{
		}

		public Control Control
		{
			get
			{
				return _control;
			}
			set
			{
				_control = value;
			}
		}
	}
}
