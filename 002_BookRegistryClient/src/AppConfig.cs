namespace BookRegistry.Client
{
   /// <summary>
   /// Configuration of Front-end.
   /// </summary>
   public class AppConfig
   {
      /// <summary>
      /// Query-related settings.
      /// </summary>
      public AppConfig_Query Query { get; set; } = null!;
   }
}
