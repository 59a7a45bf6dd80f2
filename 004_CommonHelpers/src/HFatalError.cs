/*
 * Turns a fatal error into a report and never returns normally. RaiseEx builds one text report and
 * always writes it to Trace, and to standard error when ShowMessage is set. It then either exits
 * the process or throws HFatalErrorException carrying the report. Raise is the short form: it
 * supplies the calling assembly, a fixed cause and its caller's stack. The process-wide Flags,
 * read once per report, decide what the report holds and which ending is taken.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace CommonHelpers
{
  /// <summary>
  /// Fatal error of the program (an exception in a critical operation, a failed assertion when
  /// exceptions are not used). The report is always traced; Flags decide whether it is shown
  /// with the call stack and whether the process ends. When it does not end, an
  /// HFatalErrorException carries the report.
  /// </summary>
  public static class HFatalError
  {
    /// <summary>
    /// Stored as a volatile int, so a Flags write on one thread is seen by the next report on any
    /// thread.
    /// </summary>
    private static volatile int _Flags_ = (int)HFatalErrorFlags.None;

    static HFatalError()
    {
      CommonHelpers_Core.Access();
    }

    public static HFatalErrorFlags Flags
    {
      get { return (HFatalErrorFlags)_Flags_; }
      set { _Flags_ = (int)value; }
    }

    public static HFakeException Raise(string message, [HOptional] Exception error)
    {
      // GetCallingAssembly names the module that called Raise. The stack trace skips one frame
      // (Raise itself) and keeps file information.
      return RaiseEx(Assembly.GetCallingAssembly(), "FATAL ERROR", message: message, error: error,
        innerCauseStackTrace: new StackTrace(1, true));
    }

    public static HFakeException RaiseEx(Assembly assembly, string cause, [HOptional] string message = null,
      [HOptional] Exception error = null, [HOptional] StackTrace innerCauseStackTrace = null,
      [HOptional] StackTrace outerCauseStackTrace = null)
    {
      HArgChecking.VerifyNotNull(assembly);
      HArgChecking.VerifyNotNull(cause);

      // Read once, so the stack, message and exit choices below all follow the same set of flags.
      var flags = Flags;
      var withStack = (flags & HFatalErrorFlags.ShowCallStack) != 0;
      var report = ComposeReport(assembly, cause, message, error,
        withStack ? innerCauseStackTrace : null, withStack ? outerCauseStackTrace : null);

      Trace.WriteLine(report);

      if ((flags & HFatalErrorFlags.ShowMessage) != 0)
        Console.Error.WriteLine(report);

      // Example: with FatalExit and DoNotUseFatalErrorUnDbg set and a debugger attached, the exit
      // is skipped and the exception is thrown instead. Without DoNotUseFatalErrorUnDbg the
      // process exits even under a debugger.
      var underDebugger = Debugger.IsAttached && (flags & HFatalErrorFlags.DoNotUseFatalErrorUnDbg) != 0;
      if ((flags & HFatalErrorFlags.FatalExit) != 0 && !underDebugger)
      {
        Environment.Exit(HProgram.BreakdownExitCode);
      }

      // Reached whenever the process is not ended, so RaiseEx never returns a value. Its return
      // type lets callers write throw HFatalError.Raise(...).
      throw new HFatalErrorException(report);
    }

    private static string ComposeReport(Assembly assembly, string cause, string message, Exception error,
      StackTrace innerCauseStackTrace, StackTrace outerCauseStackTrace)
    {
      var sb = new StringBuilder();

      sb.AppendLine(cause);
      sb.AppendFormat("Module: {0}", assembly.GetName().Name).AppendLine();
      if (message != null)
        sb.AppendFormat("Message: {0}", message).AppendLine();
      if (error != null)
        sb.AppendFormat("Error: {0}", HException.ComposeChainedMessage(error)).AppendLine();
      if (innerCauseStackTrace != null)
        sb.AppendLine("Stack trace:").Append(innerCauseStackTrace.ToString());
      if (outerCauseStackTrace != null)
        sb.AppendLine("Stack trace of the caller in the main thread:").Append(outerCauseStackTrace.ToString());

      // TrimEnd drops the newline left by the last appended line.
      return sb.ToString().TrimEnd();
    }
  }
}
