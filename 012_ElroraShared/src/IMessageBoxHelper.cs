/*
 * Declares hooks that provide help for MessageBoxEx dialogs and attach message-box events to
 * controls.
 */
using System.Windows.Forms;

namespace Elrora.Shared
{
    public interface IMessageBoxHelper
    {
        void HelpRequested(MessageBoxEx messageBoxEx);
        bool CanProvideHelpForMessageBox(MessageBoxEx messageBoxEx);
        void AttachMessageBoxEvents(Control[] controls);

    }


}
