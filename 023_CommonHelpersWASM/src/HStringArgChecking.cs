using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides contract checking extensions and methods for string.
  /// All of them throw ArgumentException, ArgumentNullException or ArgumentOutOfRangeException of global context of .net
  /// </summary>
  public static class HStringArgChecking {
    
    #region Properties / Indexers
    /// <summary>
    /// Instance storing ArgumentException for situation when specified string is has no char
    /// </summary>
    public static ArgumentException ArgumentException_EmptyString {
      get {
        return new ArgumentException("Empty string as \"str\" argument is unacceptable");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation when specified string is has no char and no whitespace char
    /// </summary>
    public static ArgumentException ArgumentException_WhiteSpaceString {
      get {
        return new ArgumentException("String as \"str\" argument is contains only whitespace char(s)");
      }
    }
    #endregion


    /// <summary>
    /// Asserts that string is not null or empty. Otherwise throws ArgumentNullException or ArgumentException correspondingly
    /// </summary>
    public static String VerifyNotNullOrEmpty(
      String str
      )
    {
      HArgChecking.VerifyNotNull(str);
      // Only an empty string fails here. A string of spaces such as "  " passes this check.
      if(str.Length == 0)
        throw ArgumentException_EmptyString;
      return str;
    }


    /// <summary>
    /// Asserts that string is not null, empty or contains only whitespace chars. Otherwise throws ArgumentException or ArgumentNullException correspondingly
    /// </summary>
    public static String VerifyNotNullOrWhiteSpace(
      String str
      )
    {
      HArgChecking.VerifyNotNull(str);
      // Trim removes all Unicode whitespace. For example, " \t\n" fails, and " a " passes and is
      // returned untrimmed.
      if(str.Trim().Length == 0)
        throw ArgumentException_WhiteSpaceString;
      return str;
    }
  }
}
