namespace CommonHelpers
{
  /// <summary>
  /// Formats positions in source code for messages. The files that import it (as SPF) call no
  /// member of it yet.
  /// </summary>
  public static class SourcePositionFormatter
  {
  }
}
