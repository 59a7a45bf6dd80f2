/*
 * Sets the current thread's culture and UI culture. It uses the invariant culture when startup
 * data asks for it, or a specific culture chosen from a two-letter language code. A null or
 * unknown code falls back to invariant.
 */
using CommonHelpers;
using System;
using System.Globalization;
using System.Threading;


namespace MyFlat
{
  public static class LocaleHlp
  {
    [HThreadStatic]
    public static void UpdateCulture()
    {
      // When UseInvariantCulture is false, the thread's culture is left unchanged.
      if (StartupData.UseInvariantCulture) SetCulture(null);
    }

    [HThreadStatic]
    public static void UseLanguage(string language) =>
                         SetCulture(GetSpecificCultureId(language) is string specificCultureId ?
                                    new CultureInfo(specificCultureId) : null);

    /// <summary>
    /// Matching ignores case, so "en" and "EN" both give "en-US". Any other value gives null, which
    /// UseLanguage turns into the invariant culture.
    /// </summary>
    static string GetSpecificCultureId(string language)
    {
      if (language == null) return null;
      switch (language.ToUpper())
      {
        case "EN": return "en-US";
        case "RU": return "ru-RU";
        default:   return null;
      }
    }


    [HThreadStatic]
    static void SetCulture(CultureInfo culture)
    {
      if (culture == null) culture = CultureInfo.InvariantCulture;
      Thread thread = HThread.CurrentThread;
      // Each property is assigned only when it differs, so a culture that is already in place is
      // not set again.
      if (!thread.CurrentCulture.Equals(culture)) thread.CurrentCulture = culture;
      if (!thread.CurrentUICulture.Equals(culture)) thread.CurrentUICulture = culture;
    }
  }
}
