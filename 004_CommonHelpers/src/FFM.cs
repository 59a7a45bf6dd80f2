namespace CommonHelpers
{
  /// <summary>
  /// Full-functional mode: the part of the library that needs the Win32 build, a supported OS
  /// and the CommonHelpers.Sys assembly. Access() throws (through the type initializer) when the
  /// mode is not available.
  /// </summary>
  public static class FFM
  {
    public static void Access()
    {
    }

    static FFM()
    {
      CommonHelpers_Core.Access();
      CommonHelpersLibrary.VerifyEnvironmentForFFM();
      CommonHelpersLibrary.GetOrLoadCommonHelpersAssembly_Sys();
    }
  }
}
