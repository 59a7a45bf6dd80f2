/*
 * Tracing for the trace channel, parallel to HDebug. Static print methods forward to one shared
 * Tracer built with debug set to false, and Conditional("TRACE") removes them from callers
 * compiled without TRACE. An instance marks a block of code: when the calling assembly is
 * configured for trace, the constructor prints an entry line through a CodeBlockTracer and
 * disposal prints the matching exit line. Every instance must be disposed explicitly, typically
 * with a using statement.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace CommonHelpers
{

  /// <summary>
  /// With this mark, an instance that is still valid at finalization makes the HDisposable
  /// finalizer throw instead of cleaning up.
  /// </summary>
  [HSyncOnlyDisposable]
  public class HTrace: HDisposable
  {

    /// <summary>
    /// Shared by all HTrace calls and instances; false routes non-Win32 output to the Trace
    /// listeners rather than Debug.
    /// </summary>
    internal static Tracer Tracer = new Tracer(false);

    /// <summary>
    /// Null when the calling assembly is not configured for trace; disposal then prints nothing.
    /// </summary>
    private CodeBlockTracer _BlockTracer_;

    public HTrace(string blockName)
    {

      // Assembly.GetCallingAssembly gives the assembly whose code called this constructor, so each
      // caller's own configuration decides.
      if (HAssembly.IsConfiguredForTrace(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(false, blockName);

      // Called even without a tracer, so every instance is valid and falls under the
      // dispose-or-throw rule.
      ValidateDisposable();
    }

    public HTrace(string blockNameFmt, params object[] parameters)
    {

      if (HAssembly.IsConfiguredForTrace(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(false, blockNameFmt, parameters);

      ValidateDisposable();
    }

    public HTrace(MethodBase method)
    {

      if (HAssembly.IsConfiguredForTrace(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(false, method);

      ValidateDisposable();
    }

    /// <summary>
    /// The attribute acts at call sites: callers compiled without TRACE lose both the call and the
    /// evaluation of its arguments.
    /// </summary>
    [Conditional("TRACE")]
    public static void Print(string message)
    {
      Tracer.Print(message);
    }

    [Conditional("TRACE")]
    public static void Print(string messageFmt, params object[] parameters)
    {
      // messageFmt goes through string.Format in Tracer, so the placeholders must match the
      // parameters or a FormatException is thrown.
      Tracer.Print(messageFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void Print(object obj)
    {
      // obj must be non-null, because Tracer prints obj.ToString().
      Tracer.Print(obj);
    }

    [Conditional("TRACE")]
    public static void Print(HTraceMessageCategory messageCategory, string message)
    {
      Tracer.Print(messageCategory, message);
    }

    [Conditional("TRACE")]
    public static void Print(HTraceMessageCategory messageCategory, string messageFmt, params object[] parameters)
    {
      Tracer.Print(messageCategory, messageFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void PrintInfo(string message)
    {
      Tracer.PrintInformation(message);
    }

    [Conditional("TRACE")]
    public static void PrintInfo(string messageFmt, params object[] parameters)
    {
      Tracer.PrintInformation(messageFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void PrintWarning(string message)
    {
      Tracer.PrintWarning(message);
    }

    [Conditional("TRACE")]
    public static void PrintWarning(string messageFmt, params object[] parameters)
    {
      Tracer.PrintWarning(messageFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void PrintError(string message)
    {
      Tracer.PrintError(message);
    }

    [Conditional("TRACE")]
    public static void PrintError(string messageFmt, params object[] parameters)
    {
      Tracer.PrintError(messageFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void PrintError(Exception e)
    {
      Tracer.PrintError(e);
    }

    [Conditional("TRACE")]
    public static void PrintOperation(string message)
    {
      // Printed as "* message ..." in the neutral category; the bool overloads pick Information
      // when the flag is true.
      Tracer.PrintOperation(message);
    }

    [Conditional("TRACE")]
    public static void PrintOperation(string messageFmt, params object[] parameters)
    {
      Tracer.PrintOperation(messageFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void PrintOperation(bool informationCategory, string message)
    {
      Tracer.PrintOperation(informationCategory, message);
    }

    [Conditional("TRACE")]
    public static void PrintOperation(bool informationCategory, string messageFmt, params object[] parameters)
    {
      Tracer.PrintOperation(informationCategory, messageFmt, parameters);
    }

    /// <summary>
    /// Printed as the caption, a colon, then the details in quotes: caption "Path" and details
    /// "a.txt" give Path: "a.txt".
    /// </summary>
    [Conditional("TRACE")]
    public static void DetailedPrint(string caption, string details)
    {
      Tracer.DetailedPrint(caption, details);
    }

    [Conditional("TRACE")]
    public static void DetailedPrint(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrint(caption, detailsFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void DetailedPrint(HTraceMessageCategory messageCategory, string caption, string details)
    {
      Tracer.DetailedPrint(messageCategory, caption, details);
    }

    [Conditional("TRACE")]
    public static void DetailedPrint(HTraceMessageCategory messageCategory, string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrint(messageCategory, caption, detailsFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void DetailedPrintInfo(string caption, string details)
    {
      Tracer.DetailedPrintInformation(caption, details);
    }

    [Conditional("TRACE")]
    public static void DetailedPrintInfo(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrintInformation(caption, detailsFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void DetailedPrintWarning(string caption, string details)
    {
      Tracer.DetailedPrintWarning(caption, details);
    }

    [Conditional("TRACE")]
    public static void DetailedPrintWarning(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrintWarning(caption, detailsFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void DetailedPrintError(string caption, string details)
    {
      Tracer.DetailedPrintError(caption, details);
    }

    [Conditional("TRACE")]
    public static void DetailedPrintError(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrintError(caption, detailsFmt, parameters);
    }

    [Conditional("TRACE")]
    public static void DetailedPrintError(HTraceMessageCategory messageCategory, string caption, Exception e)
    {
      // Only e.Message is printed, not the stack trace or inner exceptions.
      Tracer.DetailedPrintError(messageCategory, caption, e);
    }

    /// <summary>
    /// Prints the block's exit line, or nothing if no tracer was created.
    /// </summary>
    protected override void OnDispose(bool synchronous)
    {
      CodeBlockTracer.Dispose(_BlockTracer_);
    }

    /// <summary>
    /// Ensures CommonHelpers_Core.Access() runs once before the type's first use.
    /// </summary>
    static HTrace() { CommonHelpers_Core.Access(); }

  }
}
