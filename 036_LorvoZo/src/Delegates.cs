using System;
using System.Windows;

namespace LorvoZo
{
  /// <summary>
  /// Called for each element that XHLogicalTreeHelper walks.
  /// </summary>
  public delegate void XHProcessElementCallback( FrameworkElement element );

  /// <summary>
  /// Tells whether the visual object is the one that XHVisualTreeHelper looks for.
  /// </summary>
  public delegate bool XHVisualObjectPredicate( DependencyObject visualObject );

  /// <summary>
  /// Called when the application turns busy or free; the argument tells whether only the
  /// suspension of the waiting state changed.
  /// </summary>
  public delegate void XHApplicationBusyStateChangedCallback( bool isSuspensionOnlyChange );

  /// <summary>
  /// Replaces MessageBox.Show for XHMessageBox: it receives what the message box would show and
  /// returns the result as the box would.
  /// </summary>
  public delegate MessageBoxResult XHShowMessageBoxCallback(
    [XHOptional] object data, MessageBoxOptions options, [XHOptional] Window owner,
    string text, [XHOptional] Exception exception, string caption,
    MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult );

  /// <summary>
  /// Gives the owner window of a message box, or null for none.
  /// </summary>
  public delegate Window XHGetMessageBoxOwnerWindowCallback();
}
