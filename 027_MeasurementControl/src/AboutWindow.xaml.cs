/*
 * PerformDialog opens the window modally; its Loaded handler fills in the title and version text,
 * and the Close button ends the dialog.
 */
using System.Reflection;
using System.Windows;
using LorvoZo;

namespace MeasurementControl
{
  /// <summary>
  /// Shows the program's title and version.
  /// </summary>
  public partial class AboutWindow : CustomWindow
  {
    public AboutWindow()
    {
      InitializeComponent();
    }

    public static void PerformDialog()
    {
      new AboutWindow().ShowDialog();
    }

    private void Window_Loaded( object sender, RoutedEventArgs e )
    {
      textblockTitle.Text = App.Title;
      textblockVersion.Text = string.Format( "Версия {0}", Assembly.GetExecutingAssembly().GetName().Version );
      XHCursor.Reset();
    }

    private void buttonClose_Click( object sender, RoutedEventArgs e )
    {
      // Setting DialogResult closes the modal window, so ShowDialog returns true.
      DialogResult = true;
    }
  }
}
