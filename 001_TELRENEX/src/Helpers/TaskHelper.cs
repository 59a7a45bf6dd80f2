using System;
using System.Threading.Tasks;

namespace TELRENEX.Helpers
{
  /// <summary>
  /// Deferred execution on the component's synchronization context.
  /// </summary>
  public static class TaskHelper
  {
    /// <summary>
    /// Runs the action after the delay (0: after the current render/event dispatch). An exception
    /// of the action is recorded by UBreakdown.
    /// </summary>
    public static Task DoOnTask_Delay(int milliseconds, Action action)
      => UBreakdown.Do_A(async () =>
      {
        await Task.Delay(milliseconds);
        action();
      });
  }
}

namespace TELRENEX.Helpers
{
  public static class UExceptionHelper
  {
    /// <summary>
    /// The messages of the exception and its inner exceptions, one a line.
    /// </summary>
    public static string FullMessage(this System.Exception e) => UText.ExceptionToMessageString(e);
  }
}
