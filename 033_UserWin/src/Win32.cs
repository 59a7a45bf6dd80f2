using System;
using System.Runtime.InteropServices;

namespace UserWin
{
  /// <summary>
  /// The user32 entry points, messages and flags that UserWin calls (system menu, window placement,
  /// foreground, screen metrics, mouse capture).
  /// </summary>
  internal static class Win32
  {
    // --- messages

    public const int WM_SYSCOMMAND = 0x0112;
    public const uint SC_CLOSE = 0xF060;
    public const uint WM_MOUSEMOVE = 0x0200;

    // --- system menu

    public const uint MF_BYCOMMAND = 0x00000000;
    public const uint MF_ENABLED = 0x00000000;
    public const uint MF_GRAYED = 0x00000001;

    [DllImport( "user32.dll", ExactSpelling = true, SetLastError = true )]
    public static extern IntPtr GetSystemMenu( IntPtr hWnd, [MarshalAs( UnmanagedType.Bool )] bool bRevert );

    /// <summary>
    /// Gives the item's previous state, or uint.MaxValue (-1) when the item does not exist.
    /// </summary>
    [DllImport( "user32.dll", ExactSpelling = true, SetLastError = true )]
    public static extern uint EnableMenuItem( IntPtr hMenu, uint uIDEnableItem, uint uEnable );

    // --- window placement

    public const uint SWP_NOZORDER = 0x0004;
    public const int SW_RESTORE = 9;

    /// <summary>
    /// The rectangle is in screen pixels and includes the frame.
    /// </summary>
    [DllImport( "user32.dll", ExactSpelling = true, SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool GetWindowRect( IntPtr hWnd, out Win32_RECT lpRect );

    [DllImport( "user32.dll", ExactSpelling = true, SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool SetWindowPos( IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags );

    [DllImport( "user32.dll", ExactSpelling = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool ShowWindow( IntPtr hWnd, int nCmdShow );

    /// <summary>
    /// Windows may refuse to bring the window to the foreground; then this gives false.
    /// </summary>
    [DllImport( "user32.dll", ExactSpelling = true, SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool SetForegroundWindow( IntPtr hWnd );

    // --- metrics

    /// <summary>
    /// nIndex 16 (SM_CXFULLSCREEN) and 17 (SM_CYFULLSCREEN): the primary screen's client area in
    /// pixels; 0 on failure.
    /// </summary>
    [DllImport( "user32.dll", ExactSpelling = true )]
    public static extern int GetSystemMetrics( int nIndex );

    // --- mouse capture

    /// <summary>
    /// The window of the calling thread that holds mouse capture, or zero.
    /// </summary>
    [DllImport( "user32.dll", ExactSpelling = true )]
    public static extern IntPtr GetCapture();

    [DllImport( "user32.dll", ExactSpelling = true, SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool ReleaseCapture();

    // --- message queue (UXWMInputHelpers)

    public const uint PM_REMOVE = 0x0001;

    [StructLayout( LayoutKind.Sequential )]
    public struct POINT
    {
      public int x;
      public int y;
    }

    [StructLayout( LayoutKind.Sequential )]
    public struct MSG
    {
      public IntPtr hwnd;
      public uint message;
      public IntPtr wParam;
      public IntPtr lParam;
      public uint time;
      public POINT pt;
    }

    [DllImport( "user32.dll", EntryPoint = "PeekMessageW", ExactSpelling = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool PeekMessage( out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg );

    [DllImport( "user32.dll", EntryPoint = "DispatchMessageW", ExactSpelling = true )]
    public static extern IntPtr DispatchMessage( [In] ref MSG lpMsg );
  }
}
