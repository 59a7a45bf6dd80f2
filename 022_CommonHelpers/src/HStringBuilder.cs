/*
 * Reads or removes the final character of a StringBuilder; LastChar throws on an empty builder,
 * while RemoveLastChar returns false.
 */
using System.Text;

namespace CommonHelpers
{
  public static class HStringBuilder
  {
    public static char LastChar(StringBuilder sb) => sb[sb.Length - 1];

    public static bool RemoveLastChar(StringBuilder sb)
    {
      if (sb.Length == 0)
        return false;

      sb.Remove(sb.Length - 1, 1);
      return true;
    }
  }
}
