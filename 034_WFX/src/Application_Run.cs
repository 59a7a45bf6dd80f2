using System;
using System.ComponentModel;
using System.Windows.Forms;
using CommonHelpers;
using System.Threading;

namespace WFX
{
    partial class Application
    {

        #region Methods.

        /// <summary>
        /// Processes all open forms with the specified callback.
        /// </summary>
        [HMainThreadOnly]
        public static void ProcessOpenForms(Action<System.Windows.Forms.Form> callback)
        {
            HArgChecking.VerifyNotNull(callback);
            HProgram.VerifyInMainThread();

            // Iterates a copy of the collection, so a callback may open or close forms.
            System.Windows.Forms.Form[] openForms = new System.Windows.Forms.Form[System.Windows.Forms.Application.OpenForms.Count];
            ((System.Collections.ICollection)System.Windows.Forms.Application.OpenForms).CopyTo(openForms, 0);
            foreach (System.Windows.Forms.Form form in openForms)
                callback(form);
        }
        
        /// <summary>
        /// Installs the application's message filter and begins running a standard message loop 
        /// on the current thread with the specified context.
        /// </summary>
        [HMainThreadOnly]
        public static void Run(ApplicationContext context)
        {
            PrepareToRun();
            System.Windows.Forms.Application.Run(context);
        }


        /// <summary>
        /// Installs the application's message filter and begins running a standard message loop 
        /// on the current thread, making the specified form visible.
        /// </summary>
        [HMainThreadOnly]
        public static void Run(System.Windows.Forms.Form mainForm)
        {
            PrepareToRun();
            System.Windows.Forms.Application.Run(mainForm);
        }


        /// <summary>
        /// Marks the application as closing, informs all message loops that they should exit 
        /// and then closes all the application's windows.
        /// </summary>
        [HMainThreadOnly]
        public static void Exit()
        {
            IsClosing = true;
            System.Windows.Forms.Application.Exit();
        }


        /// <summary>
        /// Marks the application as closing, informs all message loops that they should exit 
        /// and then closes all the application's windows. The <b>Cancel</b> property of 
        /// the parameter indicates if any form cancelled the exit.
        /// </summary>
        [HMainThreadOnly]
        public static void Exit(CancelEventArgs e)
        {
            IsClosing = true;
            System.Windows.Forms.Application.Exit(e);
        }


        /// <summary>
        /// Marks the application as closing, informs the message loop of the calling thread to exit 
        /// and closes all the windows operating on the thread.
        /// </summary>
        [HMainThreadOnly]
        public static void ExitThread()
        {
            IsClosing = true;
            System.Windows.Forms.Application.ExitThread();
        }


        /// <summary>
        /// Uses a default polling interval of 100 milliseconds.
        /// </summary>
        [HMainThreadOnly]
        public static void ProcessMessageQueueWithoutUIAccessAndCloseWhile(HWhileCallback whileCallback)
        {
            ProcessMessageQueueWithoutUIAccessAndCloseWhile(100, whileCallback);
        }


        /// <summary>
        /// Pumps pending messages until the callback returns false, sleeping between passes to
        /// avoid a busy spin.
        /// </summary>
        [HMainThreadOnly]
        public static void ProcessMessageQueueWithoutUIAccessAndCloseWhile(int pollingInterval, HWhileCallback whileCallback)
        {
            // Zero is accepted and only yields the time slice between passes; negative values
            // throw.
            if (pollingInterval < 0) throw new ArgumentOutOfRangeException(); // 0 allowed.
            HArgChecking.VerifyNotNull(whileCallback);

            while (whileCallback())
            {
                MessageHelpers.ProcessMessageQueueWithoutUIAccessAndClose();
                Thread.Sleep(pollingInterval);
            }

            // One final pass handles messages that came in after the last check of the callback.
            MessageHelpers.ProcessMessageQueueWithoutUIAccessAndClose(); // process whatever's left.
        }


        /// <exclude></exclude>
        [HMainThreadOnly]
        private static void PrepareToRun()
        {
            // Removing first keeps the filter from being added twice when Run is called more than
            // once.
            HProgram.VerifyInMainThread();
            System.Windows.Forms.Application.RemoveMessageFilter(_AppMessageFilter_);
            System.Windows.Forms.Application.AddMessageFilter(_AppMessageFilter_);
            // Cleared here so a new loop started after an earlier Exit does not still report
            // closing.
            IsClosing = false;
        }

        #endregion Methods.
    }
}
