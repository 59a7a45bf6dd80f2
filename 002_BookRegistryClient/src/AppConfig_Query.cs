namespace BookRegistry.Client
{
   /// <summary>
   /// Query-related settings.
   /// </summary>
   public class AppConfig_Query
   {
      /// <summary>
      /// UI-language (RU/EN).
      /// </summary>
      public string? Language { get; set; }
   }
}
