using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace LorvoZo
{
     /// <summary>
     /// Custom page. Should be added into a navigation window or new host page,
     /// other than add to the window directly.
     /// </summary>
     public class XHPage : Page
     {
          /// <summary>
          /// Returns the host window after the page load
          /// </summary>
          private Window _HostWindow_;
          /// <summary>
          /// Returns the host window after the page load
          /// </summary>
          public Window HostWindow
          {
               get
               {
                    // Null until the page has loaded.
                    return _HostWindow_;
               }
          }

          public XHPage()
          {
               this.Loaded += Page_Loaded;
          }

          /// <summary>
          /// Can get the host window now.
          /// </summary>
          private void Page_Loaded(object sender, RoutedEventArgs e)
          {
               // Loaded can fire again when the page is re-added to a tree, so the host window is
               // looked up each time.
               _HostWindow_ = XHVisualTreeHelper.FindAncestor<Window>(this);
          }

          static XHPage()
          {
               // Runs once, before the first page is created, so the library check happens on
               // first use.
               LorvoZo_Windows.Access();
          }

          ~XHPage()
          {
          }
     }
}
