/*
 * Returns the Russian text only when the neutral form of the current UI culture is named "ru"; F
 * formats the chosen pattern.
 */
namespace bratalio
{
  public static class local
  {
    public static string T( string englishText, string russianText )
      => culture.ToNeutral( System.Globalization.CultureInfo.CurrentUICulture ).Name == "ru"
           ? russianText : englishText;

    public static string F( string englishFmt, string russianFmt, params object[] args )
      => extensions.FMT( T( englishFmt, russianFmt ), args );
  }
}
