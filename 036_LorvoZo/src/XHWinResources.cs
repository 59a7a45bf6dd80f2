using System.Reflection;
using System.Windows;

namespace LorvoZo
{
  /// <summary>
  /// Builds the keys of the resources that the theme dictionary of this assembly
  /// (Themes/Generic.xaml) holds.
  /// </summary>
  public static class XHWinResources
  {
    static XHWinResources()
    {
      LorvoZo_Windows.Access();
    }

    /// <summary>
    /// The key is named after the property whose getter is given ("get_X" gives "X"); a trailing
    /// "Key" is dropped, so "ButtonStyleKey" gives "ButtonStyle".
    /// </summary>
    public static ComponentResourceKey CreateKey( MethodBase getMethod )
    {
      string key = XHPropertyInfo.ExtractNameByGetMethod( getMethod );
      return new ComponentResourceKey( typeof(XHWinResources), key.EndsWith( "Key" ) ? key.Substring( 0, key.Length - 3 ) : key );
    }
  }
}
