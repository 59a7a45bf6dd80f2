namespace TELRENEX
{
  /// <summary>
  /// Facts about the running client program that its Main hands to the framework.
  /// </summary>
  public static class UProgram
  {
    public static bool IsDebugConfiguration { get; private set; }
    public static string ApplicationName { get; private set; }

    public static void SpecifyIsDebugConfiguration(bool isDebugConfiguration) => IsDebugConfiguration = isDebugConfiguration;
    public static void SpecifyApplicationName(string applicationName) => ApplicationName = applicationName;
  }
}
