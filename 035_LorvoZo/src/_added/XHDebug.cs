using System.Diagnostics;

namespace LorvoZo
{
  // Debug output (System.Diagnostics.Debug), the DEBUG counterpart of XHTrace.
  public static class XHDebug
  {
    internal static Tracer Tracer;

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
