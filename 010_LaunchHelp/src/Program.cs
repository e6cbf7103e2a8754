/*
 * Opens a fixed documentation address, waits ten seconds and exits with code 0, or shows any
 * exception in a message box and exits with 1.
 */
using System;
using System.Threading;
using Elrora.Shared;

namespace Launch_Help
{
    public class Program
    {
        public int Go()
        {
            try
            {
                const string linkUrl =  "http://goto.docs.example/documentation";

                Toolbox.OpenUrl(linkUrl, true);
                Thread.Sleep(10000);

                return 0;
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowException(ex);

                return 1;
            }
        }

        /// <summary>
        /// STAThread gives Main a single-threaded apartment, which Windows UI calls such as message
        /// boxes expect.
        /// </summary>
        [STAThread]
        static int Main()
        {
            return new Program().Go();
        }
    }
}
