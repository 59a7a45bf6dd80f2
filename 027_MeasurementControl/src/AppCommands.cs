using System.Windows.Input;

namespace MeasurementControl
{
  /// <summary>
  /// The program's commands: MainWindow binds them (menu, page header) and the pages execute them
  /// from their keys. Their texts also title the waiting state of the operations they start.
  /// </summary>
  public static class AppCommands
  {
    public static readonly RoutedUICommand Close = new RoutedUICommand( "Закрыть программу", "Close", typeof(AppCommands) );
    public static readonly RoutedUICommand ClosePage = new RoutedUICommand( "Закрыть страницу", "ClosePage", typeof(AppCommands) );
    public static readonly RoutedUICommand ConnectDatabase = new RoutedUICommand( "Подключиться к базе данных", "ConnectDatabase", typeof(AppCommands) );
    public static readonly RoutedUICommand DisconnectDatabase = new RoutedUICommand( "Отключиться от базы данных", "DisconnectDatabase", typeof(AppCommands) );
    public static readonly RoutedUICommand OpenMonitoring = new RoutedUICommand( "Мониторинг", "OpenMonitoring", typeof(AppCommands) );
    public static readonly RoutedUICommand Options = new RoutedUICommand( "Настройки", "Options", typeof(AppCommands) );
    public static readonly RoutedUICommand About = new RoutedUICommand( "О программе", "About", typeof(AppCommands) );
  }
}
