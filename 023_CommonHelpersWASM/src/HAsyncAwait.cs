using System;
using System.Threading.Tasks;


namespace CommonHelpers.WASM {

  /// <summary>
  /// Provides a set of static methods for awaiting excution
  /// </summary>
  public class HAsyncAwait {

    #region Constants
    /// <summary>
    /// Default amount of a time interval once waiting process repeated
    /// </summary>
    public const int PollInterval = 100;
    #endregion


    #region Static methods
    /// <summary>
    /// Yields control through a 1 ms delay, so a loop that awaits this method lets other work run
    /// on the single browser thread.
    /// </summary>
    public static async Task DoEmpty_A() {
      await Task.Delay(1);
    }

    /// <summary>
    /// Polls the condition every PollInterval milliseconds (100) until it returns true. It never
    /// times out, so it waits forever if the condition never becomes true.
    /// </summary>
    public static Task WaitFor_A(
      Func<bool> condition
      )
    {
      HArgChecking.VerifyNotNull(condition);
      return WaitFor_A(PollInterval, condition);
    }

    /// <summary>
    /// The condition runs once before any delay, so an already-true condition completes with no
    /// wait. Otherwise the first result comes after about pollInterval ms.
    /// </summary>
    public static async Task WaitFor_A(
      int pollInterval,
      Func<bool> condition
      )
    {
      #region Verify parameters
      // Zero or negative intervals are rejected here, so polling never spins without a delay.
      if(pollInterval <= 0)
        throw new ArgumentOutOfRangeException(nameof(pollInterval));
      HArgChecking.VerifyNotNull(condition);
      #endregion

      while( ! condition()) await Task.Delay(pollInterval);
    }


    /// <summary>
    /// Never completes and never returns a value. The result type only lets callers write "return
    /// await Hang_A()" in methods that need a return value.
    /// </summary>
    public static async Task<HFakeException> Hang_A() {
      while(true)
        await DoEmpty_A();
    }
    #endregion
  }
}
