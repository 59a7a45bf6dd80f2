/*
 * Disposable scope that closes DataAccess's reusable login connection when a using block ends.
 */
using CommonHelpers;



namespace BookRegistry.Server
  {
  [HSyncOnlyDisposable]
  class InAction: HDisposable
    {
    protected override void OnDispose (bool synchronous)
      {
      DataAccess.CloseReusableDBLoginConnection();
      }
    }
  }
