/*
 * Start page that initializes the application in a background operation on its first load, then
 * connects to the database directly or leaves that to the connect command. A static reference, set
 * on load and cleared on unload, lets UpdateApplicationBusy disable the action panel while the
 * application is busy.
 */
using System.Windows;
using System.Windows.Input;
using LorvoZo;
using LorvoZo.Windows;

namespace MeasurementControl
{
  public partial class StartPage : CustomPage
  {
    private static StartPage _LoadedInstance_;

    public StartPage()
    {
      InitializeComponent();
    }

    public static void UpdateApplicationBusy()
    {
      // Does nothing when no start page is loaded.
      if (_LoadedInstance_ != null) _LoadedInstance_.dockpanelActions.IsEnabled = !XHApplication.IsBusy;
    }

    public override void DoKeyDown(object sender, KeyEventArgs e)
    {
      RoutedUICommand command = null;
      if (XHInput.IsSoleKey(e, Key.F1)) command = AppCommands.ConnectDatabase;
      if (XHInput.IsSoleKey(e, Key.F12)) command = AppCommands.Close;
      if (command != null) XHCommand.TryExecute(true, command);
    }

    private void InitializeApplication()
    {
      XHCursor.Reset();
      XHDispatcher.Synchronize(delegate () { App.MainWindow.ApplyWaitCursorWhenBusy = false; });
      // If initialization fails, the close status is shown and the application shuts down with
      // exit code 1.
      if (!App.Initialize())
      {
        XHAppWaiting.DisplayStatus(AppCommands.Close.Text);
        XHDispatcher.Synchronize(delegate () { Application.Current.Shutdown(1); });
        return;
      }
      // With integrated security and no forced dialog, connection happens here without asking;
      // otherwise the connect command runs after the background operation.
      if (App.DbConnector.IntegratedSecutity && !App.Configuration.AlwaysShowDialog)
      {
        XHAppWaiting.Activate(AppCommands.ConnectDatabase.Text);
        if (App.EstablishDbConnection()) App.Navigate(typeof(MainPage));
      }
      else
      {
        XHBackgroundOperation.DetachAppWaitingSuppressBackOff();
        XHBackgroundOperation.PosteriorOperation = delegate ()
        {
          XHCursor.SetWait();
          XHBackgroundOperation.WaitOperationDeactivateAppWaiting();
          AppCommands.ConnectDatabase.Execute(null, this);
        };
      }
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
      _LoadedInstance_ = this;
      UpdateApplicationBusy();

      // Later loads skip initialization.
      if (App.IsInitialized)
      {
        XHBackgroundOperation.WaitOperationDeactivateAppWaiting();
        App.MainWindow.ApplyWaitCursorWhenBusy = false;
      }
      else XHBackgroundOperation.Start("Инициализация программы", InitializeApplication);
    }

    private void Page_Unloaded(object sender, RoutedEventArgs e)
    {
      _LoadedInstance_ = null;
    }
  }
}
