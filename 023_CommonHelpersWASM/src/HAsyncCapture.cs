using System;
using System.Threading.Tasks;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Represents an asynchronous capturing with correctly capture releasing feature as IDisposable
  /// </summary>
  [HSyncOnlyDisposable]
  public class HAsyncCapture : HDisposable {

    public HAsyncLock Root { get; private set; }

    public Object CapturerIdentity { get; private set; }


    /// <summary>
    /// Asynchronous creation of new instance 
    /// </summary>
    public static async Task<HAsyncCapture> Create_A(
      HAsyncLock root
      )
    {
      // Reject a null lock before awaiting, so a bad argument fails at once instead of after
      // waiting on the lock.
      HArgChecking.VerifyNotNull(root);

      // Waits until the lock is free or already held by this thread, then keeps the identity used
      // later to release it.
      Object capturerIdentity = await root.Capture_A();

      return new HAsyncCapture(){
        Root              = root,
        CapturerIdentity  = capturerIdentity
      };
    }
    #region Overrides of HDisposable
    /// <summary>
    /// Release succeeds only if the stored identity still owns the lock. A failed release, such as
    /// one after the lock was released elsewhere, raises an assertion failure.
    /// </summary>
    protected override void OnDispose(bool synchronous) {
      var result = Root.Release_A(CapturerIdentity);
      HAssertion.Verify(result);
    }
    #endregion
  }
}
