using System.Windows;
using System.Windows.Controls;

namespace MeasurementControl
{
  /// <summary>
  /// Builds the indicator element of one parameter (MonitoringPage.CreateIndicatorElement).
  /// </summary>
  internal delegate FrameworkElement CreateIndicatorElementCallback( MeasurementParameter parameter );

  /// <summary>
  /// The parts of one indicator that MonitoringPage updates on each device input: the value text,
  /// the bar and the parameter they show.
  /// </summary>
  internal class CompoundIndicatorLink
  {
    public TextBlock ValueTextBlock { get; set; }
    public IndicationBar IndicationBar { get; set; }
    public MeasurementParameter Parameter { get; set; }
  }
}
