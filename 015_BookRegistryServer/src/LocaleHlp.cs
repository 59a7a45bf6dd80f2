/*
 * Culture helpers: UpdateCulture reads the current query's language only when a QueryContext is
 * current, then discards it; UseLanguage does nothing.
 */
using CommonHelpers;



namespace BookRegistry.Server
  {
  public static class LocaleHlp
    {

    [HThreadStatic]
    public static void UpdateCulture()
      {
      _ = QueryContext.HasCurrentInstance ? QueryContext.GetLanguage() : null;   // at startup no query is current
      }



    [HThreadStatic]
    public static void UseLanguage (string language)
      {
      }
    }
  }
