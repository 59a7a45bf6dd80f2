using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace bratalio
{
  /// <summary>
  /// The critical half of task (task.cs holds the rest): work whose failure is a fatal error
  /// (critical.RaiseError), as [fatal_error_on_failure] marks it.
  /// </summary>
  public static partial class task
  {
    [fatal_error_on_failure]
    public static void Execute_AsCritical(Action action) => critical.Do(() => Execute(action));

    [fatal_error_on_failure]
    public static R Execute_AsCritical<R>(Func<R> function) => critical.Do(() => Execute(function));

    [fatal_error_on_failure]
    public static void Execute_AsCritical(Func<Task> actionA) => critical.Do(() => Execute(actionA));

    [fatal_error_on_failure]
    public static R Execute_AsCritical<R>(Func<Task<R>> functionA) => critical.Do(() => Execute(functionA));

    /// <summary>
    /// Continuation of the RunAsCritical tasks: a faulted or canceled run is a fatal error.
    /// </summary>
    [fatal_error_on_failure]
    public static void OnCriticalRunCompleted(Task completedTask) =>
      critical.Do(() => completedTask.GetAwaiter().GetResult());

    [fatal_error_on_failure]
    public static R OnCriticalRunCompleted<R>(Task<R> completedTask) =>
      critical.Do(() => completedTask.GetAwaiter().GetResult());
  }

  /// <summary>Argument guards of task and vtask.</summary>
  public static class Ensure
  {
    [returns_source]
    public static T NonNull<T>(T value, [CallerArgumentExpression(nameof(value))] string paramName = null)
      where T : class =>
      value ?? throw new ArgumentNullException(paramName);
  }
}

namespace bratalio.__
{
  /// <summary>ValueTask helpers of vtask (imported there with using static).</summary>
  internal static class ext_vtask
  {
    /// <summary>Runs the ValueTask work and blocks until it completes (consumed once).</summary>
    public static void wait(Func<ValueTask> actionA) =>
      Ensure.NonNull(actionA)().AsTask().GetAwaiter().GetResult();

    public static R result<R>(Func<ValueTask<R>> functionA) =>
      Ensure.NonNull(functionA)().AsTask().GetAwaiter().GetResult();

    public static ValueTask AsValueTask(this Task task) => new ValueTask(task);

    public static ValueTask<R> AsValueTask<R>(this Task<R> task) => new ValueTask<R>(task);

    public static void OnCriticalRunCompleted(Task completedTask) => task.OnCriticalRunCompleted(completedTask);

    public static R OnCriticalRunCompleted<R>(Task<R> completedTask) => task.OnCriticalRunCompleted(completedTask);
  }
}
