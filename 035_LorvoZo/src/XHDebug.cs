using System.Diagnostics;
using System.Reflection;

namespace LorvoZo
{
  // Debug output (System.Diagnostics.Debug), the DEBUG counterpart of XHTrace. An instance marks
  // a code block: "=== In ..." when made, "=== Out of ..." when disposed.
  [XHSyncOnlyDisposable]
  public class XHDebug : XHDisposable
  {
    internal static Tracer Tracer;
    private CodeBlockTracer _BlockTracer_;

    // The block is named after the method, as XHTrace's block is.
    public XHDebug(MethodBase method)
    {
      _BlockTracer_ = new CodeBlockTracer(true, method);
      ValidateDisposable();
    }

    protected override void OnDispose(bool synchronous)
    {
      CodeBlockTracer.Dispose(_BlockTracer_);
    }

    static XHDebug()
    {
      Tracer = new Tracer(true);
      LorvoZo_Core.Access();
    }

    // Prints "* message ...".
    [Conditional("DEBUG")]
    public static void PrintOperation(string message)
    { Tracer.PrintOperation(message); }

    [Conditional("DEBUG")]
    public static void PrintOperation(string messageFmt, params object[] parameters)
    { Tracer.PrintOperation(messageFmt, parameters); }

    [Conditional("DEBUG")]
    public static void DetailedPrintError(string caption, string details)
    { Tracer.DetailedPrintError(caption, details); }

    [Conditional("DEBUG")]
    public static void DetailedPrintError(string caption, string detailsFmt, params object[] parameters)
    { Tracer.DetailedPrintError(caption, detailsFmt, parameters); }
  } // XHDebug class
}
