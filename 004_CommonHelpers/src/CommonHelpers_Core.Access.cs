namespace CommonHelpers
{
  /// <summary>
  /// Core of the library. Each class calls Access() from its static constructor, so the core
  /// checks run once, before the first use of any class.
  /// </summary>
  public static class CommonHelpers_Core
  {
    /// <summary>
    /// Nominal: the call makes the static constructor run.
    /// </summary>
    public static void Access()
    {
    }

    static CommonHelpers_Core()
    {
      var minOS = CommonHelpersLibrary.GetMinimalSupportedOS();

#if NET5_0_OR_GREATER
      // In the browser (the CommonHelpers.WASM part in a Blazor client) there is no OS version to
      // hold against the minimal one.
      if (System.OperatingSystem.IsBrowser()) return;
#endif
      if (!HOperatingSystem.CheckOperatingSystem(minOS))
        throw HInvEnvironmentExceptionCreator.Create(
          "CommonHelpers Library requires \"{0}\" minimal OS.",
          HOperatingSystem.GetNameOrVersionString(minOS));
    }
  }
}
