/*
 * Detects the wildcard characters '*' and '?' in a path; a null path is rejected by argument
 * checking.
 */
using System;

namespace CommonHelpers
{
internal static class HPath
{
  public static char[] WildcardChars { get { return new char[] { '*', '?' }; } }


  public static bool ContainsWildcardChar(string path)
  {
    HArgChecking.VerifyNotNull(path);
    return path.IndexOfAny(WildcardChars) >= 0;
  }
}

}
