using System;

namespace LorvoZo
{
  public static class XHArgumentOutOfRangeExceptionCreator
  {
    public static ArgumentOutOfRangeException Create( string messageFmt, params object[] parameters )
    {
      XHArgChecking.VerifyNotNulls( messageFmt, parameters );
      // No parameter name; the text goes into the message.
      return new ArgumentOutOfRangeException( (string)null, XHString.FormatAsText( messageFmt, parameters ) );
    }

    static XHArgumentOutOfRangeExceptionCreator()
    {
      LorvoZo_Core.Access();
    }
  } // XHArgumentOutOfRangeExceptionCreator class
}
