using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using CommonHelpers;

namespace WFX
{
    /// <summary>
    /// Runs an operation on the main (UI) thread and waits for it: in place when called there, otherwise
    /// through the application's main form.
    /// </summary>
    public static class Dispatcher
    {
        static Dispatcher()
        {
            WFX_Library.Access();
        }

        /// <summary>
        /// An exception of one of the given types (or derived from one) that the operation throws on the
        /// main thread is caught there and thrown again on the calling thread, with its own stack trace.
        /// Other exceptions come back to the caller as Control.Invoke hands them on.
        /// </summary>
        public static void Synchronize([HOptional] Type[] exceptionTypesForInterception, Action operation)
        {
            HArgChecking.VerifyNotNull(operation);
            if (HProgram.IsInMainThread)
            {
                operation();
                return;
            }

            if (exceptionTypesForInterception != null)
                foreach (Type type in exceptionTypesForInterception)
                    if (type == null || !typeof(Exception).IsAssignableFrom(type)) throw new ArgumentException("Exception types expected.", "exceptionTypesForInterception");

            Exception exception = null;
            Application.MainForm.Invoke((MethodInvoker)delegate
            {
                try
                {
                    operation();
                }
                catch (Exception e) when (exceptionTypesForInterception != null && Array.Exists(exceptionTypesForInterception, type => type.IsInstanceOfType(e)))
                {
                    exception = e;
                }
            });

            if (exception != null) ExceptionDispatchInfo.Capture(exception).Throw();
        }
    }
}
