/*
 * Drives fatal termination. Each convenience RaiseError overload takes or captures the source
 * assembly, records a stack trace, and builds FatalErrorArgs through PrepareArgs before calling
 * RaiseError(FatalErrorArgs). That method holds SyncRoot, throws EFatalError when
 * Settings.AllowProcessTermination is false, and rejects reentry from the same async flow. It then
 * snapshots settings into FatalAttributes and runs DoRaiseError, which calls both fatal routines
 * and ends the process; if that run throws, a short failure text is traced and the process is
 * killed. Per-flow flags live in an AsyncLocal, while the settings, the process-wide flag and the
 * unhandled-exception subscription are static and guarded by the lock.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace bratalio
{
  public static class fatal
  {
    #region Public Accessible Members

    /// <summary>
    /// Monitor locks are reentrant, so Settings and RaiseOnUnhandledException can still be read on
    /// the thread that already holds this lock inside RaiseError.
    /// </summary>
    private static readonly object _syncRoot = new object();
    private static FatalCfg _settings = new FatalCfg();
    /// <summary>
    /// Process-wide, unlike IsInRaiseErrorThread; it is only ever set to true here, and it is
    /// volatile so IsInRaiseError can read it without the lock.
    /// </summary>
    private static volatile bool _isInRaiseError;
    private static bool _raiseOnUnhandledException;

    public static object SyncRoot => _syncRoot;

    public static bool IsInRaiseError => _isInRaiseError;

    [async_local]
    public static bool IsInRaiseErrorThread
    {
      // Reads without creating a DataAL, so a flow that never entered RaiseError reports false.
      get => DataAL_N?.IsInRaiseErrorThread ?? false;
      private set => GetDataAL().IsInRaiseErrorThread = value;
    }

    public static FatalCfg Settings
    {
      get { lock (SyncRoot) return _settings; }
      set { lock (SyncRoot) _settings = value; }
    }

    public static bool RaiseOnUnhandledException
    {
      get { lock (SyncRoot) return _raiseOnUnhandledException; }
      set
      {
        lock (SyncRoot)
        {
          // Adds or removes the handler only on a real change, so setting true twice never
          // subscribes the handler twice.
          if (value != _raiseOnUnhandledException)
          {
            if (value)
              AppDomain.CurrentDomain.UnhandledException +=
                fatal_impl.AppDomainUnhandledException_Handler;
            else
              AppDomain.CurrentDomain.UnhandledException -=
                fatal_impl.AppDomainUnhandledException_Handler;
            _raiseOnUnhandledException = value;
          }
        }
      }
    }

    #endregion

    #region Internal Data

    private class DataAL
    {
      public bool IsInRaiseErrorThread { get; set; }
      public StackTrace DispatcherCallerCurrentStack { get; set; }
    };

    /// <summary>
    /// Once a flow has a DataAL, its async children share that instance and see writes to its
    /// properties; a DataAL first created in a child is not seen by the parent.
    /// </summary>
    private static readonly AsyncLocal<DataAL> _dataAL = new AsyncLocal<DataAL>();

    [async_local]
    private static DataAL DataAL_N => _dataAL.Value;

    /// <summary>
    /// Creates and stores a DataAL for the current flow on the first write.
    /// </summary>
    [async_local]
    private static DataAL GetDataAL() => _dataAL.Value ?? (_dataAL.Value = new DataAL());

    #endregion

    [async_local]
    public static StackTrace DispatcherCallerCurrentStack
    {
      get => DataAL_N?.DispatcherCallerCurrentStack;
      internal set => GetDataAL().DispatcherCallerCurrentStack = value;
    }

    /// <remarks>
    /// THIS IS A "fatal/FatalError" PREPARATION CONTEXT.
    /// </remarks>
    [fatal_error_on_failure]
    public static FatalErrorArgs PrepareArgs(Func<FatalErrorArgs> func)
    {
      // Any exception from the factory goes to fatal_impl.RaisePreparationFail, including one
      // thrown by fatal_impl.FMT inside the overloads' lambdas.
      try
      {
        return func();
      }
      catch (Exception e)
      {
        fatal_impl.RaisePreparationFail(e);
      }

      // Reached only if RaisePreparationFail returns; C# requires every path to either return or
      // throw.
      throw fatal_impl.DeadBranchError();
    }

    /// <remarks>
    /// THIS IS A "fatal/FatalError" PREPARATION CONTEXT.
    /// </remarks>
    [fatal_error_on_failure, returns_source]
    public static int VerifyStackFrames([range(0, int.MaxValue-1)] int skipFrames)
    {
      // The upper bound leaves room for the callers' + 1: int.MaxValue - 1 becomes int.MaxValue,
      // whereas int.MaxValue would wrap to int.MinValue.
      try
      {
        // with 'returns_source' =>
        // *no argument validation* might be inlined at call-site with JIT
        return arg_check.InRange(skipFrames, 0, int.MaxValue - 1, "skipFrames");
      }
      catch (Exception e)
      {
        fatal_impl.RaisePreparationFail(e);
      }

      throw fatal_impl.DeadBranchError();
    }

    #region 'TRACER UTILITY' FATAL TERMINATION
    // 'TRACER UTILITY' FATAL TERMINATION

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining), calling_assembly]
    public static EFake RaiseError(string causeOrCategory)
    {
      // NoInlining keeps this method as its own frame, so GetCallingAssembly reports the assembly
      // of the code that called RaiseError.
      var sourceAssembly = Assembly.GetCallingAssembly();
      var stackTrace = new StackTrace(1, true); // skip RaiseError(# below)

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly, causeOrCategory) {
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining), calling_assembly]
    public static EFake RaiseError([not_negative] int skipFrames, string causeOrCategory)
    {
      var sourceAssembly = Assembly.GetCallingAssembly();
      // VerifyStackFrames has already returned, so only this method's frame is added. Example: a
      // skipFrames of 2 gives new StackTrace(3, true), which drops this frame and two of the
      // caller's.
      var stackTrace = new StackTrace(VerifyStackFrames(skipFrames) + 1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly, causeOrCategory) {
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining), calling_assembly]
    public static EFake RaiseError(string causeOrCategory, string errorMessage)
    {
      var sourceAssembly = Assembly.GetCallingAssembly();
      var stackTrace = new StackTrace(1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        ErrorMessage = errorMessage,
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining), calling_assembly]
    public static EFake RaiseError(string causeOrCategory, string errorMessageFmt, object[] args)
    {
      var sourceAssembly = Assembly.GetCallingAssembly();
      var stackTrace = new StackTrace(1, true); // skip RaiseError(# below)

      // Formatting happens inside the lambda, so a failure there is handled as a preparation
      // failure instead of escaping directly.
      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly, causeOrCategory) {
        ErrorMessage = fatal_impl.FMT(errorMessageFmt, args),
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining), calling_assembly]
    public static EFake RaiseError([not_negative] int skipFrames, string causeOrCategory,
      string errorMessage)
    {
      var sourceAssembly = Assembly.GetCallingAssembly();
      var stackTrace = new StackTrace(VerifyStackFrames(skipFrames) + 1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        ErrorMessage = errorMessage,
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining), calling_assembly]
    public static EFake RaiseError([not_negative] int skipFrames, string causeOrCategory,
      string errorMessageFmt, object[] args)
    {
      var sourceAssembly = Assembly.GetCallingAssembly();
      var stackTrace = new StackTrace(VerifyStackFrames(skipFrames) + 1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        ErrorMessage = fatal_impl.FMT(errorMessageFmt, args),
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining), calling_assembly]
    public static EFake RaiseError(string causeOrCategory, Exception e)
    {
      var sourceAssembly = Assembly.GetCallingAssembly();
      var stackTrace = new StackTrace(1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        Exception = e,
        StackTrace = stackTrace }));
    }

    [doesnt_return]
    public static EFake RaiseError(FatalErrorArgs parameters)
    {
      // The lock is held for the whole run, so a second thread waits here. When
      // AllowProcessTermination is false, the report text is built and thrown as EFatalError
      // before any flag is set, so the caller can catch it and continue. A repeat call from the
      // same flow gets past the reentrant lock and is stopped by IsInRaiseErrorThread instead.
      lock (SyncRoot)
      {
        // early validate
        if (!Settings.AllowProcessTermination)
          throw new EFatalError(
          fatal_impl.MakeReportText(new FatalAttributes(), parameters,
          true, false, false));

        // reentrance (repeated in-calling) detection
        if (IsInRaiseErrorThread)
          throw new EFatalTerminationReentrance();

        FatalAttributes attr;

        // fatal.RaiseError must be non-reentrant
        IsInRaiseErrorThread = _isInRaiseError = true;

        // The flags are set before the routines run, so a routine that calls RaiseError gets
        // EFatalTerminationReentrance; that exception surfaces in the catch below, which reports
        // and kills the process.
        attr = new FatalAttributes();

        try
        {
          // run termination procedure
          DoRaiseError(attr, parameters);
        }
        catch (Exception e)
        {
          // Fallback report for when the routines throw. Example text: the failure line, "Main
          // module: app.exe;", "Process ID: 1234", "Managed thread ID: 7 (main)." and then the
          // exception text.
          var sb = new StringBuilder();

          // report about a report failure
          sb.AppendLine("bratalio::fatal::RaiseError has failed.");
          sb.AppendLine($"Main module: {attr.MainModuleName};");

          if (attr.ProcessId.HasValue)
            sb.AppendLine($"Process ID: {attr.ProcessId}");

          sb.Append($"Managed thread ID: {attr.ManagedThreadId}");
          if (attr.IsInMainThread)
            sb.Append(" (main)");
          else if (attr.IsInSecondaryThread)
            sb.Append(" (secondary)");

          sb.AppendLine(".");
          sb.AppendLine(fatal_impl.MakeExceptionText(e, false));

          // show debug
          fatal_impl.TraceError(sb.ToString());

          // Kill sets no chosen exit code, unlike the TerminateProcess path in DoRaiseError.
          Process.GetCurrentProcess().Kill();
        }

        // Reached only if the process survives; DEAD_BRANCH supplies the EFake return value.
        return assertion_fail.DEAD_BRANCH();
      }
    }

    [doesnt_return]
    private static void DoRaiseError(FatalAttributes attr, FatalErrorArgs parameters)
    {
      // Null entries in the snapshot fall back to fatal_impl's default routines.
      FatalRoutine_0 routine_0 = attr.FatalRoutine_0 ?? fatal_impl.FatalRoutine_0;
      FatalRoutine routine = attr.FatalRoutine ?? fatal_impl.FatalRoutine;

      // routine_0 always runs before routine, and only the second routine's result decides how the
      // process ends.
      routine_0(attr, parameters);

      int? result = routine(attr, parameters);

      // result != null for synchromous 'FatalRoutine'

      var currentProcess = Process.GetCurrentProcess();
      // On Win32, a result with a value becomes the exit code, cast to uint: the default -1 gives
      // 4294967295 in an unchecked context. A null result, or a platform other than Win32, uses
      // Kill instead.
      if (result != null && fatal_impl.IsWin32)
        w32_core.TerminateProcess(currentProcess.Handle, (uint)result.Value);
      else
        currentProcess.Kill(); // can return if the app is not marked critical

      assertion_fail.DEAD_BRANCH();
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining)]
    public static EFake RaiseError(Assembly sourceAssembly, string causeOrCategory)
    {
      // These overloads take the assembly from the caller, so they need no calling-assembly
      // lookup; NoInlining still keeps the skip count of 1 pointing past this method alone.
      var stackTrace = new StackTrace(1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly, causeOrCategory) {
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining)]
    public static EFake RaiseError(Assembly sourceAssembly, [not_negative] int skipFrames,
      string causeOrCategory)
    {
      var stackTrace = new StackTrace(VerifyStackFrames(skipFrames) + 1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly, causeOrCategory) {
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining)]
    public static EFake RaiseError(Assembly sourceAssembly, string causeOrCategory,
      string errorMessage)
    {
      var stackTrace = new StackTrace(1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        ErrorMessage = errorMessage,
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining)]
    public static EFake RaiseError(Assembly sourceAssembly, string causeOrCategory,
      string errorMessageFmt, object[] args)
    {
      var stackTrace = new StackTrace(1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        ErrorMessage = fatal_impl.FMT(errorMessageFmt, args),
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining)]
    public static EFake RaiseError(Assembly sourceAssembly, [not_negative] int skipFrames,
      string causeOrCategory, string errorMessage)
    {
      var stackTrace = new StackTrace(VerifyStackFrames(skipFrames) + 1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        ErrorMessage = errorMessage,
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining)]
    public static EFake RaiseError(Assembly sourceAssembly, [not_negative] int skipFrames,
      string causeOrCategory, string errorMessageFmt, object[] args)
    {
      var stackTrace = new StackTrace(VerifyStackFrames(skipFrames) + 1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        ErrorMessage = fatal_impl.FMT(errorMessageFmt, args),
        StackTrace = stackTrace }));
    }

    [doesnt_return, MethodImpl(MethodImplOptions.NoInlining)]
    public static EFake RaiseError(Assembly sourceAssembly, string causeOrCategory,
      Exception e)
    {
      var stackTrace = new StackTrace(1, true);

      return RaiseError(PrepareArgs(() => new FatalErrorArgs(sourceAssembly,
        causeOrCategory) {
        Exception = e,
        StackTrace = stackTrace }));
    }

    #endregion
  }
}
