using System;
using System.Threading;
using System.Threading.Tasks;

namespace CommonHelpers
{
//===================================================================================================

// Can be used to mark class, struct or method or property (any number of the marks can be used at a time).
// This attribute is just a marker, it doesn't have any matter for any automatic logic of program execution.
// Classes or structs, which contain only "async static" methods can be marked with this attribute.
// Methods marked with this attribute:
//    ( a ) - do not need instance of the containing type for execution;
//    ( b ) - can access static members of the containing type only.
// This marker is mostly informative. It is supposed that programmer defines methods which do not need some instance, as static methods.
// However, sometimes programmer cannot do that because of some limitations (for example: because of adherence to some rules supposed by some framework for using the framework easier).
// This marker informs programmer (or someone else reading the code) that the programmer supposed that the method does not depend on any instances of the containing type.
// So, the marker gives some additional design clarity and checking point.
// Formally this attribute is intended to be used to mark methods which satisfy uppermentioned criteria (e.g. "async static" methods).
// However often it could be convenient to mark any class only with "async static" methods, especially if the class is intended to be part of static class library.
// In such situation it is enough to mark class or struct with the attribute. Nevertheless, this attribute is not used by any framework for any purposes
// and don't have affection on anything.
[AttributeUsage( AttributeTargets.Class | 
                 AttributeTargets.Struct | 
                 AttributeTargets.Method | 
                 AttributeTargets.Constructor | 
                 AttributeTargets.Property )
]
public class HAsyncStaticAttribute: Attribute
{
}; //end of class HAsyncStaticAttribute

//===================================================================================================

public class HAsyncAwait
{
 /// <summary>
 /// Default poll period in milliseconds used by WaitFor_A when no interval is given.
 /// </summary>
 public const int PollInterval = 100;

 /// <summary>
 /// Completes after awaiting an already finished task, so it normally finishes synchronously.
 /// </summary>
 public static async Task DoEmpty_A()
 { await GetNull_A().ConfigureAwait( false ); }

 public static Task WaitFor_A( Func<bool> condition )
 { return WaitFor_A( PollInterval, condition ); }

 /// <summary>
 /// Polls the condition until it returns true; the condition is checked first, so an already true
 /// condition completes without any delay. There is no timeout, so a condition that never becomes
 /// true keeps the task pending forever.
 /// </summary>
 public static async Task WaitFor_A( int pollInterval, Func<bool> condition )
 {
  HArgChecking.VerifyNotNull( condition );
  #region arg checking
  // Zero or a negative interval is rejected before the first poll.
  if( pollInterval <= 0 )
    throw new ArgumentOutOfRangeException( "pollInterval", "Value of \"pollInterval\" parameter must be greater than zero." );
  #endregion

  while( !condition() )
  { await Task.Delay( pollInterval ).ConfigureAwait( false ); }
 }

 /// <summary>
 /// Never completes normally: the infinite delay never ends, so the throw below is only there to
 /// satisfy the return type.
 /// </summary>
 public static async Task<HFakeException> Hang_A()
 {
  await Task.Delay( Timeout.Infinite ).ConfigureAwait( false );

  throw HAssertionFailure.DEAD_BRANCH();
 }

 private static Task<object> GetNull_A()
 { return Task.FromResult< object >( null ); }

}; // end of class HAsyncAwait

}; // end of namespace CommonHelpers
