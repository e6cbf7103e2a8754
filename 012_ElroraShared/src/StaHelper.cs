/*
 * Runs a subclass's Work on a new background thread set to the single-threaded apartment, retrying
 * failures with a growing pause. GoAndWait blocks on an event that the worker sets however it
 * ends. Create wraps a delegate so that it runs as Work.
 */
using System.Threading;
using System.Windows.Forms;

namespace Elrora.Shared {
    public abstract class StaHelper {
        protected StaHelper() {
            Retries = 3;
        }

        private bool _dontRetryWorkOnFailed;
        public bool DontRetryWorkOnFailed {
            get { return _dontRetryWorkOnFailed; }
            set { _dontRetryWorkOnFailed = value; }
        }
        public int Retries { get; set; }

        // Implementers should override this method
        protected abstract void Work();

        // Start the method. This returns immediately and does not wait for the method to finish
        public void Go() {
            Thread t = new Thread(DoWork);
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Name = ToString();
            t.Start();
        }

        private readonly ManualResetEvent _complete = new ManualResetEvent(false);
        // Start the method and block until the function completes
        // At that point, the GoAndWait method will return.
        public void GoAndWait() {
            Go();
            _complete.WaitOne();
        }

        #region Implementation
        /// <summary>
        /// With Retries at 3, Work runs up to three times, sleeping 0, 1 and then 2 seconds after
        /// each failure, the last one included. After the final failure the exception is dropped.
        /// Work runs at least once even when Retries is 0 or less.
        /// </summary>
        private void DoWork() {
            int i = 0;
            try {
                do {
                    try {
                        Work();
                        return;
                    } catch {
                        // The exception then leaves the worker thread unhandled, but the finally
                        // block still releases GoAndWait.
                        if (_dontRetryWorkOnFailed)
                            throw;

                        Thread.Sleep(i * 1000);
                    }
                    i++;
                } while (i < this.Retries);
            } finally {
                _complete.Set();
            }
        }
        #endregion

        #region Anonymous
        public static StaHelper Create(MethodInvoker method) {
            return new AnonymousStaHelper(method);
        }

        class AnonymousStaHelper : StaHelper {
            private readonly MethodInvoker _action;
            public AnonymousStaHelper(MethodInvoker action) {
                _action = action;
            }

            protected override void Work() {
                _action();
            }
        }
        #endregion
    }
}
