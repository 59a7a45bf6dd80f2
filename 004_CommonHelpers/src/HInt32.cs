using System;

namespace CommonHelpers
{
  /// <summary>
  /// Int32 helpers under the CommonHelpers namespace; they hand on to CommonHelpers.WASM.HInt32.
  /// </summary>
  public static class HInt32
  {
    public static string ToNormalString(this int value)
    {
      return CommonHelpers.WASM.HInt32.ToNormalString(value);
    }

    public static int ParseInvariant(string src)
    {
      return HStdUtil.Parse(src, CommonHelpers.WASM.HInt32.ParseInvariant);
    }

    public static bool TryParseInvariant(string src, out int dst)
    {
      return CommonHelpers.WASM.HInt32.TryParseInvariant(src, out dst);
    }
  }
}
