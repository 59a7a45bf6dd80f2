/*
 * A WPF page that, once loaded, stores the nearest ancestor Window and exposes it read-only.
 */
using System.Windows;
using System.Windows.Controls;
/// <summary>
/// 页面类。
/// </summary>
namespace UserWin
{
  public class UXPage : Page {
    private Window _HostWindow_;
    /// <summary>
    /// Stays null until the Loaded event has fired.
    /// </summary>
    public Window HostWindow {
      get{
        return this._HostWindow_;
      }
    }
    public UXPage () {
      this.Loaded += new System.Windows.RoutedEventHandler(this.Page_Loaded);
    }
    private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e) {
      this._HostWindow_=
      UXVisualTreeHelper.FindAncestor<Window>(this);
    }
    static UXPage () {
      // Runs once, before the type is first used.
      UserWin_Library.Access();
    }
    ~UXPage () {
    }
  }
}
