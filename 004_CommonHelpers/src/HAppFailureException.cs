/*
 * Defines a failure variant of HAppExitException in two forms: a plain one and a generic one typed
 * by its data packet. Every constructor passes its arguments unchanged to the matching base
 * constructor. HAppExitException then wraps the message, inner exception, optional exit code and
 * optional packet in one AppExitData, and ExitCode and AssociatedData read back from there.
 * Because both types derive from HAppExitException, a handler for that base also catches these
 * failures.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonHelpers
{
  /// <summary>
  /// Represent an exceptions that is used to indicate a general failure.
  /// </summary>
  [SuppressMessage( "Microsoft.Design", "CA1064:ExceptionsShouldBePublic" )]
  public class HAppFailureException : HAppExitException
  {
    #region C-Tors

    /// <summary>
    /// No exit code is stored here, so ExitCode reads back null.
    /// </summary>
    public HAppFailureException() : base()
    {
    }
    public HAppFailureException( string message ) : base( message )
    {
    }
    public HAppFailureException( string message, Exception innerException ) : base( message, innerException )
    {
    }
    /// <summary>
    /// The exit code is stored as given and no value is rejected, so 0 is kept even though it
    /// equals HProgram.SuccessfulExitCodeDefault.
    /// </summary>
    public HAppFailureException( string message, int exitCode ) : base( message, exitCode )
    {
    }
    public HAppFailureException( string message, Exception innerException, int exitCode ) : base( message, innerException, exitCode )
    {
    }
    public HAppFailureException( int exitCode ) : base( exitCode )
    {
    }
    public HAppFailureException( Exception innerException ) : base( innerException )
    {
    }
    public HAppFailureException( Exception innerException, int exitCode ) : base( innerException, exitCode )
    {
    }
    /// <summary>
    /// The packet goes to the object overload of the base. A string passed here binds to the
    /// message constructor instead, because string is the closer match at the call site.
    /// </summary>
    public HAppFailureException( object associatedData ) : base( associatedData )
    {
    }
    public HAppFailureException( string message, object associatedData ) : base( message, associatedData )
    {
    }
    public HAppFailureException( string message, Exception innerException, object associatedData ) : base( message, innerException, associatedData )
    {
    }
    public HAppFailureException( string message, int exitCode, object associatedData ) : base( message, exitCode, associatedData )
    {
    }
    /// <summary>
    /// This is the only overload that takes a nullable exit code: passing null stores no code while
    /// still keeping the packet and the inner exception.
    /// </summary>
    public HAppFailureException( string message, Exception innerException, int? exitCode, object associatedData ) : base( message, innerException, exitCode, associatedData )
    {
    }
    public HAppFailureException( int exitCode, object associatedData ) : base( exitCode, associatedData )
    {
    }
    public HAppFailureException( Exception innerException, object associatedData ) : base( innerException, associatedData )
    {
    }
    public HAppFailureException( Exception innerException, int exitCode, object associatedData ) : base( innerException, exitCode, associatedData )
    {
    }

    #endregion
  }
  /// <summary>
  /// Represent an exceptions that is used to indicate a general failure.
  /// It also may carry an additional data packet of type <typeparamref name="T"/>.
  /// </summary>
  /// <typeparam name="T">
  /// A type of the associated data packet stored in the exception.
  /// </typeparam>
  [SuppressMessage( "Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T" )]
  public class HAppFailureException<T> : HAppFailureException
  {
    #region C-tors

    /// <summary>
    /// Each constructor of the generic form forwards to the same-shaped constructor of
    /// HAppFailureException; T only types the packet.
    /// </summary>
    public HAppFailureException() : base()
    {
    }
    public HAppFailureException( string message ) : base( message )
    {
    }
    public HAppFailureException( string message, Exception innerException ) : base( message, innerException )
    {
    }
    public HAppFailureException( string message, int exitCode ) : base( message, exitCode )
    {
    }
    public HAppFailureException( string message, Exception innerException, int exitCode ) : base( message, innerException, exitCode )
    {
    }
    public HAppFailureException( int exitCode ) : base( exitCode )
    {
    }
    public HAppFailureException( Exception innerException ) : base( innerException )
    {
    }
    public HAppFailureException( Exception innerException, int exitCode ) : base( innerException, exitCode )
    {
    }
    /// <summary>
    /// Inside this class a T argument can convert only to object, so it always reaches the base
    /// packet constructor. For T = int, a single int at the call site still binds to the exitCode
    /// overload, because C# prefers the non-generic parameter when the substituted signatures
    /// coincide.
    /// </summary>
    public HAppFailureException( T associatedData ) : base( associatedData )
    {
    }
    public HAppFailureException( string message, T associatedData ) : base( message, associatedData )
    {
    }
    public HAppFailureException( string message, Exception innerException, T associatedData ) : base( message, innerException, associatedData )
    {
    }
    public HAppFailureException( string message, int exitCode, T associatedData ) : base( message, exitCode, associatedData )
    {
    }
    /// <summary>
    /// A null exit code is accepted here and leaves ExitCode null, while the typed packet is still
    /// stored.
    /// </summary>
    public HAppFailureException( string message, Exception innerException, int? exitCode, T associatedData ) : base( message, innerException, exitCode, associatedData )
    {
    }
    public HAppFailureException( int exitCode, T associatedData ) : base( exitCode, associatedData )
    {
    }
    public HAppFailureException( Exception innerException, T associatedData ) : base( innerException, associatedData )
    {
    }
    public HAppFailureException( Exception innerException, int exitCode, T associatedData ) : base( innerException, exitCode, associatedData )
    {
    }

    #endregion
    #region Utility members

    /// <summary>
    /// Gets an associated data packet that is stored in the exception.
    /// </summary>
    /// <value>
    /// <typeparamref name="T"/>.
    /// </value>
    [SuppressMessage( "Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "hides" )]
    public new T AssociatedData
    {
      // base.AssociatedData resolves to the HAppExitException property, which unwraps AppExitData
      // before this cast; when no packet was given, the value is the default of T.
      get { object? data = base.AssociatedData; return data == null ? default! : (T)data; }
    }

    #endregion
  }
}
