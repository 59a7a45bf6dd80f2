/*
 * Tab item with a string HotKeyCaption dependency property, registered without metadata. Outside
 * the designer it calls XHCursor.SetWait on selection; CustomTabControl calls XHCursor.Reset on
 * selection change.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace MeasurementControl {

  public class CustomTabItem: TabItem {
    static CustomTabItem () {
      HotKeyCaptionProperty = DependencyProperty.Register ("HotKeyCaption", typeof (string), typeof (CustomTabItem));
      }

    public string HotKeyCaption {get {return GetHotKeyCaption (this);} set{SetHotKeyCaption (this, value);}}

    public static readonly DependencyProperty HotKeyCaptionProperty;

    public static string GetHotKeyCaption (CustomTabItem page) { return (string) page.GetValue (HotKeyCaptionProperty); }
    public static void SetHotKeyCaption (CustomTabItem page, string value) { page.SetValue (HotKeyCaptionProperty, value); }

    /// <summary>
    /// SetWait runs before base.OnSelected, so it happens before the Selected event reaches
    /// handlers.
    /// </summary>
    protected override void OnSelected(RoutedEventArgs e) {
      if (!DesignerProperties.GetIsInDesignMode(this))
        LorvoZo.XHCursor.SetWait ();
      base.OnSelected (e);
      }

    }
  }
