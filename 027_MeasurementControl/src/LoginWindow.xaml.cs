using System.Windows;
using LorvoZo;

namespace MeasurementControl
{
  /// <summary>
  /// Asks for the login to the database that the configuration names and connects with it; the
  /// connection replaces the program's only once it succeeds.
  /// </summary>
  public partial class LoginWindow : CustomWindow
  {
    private readonly DbConnector _Connector_;

    public LoginWindow()
    {
      InitializeComponent();
      _Connector_ = App.DbConnector.Duplicate();
    }

    /// <summary>
    /// True once connected; false if the user cancelled.
    /// </summary>
    public static bool PerformDialog()
    {
      return new LoginWindow().ShowDialog() == true;
    }

    private void Window_Loaded( object sender, RoutedEventArgs e )
    {
      textblockDatabase.Text = string.Format( "[{0}].[{1}]", _Connector_.ServerName, _Connector_.DatabaseName );
      checkboxIntegratedSecurity.IsChecked = _Connector_.IntegratedSecutity;
      textboxUserLogName.Text = _Connector_.IntegratedSecutity ? "" : _Connector_.UserLogName ?? "";
      UpdateLoginElements();
      XHFocus.MoveToFirstElementOf( this );
      XHCursor.Reset();
    }

    private void UpdateLoginElements()
    {
      textboxUserLogName.IsEnabled = passwordboxUserPassword.IsEnabled = checkboxIntegratedSecurity.IsChecked != true;
    }

    private void checkboxIntegratedSecurity_CheckedUnchecked( object sender, RoutedEventArgs e )
    {
      if( IsLoaded ) UpdateLoginElements();
    }

    private void buttonConnect_Click( object sender, RoutedEventArgs e )
    {
      DbConnector connector = _Connector_;
      connector.IntegratedSecutity = checkboxIntegratedSecurity.IsChecked == true;
      connector.UserLogName = connector.IntegratedSecutity ? null : textboxUserLogName.Text;
      connector.UserPassword = connector.IntegratedSecutity ? null : passwordboxUserPassword.Password;
      // Connecting runs in the background; the dialog closes only if it succeeds, else it stays
      // open after the error is shown.
      XHBackgroundOperation.Start( AppCommands.ConnectDatabase.Text, () =>
      {
        if( App.EstablishDbConnection( connector ) )
          XHDispatcher.Synchronize( () => { DialogResult = true; } );
      } );
    }

    private void buttonCancel_Click( object sender, RoutedEventArgs e )
    {
      DialogResult = false;
    }
  }
}
