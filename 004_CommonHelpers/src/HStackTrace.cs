/*
 * Returns the current call stack as text, with the trailing line break removed; each overload
 * builds a StackTrace and hands it to the StackTrace overload for formatting.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
  public static class HStackTrace
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetText()
    {
      // Skips one frame, this method's own, so the text starts at the caller; NoInlining keeps
      // that frame present.
      return GetText(new StackTrace(1));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetText(bool needFileInfo)
    {
      return GetText(new StackTrace(needFileInfo));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetText(int skipFrames)
    {
      // skipFrames counts frames above the caller: a value of 2 drops this method plus the two
      // nearest callers.
      return GetText(new StackTrace(skipFrames + 1));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetText(int skipFrames, bool needFileInfo)
    {
      return GetText(new StackTrace(skipFrames + 1, needFileInfo));
    }
    public static string GetText(StackTrace stackTrace)
    {
      HArgChecking.VerifyNotNull(stackTrace);

      string result = stackTrace.ToString();
      // Strips a single trailing Environment.NewLine, if present.
      return result.EndsWith(Environment.NewLine) ? result.Remove(result.Length - Environment.NewLine.Length) : result;
    }

    static HStackTrace() { CommonHelpers_Core.Access(); }

  }
}
