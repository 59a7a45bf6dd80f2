using System;

namespace CommonHelpers
{
public partial class HConsole
{
  /// <summary>
  /// PrintAlignedList with the captions and the values in one row of arguments: the first half are
  /// the captions, the second half their values in the same order (as MyFlat's Startup passes them).
  /// </summary>
  public void PrintAlignedList(params string[] captionsThenValues)
  {
    var (captions, values) = SplitCaptionsThenValues(captionsThenValues);
    PrintAlignedList(captions, values);
  }

  /// <summary>
  /// PrintDashAlignedList with the captions and the values in one row of arguments, as
  /// PrintAlignedList(params string[]) takes them.
  /// </summary>
  public void PrintDashAlignedList(params string[] captionsThenValues)
  {
    var (captions, values) = SplitCaptionsThenValues(captionsThenValues);
    PrintDashAlignedList(captions, values);
  }

  /// <summary>
  /// An odd number of arguments has a caption without a value and throws ArgumentException.
  /// </summary>
  private static (string[] captions, string[] values) SplitCaptionsThenValues(string[] captionsThenValues)
  {
    HArgChecking.VerifyNotNull(captionsThenValues);
    if (captionsThenValues.Length % 2 != 0)
      throw new ArgumentException("Captions and values were expected in equal numbers.", nameof(captionsThenValues));
    int count = captionsThenValues.Length / 2;
    var captions = new string[count];
    var values = new string[count];
    Array.Copy(captionsThenValues, 0, captions, 0, count);
    Array.Copy(captionsThenValues, count, values, 0, count);
    return (captions, values);
  }
}
}
