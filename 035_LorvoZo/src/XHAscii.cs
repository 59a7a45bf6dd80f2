namespace LorvoZo
{
  // ASCII character helpers.
  public static class XHAscii
  {
    static XHAscii()
    {
      LorvoZo_Core.Access();
    }

    // Latin letter: 'A'..'Z' or 'a'..'z'.
    public static bool IsLetter( char ch )
    {
      return XHOps.IsBetween( ch, 'A', 'Z' ) || XHOps.IsBetween( ch, 'a', 'z' );
    }
  } // XHAscii class
}
