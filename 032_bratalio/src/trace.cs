/*
 * Traces entry to and exit from code blocks. A DEBUG, DEBUG_IF, TRACE or TRACE_IF object prints an
 * "In" line when constructed and an "Out of" line when disposed. It does so only when the calling
 * assembly is configured for debug or trace and, for the _IF kinds, the condition is true. The
 * printing goes through a CodeBlockTracer, which picks the debug or trace tracer. stack_trace
 * renders the current call stack as text with one trailing line break removed.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio
{
  /// <summary>
  /// Has no members, so only its presence on an assembly carries meaning.
  /// </summary>
  [AttributeUsage( AttributeTargets.Assembly )]
  public class TraceConfigurationAttribute: Attribute { }

  [AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
  public class calling_assemblyAttribute: Attribute { }

  /// <summary>
  /// Some functions for stack trace fetching.
  /// </summary>
  public class stack_trace
  {
    /// <summary>
    /// new StackTrace(1) skips GetText's own frame so the text starts at the caller; NoInlining
    /// keeps that frame present so the count of one stays correct.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public static string GetText() => ToText( new StackTrace( 1 ) );

    /// <summary>
    /// Unlike the other overloads this one skips no frames, so GetText itself appears as the first
    /// frame.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public static string GetText( bool needFileInfo ) => ToText( new StackTrace( needFileInfo ) );

    /// <summary>
    /// The +1 hides GetText's own frame: skipFrames 0 starts the text at the caller, 1 at the
    /// caller's caller.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public static string GetText( int skipFrames ) => ToText( new StackTrace( skipFrames + 1 ) );

    [MethodImpl( MethodImplOptions.NoInlining )]
    public static string GetText( int skipFrames, bool needFileInfo )
      => ToText( new StackTrace( skipFrames + 1, needFileInfo ) );

    public static string ToText( StackTrace stackTrace )
    {
    string result = stackTrace.ToString();
    // Example: text ending in "\r\n" gives suffix 2 and loses both characters; a lone "\n" or "\r"
    // at the end gives 1; otherwise suffix is 0 and nothing is cut.
    int length = result.Length, effectiveLength = length,
      suffix = result.EndsWith("\r\n") ? 2 : result.EndsWith('\n') || result.EndsWith('\r') ? 1 : 0;

      effectiveLength -= suffix;

      // Remove runs only when a suffix was found, so the untrimmed string is passed on as is.
      return (effectiveLength < length ? result.Remove( effectiveLength ) : result).TXT();
    }
  }

  /// <summary>
  /// Implements (for internal Tracer usage) helper functionality for DEBUG, DEBUG_IF, TRACE and TRACE_IF code block objects.
  /// </summary>
  internal class CodeBlockTracer
  {
    #region Construction and destruction

    /// <summary>
    /// Constructs code block tracer object and prints message “[[ In “blockName”:”.
    /// </summary>
    /// <param name="debug">
    /// True to use the debug tracer, false to use the trace tracer.
    /// </param>
    /// <param name="blockName">Имя блока.</param>
    public CodeBlockTracer( bool debug, string blockName )
    {
      // debug true selects bratalio.debug.Tracer, otherwise bratalio.trace.Tracer; the chosen
      // tracer must not be null, since Print is called on it right away.
      _tracer = debug ? bratalio.debug.Tracer : bratalio.trace.Tracer;
      // The entry line is printed at construction; DoDispose later prints the matching exit line
      // through the same tracer and category.
      _tracer!.Print( _category, "[[ In “{0}”:", blockName );
      _blockName = blockName;
    }

    /// <summary>
    /// Builds the block name from blockNameFmt and args with str.FMT, then passes it to the main
    /// constructor.
    /// </summary>
    public CodeBlockTracer( bool debug, string blockNameFmt, params object[] args )
      : this( debug, str.FMT( blockNameFmt, args ) )
    { }

    /// <summary>
    /// When expanded is true the name reads "[DeclaringType] method" using the method's ToString;
    /// otherwise only MethodName() of the method is used.
    /// </summary>
    public CodeBlockTracer( bool debug, MethodBase method, bool expanded = true )
      : this( debug, expanded ? str.FMT( "[{0}] {1}", method.DeclaringType, method ) : method.MethodName() )
    { }

    /// <summary>
    /// When memberName is omitted, CallerMemberName fills it with the calling member's name, which
    /// is passed with objectType to MemberName.
    /// </summary>
    public CodeBlockTracer(
      bool debug, Type objectType, [CallerMemberName] string memberName = "" )
      : this( debug, objectType.MemberName( memberName ) )
    { }

    #endregion

    /// <summary>
    /// Each call prints one exit line, so it must be called once for each constructed tracer to
    /// close the bracket its constructor opened.
    /// </summary>
    public void DoDispose() => _tracer.Print( _category, "-- Out of “{0}”. ]]", _blockName );

    /*
    PRIVATE DATA
    */

    const TraceMessageCategory _category = TraceMessageCategory.Neutral;

    // Tracer controlled.
    private Tracer _tracer;

    // Block name.
    private string _blockName;
  }

  /// <summary>
  /// Tracing code block for inclusion in debug assembly, abut automatic trace message generation.
  /// </summary>
  [sync_only_disposable]
  public class DEBUG: DisposableSyncImpl<DEBUG>
  {
    #region construction and destruction

    /// <summary>
    /// NoInlining keeps this constructor as a frame of its own, so GetCallingAssembly reports the
    /// assembly whose code creates the DEBUG, not this library.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG( string blockName )
    {
      // If the calling assembly is not configured for debug, _blockTracer stays null and neither
      // the entry nor the exit line is printed.
      if ( Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, blockName );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG( string blockNameFmt, params object[] args )
    {
      if ( Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, blockNameFmt, args );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG( [req] MethodBase method, bool expanded = true )
    {
      if ( Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, method.NN( nameof(method) ), expanded );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG( Type objectType, [CallerMemberName] string memberName = "" )
    {
      if ( Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, objectType, memberName );

      ValidateDisposable();
    }

    protected override DEBUG DisposableSelf => this;
    /// <summary>
    /// The null-conditional call makes disposal silent when no tracer was created.
    /// </summary>
    protected override void OnSyncDispose() => _blockTracer?.DoDispose();

    #endregion

    /// <summary>
    /// Set only when debug tracing was enabled at construction; its presence alone decides whether
    /// disposal prints.
    /// </summary>
    private CodeBlockTracer _blockTracer;
  }

  /// <summary>
  /// Tracing code block for inclusion in debug assembly, abut automatic trace message generation, but only when
  /// provided condition is true.
  /// </summary>
  [sync_only_disposable]
  public class DEBUG_IF: DisposableSyncImpl<DEBUG_IF>
  {
    #region construction and destruction

    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG_IF( bool condition, string blockName )
    {
      // The condition is tested first, so a false condition skips the calling-assembly lookup and
      // leaves _blockTracer null.
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, blockName );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG_IF( bool condition, string blockNameFmt, params object[] args )
    {
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, blockNameFmt, args );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG_IF( bool condition, [req] MethodBase method, bool expanded = true )
    {
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, method.NN( nameof(method) ), expanded );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public DEBUG_IF( bool condition, Type objectType, [CallerMemberName] string memberName = "" )
    {
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForDebug() )
        _blockTracer = new CodeBlockTracer( true, objectType, memberName );

      ValidateDisposable();
    }

    protected override DEBUG_IF DisposableSelf => this;
    /// <summary>
    /// Prints the exit line only if both checks passed at construction.
    /// </summary>
    protected override void OnSyncDispose() => _blockTracer?.DoDispose();

    #endregion

    private CodeBlockTracer _blockTracer;
  }

  /// <summary>
  /// Tracing code block for inclusion in release assembly, abut automatic trace message generation.
  /// </summary>
  [sync_only_disposable]
  public class TRACE: DisposableSyncImpl<TRACE>
  {
    #region construction and destruction

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE( string blockName )
    {
      // Mirrors DEBUG but is gated by IsConfiguredForTrace and passes debug false, so output goes
      // to the trace tracer.
      if ( Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, blockName );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE( string blockNameFmt, params object[] args )
    {
      if ( Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, blockNameFmt, args );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE( [req] MethodBase method, bool expanded = true )
    {
      if ( Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, method.NN( nameof(method) ), expanded );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE( Type objectType, [CallerMemberName] string memberName = "" )
    {
      if ( Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, objectType, memberName );

      ValidateDisposable();
    }

    protected override TRACE DisposableSelf => this;
    /// <summary>
    /// With no tracer created, disposal does nothing.
    /// </summary>
    protected override void OnSyncDispose() => _blockTracer?.DoDispose();

    #endregion

    private CodeBlockTracer _blockTracer;
  }

  /// <summary>
  /// Tracing code block for inclusion in release assembly, abut automatic trace message generation, but only when
  /// provided condition is true.
  /// </summary>
  [sync_only_disposable]
  public class TRACE_IF: DisposableSyncImpl<TRACE_IF>
  {
    #region construction and destruction

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE_IF( bool condition, string blockName )
    {
      // Both the condition and the trace configuration of the calling assembly must hold for any
      // line to be printed.
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, blockName );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE_IF( bool condition, string blockNameFmt, params object[] args )
    {
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, blockNameFmt, args );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE_IF( bool condition, [req] MethodBase method, bool expanded = true )
    {
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, method.NN( nameof(method) ), expanded );

      ValidateDisposable();
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TRACE_IF( bool condition, Type objectType, [CallerMemberName] string memberName = "" )
    {
      if ( condition && Assembly.GetCallingAssembly().IsConfiguredForTrace() )
        _blockTracer = new CodeBlockTracer( false, objectType, memberName );

      ValidateDisposable();
    }

    protected override TRACE_IF DisposableSelf => this;
    /// <summary>
    /// Prints the matching exit line only when construction created a tracer.
    /// </summary>
    protected override void OnSyncDispose() => _blockTracer?.DoDispose();

    #endregion

    /// <summary>
    /// Stays null when the condition was false or the calling assembly is not configured for trace.
    /// </summary>
    private CodeBlockTracer _blockTracer;
  }
}
