// Example of LorvoZo's core library (035): initialization, argument and result checks, number
// parsing, the text builder and tracing.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using LorvoZo;

// XHTrace traces only in assemblies marked for it.
[assembly: XHTraceConfiguration]

namespace LorvoZo.Example
{
  public static class Program
  {
    public static int Main()
    {
      LorvoZoLibrary.Initialize(LorvoZoLibInitFlags.SpecifyMainThread | LorvoZoLibInitFlags.IsProcessOwner);
      Console.WriteLine("Initialized: process owner = {0}, in main thread = {1}, fatal error flags = {2}",
        XHProgram.IsProcessOwner, XHProgram.IsInMainThread, XHFatalError.Flags);

      // Argument and result checks.
      try { XHArgChecking.VerifyBetween(12, 1, 10); }
      catch (ArgumentOutOfRangeException e) { Console.WriteLine("VerifyBetween(12, 1, 10): {0}", e.GetType().Name); }
      try { XHResultChecking.VerifyNotNull(null); }
      catch (XHResultNullException e) { Console.WriteLine("Result check of null: {0}", e.GetType().Name); }

      // Number types and parsers.
      Console.WriteLine("XHInt32.ParseInvariant(\" 1234 \") = {0}", XHInt32.ParseInvariant(" 1234 "));
      Console.WriteLine("XHByte.HexParse(\"FF\") = {0}", XHByte.HexParse("FF"));
      Console.WriteLine("XHUInt32.ToHexString(48879, true) = {0}", XHUInt32.ToHexString(48879, true));
      Console.WriteLine("XHInt32.TryParse(\"12x\") = {0}", XHInt32.TryParse("12x", out int _, out XHParseValueException pe) + " (" + pe.Message + ")");
      Console.WriteLine("XHDecimal.ParseInvariant(\"\", 7.5) = {0}", XHDecimal.ParseInvariant("", 7.5m));

      // Text builder.
      var sb = new StringBuilder();
      XHTextBuilder.AppendLine(sb, "First block");
      XHTextBuilder.AppendLine(sb, true, "Second block: {0}", 2);
      Console.WriteLine("Text builder:\n{0}", sb);

      // Tracing: a block and a message, shown through a console listener.
      Trace.Listeners.Add(new ConsoleTraceListener());
      using (new XHTrace("Example block"))
        XHTrace.PrintInfo("Sum = {0}", 2 + 3);
      Trace.Flush();

      return XHProgram.PrepareToExit();
    }
  }
}
