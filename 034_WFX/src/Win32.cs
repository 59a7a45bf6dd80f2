using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WFX
{
    /// <summary>
    /// A class that publishes some relevant Windows APIs.
    /// </summary>
    internal static class Win32
    {
        #region Constants

        /// <summary>
        /// Holds the standard windows identifier for the close command.
        /// </summary>
        // ReSharper disable InconsistentNaming
        public const uint SC_CLOSE = 0xF060;

        /// <summary>
        /// Flag used to identify the menu option by its command identifier.
        /// </summary>
        public const uint MF_BYCOMMAND = 0x00000000;

        /// <summary>
        /// Flag used to enable the menu option.
        /// </summary>
        public const uint MF_ENABLED = 0x00000000;

        /// <summary>
        /// Flag used to gray-out the menu option.
        /// </summary>
        public const uint MF_GRAYED = 0x00000001;

        /// <summary>
        /// Flag used to close a window.
        /// </summary>
        public const uint WM_CLOSE = 0x0010;

        /// <summary>
        /// The first windows message for keys.
        /// </summary>
        public const uint WM_KEYFIRST = 0x0100;

        /// <summary>
        /// The last windows message for keys.
        /// </summary>
        public const uint WM_KEYLAST = 0x0108;

        /// <summary>
        /// The first windows message for mouse actions.
        /// </summary>
        public const uint WM_MOUSEFIRST = 0x0200;

        /// <summary>
        /// The last windows message for mouse actions.
        /// </summary>
        public const uint WM_MOUSELAST = 0x020E;

        /// <summary>
        /// Flag identifying the left mouse button down event.
        /// </summary>
        public const uint WM_LBUTTONDOWN = 0x0201;
        #endregion

        #region P/Invokes

        /// <summary>
        /// Gets the windows system menu handle.
        /// </summary>
        /// <param name="hWnd">The window handle whose system menu is requested.</param>
        /// <param name="bRevert">False to get the windows system menu, true to reset it.</param>
        /// <returns>Returns a handle to the window's system menu.</returns>
        [DllImport("User32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bRevert);

        /// <summary>
        /// Enables or disables menu items.
        /// </summary>
        /// <param name="hMenu">Handle to the menu to modify.</param>
        /// <param name="uIDEnableItem">Menu item ID.</param>
        /// <param name="uEnable">Enabled/disabled flag bitwise set by MF_BYCOMMAND, MF_ENABLED and MF_GRAYED.</param>
        /// <returns>Returns a uint that may not be meaningful.</returns>
        [DllImport("User32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern uint EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        /// <summary>
        /// Releases capture of a window.
        /// </summary>
        [DllImport("User32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Gets the windows message from the windows message queue. 
        /// </summary>
        /// <param name="message">A message structure.</param>
        /// <param name="hWnd">A window handle (may be zero).</param>
        /// <param name="wMsgFilterMin">Minimum range.</param>
        /// <param name="wMsgFilterMax">Maximum range.</param>
        /// <returns>Less than zero for error, zero if the message was a WM_QUIT message, otherwise a non-zero value.</returns>
        public static int GetMessage(out Message message, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax)
        {
            MSG msg;
            int result = GetMessageNative(out msg, hWnd, wMsgFilterMin, wMsgFilterMax);
            message = Message.Create(msg.hwnd, (int)msg.message, msg.wParam, msg.lParam);
            return result;
        }

        [DllImport("User32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetMessage")]
        private static extern int GetMessageNative(out MSG message, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

        /// <summary>
        /// Peeks at a windows message from the Windows message queue.
        /// </summary>
        /// <param name="message">Message pointer.</param>
        /// <param name="hWnd">Window handle to peek into (may be zero).</param>
        /// <param name="wMsgFilterMin">Minimum range.</param>
        /// <param name="wMsgFilterMax">Maximum range.</param>
        /// <param name="wRemoveMsg">true if the message is to be removed from the queue, false otherwise.</param>
        public static bool PeekMessage(out Message message, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg)
        {
            MSG msg;
            bool result = PeekMessageNative(out msg, hWnd, wMsgFilterMin, wMsgFilterMax, wRemoveMsg);
            message = Message.Create(msg.hwnd, (int)msg.message, msg.wParam, msg.lParam);
            return result;
        }

        [DllImport("User32.dll", CharSet = CharSet.Unicode, EntryPoint = "PeekMessage")]
        private static extern bool PeekMessageNative(out MSG message, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

        /// <summary>
        /// Native message record as filled by GetMessage and PeekMessage.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public POINT pt;
        }

        /// <summary>
        /// Translates virtual-key messages into character messages.
        /// </summary>
        /// <param name="message">A message to dispatch.</param>
        [DllImport("User32.dll", ExactSpelling = true, EntryPoint = "TranslateMessage")]
        public static extern bool TranslateMessage([In] ref Message message);

        /// <summary>
        /// Dispatches a message to a window procedure.
        /// </summary>
        /// <param name="message">A message to dispatch.</param>
        [DllImport("User32.dll", CharSet = CharSet.Unicode, EntryPoint = "DispatchMessage")]
        public static extern IntPtr DispatchMessage([In] ref Message message);

        /// <summary>
        /// Retrieves the window handle that has the keyboard focus, if the window is 
        /// associated with the calling thread's message queue.
        /// </summary>
        /// <returns>The handle to the window with the keyboard focus.</returns>
        [DllImport("User32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetFocus")]
        public static extern IntPtr GetFocus();

        /// <summary>
        /// Retrieves state of a window.
        /// </summary>
        /// <param name="hWnd">Window handle.</param>
        /// <returns>True if the window is enabled; false otherwise.</returns>
        [DllImport("User32.dll", ExactSpelling = true, EntryPoint = "IsWindowEnabled")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        /// <summary>
        /// Blocks the calling thread until a new message arrives in its queue. Messages already
        /// queued but not yet removed do not end the wait, so a pump loop should drain them with
        /// PeekMessage before calling this.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Unicode, EntryPoint = "WaitMessage")]
        public static extern bool WaitMessage();

        /// <summary>
        /// Fills the point with the cursor position in screen coordinates, not client coordinates.
        /// The return value is false on failure, and then the point should not be used.
        /// </summary>
        [DllImport("User32.dll", ExactSpelling = true, CharSet=CharSet.Unicode)]
        public static extern bool GetCursorPos(out POINT point);

        /// <summary>
        /// The point is passed by value and must be in screen coordinates, so the result of
        /// GetCursorPos can be passed straight in. Returns zero when no window lies under the
        /// point.
        /// </summary>
        [DllImport("User32.dll", ExactSpelling=true, CharSet=CharSet.Unicode)]
        public static extern IntPtr WindowFromPoint(POINT point);

        /// <summary>
        /// Returns the window on the calling thread that holds mouse capture, or zero when none
        /// does. Capture held by another thread's window is not reported, so zero does not prove
        /// that no window has captured the mouse.
        /// </summary>
        [DllImport("User32.dll", ExactSpelling=true, CharSet=CharSet.Unicode)]
        public static extern IntPtr GetCapture();

        /// <summary>
        /// Windows may refuse to move a window to the front when the calling process is not in the
        /// foreground, and then this returns false. A caller cannot rely on the window becoming
        /// active.
        /// </summary>
        [DllImport("User32.dll", ExactSpelling=true, CharSet=CharSet.Unicode)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Sequential layout keeps x before y with no reordering, matching the native POINT that
        /// GetCursorPos fills and WindowFromPoint takes by value. Reordering or adding fields would
        /// break both calls.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            #region Member Variables

            /// <summary>
            /// Horizontal coordinate in pixels. Values can be negative on monitors placed left of
            /// the primary one.
            /// </summary>
            public int x;

            /// <summary>
            /// Vertical coordinate in pixels. Values can be negative on monitors placed above the
            /// primary one.
            /// </summary>
            public int y;

            #endregion
        }

        #endregion
        // ReSharper restore InconsistentNaming
    }
}
