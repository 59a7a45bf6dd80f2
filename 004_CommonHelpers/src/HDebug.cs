/*
 * Tracing for the debug channel. Static print methods forward to one shared Tracer built with
 * debug set to true. They are marked Conditional, so they disappear from callers compiled without
 * DEBUG. An instance marks a block of code: when the calling assembly is configured for debug, the
 * constructor prints an entry line through a CodeBlockTracer, and disposal prints the exit line.
 * Because the class is marked HSyncOnlyDisposable, every instance must be disposed explicitly,
 * normally with a using statement.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace CommonHelpers
{

  /// <summary>
  /// Because of this mark, the HDisposable finalizer throws, rather than cleaning up, if an
  /// instance is still valid when collected.
  /// </summary>
  [HSyncOnlyDisposable]
  public class HDebug: HDisposable
  {

    /// <summary>
    /// Shared by every HDebug call and instance; true selects the Debug listeners on Tracer's
    /// non-Win32 output path.
    /// </summary>
    internal static Tracer Tracer = new Tracer(true);

    /// <summary>
    /// Stays null when the calling assembly is not configured for debug; CodeBlockTracer.Dispose
    /// tolerates that.
    /// </summary>
    private CodeBlockTracer _BlockTracer_;

    public HDebug(string blockName)
    {

      // GetCallingAssembly returns the assembly of the code that invoked this constructor, so the
      // caller's configuration decides, not this library's.
      if (HAssembly.IsConfiguredForDebug(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(true, blockName);

      // Runs whether or not a tracer was made, so disposal still passes through OnDispose and the
      // finalizer rule applies to every instance.
      ValidateDisposable();
    }

    public HDebug(string blockNameFmt, params object[] parameters)
    {

      if (HAssembly.IsConfiguredForDebug(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(true, blockNameFmt, parameters);

      ValidateDisposable();
    }

    public HDebug(MethodBase method)
    {

      if (HAssembly.IsConfiguredForDebug(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(true, method);

      ValidateDisposable();
    }

    /// <summary>
    /// Conditional is honored at the call site: if the calling code is compiled without DEBUG, the
    /// whole call, including evaluation of its arguments, is left out.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Print()
    {
      // Prints an empty neutral line; the output still carries the module name and the category
      // prefix.
      Tracer.Print();
    }

    [Conditional("DEBUG")]
    public static void Print(string message)
    {
      Tracer.Print(message);
    }

    [Conditional("DEBUG")]
    public static void Print(string messageFmt, params object[] parameters)
    {
      Tracer.Print(messageFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void Print(object obj)
    {
      // obj must not be null, because Tracer calls obj.ToString() on it.
      Tracer.Print(obj);
    }

    [Conditional("DEBUG")]
    public static void Print(HTraceMessageCategory messageCategory, string message)
    {
      Tracer.Print(messageCategory, message);
    }

    [Conditional("DEBUG")]
    public static void Print(HTraceMessageCategory messageCategory, string messageFmt, params object[] parameters)
    {
      Tracer.Print(messageCategory, messageFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void PrintInfo(string message)
    {
      Tracer.PrintInformation(message);
    }

    [Conditional("DEBUG")]
    public static void PrintInfo(string messageFmt, params object[] parameters)
    {
      Tracer.PrintInformation(messageFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void PrintWarning(string message)
    {
      Tracer.PrintWarning(message);
    }

    [Conditional("DEBUG")]
    public static void PrintWarning(string messageFmt, params object[] parameters)
    {
      Tracer.PrintWarning(messageFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void PrintError(string message)
    {
      Tracer.PrintError(message);
    }

    [Conditional("DEBUG")]
    public static void PrintError(string messageFmt, params object[] parameters)
    {
      Tracer.PrintError(messageFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void PrintError(Exception e)
    {
      Tracer.PrintError(e);
    }

    [Conditional("DEBUG")]
    public static void PrintOperation(string message)
    {
      Tracer.PrintOperation(message);
    }

    [Conditional("DEBUG")]
    public static void PrintOperation(string messageFmt, params object[] parameters)
    {
      Tracer.PrintOperation(messageFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void PrintOperation(bool informationCategory, string message)
    {
      Tracer.PrintOperation(informationCategory, message);
    }

    [Conditional("DEBUG")]
    public static void PrintOperation(bool informationCategory, string messageFmt, params object[] parameters)
    {
      Tracer.PrintOperation(informationCategory, messageFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrint(string caption, string details)
    {
      Tracer.DetailedPrint(caption, details);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrint(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrint(caption, detailsFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrint(HTraceMessageCategory messageCategory, string caption, string details)
    {
      Tracer.DetailedPrint(messageCategory, caption, details);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrint(HTraceMessageCategory messageCategory, string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrint(messageCategory, caption, detailsFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrintInfo(string caption, string details)
    {
      Tracer.DetailedPrintInformation(caption, details);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrintInfo(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrintInformation(caption, detailsFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrintWarning(string caption, string details)
    {
      Tracer.DetailedPrintWarning(caption, details);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrintWarning(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrintWarning(caption, detailsFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrintError(string caption, string details)
    {
      Tracer.DetailedPrintError(caption, details);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrintError(string caption, string detailsFmt, params object[] parameters)
    {
      Tracer.DetailedPrintError(caption, detailsFmt, parameters);
    }

    [Conditional("DEBUG")]
    public static void DetailedPrintError(HTraceMessageCategory messageCategory, string caption, Exception e)
    {
      // Tracer prints only e.Message here, without the stack trace or inner exceptions.
      Tracer.DetailedPrintError(messageCategory, caption, e);
    }

    /// <summary>
    /// Prints the exit line for the block, or nothing when no tracer was created.
    /// </summary>
    protected override void OnDispose(bool synchronous)
    {
      CodeBlockTracer.Dispose(_BlockTracer_);
    }

    /// <summary>
    /// Runs CommonHelpers_Core.Access() once, before any static member or instance of HDebug is
    /// first used.
    /// </summary>
    static HDebug() { CommonHelpers_Core.Access(); }

  }
}
