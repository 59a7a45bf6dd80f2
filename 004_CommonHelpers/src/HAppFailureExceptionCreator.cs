/*
 * Builds HAppFailureException instances from a format string or from a caught error. It also runs
 * delegates so that any exception they throw leaves as an HAppFailureException.
 */
using System;

namespace CommonHelpers
{
  /// <summary>
  /// Helper class used to create <see cref="HAppFailureException"/> exceptions.
  /// </summary>
  /// <remarks>
  /// Normally, <see cref="HAppFailureException"/> is used to exit an application.
  /// </remarks>
  public static class HAppFailureExceptionCreator
  {
    public static HAppFailureException Create( string messageFmt, params object?[] parameters )
    {
      HArgChecking.VerifyNotNulls( messageFmt, parameters );

      return new HAppFailureException( string.Format( messageFmt, parameters ) );
    }

    /// <summary>
    /// Only the message taken from error is kept: error is not attached as the inner exception, and
    /// any exit code or packet it carries is not copied.
    /// </summary>
    public static HAppFailureException Create( Exception error )
    {
      HArgChecking.VerifyNotNulls( error );

      return new HAppFailureException( HException.GetErrorMessage( error ) );
    }

    #region Exception translator

    /// <summary>
    /// Every exception, an HAppFailureException included, is caught and replaced through
    /// Create(error).
    /// </summary>
    public static void Do( Action action )
    {
      HArgChecking.VerifyNotNull( action );

      try {
        action();
      }
      catch( Exception error ) {
        throw HAppFailureExceptionCreator.Create( error );
      }
    }
    public static T Do<T>( Func<T> function )
    {
      HArgChecking.VerifyNotNull( function );

      try {
        return function();
      }
      catch( Exception error ) {
        throw HAppFailureExceptionCreator.Create( error );
      }
    }

    #endregion

    static HAppFailureExceptionCreator()
    {
      CommonHelpers_Core.Access();
    }
  }
}
