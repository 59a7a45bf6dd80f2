using System.Windows;

// The theme dictionary (Themes/Generic.xaml) is in this assembly: the resources that UXResourceKeys
// names are found there by their ComponentResourceKey.
[assembly: ThemeInfo( ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly )]

namespace UserWin
{
  /// <summary>
  /// The UserWin library (CommonHelpersLibrary.GetOrLoadUserWinAssembly loads it by the name
  /// "UserWin"). Each class calls Access() from its static constructor, so the library's setup runs
  /// once, before the first use of any class.
  /// </summary>
  public static class UserWin_Library
  {
    /// <summary>
    /// Nominal: the call makes the static constructor run.
    /// </summary>
    public static void Access()
    {
    }

    /// <summary>
    /// Opening this library first opens the CommonHelpers core (its checks of the environment).
    /// </summary>
    static UserWin_Library()
    {
      CommonHelpers.CommonHelpers_Core.Access();
    }
  }
}
