using System;
using System.Windows.Forms;
using CommonHelpers;

namespace WFX
{
    /// <summary>
    /// Pumps the calling thread's message queue while the thread waits, keeping the windows painted and
    /// timers running but dropping what would reach the user interface: input and close requests.
    /// </summary>
    internal static class MessageHelpers
    {
        /// <summary>
        /// PeekMessage flag: the message is taken out of the queue.
        /// </summary>
        private const uint PM_REMOVE = 0x0001;

        /// <summary>
        /// Takes every message now in the queue out of it and dispatches all but the input messages and
        /// WM_CLOSE, which are thrown away (not held back for later).
        /// </summary>
        [HMainThreadOnly]
        public static void ProcessMessageQueueWithoutUIAccessAndClose()
        {
            HProgram.VerifyInMainThread();

            Message message;
            while (Win32.PeekMessage(out message, IntPtr.Zero, 0, 0, PM_REMOVE))
            {
                uint code = checked((uint)message.Msg);
                if (Input.IsInputMessage(code) || code == Win32.WM_CLOSE) continue;

                Win32.TranslateMessage(ref message);
                Win32.DispatchMessage(ref message);
            }
        }
    }
}
