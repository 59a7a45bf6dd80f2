using System;

namespace CommonHelpers
{
public partial class HConsole
{
  /// <summary>
  /// Forces the static constructor (and through it the library's initialization) to run; empty on
  /// purpose, like CommonHelpers_Console.Access.
  /// </summary>
  public static void Access()
  {
  }

  /// <summary>
  /// The lock that the standard application console's output takes; a cancel handler may try it
  /// briefly so that a message being printed is not cut in two.
  /// </summary>
  public static object SyncRoot
  {
    get { return StdConIO._InstanceSyncRoot_; }
  }

  /// <summary>
  /// Background color of the standard application console; colors exist only in native visual mode
  /// (a proxy carries the foreground color only).
  /// </summary>
  public ConsoleColor BackgroundColor
  {
    get { lock (_InstanceSyncRoot_) {
        VerifyInNativeVisualMode();
        return System.Console.BackgroundColor; } }
    set { lock (_InstanceSyncRoot_) {
        VerifyInNativeVisualMode();
        System.Console.BackgroundColor = value; } }
  }
}
}
