namespace MeasurementControl
{
  /// <summary>
  /// Base of the program's windows: an XHWindow, so it follows the application's busy state
  /// (IsBusy, ApplyWaitCursorWhenBusy, input blocking) and can be restored from the taskbar
  /// (Restore).
  /// </summary>
  public class CustomWindow : LorvoZo.XHWindow
  {
  }
}
