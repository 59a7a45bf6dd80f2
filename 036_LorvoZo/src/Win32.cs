/*
 * Declares the kernel32, user32 and dwmapi functions, structures and constants used for beeping,
 * window placement, the system menu's Close item, pumping pending messages and desktop
 * composition. The struct fields must stay in their declared order, because LayoutKind.Sequential
 * passes them to native code in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace LorvoZo
{
  /// <summary>
  /// The Windows API entry points, structures and constants that the WPF part calls. The core
  /// library's Win32 class is internal to it, so this part declares its own.
  /// </summary>
  internal static class Win32
  {
    // --- kernel32

    [DllImport( "kernel32.dll", SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool Beep( uint dwFreq, uint dwDuration );

    // --- user32: metrics, windows, system menu

    [DllImport( "user32.dll" )]
    public static extern int GetSystemMetrics( int nIndex );

    [DllImport( "user32.dll" )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool ShowWindow( IntPtr hWnd, int nCmdShow );

    /// <summary>
    /// Passed to ShowWindow, it brings a minimized or maximized window back to its normal size and
    /// position.
    /// </summary>
    public const int SW_RESTORE = 9;

    [StructLayout( LayoutKind.Sequential )]
    public struct RECT
    {
      public int left;
      public int top;
      public int right;
      public int bottom;
    }

    /// <summary>
    /// Fills the RECT with the window's outer bounds in screen coordinates; the width is right
    /// minus left.
    /// </summary>
    [DllImport( "user32.dll", SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool GetWindowRect( IntPtr hWnd, out RECT lpRect );

    [DllImport( "user32.dll", SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool SetWindowPos( IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags );

    /// <summary>
    /// With this flag, SetWindowPos keeps the Z order and ignores hWndInsertAfter.
    /// </summary>
    public const uint SWP_NOZORDER = 0x0004;

    [DllImport( "user32.dll" )]
    public static extern IntPtr GetSystemMenu( IntPtr hWnd, [MarshalAs( UnmanagedType.Bool )] bool bRevert );

    [DllImport( "user32.dll" )]
    public static extern uint EnableMenuItem( IntPtr hMenu, uint uIDEnableItem, uint uEnable );

    /// <summary>
    /// MF_BYCOMMAND and MF_ENABLED are both zero, so they add no bits; the item is then named by
    /// its command, such as SC_CLOSE.
    /// </summary>
    public const uint MF_BYCOMMAND = 0x00000000;
    public const uint MF_ENABLED = 0x00000000;
    public const uint MF_GRAYED = 0x00000001;

    public const int WM_SYSCOMMAND = 0x0112;
    public const uint SC_CLOSE = 0xF060;
    public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;

    // --- user32: message queue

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

    /// <summary>
    /// With PM_REMOVE, the message is taken off the queue; a zero hWnd takes messages of any window
    /// of the calling thread, and false means no message was waiting.
    /// </summary>
    [DllImport( "user32.dll" )]
    [return: MarshalAs( UnmanagedType.Bool )]
    public static extern bool PeekMessage( out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg );

    [DllImport( "user32.dll" )]
    public static extern IntPtr DispatchMessage( [In] ref MSG lpmsg );

    public const uint PM_REMOVE = 0x0001;

    // --- dwmapi: desktop composition

    [StructLayout( LayoutKind.Sequential )]
    public struct MARGINS
    {
      public int cxLeftWidth;
      public int cxRightWidth;
      public int cyTopHeight;
      public int cyBottomHeight;
    }

    [DllImport( "dwmapi.dll" )]
    public static extern int DwmExtendFrameIntoClientArea( IntPtr hWnd, ref MARGINS pMarInset );

    /// <summary>
    /// The flag is an int because the native BOOL is four bytes; the return value is an HRESULT,
    /// zero on success.
    /// </summary>
    [DllImport( "dwmapi.dll" )]
    public static extern int DwmIsCompositionEnabled( out int pfEnabled );
  }
}
