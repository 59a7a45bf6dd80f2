/*
 * Provides the Trace-backed counterpart of the debug facade. Print* calls forward to a Tracer
 * built with debug false and survive only in callers compiled with the TRACE symbol. Each Do
 * overload opens a TRACE_IF scope, runs the block inside it and disposes the scope when the block
 * returns or throws. The scope's flag combines an optional caller condition with
 * IsConfiguredForTrace on the calling assembly. Do_A overloads read the calling assembly in a
 * synchronous public wrapper and hand it to a private async _Do_A that holds the scope open across
 * the awaited block.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace bratalio;

public static class trace
{
  /// <summary>
  /// Built with debug false, so output goes through Trace.WriteLine and Trace's indent level. It
  /// shares the static lock and printed flag with debug's instance.
  /// </summary>
  internal static readonly Tracer Tracer = new Tracer(debug: false);
  /// <summary>
  /// Conditional("TRACE") removes these calls and the evaluation of their arguments from any caller
  /// compiled without TRACE; the methods still exist in this assembly, and only the call sites
  /// vanish.
  /// </summary>
  [Conditional("TRACE")] public static void Print                (                                                                        ) => Tracer.Print                (                                                );
  [Conditional("TRACE")] public static void Print                (string  message                                                       ) => Tracer.Print                (message                                         );
  /// <summary>
  /// The arguments are applied by FMT inside Tracer before the category is considered.
  /// </summary>
  [Conditional("TRACE")] public static void Print                (string  messageFmt                             , params object[] args) => Tracer.Print                (messageFmt                              , args);
  /// <summary>
  /// The object's STR(false) text is printed under the "&gt;&gt;" token.
  /// </summary>
  [Conditional("TRACE")] public static void Print                (object  obj                                                           ) => Tracer.Print                (obj                                             );
  [Conditional("TRACE")] public static void Print                (TraceMessageCategory messageCategory, string message                  ) => Tracer.Print                (messageCategory, message                );
  /// <summary>
  /// FMT runs before category handling, so a None message still costs a formatting pass even though
  /// it is not written.
  /// </summary>
  [Conditional("TRACE")] public static void Print                (TraceMessageCategory messageCategory, string messageFmt       , params object[] args) => Tracer.Print                (messageCategory, messageFmt             , args);
  [Conditional("TRACE")] public static void PrintInfo            (string  message                                                       ) => Tracer.PrintInfo            (message                                         );
  [Conditional("TRACE")] public static void PrintInfo            (string  messageFmt                             , params object[] args) => Tracer.PrintInfo            (messageFmt                              , args);
  /// <summary>
  /// Comments come out as Information messages whose text begins with "## ".
  /// </summary>
  [Conditional("TRACE")] public static void PrintComment         (string  message                                                       ) => Tracer.PrintComment         (message                                         );
  [Conditional("TRACE")] public static void PrintComment         (string  messageFmt                             , params object[] args) => Tracer.PrintComment         (messageFmt                              , args);
  /// <summary>
  /// The Warning and Error families differ only in the token, "W:" or "E:".
  /// </summary>
  [Conditional("TRACE")] public static void PrintWarning         (string  message                                                       ) => Tracer.PrintWarning         (message                                         );
  [Conditional("TRACE")] public static void PrintWarning         (string  messageFmt                             , params object[] args) => Tracer.PrintWarning         (messageFmt                              , args);
  [Conditional("TRACE")] public static void PrintError           (string  message                                                       ) => Tracer.PrintError           (message                                         );
  [Conditional("TRACE")] public static void PrintError           (string  messageFmt                             , params object[] args) => Tracer.PrintError           (messageFmt                              , args);
  /// <summary>
  /// The exception is printed as its ChainedMessage under "E:".
  /// </summary>
  [Conditional("TRACE")] public static void PrintError           (Exception e                                                           ) => Tracer.PrintError           (e                                               );
  /// <summary>
  /// Operation text is forced onto one line and wrapped as "* text ..."; the bool overloads pick
  /// "I:" when true and "&gt;&gt;" otherwise.
  /// </summary>
  [Conditional("TRACE")] public static void PrintOperation       (string  message                                                       ) => Tracer.PrintOperation       (message                                         );
  [Conditional("TRACE")] public static void PrintOperation       (string  messageFmt                             , params object[] args) => Tracer.PrintOperation       (messageFmt                              , args);
  [Conditional("TRACE")] public static void PrintOperation       (bool    informationCategory, string message                           ) => Tracer.PrintOperation       (informationCategory, message            );
  [Conditional("TRACE")] public static void PrintOperation       (bool    informationCategory, string messageFmt        , params object[] args) => Tracer.PrintOperation       (informationCategory, messageFmt         , args);
  /// <summary>
  /// DetailedPrint("cfg", "a=1") writes the token with "=== cfg: ===" and then "a=1" on the next
  /// line, all in one write.
  /// </summary>
  [Conditional("TRACE")] public static void DetailedPrint        (string  caption                                     , string details          ) => Tracer.DetailedPrint        (caption                                     , details          );
  [Conditional("TRACE")] public static void DetailedPrint        (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrint        (caption                                     , detailsFmt        , args);
  [Conditional("TRACE")] public static void DetailedPrint        (TraceMessageCategory messageCategory, string caption, string details          ) => Tracer.DetailedPrint        (messageCategory, caption                    , details          );
  [Conditional("TRACE")] public static void DetailedPrint        (TraceMessageCategory messageCategory, string caption, string detailsFmt       , params object[] args) => Tracer.DetailedPrint        (messageCategory, caption                    , detailsFmt        , args);
  [Conditional("TRACE")] public static void DetailedPrintInfo    (string  caption                                     , string details          ) => Tracer.DetailedPrintInfo    (caption                                     , details          );
  [Conditional("TRACE")] public static void DetailedPrintInfo    (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrintInfo    (caption                                     , detailsFmt        , args);
  [Conditional("TRACE")] public static void DetailedPrintWarning (string  caption                                     , string details          ) => Tracer.DetailedPrintWarning (caption                                     , details          );
  [Conditional("TRACE")] public static void DetailedPrintWarning (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrintWarning (caption                                     , detailsFmt        , args);
  [Conditional("TRACE")] public static void DetailedPrintError   (string  caption                                     , string details          ) => Tracer.DetailedPrintError   (caption                                     , details          );
  [Conditional("TRACE")] public static void DetailedPrintError   (string  caption                                     , string detailsFmt            , params object[] args) => Tracer.DetailedPrintError   (caption                                     , detailsFmt        , args);
  /// <summary>
  /// The caption header is printed over the exception's ChainedMessage as an error-detailed
  /// message.
  /// </summary>
  [Conditional("TRACE")] public static void DetailedPrintError   (TraceMessageCategory messageCategory, string caption, Exception e               ) => Tracer.DetailedPrintError   (messageCategory, caption                    , e                );

  /// <summary>Start of a (trace) code block, whose body is passed as a delegate - as in the example below:
  /// * trace.Do(SimpleName + '.' + method.Name, () => {
  ///   << trace statements (block body) >>
  /// });
  /// Or, a more terse version:
  /// * trace.Do(method, () => {
  ///   << trace statements (block body) >>
  /// });
  /// Trace output created by those statements is indented inside the beginning and ending tracepoints.</summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do             (string      blockName                        ,                 Action     block) {
    // Read before the scope opens; NoInlining on this method ensures GetCallingAssembly sees the
    // caller of trace.Do.
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    // TRACE_IF gets the trace check of the calling assembly as its flag, plus blockName. The using
    // statement disposes it after block returns or throws, and an exception from block still
    // propagates to the caller.
    using (new TRACE_IF(callingAssembly.IsConfiguredForTrace (), blockName))
    {
      block();
    }
  }
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do             ([req] MethodBase method                      ,                 Action     block) {
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    // This overload passes expanded true to TRACE_IF, whereas the MethodBase Do_A overload without
    // a flag passes false.
    using (new TRACE_IF(callingAssembly.IsConfiguredForTrace (), method, true))
    {
      block();
    }
  }
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do             ([req] MethodBase method                      ,      bool     expanded, Action     block) {
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    // The caller's expanded value goes to TRACE_IF unchanged.
    using (new TRACE_IF(callingAssembly.IsConfiguredForTrace (), method, expanded))
    {
      block();
    }
  }
  /// <summary>
  /// CallerMemberName fills memberName at the call site, so a call from a method named Load gives
  /// "Load". TRACE_IF receives it together with objectType.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do             (Type objectType                                  ,                 Action     block                                                        , [CallerMemberName] string memberName = "") {
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    using (new TRACE_IF(callingAssembly.IsConfiguredForTrace (), objectType, memberName))
    {
      block();
    }
  }
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do(     bool condition, string      blockName                        ,                 Action     block) {
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    // && short-circuits: a false condition skips the assembly lookup and hands false to TRACE_IF,
    // and the block still runs. debug.Do reaches these conditional overloads, so in that case the
    // calling assembly here is the one containing the debug class.
    using (new TRACE_IF(condition && callingAssembly.IsConfiguredForTrace (),blockName))
    {
      block();
    }
  }
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do(     bool condition, [req] MethodBase method                      ,                 Action     block) {
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    // Same short-circuit as above, with expanded fixed to true for this MethodBase overload.
    using (new TRACE_IF(condition && callingAssembly.IsConfiguredForTrace (),method, true))
    {
      block();
    }
  }
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do(     bool condition, [req] MethodBase method                      ,      bool     expanded, Action     block) {
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    using (new TRACE_IF(condition && callingAssembly.IsConfiguredForTrace (),method, expanded))
    {
      block();
    }
  }
  [MethodImpl(MethodImplOptions.NoInlining)] public static    void Do(     bool condition, Type objectType                                  ,                 Action     block                                                        , [CallerMemberName] string memberName = "") {
    var callingAssembly                                                                                                         = Assembly.GetCallingAssembly();
    // The condition is combined with the trace check before TRACE_IF sees it; objectType and
    // memberName pass through as given.
    using (new TRACE_IF(condition && callingAssembly.IsConfiguredForTrace (),objectType, memberName))
    {
      block();
    }
  }
  /// <summary>
  /// This non-async wrapper captures the calling assembly synchronously. An async method's body
  /// does not run as a direct frame of the external caller, so GetCallingAssembly inside _Do_A
  /// would not report it. The wrapper returns _Do_A's Task unchanged.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           (string  blockName                        ,  Func<Task>     blockA                                                                          ) => _Do_A (Assembly.GetCallingAssembly()                                                         ,                                                                                                               blockName, blockA);
  /// <summary>
  /// The using block spans the await, so the TRACE_IF scope is disposed only after blockA's task
  /// completes, faults or is canceled. Because this method is async, an exception thrown
  /// synchronously by blockA before its first await lands in the returned Task instead of escaping
  /// from Do_A.
  /// </summary>
  async static                                Task _Do_A         (Assembly callingAssembly, string  blockName                        ,  Func<Task>     blockA                                                                          )  {
    using (new TRACE_IF (callingAssembly.IsConfiguredForTrace (), blockName))
    {
      await blockA();
    }
  }
  /// <summary>
  /// Without an explicit flag the MethodBase overloads pass expanded false, unlike trace.Do(method,
  /// block), which passes true.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           ([req] MethodBase method                  ,  Func<Task>     blockA                                                                          ) => _Do_A (Assembly.GetCallingAssembly(), method, false, blockA);
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           ([req] MethodBase method                  ,      bool     expanded , Func<Task>     blockA                                                                          ) => _Do_A (Assembly.GetCallingAssembly(), method, expanded, blockA);
  /// <summary>
  /// Same scope-across-await pattern as the blockName helper, with method and expanded given to
  /// TRACE_IF.
  /// </summary>
  async static                                Task _Do_A(Assembly callingAssembly, [req] MethodBase method                  ,      bool     expanded , Func<Task>     blockA                                                                          )  {
    using (new TRACE_IF(callingAssembly.IsConfiguredForTrace (), method, expanded))
    {
      await blockA();
    }
  }
  /// <summary>
  /// memberName is filled by CallerMemberName at the public call site and passed explicitly, so the
  /// default declared on _Do_A is never the one used from here.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A           (Type objectType                          ,  Func<Task>     blockA                                                                          , [CallerMemberName] string memberName = "") => _Do_A (Assembly.GetCallingAssembly(), objectType, blockA, memberName);
  async static                                Task _Do_A         (Assembly callingAssembly, Type objectType                          ,  Func<Task>     blockA                                                                          , [CallerMemberName] string memberName = "")  {
    // The scope stays open until the awaited block finishes, in every outcome.
    using (new TRACE_IF(callingAssembly.IsConfiguredForTrace (), objectType, memberName))
    {
      await blockA();
    }
  }
  /// <summary>
  /// The assembly is captured here for the same reason as in the unconditional wrapper; condition
  /// is evaluated by the caller before the call.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , string  blockName                        ,  Func<Task>     blockA                                                                          ) => _Do_A (Assembly.GetCallingAssembly(), condition                                              , blockName, blockA);
  async static                                Task _Do_A(        Assembly callingAssembly, bool condition , string  blockName        ,  Func<Task>     blockA                                                                         )  {
    // && short-circuits, so with condition false IsConfiguredForTrace is not called and TRACE_IF
    // gets false; blockA is still awaited.
    using (new TRACE_IF (condition && callingAssembly.IsConfiguredForTrace (), blockName))
    {
      await blockA();
    }
  }
  /// <summary>
  /// debug.Do_A's MethodBase overload arrives here with its debug check as condition, and expanded
  /// is false.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , [req] MethodBase method                  ,  Func<Task>     blockA                                                                          ) => _Do_A (Assembly.GetCallingAssembly(), condition            , method, false, blockA);
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , [req] MethodBase method                  ,      bool     expanded , Func<Task>     blockA                                                                          ) => _Do_A (Assembly.GetCallingAssembly(), condition            , method, expanded, blockA);
  async static                                Task _Do_A(        Assembly callingAssembly, bool condition , [req] MethodBase method  ,      bool     expanded , Func<Task>     blockA                                                                         )  {
    // The caller's condition and the trace check must both hold for the flag to be true; the scope
    // is disposed only after the await.
    using (new TRACE_IF(condition && callingAssembly.IsConfiguredForTrace (), method, expanded))
    {
      await blockA();
    }
  }
  /// <summary>
  /// memberName comes from the public call site as in the other Type overloads and is passed on
  /// explicitly.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)] public static    Task Do_A(     bool condition , Type objectType                          ,  Func<Task>     blockA                                                                          , [CallerMemberName] string memberName = "") => _Do_A (Assembly.GetCallingAssembly(), condition, objectType, blockA, memberName);
  async static                                Task _Do_A(        Assembly callingAssembly, bool condition , Type objectType          ,  Func<Task>     blockA                                                                          , [CallerMemberName] string memberName = "")  {
    // Same combined flag as the other conditional helpers, passed with the type and member name to
    // TRACE_IF for the whole awaited block.
    using (new TRACE_IF(condition && callingAssembly.IsConfiguredForTrace (), objectType, memberName))
    {
      await blockA();
    }
  }
}
