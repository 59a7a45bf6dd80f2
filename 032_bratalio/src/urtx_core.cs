/*
 * Fixed flags for this build: IsDebug and WithPlus are true, IsRelease is false.
 */
namespace bratalio
{
  internal static class urtx_core
  {
    #region Release/Debug

    public static bool IsDebug => true;

    public static bool IsRelease => false;

    public static bool WithPlus => true;

    #endregion

  } // class urtx_core
}
