/*
 * One-way WPF converter that shows a DateTime as "yyyy-MM-dd HH:mm:ss".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MeasurementControl
{
 internal class MeasurementTimeToStringConverter : IValueConverter
 {
  public object Convert(object value,Type targerType,object parameter,CultureInfo culture) { DateTime T=(DateTime)value; return string.Format("{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}:{0:ss}",T); }
  /// <summary>
  /// Binding back from text is not supported.
  /// </summary>
  public object ConvertBack(object value,Type targetType,object parameter,CultureInfo culture) { throw new NotSupportedException(); }
 }
}
