/*
 * Raises an assertion failure reporting that control reached a branch that was marked unreachable.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace CommonHelpers.WASM {
  public static class HAssertionFailure {

    /// <summary>
    /// NoInlining keeps this method as its own stack frame, so GetCallingAssembly reports the
    /// caller's assembly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HFakeException DEAD_BRANCH() {
      HAssertion.RaiseError(Assembly.GetCallingAssembly(), HAssertionFailure.Verbose.CODEFLOW_ENTERED_IN_SOME_DEAD_BRANCH);
      return null;
    }

    private static class Verbose {
      public static String CODEFLOW_ENTERED_IN_SOME_DEAD_BRANCH => "code flow entered in some DEAD BRANCH";
    }
  }
}
