using System;
using System.Windows;

namespace UserWin
{
  /// <summary>
  /// Shows a message box in place of MessageBox.Show (UXMessageBox.ShowMessageBoxCallback); it
  /// gets, besides the box's own arguments, the data, options and exception of the extra info.
  /// </summary>
  public delegate MessageBoxResult UXShowMessageBoxCallback( [CommonHelpers.HOptional] object data, MessageBoxOptions options, [CommonHelpers.HOptional] Window owner, string text, [CommonHelpers.HOptional] Exception e, string title, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult );

  /// <summary>
  /// Gives the owner window of message boxes in place of the anchor or main window
  /// (UXMessageBox.GetAppropriateOwnerWindowCallback); null leaves the box unowned.
  /// </summary>
  public delegate Window UXGetMessageBoxOwnerWindowCallback();

  /// <summary>
  /// Called on the main thread when the application's busy state changes
  /// (UXApplication.BusyStateChangedHandler); isSuspensionOnlyChange is true when only the
  /// suspension of the waiting state changed.
  /// </summary>
  public delegate void UXApplicationBusyStateChangedCallback( bool isSuspensionOnlyChange );
}

namespace CommonHelpers
{
  /// <summary>
  /// Called for each element that UXLogicalTreeHelper visits.
  /// </summary>
  public delegate void HProcessElementCallback( FrameworkElement element );

  /// <summary>
  /// Tells whether a visual object is the one that UXVisualTreeHelper searches for.
  /// </summary>
  public delegate bool HVisualObjectPredicate( DependencyObject visualObject );
}
