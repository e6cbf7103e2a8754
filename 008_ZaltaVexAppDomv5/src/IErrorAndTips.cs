/*
 * Contract for showing an error on a control, hiding the error notice, and setting a tip on a
 * control.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
    public interface IErrorAndTips
    {
        void ShowError(Control control, object error);
        void HideErrorNotice();
        void SetTip(Control control, string tip);
    }
}
