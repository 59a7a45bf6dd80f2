using System;

namespace Win32Native
{
  // Win32 constants that the library compares with (XHWin32Error.HasLastError).
  internal static class Win32API
  {
    public const UInt32 ERROR_SUCCESS = 0;
  } // Win32API class
}
