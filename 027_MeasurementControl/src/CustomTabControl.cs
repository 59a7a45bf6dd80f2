/*
 * Tab control that, outside the designer, plays the operation click when one selection replaces
 * another, then calls XHCursor.Reset.
 */
using System.ComponentModel;
using System.Windows;

namespace MeasurementControl {
  public class CustomTabControl: System.Windows.Controls.TabControl {
    protected override void OnSelectionChanged (System.Windows.Controls.SelectionChangedEventArgs e) {
      base.OnSelectionChanged (e);
      if (DesignerProperties.GetIsInDesignMode(this))
        return;
      if (e.RemovedItems.Count > 0) App.OperationClick ();
      LorvoZo.XHCursor.Reset ();
      }
    }
  }
