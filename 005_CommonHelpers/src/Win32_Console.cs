/*
 * Declares the Win32 structures, constants and P/Invoke entry points used for the console. These
 * cover the standard output handle, screen buffer and window geometry, the console window handle,
 * conversion between OEM bytes and chars, and deletion of system menu items. The structs keep the
 * default sequential layout of C# structs with 16-bit fields, matching the native COORD,
 * SMALL_RECT and CONSOLE_SCREEN_BUFFER_INFO. The entry points set SetLastError, so failures can be
 * read with Marshal.GetLastWin32Error.
 */
using System;
using System.Security;
using System.Runtime;
using System.Runtime.InteropServices;

namespace CommonHelpers
{
//
// Internal structures
//

static class Win32_Console
{
  /// <summary>
  /// Positions and sizes here are in character cells; srWindow is the visible part of the buffer
  /// whose size is dwSize.
  /// </summary>
  public struct CONSOLE_SCREEN_BUFFER_INFO
  {
    public COORD dwSize;
    public COORD dwCursorPosition;
    public short wAttributes;
    public SMALL_RECT srWindow;
    public COORD dwMaximumWindowSize;
  }

  public struct COORD
  {
    public short X;
    public short Y;
  }

  public struct SMALL_RECT
  {
    public short Left;
    public short Top;
    public short Right;
    public short Bottom;
  }

  //
  // Public constants
  //

  public const uint STD_OUTPUT_HANDLE = unchecked((uint)- 11);

  /// <summary>
  /// The value GetStdHandle returns on failure.
  /// </summary>
  public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr( -1 );

  public const uint ERROR_INVALID_HANDLE = 0x00000006;

  /// <summary>
  /// The system menu's Close command; passed to DeleteMenu together with MF_BYCOMMAND.
  /// </summary>
  public const uint SC_CLOSE = 0xF060;

  /// <summary>
  /// Makes DeleteMenu read uPosition as a command identifier rather than a menu position.
  /// </summary>
  public const uint MF_BYCOMMAND = 0x00000000;

  //
  // P/invoke
  //

  [DllImport( "Kernel32.dll", ExactSpelling = true, SetLastError = true )]
  public static extern IntPtr GetStdHandle( uint uStdHandle );

  /// <summary>
  /// Fills the struct for the given output handle, for example one from
  /// GetStdHandle(STD_OUTPUT_HANDLE), and returns false on failure.
  /// </summary>
  [DllImport( "Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true )]
  public static extern bool GetConsoleScreenBufferInfo( IntPtr hConsoleOutput,
    out CONSOLE_SCREEN_BUFFER_INFO consoleScreenBufferInfo );

  /// <summary>
  /// Returns IntPtr.Zero when the process has no console window.
  /// </summary>
  [DllImport( "Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true )]
  public static extern IntPtr GetConsoleWindow();

  /// <summary>
  /// Converts uDstLength characters from achSrc into OEM bytes in abyDst, so both buffers need at
  /// least that many elements.
  /// </summary>
  [DllImport( "User32.dll", CharSet = CharSet.Unicode, SetLastError = true )]
  public static extern bool CharToOemBuff( [HIn] char[] achSrc, [HOut] byte[] abyDst, uint uDstLength );

  [DllImport( "User32.dll", CharSet = CharSet.Unicode, SetLastError = true )]
  public static extern bool OemToCharBuff( [HIn] byte[] abySrc, [HOut] char[] achDst, uint uDstLength );

  /// <summary>
  /// With bRevert false, returns the window's system menu handle for use with DeleteMenu.
  /// </summary>
  [DllImport( "User32.dll", ExactSpelling = true, SetLastError = true )]
  public static extern IntPtr GetSystemMenu( IntPtr hWnd, bool bRevert );

  [DllImport( "User32.dll", ExactSpelling = true, SetLastError = true )]
  public static extern bool DeleteMenu( IntPtr hMenu, uint uPosition, uint uFlags );
}

//
}
