/*
 * Holds one capture of an HAsyncLock for the lifetime of a disposable object. Create_A waits for
 * the lock and stores the identity it returns, and disposing the object releases the lock with
 * that identity. The constructor is private, so instances come only from Create_A.
 */
using System;
using System.Threading.Tasks;

namespace CommonHelpers
{
//===================================================================================================

[ HSyncOnlyDisposable ]
public class HAsyncCapture : HDisposable
{
 public static async Task<HAsyncCapture> Create_A( HAsyncLock root )
 {
  HArgChecking.VerifyNotNull( root );

  var instance = new HAsyncCapture( root );
  instance._CapturerIdentity_ = await root.Capture_A().ConfigureAwait( false );
  return instance;
 }

 public HAsyncLock Root { get; }

 public object CapturerIdentity
 { get { return _CapturerIdentity_.NN(); } }

 protected override void OnDispose( bool synchronous )
 { Root.Release_A( _CapturerIdentity_.NN() ); }

 private HAsyncCapture( HAsyncLock root )
 { Root = root;
   ValidateDisposable();
 }

 private object _CapturerIdentity_;

}; // end of class HAsyncCapture

}; // end of namespace CommonHelpers
