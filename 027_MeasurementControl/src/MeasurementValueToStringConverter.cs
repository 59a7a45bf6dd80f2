/*
 * One-way WPF multi-binding converter that shows a measurement cell.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MeasurementControl
{
 internal class MeasurementValueToStringConverter : IMultiValueConverter
 {
  /// <summary>
  /// Expects values in this order: value, error flag, parameter, raw string. A null value shows as
  /// empty. A flagged value shows its raw string in parentheses, e.g. "(108.4)". Other values use
  /// the parameter's precision.
  /// </summary>
  public object Convert(object[] values,Type targerType,object parameter,CultureInfo culture)
  {
   double? value=(double?)values[0];
   bool errorFlag=(bool)values[1];
   MeasurementParameter parameterValue=(MeasurementParameter)values[2];
   string input=(string)values[3];
   if(value==null) return "";
   string valueStr=!errorFlag? parameterValue.FormatValue(value.Value): input;
   return !errorFlag? valueStr: string.Format("({0})",valueStr);
  }
  public object[] ConvertBack(object value,Type[] targetTypes,object parameter,CultureInfo culture) { throw new NotSupportedException(); }
 }
}
