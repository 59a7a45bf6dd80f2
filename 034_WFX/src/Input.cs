using System;
using CommonHelpers;

namespace WFX
{
    /// <summary>
    /// Tells input messages (keyboard and mouse) from the others, for the filter that swallows input while
    /// the application is blocked for input.
    /// </summary>
    public static class Input
    {
        static Input()
        {
            WFX_Library.Access();
        }

        /// <summary>
        /// True for the keyboard messages (WM_KEYFIRST..WM_KEYLAST) and the client-area mouse messages
        /// (WM_MOUSEFIRST..WM_MOUSELAST), both ranges with their ends.
        /// </summary>
        [CLSCompliant(false)]
        public static bool IsInputMessage(uint message)
        {
            return (message >= Win32.WM_KEYFIRST && message <= Win32.WM_KEYLAST) ||
                   (message >= Win32.WM_MOUSEFIRST && message <= Win32.WM_MOUSELAST);
        }
    }
}
