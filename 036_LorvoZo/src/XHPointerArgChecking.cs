using System;

namespace LorvoZo
{
  /// <summary>
  /// Argument checks of native pointers (window handles and the like).
  /// </summary>
  public static class XHPointerArgChecking
  {
    static XHPointerArgChecking()
    {
      LorvoZo_Windows.Access();
    }

    /// <summary>
    /// A zero pointer is refused with the core library's zero-pointer argument error.
    /// </summary>
    public static void VerifyNotNull( IntPtr value )
    {
      XHArgChecking.VerifyNotZeroPointer( value );
    }
  }
}
