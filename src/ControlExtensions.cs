using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Extensions that make it safe to marshal work back to the UI thread from background
    /// threads.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs <paramref name="action"/> on the control's UI thread.
        /// <para>
        /// If the control has no handle (never shown, or already disposed) this is a no-op.
        /// If the calling thread already owns the control, the action runs immediately;
        /// otherwise it is marshaled and blocks until it completes.
        /// </para>
        /// </summary>
        public static void SafeInvoke(this Control control, Action action)
        {
            // Checking for a handle first stops Invoke from throwing during form construction or
            // after disposal. A control disposed between this check and the call can still throw.
            if (control == null || control.IsDisposed || !control.IsHandleCreated)
                return;

            // Invoke blocks the caller, so calling it from a thread the UI thread is waiting on
            // would deadlock.
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>
        /// Schedules <paramref name="action"/> to run on the control's UI thread without
        /// waiting for it to complete. No-op when the handle does not exist.
        /// </summary>
        public static void SafeBeginInvoke(this Control control, Action action)
        {
            if (control == null || control.IsDisposed || !control.IsHandleCreated)
                return;

            // Any exception thrown by action surfaces on the UI thread, not to this caller.
            control.BeginInvoke(action);
        }
    }
}
