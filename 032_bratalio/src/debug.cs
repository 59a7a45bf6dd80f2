/*
 * Exposes the tracer as static methods that write through Debug, plus block helpers that wrap a
 * delegate in a traced region. The Print* family forwards one-to-one to a Tracer built with debug
 * set to true. Because these methods are marked Conditional("DEBUG"), their calls vanish,
 * arguments included, from call sites compiled without the DEBUG symbol. The Do and Do_A helpers
 * are not conditional: they always run the block. They check the calling assembly with
 * IsConfiguredForDebug and pass the result as the condition to the matching trace overload.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace bratalio;

public static class debug
{
  /// <summary>
  /// Built with debug true, so output goes to Debug.WriteLine and Debug's indent level. It shares
  /// the static lock and printed flag with trace's instance, so debug and trace messages never
  /// interleave mid-message.
  /// </summary>
  internal static readonly Tracer Tracer = new(debug: true);
  /// <summary>
  /// The compiler drops each call to a Conditional method, with its argument expressions, from code
  /// built without DEBUG. The symbol is taken from the caller's compilation, so side effects inside
  /// the arguments happen only in the caller's DEBUG builds.
  /// </summary>
  [Conditional("DEBUG")] public static void Print                (                                                                        ) => Tracer.Print                (                                                );
  [Conditional("DEBUG")] public static void Print                (string  message                                                       ) => Tracer.Print                (message                                         );
  /// <summary>
  /// The format arguments are applied by FMT inside Tracer, after the call has survived the
  /// Conditional check.
  /// </summary>
  [Conditional("DEBUG")] public static void Print                (string  messageFmt                             , params object[] args) => Tracer.Print                (messageFmt                              , args);
  /// <summary>
  /// The object reaches the output as its STR(false) text under the "&gt;&gt;" token.
  /// </summary>
  [Conditional("DEBUG")] public static void Print                (object  obj                                                           ) => Tracer.Print                (obj                                             );
  /// <summary>
  /// Passing TraceMessageCategory.None gives a message that Tracer formats but, with its fixed
  /// DEBUG and RELEASE values, does not write.
  /// </summary>
  [Conditional("DEBUG")] public static void Print                (TraceMessageCategory messageCategory, string message                  ) => Tracer.Print                (messageCategory, message                );
  [Conditional("DEBUG")] public static void Print                (TraceMessageCategory messageCategory, string messageFmt       , params object[] args) => Tracer.Print                (messageCategory, messageFmt             , args);
  /// <summary>
  /// Information messages show the "I:" token after the program name.
  /// </summary>
  [Conditional("DEBUG")] public static void PrintInfo            (string  message                                                       ) => Tracer.PrintInfo            (message                                         );
  [Conditional("DEBUG")] public static void PrintInfo            (string  messageFmt                             , params object[] args) => Tracer.PrintInfo            (messageFmt                              , args);
  /// <summary>
  /// Prints as Information with a "## " prefix, so PrintComment("step") shows "I: ## step" after
  /// the program name.
  /// </summary>
  [Conditional("DEBUG")] public static void PrintComment         (string  message                                                       ) => Tracer.PrintComment         (message                                         );
  [Conditional("DEBUG")] public static void PrintComment         (string  messageFmt                             , params object[] args) => Tracer.PrintComment         (messageFmt                              , args);
  /// <summary>
  /// Warning messages carry "W:", error messages "E:".
  /// </summary>
  [Conditional("DEBUG")] public static void PrintWarning         (string  message                                                       ) => Tracer.PrintWarning         (message                                         );
  [Conditional("DEBUG")] public static void PrintWarning         (string  messageFmt                             , params object[] args) => Tracer.PrintWarning         (messageFmt                              , args);
  [Conditional("DEBUG")] public static void PrintError           (string  message                                                       ) => Tracer.PrintError           (message                                         );
  [Conditional("DEBUG")] public static void PrintError           (string  messageFmt                             , params object[] args) => Tracer.PrintError           (messageFmt                              , args);
  /// <summary>
  /// The exception's ChainedMessage becomes the text of an "E:" message.
  /// </summary>
  [Conditional("DEBUG")] public static void PrintError           (Exception e                                                           ) => Tracer.PrintError           (e                                               );
  /// <summary>
  /// Operation text is collapsed to a single line and wrapped as "* text ...". These first two
  /// overloads use the Neutral token; the bool overloads choose Information when true.
  /// </summary>
  [Conditional("DEBUG")] public static void PrintOperation       (string  message                                                       ) => Tracer.PrintOperation       (message                                         );
  [Conditional("DEBUG")] public static void PrintOperation       (string  messageFmt                             , params object[] args) => Tracer.PrintOperation       (messageFmt                              , args);
  [Conditional("DEBUG")] public static void PrintOperation       (bool    informationCategory, string message                           ) => Tracer.PrintOperation       (informationCategory, message            );
  [Conditional("DEBUG")] public static void PrintOperation       (bool    informationCategory, string messageFmt        , params object[] args) => Tracer.PrintOperation       (informationCategory, messageFmt         , args);
  /// <summary>
  /// Detailed prints emit a "=== caption: ===" header followed on the next line by the details.
  /// Both are in one Print call, so they form one locked write.
  /// </summary>
  [Conditional("DEBUG")] public static void DetailedPrint        (string  caption                                     , string details          ) => Tracer.DetailedPrint        (caption                                     , details          );
  [Conditional("DEBUG")] public static void DetailedPrint        (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrint        (caption                                     , detailsFmt        , args);
  [Conditional("DEBUG")] public static void DetailedPrint        (TraceMessageCategory messageCategory, string caption, string details          ) => Tracer.DetailedPrint        (messageCategory, caption                    , details          );
  [Conditional("DEBUG")] public static void DetailedPrint        (TraceMessageCategory messageCategory, string caption, string detailsFmt       , params object[] args) => Tracer.DetailedPrint        (messageCategory, caption                    , detailsFmt        , args);
  /// <summary>
  /// The Info, Warning and Error variants differ only in the category token placed before the
  /// header.
  /// </summary>
  [Conditional("DEBUG")] public static void DetailedPrintInfo    (string  caption                                     , string details          ) => Tracer.DetailedPrintInfo    (caption                                     , details          );
  [Conditional("DEBUG")] public static void DetailedPrintInfo    (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrintInfo    (caption                                     , detailsFmt        , args);
  [Conditional("DEBUG")] public static void DetailedPrintWarning (string  caption                                     , string details          ) => Tracer.DetailedPrintWarning (caption                                     , details          );
  [Conditional("DEBUG")] public static void DetailedPrintWarning (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrintWarning (caption                                     , detailsFmt        , args);
  [Conditional("DEBUG")] public static void DetailedPrintError   (string  caption                                     , string details          ) => Tracer.DetailedPrintError   (caption                                     , details          );
  [Conditional("DEBUG")] public static void DetailedPrintError   (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrintError   (caption                                     , detailsFmt        , args);
  /// <summary>
  /// Forwards the caption and exception to Tracer, which prints the caption header over the
  /// exception's ChainedMessage as an error-detailed message.
  /// </summary>
  [Conditional("DEBUG")] public static void DetailedPrintError   (TraceMessageCategory messageCategory, string caption, Exception e               ) => Tracer.DetailedPrintError   (messageCategory, caption                    , e                );

  /// <summary>Start of a (trace) code block, whose body is passed as a delegate - as in the example below:
  /// * debug.Do(SimpleName + '.' + method.Name, () => {
  ///   << debug statements (block body) >>
  /// });
  /// Or, a more terse version:
  /// * debug.Do(method, () => {
  ///   << debug statements (block body) >>
  /// })
  /// Debug output created by those statements is indented inside the beginning and ending tracepoints.</summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do                (string      blockName                           ,                 Action     block) => trace.Do      (Assembly.GetCallingAssembly().IsConfiguredForDebug(), blockName, block);
  /// <summary>
  /// NoInlining keeps each helper as its own stack frame, so GetCallingAssembly reports the
  /// assembly that called debug.Do. That IsConfiguredForDebug result becomes the condition for
  /// trace.Do, which checks IsConfiguredForTrace on its own caller, the assembly that contains this
  /// class. The block is traced only when both checks hold and it runs in any case.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do                ([req] MethodBase method                         ,                 Action     block) => trace.Do      (Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, block);
  /// <summary>
  /// expanded is passed through unchanged; the two-argument MethodBase overload reaches trace.Do
  /// with expanded true.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do                ([req] MethodBase method                         ,      bool     expanded, Action     block) => trace.Do      (Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, expanded, block);
  /// <summary>
  /// CallerMemberName fills memberName with the name of the member that called debug.Do. It is
  /// forwarded explicitly, so trace.Do does not fill in its own caller name, "Do".
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do                (Type objectType                                     ,                 Action     block                                                        , [CallerMemberName] string memberName = "") => trace.Do(Assembly.GetCallingAssembly().IsConfiguredForDebug(), objectType, block, memberName);
  /// <summary>
  /// The caller's condition comes first and &amp;&amp; short-circuits, so a false condition skips
  /// the assembly lookup and hands false onward; the block still runs, untraced.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do(     bool condition, string      blockName                           ,                 Action     block) => trace.Do(condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), blockName, block);
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do(     bool condition, [req] MethodBase method                         ,                 Action     block) => trace.Do(condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, block);
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do(     bool condition, [req] MethodBase method                         ,      bool     expanded, Action     block) => trace.Do(condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, expanded, block);
  [MethodImpl(MethodImplOptions.NoInlining)] public static void Do(     bool condition, Type objectType                                     ,                 Action     block                                                        , [CallerMemberName] string memberName = "") => trace.Do(condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), objectType, block, memberName);
  /// <summary>
  /// The Task from trace.Do_A is returned as is, so the block's completion and any exception reach
  /// the caller through it.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           (string  blockName                           ,  Func<Task>     blockA                                                                          ) => trace.Do_A    (Assembly.GetCallingAssembly().IsConfiguredForDebug(), blockName, blockA);
  /// <summary>
  /// Unlike the synchronous MethodBase overload, this one ends at trace.Do_A with expanded false,
  /// because trace's helper supplies false when no flag is given.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           ([req] MethodBase method                         ,  Func<Task>     blockA                                                                          ) => trace.Do_A    (Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, blockA);
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           ([req] MethodBase method                         ,      bool     expanded , Func<Task>     blockA                                                                          ) => trace.Do_A    (Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, expanded, blockA);
  /// <summary>
  /// memberName is forwarded explicitly, as in Do, so the traced name is the original caller's.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           (Type objectType                                     ,  Func<Task>     blockA                                                                          , [CallerMemberName] string memberName = "") => trace.Do_A    (Assembly.GetCallingAssembly().IsConfiguredForDebug(), objectType, blockA, memberName);
  /// <summary>
  /// A false condition skips the calling-assembly check; blockA is still awaited inside trace's
  /// async helper, only without tracing.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , string  blockName                           ,  Func<Task>     blockA                                                                          ) => trace.Do_A    (condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), blockName, blockA);
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , [req] MethodBase method                         ,  Func<Task>     blockA                                                                          ) => trace.Do_A    (condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, blockA);
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , [req] MethodBase method                         ,      bool     expanded , Func<Task>     blockA                                                                          ) => trace.Do_A    (condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), method, expanded, blockA);
  /// <summary>
  /// Same short-circuit rule as the other conditional overloads, with the type and caller name
  /// handed on.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , Type objectType                                     ,  Func<Task>     blockA                                                                          , [CallerMemberName] string memberName = "") => trace.Do_A    (condition && Assembly.GetCallingAssembly().IsConfiguredForDebug(), objectType, blockA, memberName);
}
