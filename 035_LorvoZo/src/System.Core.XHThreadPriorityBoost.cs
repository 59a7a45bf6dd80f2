using System;
using System.Threading;

namespace LorvoZo
{

// 17-09-2012
/// <summary>
/// Allows to temporarily elevates thread priority and automatically restores it.

/// </summary>
[XHSyncOnlyDisposable]
public class XHThreadPriorityBoost : XHDisposable
{

#region Fields

private static readonly ThreadPriority[] _PriorityValues_ = new ThreadPriority[]
   {
   ThreadPriority.Lowest, ThreadPriority.BelowNormal, ThreadPriority.Normal,
   ThreadPriority.AboveNormal, ThreadPriority.Highest
   };

private static readonly int _PriorityCount_ = _PriorityValues_.Length;

private ThreadPriority _OriginalPriority_;

#endregion

#region Constructors

// 17-09-2012
public XHThreadPriorityBoost( ThreadPriority priority )
{
Initialize( priority );
} // XHThreadPriorityBoost() constructor


// 17-09-2012
/// <summary>
/// This constructor uses Boost Value that specifies number of priority values from the current one.
/// For example +2 means switching from Normal to Highest, -1 means switching from Normal to BelowNormal.

/// </summary>
/// <exception cref="System.ArgumentOutOfRangeException">
/// <paramref name="boostValue"/> is out of the allowed range.

/// </exception>
public XHThreadPriorityBoost( int boostValue )
{
// The range check is inclusive, so ±5 is allowed and then clamped; for example, +5 from Normal
// gives Highest.
if( !XHOps.IsBetween( boostValue, -_PriorityCount_, _PriorityCount_ ) )
   throw new ArgumentOutOfRangeException();

// if current priority value is not found in array, there will be negative result
int valueIndex = Array.IndexOf( _PriorityValues_, Thread.CurrentThread.Priority );

// FAIL is followed by clamping, so if FAIL returns, an index of -1 is treated as if it were 0,
// counted from Lowest.
if( valueIndex < 0 ) XHAssertion.FAIL( "Unexpected thread priority value." );

valueIndex = XHArith.Confine( valueIndex + boostValue, 0, _PriorityCount_ - 1 );

Initialize( _PriorityValues_[valueIndex] );
} // XHThreadPriorityBoost() constructor

#endregion

#region Overridden methods

// 14-07-2011     // 17-09-2012
protected override void OnDispose( bool synchronous )
{
// The restore applies to the thread that disposes, so the object must be disposed on the thread
// that created it.
Thread.CurrentThread.Priority = _OriginalPriority_;
} // OnDispose() method

#endregion

#region Methods

// 17-09-2012
private void Initialize( ThreadPriority priority )
{
// The original priority is saved before it is changed, so dispose restores the value the thread
// had before this object.
_OriginalPriority_ = Thread.CurrentThread.Priority;
Thread.CurrentThread.Priority = priority;

ValidateDisposable();
} // Initialize() method

#endregion

} // XHThreadPriorityBoost class

} // LorvoZo namespace
