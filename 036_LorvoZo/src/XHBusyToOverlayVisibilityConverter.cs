using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LorvoZo
{
  /// <summary>
  /// Turns an IsBusy value into the visibility of a busy overlay.
  /// </summary>
  [ValueConversion( typeof(bool), typeof(Visibility) )]
  public class XHBusyToOverlayVisibilityConverter : IValueConverter
  {
    static XHBusyToOverlayVisibilityConverter()
    {
      LorvoZo_Windows.Access();
    }

    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      return IsBusyValueAsVisibility( (bool)value );
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// A free state gives Collapsed, so a hidden overlay takes no room.
    /// </summary>
    public static Visibility IsBusyValueAsVisibility( bool value )
    {
      return value ? Visibility.Visible : Visibility.Collapsed;
    }
  }
}
