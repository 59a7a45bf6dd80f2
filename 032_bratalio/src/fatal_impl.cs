using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;

namespace bratalio
{
  /// <summary>
  /// The working half of fatal (fatal.cs): report text, report file, console and dialog output,
  /// the emergency callbacks and the termination code. FatalCfg/FatalAttributes tell what it does.
  /// </summary>
  internal static class fatal_impl
  {
    public const string UnhandledExceptionCategory = "Unhandled exception has occurred.";
    public const string PreparationFailCategory = "Preparation of fatal error arguments has failed.";

    public static bool IsWin32 => platform.IsWin32;

    public static string TXT(string text) => str.TXT(text);

    public static string FMT(string messageFmt, object[] args) => str.FMT(messageFmt, args ?? bratalio.args.Empty);

    /// <summary>fatal.RaiseOnUnhandledException subscribes this to AppDomain.UnhandledException.</summary>
    public static void AppDomainUnhandledException_Handler(object sender, UnhandledExceptionEventArgs e) =>
      fatal.RaiseError(Assembly.GetEntryAssembly() ?? typeof(fatal).Assembly, UnhandledExceptionCategory,
        e.ExceptionObject as Exception ?? new EUnexpected(str.FMT("{0}", e.ExceptionObject)));

    /// <summary>Building the arguments of a fatal error has failed: that failure is the fatal error.</summary>
    [doesnt_return]
    public static void RaisePreparationFail(Exception e) =>
      fatal.RaiseError(new FatalErrorArgs(typeof(fatal).Assembly, PreparationFailCategory) {
        Exception = e, StackTrace = new StackTrace(1, true) });

    public static Exception DeadBranchError() => e_assertion_failed.New("Codeflow entered in a some dead branch.");

    public static string MakeExceptionText(Exception e, bool withStackTrace) => except.ChainedMessage(e, withStackTrace);

    /// <summary>
    /// The report: cause, message, exception and source assembly (withErrorDetails adds the
    /// exception's own stack traces), then optionally the stack traces and the process data.
    /// </summary>
    public static string MakeReportText(FatalAttributes attr, FatalErrorArgs parameters,
      bool withErrorDetails, bool withStackTrace, bool withProcessInfo)
    {
      var sb = new StringBuilder();
      sb.Append("Fatal error: ").Append(parameters.CauseOrCategory ?? "(unknown cause)");
      if (!string.IsNullOrEmpty(parameters.ErrorMessage))
        text.AppendLine(sb, parameters.ErrorMessage);
      if (parameters.Exception != null)
        text.AppendLine(sb, "Exception: " + MakeExceptionText(parameters.Exception, withErrorDetails && withStackTrace));
      if (parameters.SourceAssembly != null)
        text.AppendLine(sb, "Source assembly: " + parameters.SourceAssembly.GetName().Name);

      if (withProcessInfo)
      {
        text.AppendLine(sb, "Application: " + attr.MainModuleName);
        if (attr.ProcessId.HasValue)
          text.AppendLine(sb, "Process ID: " + attr.ProcessId);
        text.AppendLine(sb, "Managed thread ID: " + attr.ManagedThreadId
          + (attr.IsInMainThread ? " (main)" : attr.IsInSecondaryThread ? " (secondary)" : ""));
        text.AppendLine(sb, "Time: " + attr.ErrorTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
      }

      if (withStackTrace)
      {
        if (parameters.StackTrace != null)
          text.AppendLine(sb, "Stack trace:\n" + stack_trace.ToText(parameters.StackTrace));
        if (parameters.DispatcherCallerStack != null)
          text.AppendLine(sb, "Dispatcher caller stack:\n" + stack_trace.ToText(parameters.DispatcherCallerStack));
      }

      return sb.ToString();
    }

    /// <summary>Writes to the trace output; a failure here is ignored (the report goes on).</summary>
    public static void TraceError(string reportText)
    {
      try { trace.Tracer.PrintError(reportText); } catch { }
    }

    /// <summary>
    /// The first routine: builds the report, traces it, writes the report file and the console
    /// copy, and calls EmergencyCallback_0.
    /// </summary>
    public static void FatalRoutine_0(FatalAttributes attr, FatalErrorArgs parameters)
    {
      attr.ReportText = MakeReportText(attr, parameters, true, false, true);
      var reportTextWithStack = MakeReportText(attr, parameters, true, true, true);

      TraceError(reportTextWithStack);
      attr.ReportFilePath = WriteReportFile(attr, reportTextWithStack);

      if (attr.ReportToConsole)
        try
        {
          Console.Error.WriteLine(reportTextWithStack);
          if (attr.ReportFilePath != null)
            Console.Error.WriteLine("Report file: " + attr.ReportFilePath);
          Console.Error.Flush();
        }
        catch { }

      attr.EmergencyCallback_0?.Invoke(attr, attr.ReportText, reportTextWithStack);
    }

    /// <summary>
    /// The second routine: calls EmergencyCallback (it may change the termination code), shows the
    /// dialog and the report, and returns the termination code.
    /// </summary>
    public static int? FatalRoutine(FatalAttributes attr, FatalErrorArgs parameters)
    {
      int? terminationCode = attr.DefaultTerminationCode;

      attr.EmergencyCallback?.Invoke(attr, attr.ReportText,
        MakeReportText(attr, parameters, true, true, true), ref terminationCode);

      bool showReport = attr.ShowHtmlReport && attr.ReportFilePath != null;

      if (attr.UseMessageDialog)
      {
        var x = new FatalMBoxExchange {
          Text = attr.ReportText + (showReport ? "\n\nOpen the error report?" : ""),
          Caption = attr.AppSimpleName + " - fatal error",
          Type = w32_core.MB_ICONERROR | w32_core.MB_SYSTEMMODAL | (showReport ? w32_core.MB_YESNO : 0u) };
        ShowMessageBox(x);
        showReport = showReport && x.Result == (int)w32_core.IDYES;
      }

      if (showReport && IsWin32)
        try { Process.Start(new ProcessStartInfo(attr.ReportFilePath) { UseShellExecute = true }); } catch { }

      return terminationCode;
    }

    /// <summary>
    /// Shows the Win32 message box on a thread of its own, so a blocked or dead UI thread does not
    /// keep it from showing; a failure is kept in the exchange object.
    /// </summary>
    private static void ShowMessageBox(FatalMBoxExchange x)
    {
      var thread = new Thread(() =>
      {
        try { x.Result = w32_core.MessageBox(IntPtr.Zero, x.Text, x.Caption, x.Type); }
        catch (Exception e) { x.Exception = e; }
      });
      thread.Start();
      thread.Join();
      if (x.Exception != null)
        TraceError(MakeExceptionText(x.Exception, false));
    }

    /// <summary>
    /// Writes the HTML report under the report folder (ReportPathMaker, else ReportRootFolder; a
    /// date subfolder when AddDateSubfolder). No folder, no file; returns the path or null.
    /// </summary>
    private static string WriteReportFile(FatalAttributes attr, string reportText)
    {
      try
      {
        var folder = attr.ReportPathMaker?.Invoke() ?? attr.ReportRootFolder;
        if (string.IsNullOrEmpty(folder))
          return null;
        if (attr.AddDateSubfolder)
          folder = Path.Combine(folder, attr.ErrorTime.ToString("yyyy-MM-dd"));
        Directory.CreateDirectory(folder);

        var path = Path.Combine(folder, str.FMT("{0}.{1:yyyyMMdd-HHmmss-fff}.{2}.html",
          attr.AppSimpleName, attr.ErrorTime, attr.ProcessId));
        File.WriteAllText(path, str.FMT(
          "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{0}</title></head>\n<body><pre>{1}</pre></body></html>\n",
          WebUtility.HtmlEncode(attr.AppSimpleName), WebUtility.HtmlEncode(reportText)), Encoding.UTF8);
        return path;
      }
      catch (Exception e)
      {
        TraceError("Fatal error report file was not written: " + except.Message(e));
        return null;
      }
    }
  }
}
