/*
 * Main working page: it maps a sole F1 or F11 press to application commands and, once loaded, ends
 * background waiting and turns on the busy wait cursor and new-page click handling.
 */
using System.Windows;
using System.Windows.Input;
using LorvoZo;
using LorvoZo.Windows;

namespace MeasurementControl
{
  public partial class MainPage : CustomPage
  {
    public MainPage()
    {
      InitializeComponent();
    }

    public override void DoKeyDown(object sender, KeyEventArgs e)
    {
      RoutedUICommand command = null;
      if (XHInput.IsSoleKey(e, Key.F1)) command = AppCommands.OpenMonitoring;
      if (XHInput.IsSoleKey(e, Key.F11)) command = AppCommands.DisconnectDatabase;
      // Nothing runs when neither key matched.
      if (command != null) XHCommand.TryExecute(true, command);
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
      XHBackgroundOperation.WaitOperationDeactivateAppWaiting(true);
      App.MainWindow.ApplyWaitCursorWhenBusy = true;
      App.IsNewPageClickFunctionalityEnabled = true;
    }
  }
}
