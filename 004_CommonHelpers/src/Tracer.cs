/*
 * Formats and writes single trace lines for HDebug, HTrace and CodeBlockTracer. The print
 * overloads funnel into Print(category, message). That method builds a line from an optional
 * leading line break, the module name, a category character and the message. It then writes the
 * line under one static lock, either to the Debug or Trace listeners or, on Win32, through
 * OutputDebugString. The format overloads apply string.Format first. The debug and trace instances
 * share the first-print flag and the lock.
 */
using System;
using System.Diagnostics;

namespace CommonHelpers
{
  internal class Tracer
  {

    private bool _Debug_;
    /// <summary>
    /// Static, so both Tracer instances share one first-print state.
    /// </summary>
    private static bool _WasPrinted_;
    /// <summary>
    /// Static lock that serializes output and indent changes from both instances and all threads.
    /// </summary>
    private static readonly object _StaticSyncRoot_ = new object();

    public Tracer(bool debug)
    {
      _Debug_ = debug;
    }

    public void Print()
    {
      Print("");
    }

    public void Print(string message)
    {
      Print(HTraceMessageCategory.Neutral, message);
    }

    public void Print(string messageFmt, params object[] parameters)
    {
      Print(HTraceMessageCategory.Neutral, string.Format(messageFmt, parameters));
    }

    /// <summary>
    /// Throws NullReferenceException when obj is null.
    /// </summary>
    public void Print(object obj)
    {
      Print(HTraceMessageCategory.Neutral, obj.ToString());
    }

    /// <summary>
    /// Writes nothing when the category is None, because doPrint is false and every write is
    /// guarded by it.
    /// </summary>
    public void Print(HTraceMessageCategory messageCategory, string message)
    {
      bool doPrint = messageCategory != HTraceMessageCategory.None;

      lock (_StaticSyncRoot_)
      {
        // isWASM is just the negation of HCompilationCH.IsWin32; when it is false, output goes
        // through OutputDebugString.
        bool isWASM = !HCompilationCH.IsWin32;

        // The saved level is put back in the finally block, so the caller's indentation survives
        // even if formatting or writing throws.
        int indentWas = isWASM ? Trace.IndentLevel : 0;

        // The indent is zeroed so the line starts at column zero; None skips this because nothing
        // is written.
        if (doPrint && isWASM)
          if (_Debug_)
            Debug.IndentLevel = 0;
          else
            Trace.IndentLevel = 0;

        try
        {
          // Example: MainModuleName "App", category Warning and message "x" give "App W >> x". A
          // line break comes first when HOps.Exchange on _WasPrinted_ returns false. When
          // CommonHelpersLibrary.IsWASM is true the module part is dropped, giving "W >> x". The
          // line is built even for None.
          string text = HString.FormatAsText(
             "{0}{1}{2} >> {3}"
            , HOps.Exchange(ref _WasPrinted_, true) ? "" : Environment.NewLine
            , CommonHelpersLibrary.IsWASM ? "" : HProgram.MainModuleName + " "
            , GetMessageCategotyChar(messageCategory)
            , message);

          // Non-Win32 writes go to Debug or Trace according to _Debug_ and are flushed at once;
          // Win32 uses OutputDebugString.
          if (doPrint)
            if (isWASM)
              if (_Debug_)
              {
                Debug.WriteLine(text);
                Debug.Flush();
              }
              else
              {
                Trace.WriteLine(text);
                Trace.Flush();
              }
            else
              Win32_Core.OutputDebugString(text);
        }
        finally
        {
          // Restores the indent only under the same conditions that changed it.
          if (doPrint)
            if (isWASM)
              if (_Debug_)
                Debug.IndentLevel = indentWas;
              else
                Trace.IndentLevel = indentWas;
        }
      }
    }

    public void Print(HTraceMessageCategory messageCategory, string messageFmt, params object[] parameters)
    {
      Print(messageCategory, string.Format(messageFmt, parameters));
    }

    public void PrintInformation(string message)
    {
      Print(HTraceMessageCategory.Information, message);
    }

    public void PrintInformation(string messageFmt, params object[] parameters)
    {
      Print(HTraceMessageCategory.Information, string.Format(messageFmt, parameters));
    }

    public void PrintWarning(string message)
    {
      Print(HTraceMessageCategory.Warning, message);
    }

    public void PrintWarning(string messageFmt, params object[] parameters)
    {
      Print(HTraceMessageCategory.Warning, string.Format(messageFmt, parameters));
    }

    public void PrintError(string message)
    {
      Print(HTraceMessageCategory.Error, message);
    }

    public void PrintError(string messageFmt, params object[] parameters)
    {
      Print(HTraceMessageCategory.Error, string.Format(messageFmt, parameters));
    }

    public void PrintError(Exception e)
    {
      // Only the message is printed; the stack trace and inner exceptions are dropped.
      PrintError(e.Message);
    }

    public void PrintOperation(string message)
    {
      PrintOperation(false, message);
    }

    public void PrintOperation(string messageFmt, params object[] parameters)
    {
      PrintOperation(false, messageFmt, parameters);
    }

    public void PrintOperation(bool informationCategory, string message)
    {
      // message is a format argument, not the format, so braces in it print as they are; "Load"
      // becomes "* Load ...".
      Print(informationCategory ? HTraceMessageCategory.Information : HTraceMessageCategory.Neutral, "* {0} ...", message);
    }

    public void PrintOperation(bool informationCategory, string messageFmt, params object[] parameters)
    {
      PrintOperation(informationCategory, string.Format(messageFmt, parameters));
    }

    public void DetailedPrint(string caption, string details)
    {
      DetailedPrint(HTraceMessageCategory.Neutral, caption, details);
    }

    public void DetailedPrint(string caption, string detailsFmt, params object[] parameters)
    {
      DetailedPrint(HTraceMessageCategory.Neutral, caption, detailsFmt, parameters);
    }

    public void DetailedPrint(HTraceMessageCategory messageCategory, string caption, string details)
    {
      // details is also passed as an argument, so braces in it are safe; caption "File" and
      // details "a.txt" give File: "a.txt".
      Print(messageCategory, "{0}: \"{1}\".", caption, details);
    }

    public void DetailedPrint(HTraceMessageCategory messageCategory, string caption, string detailsFmt, params object[] parameters)
    {
      DetailedPrint(messageCategory, caption, string.Format(detailsFmt, parameters));
    }

    public void DetailedPrintInformation(string caption, string details)
    {
      DetailedPrint(HTraceMessageCategory.Information, caption, details);
    }

    public void DetailedPrintInformation(string caption, string detailsFmt, params object[] parameters)
    {
      DetailedPrint(HTraceMessageCategory.Information, caption, detailsFmt, parameters);
    }

    public void DetailedPrintWarning(string caption, string details)
    {
      DetailedPrint(HTraceMessageCategory.Warning, caption, details);
    }

    public void DetailedPrintWarning(string caption, string detailsFmt, params object[] parameters)
    {
      DetailedPrint(HTraceMessageCategory.Warning, caption, detailsFmt, parameters);
    }

    public void DetailedPrintError(string caption, string details)
    {
      DetailedPrint(HTraceMessageCategory.Error, caption, details);
    }

    public void DetailedPrintError(string caption, string detailsFmt, params object[] parameters)
    {
      DetailedPrint(HTraceMessageCategory.Error, caption, detailsFmt, parameters);
    }

    public void DetailedPrintError(HTraceMessageCategory messageCategory, string caption, Exception e)
    {
      // Passes only e.Message to DetailedPrintError, which writes the line in the Error category.
      DetailedPrintError(caption, e.Message);
    }

    private static char GetMessageCategotyChar(HTraceMessageCategory messageCategory)
    {
      switch (messageCategory)
      {
        // None maps to char 0, but Print writes nothing for None, so that character never reaches
        // the output.
        case HTraceMessageCategory.None: return (char)0;
        case HTraceMessageCategory.Neutral: return '—'; //  Em-dash
        case HTraceMessageCategory.Information: return 'I';
        case HTraceMessageCategory.Warning: return 'W';
        case HTraceMessageCategory.Error: return 'E';
        // Any other value throws inside Print's try block, so the finally still restores the
        // indent and the lock is released.
        default: throw HArgChecking.ArgumentException_IncorrectArguments;
      }
    }

  }
}
