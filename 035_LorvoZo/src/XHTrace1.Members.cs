/*
 * Offers tracing in two forms. Static Print-style methods forward every message to one shared
 * Tracer created in the static constructor. Disposable instances open a CodeBlockTracer for a
 * named block or method and hand it to CodeBlockTracer.Dispose when the instance is disposed. An
 * instance builds its block tracer only when the assembly calling its constructor is configured
 * for trace, while the static methods make no such check. All static methods carry
 * Conditional("TRACE"), so their calls exist only in callers compiled with TRACE defined.
 */
using System;
using System.Reflection;
using System.Diagnostics;

namespace LorvoZo
{
  using LorvoZo.Private;


  /* -------------------------------------------------------------------------------------------------------------------- */


  // Класс XHTrace.
  [XHSyncOnlyDisposable]
  public class XHTrace: XHDisposable
  {
    // Поля.
    internal static Tracer Tracer;
    /// <summary>
    /// Per-instance block tracer; it stays null whenever the constructor found the calling assembly
    /// not configured for trace.
    /// </summary>
    private CodeBlockTracer _BlockTracer_;


    // Конструкторы.
    public XHTrace(string blockName)
    {
      // GetCallingAssembly names the assembly whose code invoked this constructor, so the trace
      // setting of the user, not of this library, decides whether a block tracer is made.
      // ValidateDisposable runs last in each constructor, after the field has its final value.
      if(XHAssembly.IsConfiguredForTrace(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(false, blockName);
      ValidateDisposable();
    }

    /// <summary>
    /// blockNameFmt and parameters reach CodeBlockTracer unformatted, and when tracing is off no
    /// tracer is built, so nothing is formatted here.
    /// </summary>
    public XHTrace(string blockNameFmt, params object[] parameters)
    {
      if(XHAssembly.IsConfiguredForTrace(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(false, blockNameFmt, parameters);
      ValidateDisposable();
    }

    public XHTrace(MethodBase method)
    {
      if(XHAssembly.IsConfiguredForTrace(Assembly.GetCallingAssembly()))
        _BlockTracer_ = new CodeBlockTracer(false, method);
      ValidateDisposable();
    }


    // Методы протоколирования.
    [Conditional("TRACE")]
    public static void Print(string message)
    { Tracer.Print(message); }

    /// <summary>
    /// Conditional("TRACE") is resolved in the caller's compilation: without TRACE there, the call
    /// and the evaluation of its arguments, including the params array, are removed entirely.
    /// </summary>
    [Conditional("TRACE")]
    public static void Print(string messageFmt, params object[] parameters)
    { Tracer.Print(messageFmt, parameters); }

    [Conditional("TRACE")]
    public static void Print(object obj)
    { Tracer.Print(obj); }

    [Conditional("TRACE")]
    public static void Print(XHTraceMessageCategory messageCategory, string message)
    { Tracer.Print(messageCategory, message); }

    [Conditional("TRACE")]
    public static void Print(XHTraceMessageCategory messageCategory, string messageFmt, params object[] parameters)
    { Tracer.Print(messageCategory, messageFmt, parameters); }

    [Conditional("TRACE")]
    public static void PrintInfo(string message)
    { Tracer.PrintInformation(message); }

    [Conditional("TRACE")]
    public static void PrintInfo(string messageFmt, params object[] parameters)
    { Tracer.PrintInformation(messageFmt, parameters); }

    [Conditional("TRACE")]
    public static void PrintWarning(string message)
    { Tracer.PrintWarning(message); }

    [Conditional("TRACE")]
    public static void PrintWarning(string messageFmt, params object[] parameters)
    { Tracer.PrintWarning(messageFmt, parameters); }

    [Conditional("TRACE")]
    public static void PrintError(string message)
    { Tracer.PrintError(message); }

    [Conditional("TRACE")]
    public static void PrintError(string messageFmt, params object[] parameters)
    { Tracer.PrintError(messageFmt, parameters); }

    [Conditional("TRACE")]
    public static void PrintError(Exception e)
    { Tracer.PrintError(e); }

    [Conditional("TRACE")]
    public static void PrintOperation(string message)
    { Tracer.PrintOperation(message); }

    [Conditional("TRACE")]
    public static void PrintOperation(string messageFmt, params object[] parameters)
    { Tracer.PrintOperation(messageFmt, parameters); }

    [Conditional("TRACE")]
    public static void PrintOperation(bool informationCategory, string message)
    { Tracer.PrintOperation(informationCategory, message); }

    [Conditional("TRACE")]
    public static void PrintOperation(bool informationCategory, string messageFmt, params object[] parameters)
    { Tracer.PrintOperation(informationCategory, messageFmt, parameters); }


    // Методы протоколирования деталей.
    [Conditional("TRACE")]
    public static void DetailedPrint(string caption, string details)
    { Tracer.DetailedPrint(caption, details); }

    [Conditional("TRACE")]
    public static void DetailedPrint(string caption, string detailsFmt, params object[] parameters)
    { Tracer.DetailedPrint(caption, detailsFmt, parameters); }

    [Conditional("TRACE")]
    public static void DetailedPrint(XHTraceMessageCategory messageCategory, string caption, string details)
    { Tracer.DetailedPrint(messageCategory, caption, details); }

    [Conditional("TRACE")]
    public static void DetailedPrint(XHTraceMessageCategory messageCategory, string caption, string detailsFmt, params object[] parameters)
    { Tracer.DetailedPrint(messageCategory, caption, detailsFmt, parameters); }

    [Conditional("TRACE")]
    public static void DetailedPrintInfo(string caption, string details)
    { Tracer.DetailedPrintInformation(caption, details); }

    [Conditional("TRACE")]
    public static void DetailedPrintInfo(string caption, string detailsFmt, params object[] parameters)
    { Tracer.DetailedPrintInformation(caption, detailsFmt, parameters); }

    [Conditional("TRACE")]
    public static void DetailedPrintWarning(string caption, string details)
    { Tracer.DetailedPrintWarning(caption, details); }

    [Conditional("TRACE")]
    public static void DetailedPrintWarning(string caption, string detailsFmt, params object[] parameters)
    { Tracer.DetailedPrintWarning(caption, detailsFmt, parameters); }

    [Conditional("TRACE")]
    public static void DetailedPrintError(string caption, string details)
    { Tracer.DetailedPrintError(caption, details); }

    [Conditional("TRACE")]
    public static void DetailedPrintError(string caption, string detailsFmt, params object[] parameters)
    { Tracer.DetailedPrintError(caption, detailsFmt, parameters); }

    /// <summary>
    /// The only detailed form that takes both a category and an Exception; the other
    /// DetailedPrintError overloads take a caption and text.
    /// </summary>
    [Conditional("TRACE")]
    public static void DetailedPrintError(XHTraceMessageCategory messageCategory, string caption, Exception e)
    { Tracer.DetailedPrintError(messageCategory, caption, e); }


    // Член XHDisposable.
    protected override void OnDispose(bool synchronous)
    {
      // The field goes to the static CodeBlockTracer.Dispose rather than to an instance Dispose
      // call, and this is also the path taken when the field is null.
      CodeBlockTracer.Dispose(_BlockTracer_);
    }


    // Статический конструктор.
    static XHTrace()
    {
      // The static constructor runs before the first static call or construction, so the shared
      // Tracer is assigned before any forwarding method reads it; being internal and writable, it
      // can be replaced from elsewhere in the assembly.
      Tracer = new Tracer(false);
      LorvoZo_Core.Access();
    }
  }
} // namespace LorvoZo
