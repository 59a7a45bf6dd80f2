using System;
using System.Globalization;
using System.Windows.Data;

namespace UserWin
{
  /// <summary>
  /// The converter of the BusyAsFalseBinding theme resource (Themes/Generic.xaml): a busy window
  /// gives false, a free one true (for IsEnabled and the like).
  /// </summary>
  [ValueConversion( typeof(bool), typeof(bool) )]
  public class UXBusyAsFalseConverter : IValueConverter
  {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      return !(bool)value;
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      throw new NotSupportedException();
    }
  }
}
