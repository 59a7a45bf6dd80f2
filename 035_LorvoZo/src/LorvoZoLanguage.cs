using System.Globalization;

namespace LorvoZo
{
  // Language of the library's texts.
  public static class LorvoZoLanguage
  {
    static LorvoZoLanguage()
    {
      LorvoZo_Core.Access();
    }

    // True when the UI culture gives a language whose texts are in the code (English or Russian),
    // so no string resources are needed.
    public static bool IsInCodeSupported
    {
      get { return XHInCodeSupportedLanguageSelector.DoSelect( CultureInfo.CurrentUICulture ) != null; }
    }
  } // LorvoZoLanguage class
}
