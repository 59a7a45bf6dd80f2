using System;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace CommonHelpers.WASM {
  partial
  class HAssertion {

    /// <summary>
    /// Raises error with specified message
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static HFakeException RaiseError(
      Assembly  assembly,
      String    message = null
      )
    {
      _RaiseError(message ?? HAssertion.Verbose.SOURCE_CODE_ASSERTION_FAILURE_Cause);
      return null;
    }

    /// <summary>
    /// Sets the exceptions usage context of assertions for the current thread
    /// </summary>
    [HThreadStatic]
    internal static void SetUseExceptionsContext(
      Boolean? value
      )
    {
      // Writes the per-thread field read by UseExceptionsContext. A null value clears the
      // per-thread setting.
      __useExceptionsContext = value;
    }
  }
}
