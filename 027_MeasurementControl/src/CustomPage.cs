using System.Windows.Input;

namespace MeasurementControl
{
  /// <summary>
  /// Base of the pages that MainWindow hosts: MainWindow hands them the keys it does not handle
  /// and the page-specific commands.
  /// </summary>
  public class CustomPage : LorvoZo.XHPage
  {
    /// <summary>
    /// Set by a page on its first Loaded, so later loads only restore its state.
    /// </summary>
    public bool WasOnceLoaded { get; protected set; }

    /// <summary>
    /// A page that has keys of its own overrides this; others leave the key unhandled.
    /// </summary>
    public virtual void DoKeyDown( object sender, KeyEventArgs e )
    {
      e.Handled = false;
    }

    /// <summary>
    /// A page that has commands of its own overrides this; others leave the command unhandled.
    /// </summary>
    public virtual void DoCommandExecuted( object sender, ExecutedRoutedEventArgs e )
    {
      e.Handled = false;
    }

    /// <summary>
    /// A page without commands of its own cannot execute one.
    /// </summary>
    public virtual void DoCommandCanExecute( object sender, CanExecuteRoutedEventArgs e )
    {
      e.CanExecute = false;
    }
  }
}
