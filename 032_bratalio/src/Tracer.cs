/*
 * Formats and writes single trace messages for the debug and trace facades, each of which owns one
 * instance whose flag picks Debug or Trace as the sink. Every overload funnels into
 * Print(category, message), which builds the final text and writes it under a lock; the helper
 * overloads add prefixes on the way, such as "## ", "* ... " or a "=== caption: ===" header. The
 * lock object and the printed flag are static, so both instances share them, and messages from
 * either facade are written one whole message at a time.
 */
using System;
using System.Diagnostics;

namespace bratalio;

/// <summary>Class for outputting text into the trace console.
/// External users are required to work with the debug.Print* and trace.Print* families.</summary>
public class Tracer
{
  #region this
  /// <summary>
  /// Static, so both facade instances share it. Print hands it by reference to ops.Exchange
  /// together with true; when that call returns false, the text being built is prefixed with
  /// Environment.NewLine.
  /// </summary>
  private static bool _wasPrinted;
  /// <summary>
  /// True routes output and indent handling through Debug, false through Trace; the value is fixed
  /// by the constructor.
  /// </summary>
  private        bool _debug;
    #endregion
  internal Tracer(bool debug) => _debug = debug;
  #region Trace printing and tracing - simple form

  /// <summary>
  /// An empty call prints a Neutral message with empty text, so for a program named app the line
  /// reads "app &gt;&gt; ".
  /// </summary>
  internal void Print                (                                                                       ) => Print   (             "");
  internal void Print                (string  message                                                       ) => Print   (TraceMessageCategory.Neutral,                               message);
  internal void Print                (string  messageFmt                             , params object[] args) => Print   (TraceMessageCategory.Neutral,                               messageFmt.FMT(           args));
  /// <summary>
  /// Objects are turned into text by STR(false) and then printed under the Neutral category.
  /// </summary>
  internal void Print                (object  obj                                                           ) => Print   (TraceMessageCategory.Neutral,                               obj     .STR(false));

  internal void Print                (TraceMessageCategory messageCategory, string message                  ) {
    // None is the only uncategorized value. RELEASE is fixed to false and DEBUG to true below, so
    // the early return never fires and every None message is suppressed: it is formatted, which
    // also sets the printed flag, but it is not written.
    bool    categorized = messageCategory != TraceMessageCategory.None;
    if (RELEASE && !categorized) return;
    bool    suppressed  = DEBUG && !categorized;
    // SyncRoot serializes the indent save, the write and the restore across both facades and any
    // other code locking the same object, so concurrent messages do not interleave.
    lock  (SyncRoot)
    {
      // indented is the negation of toDebugger, so exactly one of the two write paths below runs
      // for a message that is not suppressed.
      bool toDebugger   = ops.False;
      bool indented     = !toDebugger;
      int indent_level = indented? Trace.IndentLevel : 0;
      // The current level is saved and the sink's level set to 0 so the message starts flush left.
      // The finally block restores the saved value even if formatting or writing throws, and a
      // suppressed message never touches the level.
      if (indented && !suppressed) { if (_debug) Debug.IndentLevel = 0; else Trace.IndentLevel = 0; }
      try
      {
        // The parts are a line break when ops.Exchange returns false, the program's SimpleName
        // plus a space unless urtx.IsWASM, the category token, a space, then the text. A Warning
        // "disk low" from a program named app on a non-WASM platform gives "app W: disk low".
        message = str.FMT("{0}{1}{2} {3}", ops.Exchange(ref _wasPrinted, true)? "" : Environment.NewLine, urtx.IsWASM? "" : program.SimpleName + " ", GetMessageCategotyToken(messageCategory), message);
        // This return sits inside try, so finally still runs; it changes nothing because the level
        // was left alone for suppressed messages.
        if (suppressed) return;
        if (platform.IsWin32) /* As of May-2019, .NET Core traces were udirectly written to the Code.exe debugging console as ANSI strings! */ 
          message = message.AsAnsi();
        if (indented)
        {
          if (_debug) WriteDebugLine(message); else WriteTraceLine(message);
        }
        if (toDebugger)
          w32_core.OutputDebugString(message);
      } finally { if (indented && !suppressed) { if (_debug) Debug.IndentLevel = indent_level; else Trace.IndentLevel = indent_level; } }
      // Each write is flushed at once, so the text reaches listeners before the lock is released.
      void WriteDebugLine(string msg)
      {
        Debug.WriteLine(msg);
        Debug.Flush();
      }
      void WriteTraceLine(string msg)
      {
        Trace.WriteLine(msg);
        Trace.Flush();
      }
    }
  }

  /// <summary>
  /// Formats with FMT first, then prints under the given category.
  /// </summary>
  internal void Print                (TraceMessageCategory messageCategory, string messageFmt       , params object[] args) => Print(messageCategory, message: messageFmt.FMT(args));

  #endregion

  #region Trace printing and tracing - advanced form

  /// <summary>
  /// Information messages carry the "I:" token.
  /// </summary>
  internal void PrintInfo            (string  message                                                       ) => Print(TraceMessageCategory.Information, message);
  internal void PrintInfo            (string  messageFmt                             , params object[] args) => Print(TraceMessageCategory.Information, messageFmt.FMT(args));
  /// <summary>
  /// Comments are Information messages whose text starts with "## ", so PrintComment("done") ends
  /// as "... I: ## done".
  /// </summary>
  internal void PrintComment         (string  message                                                       ) => PrintInfo     ("## {0}", message);
  internal void PrintComment         (string  messageFmt                             , params object[] args) => PrintComment  (messageFmt.FMT(args));
  internal void PrintWarning         (string  message                                                      ) => Print(TraceMessageCategory.Warning, message);
  internal void PrintWarning         (string  messageFmt                             , params object[] args) => Print(TraceMessageCategory.Warning, messageFmt.FMT(args));
  internal void PrintError           (string  message                                                      ) => Print(TraceMessageCategory.Error  , message);
  internal void PrintError           (string  messageFmt                             , params object[] args) => Print(TraceMessageCategory.Error  , messageFmt.FMT(args));
  /// <summary>
  /// The exception is printed as its ChainedMessage text under the Error category.
  /// </summary>
  internal void PrintError           (Exception e                                                           ) => PrintError               (e.ChainedMessage());
  internal void PrintOperation       (string  message                                                       ) => PrintOperation   (false                   ,    message);
  internal void PrintOperation       (string  messageFmt                             , params object[] args) => PrintOperation   (false                   , messageFmt, args);
  /// <summary>
  /// AsSingleLine collapses the text, which is then wrapped as "* text ..."; the flag picks
  /// Information ("I:") over Neutral ("&gt;&gt;"). PrintOperation("load") prints "... &gt;&gt; *
  /// load ...".
  /// </summary>
  internal void PrintOperation       (bool    informationCategory, string message                           ) {
    Print(informationCategory? TraceMessageCategory.Information : TraceMessageCategory.Neutral, "* {0} ...", message.AsSingleLine());
  }
  internal void PrintOperation       (bool    informationCategory, string messageFmt        , params object[] args) => PrintOperation(informationCategory, messageFmt.FMT(args));
  internal void DetailedPrint        (string  caption                                                        , string details          ) => DetailedPrint        (TraceMessageCategory.Neutral    ,                        caption            , details          );
  internal void DetailedPrint        (string  caption                                                        , string detailsFmt        , params object[] args) => DetailedPrint        (TraceMessageCategory.Neutral    ,                        caption            , detailsFmt       , args);
  /// <summary>
  /// Only the caption is made single-line, and the details keep their own line breaks after a
  /// newline. DetailedPrint("cfg", "a=1") writes the token and "=== cfg: ===" on one line and "a=1"
  /// on the next.
  /// </summary>
  internal void DetailedPrint        (TraceMessageCategory messageCategory, string caption                   , string details           ) => Print (messageCategory                     ,    "=== {0}: ===\n{1}" , caption.AsSingleLine  (), details                               );
  internal void DetailedPrint        (TraceMessageCategory messageCategory, string caption                   , string detailsFmt        , params object[] args) => DetailedPrint(messageCategory, caption, detailsFmt.FMT(args));
  internal void DetailedPrintInfo    (string  caption                                                        , string details           ) => DetailedPrint        (TraceMessageCategory.Information                              ,                                 caption      , details          );
  internal void DetailedPrintInfo    (string  caption                                                        , string detailsFmt        , params object[] args) => DetailedPrint        (TraceMessageCategory.Information                              ,                                 caption      , detailsFmt       , args);
  internal void DetailedPrintWarning (string  caption                                                        , string details           ) => DetailedPrint        (TraceMessageCategory.Warning                                   ,                                 caption      , details          );
  internal void DetailedPrintWarning (string  caption                                                        , string detailsFmt        , params object[] args) => DetailedPrint        (TraceMessageCategory.Warning                                   ,                                 caption      , detailsFmt       , args);
  internal void DetailedPrintError   (string  caption                                                        , string details           ) => DetailedPrint        (TraceMessageCategory.Error                                     ,                                 caption      , details          );
  internal void DetailedPrintError   (string  caption                                                        , string detailsFmt        , params object[] args) => DetailedPrint        (TraceMessageCategory.Error                                     ,                                 caption      , detailsFmt       , args);
  /// <summary>
  /// Converts the exception with ChainedMessage and sends it through the caption and details error
  /// overload.
  /// </summary>
  internal void DetailedPrintError   (TraceMessageCategory messageCategory, string caption                   , Exception e              ) => DetailedPrintError   (                                                                              caption      , e.ChainedMessage ());

  /// <summary>
  /// Maps each category to the token placed between the program name and the text; a value outside
  /// the five cases throws ArgumentOutOfRangeException.
  /// </summary>
  private static string GetMessageCategotyToken(TraceMessageCategory messageCategory) {
    switch (messageCategory) {
    case TraceMessageCategory.None       : return "";
    case TraceMessageCategory.Neutral    : return ">>";
    case TraceMessageCategory.Information: return "I:";
    case TraceMessageCategory.Warning    : return "W:";
    case TraceMessageCategory.Error      : return "E:";
    }
    throw new ArgumentOutOfRangeException("Incorrect trace message category enum-value.", "messageCategory");
  }

  #endregion

  /// <summary>
  /// These are constants, so the uncategorized branch in Print is decided by them alone and never
  /// varies at run time.
  /// </summary>
  public static bool DEBUG   { get =>  true; }
  public static bool RELEASE { get => false; }

  /// <summary>
  /// Being public and static, it can also be locked by code outside this class to keep its own
  /// output from interleaving with these messages.
  /// </summary>
  public static readonly object SyncRoot = new object();
}
