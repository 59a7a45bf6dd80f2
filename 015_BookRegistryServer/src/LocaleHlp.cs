using CommonHelpers;



namespace BookRegistry.Server
  {
  public static class LocaleHlp
    {

    [HThreadStatic]
    public static void UpdateCulture()
      {
      var QueryLanguage = QueryContext.GetLanguage();
      }



    [HThreadStatic]
    public static void UseLanguage (string language)
      {
      }
    }
  }
