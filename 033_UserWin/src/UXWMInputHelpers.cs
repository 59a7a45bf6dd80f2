using System;
using CommonHelpers;

namespace UserWin
{
  /// <summary>
  /// Tells the Win32 input messages (keyboard, mouse, gestures) from the others, and runs the
  /// message queue without its input.
  /// </summary>
  public static class UXWMInputHelpers
  {
    static UXWMInputHelpers()
    {
      UserWin_Library.Access();
    }

    /// <summary>
    /// Keyboard (WM_KEYFIRST 0x100 .. WM_KEYLAST 0x108) and client-area mouse (WM_MOUSEFIRST 0x200
    /// .. WM_MOUSELAST 0x20E) messages: the input that reaches a window's client area.
    /// </summary>
    [CLSCompliant( false )]
    public static bool IsClientInputMessage( uint code )
    {
      return ( code >= 0x0100u && code <= 0x0108u ) || ( code >= 0x0200u && code <= 0x020Eu );
    }

    /// <summary>
    /// Client input, plus the non-client mouse messages (WM_NCMOUSEMOVE 0xA0 .. WM_NCMBUTTONDBLCLK
    /// 0xA9, WM_NCXBUTTONDOWN 0xAB .. WM_NCXBUTTONDBLCLK 0xAD, WM_NCMOUSEHOVER 0x2A0,
    /// WM_NCMOUSELEAVE 0x2A2) and the gestures (WM_GESTURE 0x119, WM_GESTURENOTIFY 0x11A).
    /// </summary>
    [CLSCompliant( false )]
    public static bool IsInputMessage( uint code )
    {
      return IsClientInputMessage( code )
        || ( code >= 0x00A0u && code <= 0x00A9u )
        || ( code >= 0x00ABu && code <= 0x00ADu )
        || code == 0x02A0u || code == 0x02A2u
        || code == 0x0119u || code == 0x011Au;
    }

    /// <summary>
    /// Takes every message waiting in the main thread's queue and dispatches all but the input
    /// ones, which are dropped: windows repaint while clicks and keys made meanwhile are lost.
    /// </summary>
    [HMainThreadOnly]
    public static void ProcessMessageQueueWithoutInput()
    {
      HProgram.VerifyInMainThread();

      Win32.MSG msg;
      while( Win32.PeekMessage( out msg, IntPtr.Zero, 0, 0, Win32.PM_REMOVE ) )
        if( !IsInputMessage( msg.message ) )
          Win32.DispatchMessage( ref msg );
    }
  }
}
