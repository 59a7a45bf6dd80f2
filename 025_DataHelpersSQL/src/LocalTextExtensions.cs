namespace DataHelpers.SQL
{
  /// <summary>
  /// "English text".T("Русский текст"): the text of the current UI language, as bratalio's local.T
  /// chooses it.
  /// </summary>
  internal static class LocalTextExtensions
  {
    public static string T(this string englishText, string russianText) => local.T(englishText, russianText);
  }
}
