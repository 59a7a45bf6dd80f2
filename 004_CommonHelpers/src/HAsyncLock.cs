/*
 * Implements an asynchronous lock by polling. Capture_A creates a fresh identity object and
 * retries an atomic swap of the null slot every HAsyncAwait.PollInterval milliseconds until it
 * succeeds. Release_A clears the slot only for the identity that holds it. Because each capture
 * uses a new identity, a holder that calls Capture_A again waits until its own first capture is
 * released.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CommonHelpers
{
//===================================================================================================

public class HAsyncLock
{
 [ HThreadSafe ]
 public bool IsCaptured
 { get { return CapturerIdentity != null; } }

 [ HThreadSafe ]
 public object CapturerIdentity
 { get { return _CapturerIdentity_; } }

 public async Task<object> Capture_A()
 {
  var capturerIdentity = new object();
  await HAsyncAwait.WaitFor_A( () => Interlocked.CompareExchange( ref _CapturerIdentity_, capturerIdentity, null ) == null ).ConfigureAwait( false );

  return capturerIdentity;
 }

 public bool Release_A( object capturerIdentity )
 {
  HArgChecking.VerifyNotNull( capturerIdentity );

  var currentCapturerIdentity = CapturerIdentity;
  // Releasing a lock that nobody holds returns false instead of throwing.
  if( currentCapturerIdentity == null )
    return false;

  if( currentCapturerIdentity != capturerIdentity )
    throw new InvalidOperationException( "Attempt to release lock of another capturer (HAsyncLock)." );

  _CapturerIdentity_ = null;

  return true;
 }

 private volatile object _CapturerIdentity_;

}; // end of class HAsyncLock

}; // end of namespace CommonHelpers
