using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides constractual runtime checking, which raises critical error irrespective of <b>[Conditional]</b> or not.
  /// </summary>
  [HSyncOnlyDisposable]
  public partial
  class HAssertion : HDisposable {

    #region Fields
    #region Private backing fields for properties
    /// <summary>
    /// The per-thread setting. It is null when unset, and then the global UseExceptions applies.
    /// </summary>
    [HThreadStatic]
    [DefaultValue(null)]
    private static Boolean?  __useExceptionsContext = null;
    #endregion
    #endregion


    #region Public static properties
    /// <summary>
    /// Global default for whether assertions use exceptions. The DefaultValue(true) attribute does
    /// not set the value, so it starts as null.
    /// </summary>
    [DefaultValue(true)]
    public static Boolean?  UseExceptions {
      get;
      set;
    }


    [HThreadStatic]
    public static Boolean?  UseExceptionsContext {
      get {
        return __useExceptionsContext;
      }
    }

    [HThreadStatic]
    public static Boolean?  ExceptionsUsing {
      get {
        // The per-thread value wins whenever it is set, even when it is false. The result is null
        // only if both are unset.
        return (UseExceptionsContext.HasValue)? UseExceptionsContext : UseExceptions;
      }
    }


    /// <summary>
    /// Explicitly set flag to save information about dispatcher calling place
    /// </summary>
    [DefaultValue(true)]
    public static Boolean SaveFileInfoForDispatcherCallerStack { get; set; }
    #endregion


    #region Constructor(s)
    /// <summary>
    /// The stack trace argument is accepted and ignored.
    /// </summary>
    public HAssertion(
      [HOptional]
      StackTrace dispatcherCallerStackTrace
      )
    {}
    #endregion


    #region Verify [T]
    /// <summary>
    /// NoInlining keeps this method as its own stack frame, so traces point to the caller of the
    /// assertion.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HFakeException Verify(
      Boolean condition
      )
    {
      if( ! condition)
        _RaiseError(HAssertion.Verbose.SOURCE_CODE_ASSERTION_FAILURE_Cause);

      // Returns null only when the check passes. Callers may write "throw HAssertion.Verify(x)" to
      // satisfy flow analysis.
      return null;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HFakeException Deny(
      Boolean unacceptableCondition
      )
    {
      // Deny(x) means the same as Verify(!x).
      return Verify( ! unacceptableCondition);
    }
    #endregion


    #region Fail within Logical Part
    /// <summary>
    /// Immediately throws an exception to represent unacceptable failure
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HFakeException FAIL() {
      _RaiseError(HAssertion.Verbose.SOURCE_CODE_ASSERTION_FAILURE_Cause);

      return null;
    }


    /// <summary>
    /// Immediately throws an exception to represent unacceptable failure
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HFakeException FAIL(
      [HOptional]
      String message
      )
    {
      // A null message falls back to the default "assertion failed" text.
      _RaiseError(message ?? HAssertion.Verbose.SOURCE_CODE_ASSERTION_FAILURE_Cause);

      return null;
    }


    /// <summary>
    /// Immediately throws an exception to represent unacceptable failure
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HFakeException FAIL(
      [HOptional]
      String messageFmt,
      params Object[] objects
      )
    {
      // This overload does not substitute the default text, so a null messageFmt is passed to Fmt
      // as it is.
      _RaiseError(messageFmt.Fmt(objects));

      return null;
    }
    #endregion


    #region PrepareStackTraceForDispatcherCall...
    /// <summary>
    /// Method provides code automatization of concretized storing (keeping) remote dispatcher calling information 
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static StackTrace PrepareStackTraceForDispatcherCall(
      Assembly callingAssembly
      )
    {
      // Skips one more frame, so this forwarding overload does not appear in the captured trace.
      return PrepareStackTraceForDispatcherCall(callingAssembly, skipFramesInStack: 1);
    }


    /// <summary>
    /// Method provides code automatization of concretized storing (keeping) remote dispatcher calling information 
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [HOptionalResult]
    public static StackTrace PrepareStackTraceForDispatcherCall(
      Assembly callingAssembly,
      Int32 skipFramesInStack
      )
    {
      HArgChecking.VerifyNotNull(callingAssembly);

      // Returns null when SaveFileInfoForDispatcherCallerStack is false, which is the default for
      // a bool property.
      if(SaveFileInfoForDispatcherCallerStack){
        // The two branches are the same, so the calling assembly does not change the result.
        if(callingAssembly == Assembly.GetExecutingAssembly())
          return new StackTrace(skipFramesInStack + 1, fNeedFileInfo: true);
        else
          return new StackTrace(skipFramesInStack + 1, fNeedFileInfo: true);
      }else
        return null;
    }
    #endregion


    #region IDisposable
    protected override void OnDispose(
      Boolean synchronous
      )
    {}
    #endregion


    private static class Verbose {
      public static String SOURCE_CODE_ASSERTION_FAILURE_Cause => "assertion failed";
    }
  }
}
