/*
 * Routes tips and errors from a control to the nearest IErrorAndTips found by walking up its
 * parents. Tips are dropped when no container exists, while errors fall back to a message box;
 * ResolveErrorMessage turns the error object into display text for that fallback.
 */
using System;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
    public static class ErrorAndTipsExtensions
    {
        public static IErrorAndTips FindErrorContainer(this Control control)
        {
            // The walk starts at the control itself, so a control that implements the interface
            // handles its own tips and errors.
            for (Control current = control; current != null; current = current.Parent)
            {
                IErrorAndTips container = current as IErrorAndTips;
                if (container != null) return container;
            }

            return null;
        }

        public static void SetTip(this Control control, string tip)
        {
            IErrorAndTips container = FindErrorContainer(control);
            if (container == null) return;

            container.SetTip(control, tip);
        }

        public static void ShowErrorOnContainer(this Control control, object error)
        {
            Exception exception;
            string message = ResolveErrorMessage(error, out exception);

            IErrorAndTips container = FindErrorContainer(control);
            if (container == null)
            {
                // Without a container, a null error means nothing to show, so no box appears.
                if (error == null) return;

                if (exception != null)
                    Elrora.Shared.MessageBoxEx.ShowException(control, exception);
                else
                    Elrora.Shared.MessageBoxEx.Show(control, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            container.ShowError(control, error);
        }

        public static string ResolveErrorMessage(object error, out Exception errorException)
        {
            string message = error as string;
            errorException = error as Exception;
            // A string is used as is, an exception gives its Message, any other object its
            // ToString, and null stays null.
            if (message == null && error != null)
                message = (errorException == null) ? error.ToString() : errorException.Message;

            return message;
        }
    }
}
