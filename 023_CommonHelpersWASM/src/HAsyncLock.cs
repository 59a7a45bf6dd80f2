using System;
using System.Threading;
using System.Threading.Tasks;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Represents an asynchronous lock able to be capture once only
  /// </summary>
  public class HAsyncLock {

    #region Fields
    /// <summary>
    /// Guards the check-and-set of CapturerIdentity, so two callers cannot both set the owner.
    /// </summary>
    private readonly Object _captureSyncAntifool = new Object();
    #endregion
    #region Properties / Indexers
    /// <summary>
    /// Get whether some context has been captured
    /// </summary>
    [HThreadSafe]
    public bool IsCaptured {
      get {
        // Read without taking the lock. The value may change right after it is read.
        return CapturerIdentity != null;
      }
    }

    /// <summary>
    /// Get identity object of context which was captured
    /// </summary>
    [HThreadSafe]
    public Object CapturerIdentity { get; private set; }
    #endregion


    #region Public methods
    /// <summary>
    /// Attempt to capture lock
    /// </summary>
    /// <returns>Identity object of context which has been captured</returns>
    public async Task<Object> Capture_A() {
      while(true){
      #region Pool tasks while lock is captured
      // Polls every 100 ms while another thread holds the lock. Once this loop exits, the lock
      // section below makes the final decision.
      while(IsCaptured && CapturerIdentity != Thread.CurrentThread)
        await Task.Delay(HAsyncAwait.PollInterval);
      #endregion

      lock(_captureSyncAntifool){
        var owner = Thread.CurrentThread;
        #region First capturer completing capture, store owner ID if no other was stored earlier
        // If another caller took the lock between the loop and here, the owner is not overwritten
        // and polling starts again.
        if(CapturerIdentity == null)
          CapturerIdentity = owner;
        #endregion
      
        if(CapturerIdentity == owner)
          return owner;
      }
      }
    }


    /// <summary>
    /// Release of captured lock
    /// </summary>
    /// <returns></returns>
    public bool Release_A(
      Object capturerIdentity
      )
    {
      // A null identity is rejected even though the lock may itself be unowned (null).
      HArgChecking.VerifyNotNull(capturerIdentity);

      lock(_captureSyncAntifool){
        #region Release lock by some context
        // Identity is compared by reference, so only the Thread object returned by Capture_A can
        // release the lock.
        if(CapturerIdentity == capturerIdentity){
          CapturerIdentity = null;
          return true;
        }else
        #endregion
        #region Fail release of useless lock
          return false;
        #endregion
      }
    }
    #endregion
  }
}
