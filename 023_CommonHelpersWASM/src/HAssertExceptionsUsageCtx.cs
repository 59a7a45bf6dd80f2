using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Represents a scope which sets the exceptions usage context of assertions for the current thread and restores the previous one on disposing
  /// </summary>
  [HSyncOnlyDisposable]
  public class HAssertExceptionsUsageCtx : HDisposable {

    /// <summary>
    /// Exceptions usage context which was set before this scope
    /// </summary>
    public Boolean? PreviousValue { get; private set; }


    /// <summary>
    /// The previous value is saved before the new one is set. Nested scopes restore correctly only
    /// if they are disposed in reverse order on the same thread.
    /// </summary>
    public HAssertExceptionsUsageCtx(
      Boolean? useExceptionsContext
      )
    {
      PreviousValue = HAssertion.UseExceptionsContext;
      HAssertion.SetUseExceptionsContext(useExceptionsContext);
    }


    #region Overrides of HDisposable
    protected override void OnDispose(bool synchronous) {
      // Restores the saved value, which may be null, meaning no per-thread setting.
      HAssertion.SetUseExceptionsContext(PreviousValue);
    }
    #endregion
  }
}
