using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonHelpers
{
  /// <summary>
  /// Payload stored as the HEscapeException associated data. Every HAppExitException constructor
  /// creates one, so the casts in the ExitCode and AssociatedData getters always find it.
  /// </summary>
  internal class AppExitData
  {
    /// <summary>
    /// null means no exit code was given.
    /// </summary>
    public int? ExitCode;
    public object? AssociatedData;

    public AppExitData()
    {
    }
    public AppExitData( int exitCode )
    {
      ExitCode = exitCode;
    }
    public AppExitData( object associatedData )
    {
      AssociatedData = associatedData;
    }
    public AppExitData( int? exitCode, object? associatedData )
    {
      ExitCode = exitCode;
      AssociatedData = associatedData;
    }

    [SuppressMessage( "Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline" )]
    static AppExitData()
    {
      CommonHelpers_Core.Access();
    }
  }
  /// <summary>
  /// Represents an exception that is used to exit application.
  /// </summary>
  /// <seealso cref="AppExitData"/>
  /// <seealso cref="HAppExitException{T}"/>
  public class HAppExitException : HEscapeException
  {
    #region C-tors

    /// <summary>
    /// The cast to object selects the base constructor overload that takes the data packet.
    /// </summary>
    public HAppExitException() : base( (string?)null, (object)new AppExitData() )
    {
    }
    public HAppExitException( string message ) : base( message, (object)new AppExitData() )
    {
    }
    public HAppExitException( string message, Exception innerException ) : base( message, innerException, (object)new AppExitData() )
    {
    }
    public HAppExitException( string message, int exitCode ) : base( message, (object)new AppExitData( exitCode ) )
    {
    }
    public HAppExitException( string message, Exception innerException, int exitCode ) : base( message, innerException, (object)new AppExitData( exitCode ) )
    {
    }
    public HAppExitException( int exitCode ) : base( (object)new AppExitData( exitCode ) )
    {
    }
    public HAppExitException( Exception innerException ) : base( innerException, (object)new AppExitData() )
    {
    }
    public HAppExitException( Exception innerException, int exitCode ) : base( innerException, (object)new AppExitData( exitCode ) )
    {
    }
    public HAppExitException( object associatedData ) : base( (string?)null, (object)new AppExitData( associatedData ) )
    {
    }
    public HAppExitException( string message, object associatedData ) : base( message, (object)new AppExitData( associatedData ) )
    {
    }
    public HAppExitException( string message, Exception innerException, object associatedData ) : base( message, innerException, (object)new AppExitData( associatedData ) )
    {
    }
    public HAppExitException( string message, int exitCode, object associatedData ) : base( message, (object)new AppExitData( exitCode, associatedData ) )
    {
    }
    public HAppExitException( string message, Exception innerException, int? exitCode, object associatedData ) : base( message, innerException, (object)new AppExitData( exitCode, associatedData ) )
    {
    }
    public HAppExitException( int exitCode, object associatedData ) : base( (object)new AppExitData( exitCode, associatedData ) )
    {
    }
    public HAppExitException( Exception innerException, object associatedData ) : base( innerException, (object)new AppExitData( associatedData ) )
    {
    }
    public HAppExitException( Exception innerException, int exitCode, object associatedData ) : base( innerException, (object)new AppExitData( exitCode, associatedData ) )
    {
    }

    #endregion
    #region Utility members

    /// <summary>
    /// Gets the external exit code that is associated with the exception.
    /// </summary>
    /// <value>
    /// An exit code, or <c>null</c> if it was not specified.
    /// </value>
    public int? ExitCode
    {
      get { return ((AppExitData)base.AssociatedData!).ExitCode; }
    }
    /// <summary>
    /// Gets an associated data packet that is stored in the exception.
    /// </summary>
    /// <value>
    /// A data packet, or <c>null</c> if it was not specified.
    /// </value>
    /// <seealso cref="HEscapeException.AssociatedData"/>
    public new object? AssociatedData
    {
      // Hides the base property. Code that holds the exception as HEscapeException gets the
      // AppExitData wrapper, not the caller's packet.
      get { return ((AppExitData)base.AssociatedData!).AssociatedData; }
    }

    #endregion
  }

  /// <summary>
  /// Represents an exception that is used to carry out both an external and internal exit codes.
  /// It also may carry an additional data packet of type <typeparamref name="T"/>.
  /// </summary>
  /// <seealso cref="HAppExitExceptionCreator"/>
  /// <seealso cref="HAppExitException"/>
  /// <typeparam name="T">
  /// A type of the associated data packet stored in the exception.
  /// </typeparam>
  [SuppressMessage( "Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T" )]
  public class HAppExitException<T> : HAppExitException
  {
    #region C-tors

    public HAppExitException() : base()
    {
    }
    public HAppExitException( string message ) : base( message )
    {
    }
    public HAppExitException( string message, Exception innerException ) : base( message, innerException )
    {
    }
    public HAppExitException( string message, int exitCode ) : base( message, exitCode )
    {
    }
    public HAppExitException( string message, Exception innerException, int exitCode ) : base( message, innerException, exitCode )
    {
    }
    public HAppExitException( int exitCode ) : base( exitCode )
    {
    }
    public HAppExitException( Exception innerException ) : base( innerException )
    {
    }
    public HAppExitException( Exception innerException, int exitCode ) : base( innerException, exitCode )
    {
    }
    /// <summary>
    /// T is unconstrained, so this binds to the base object overload even when T is int. The value
    /// is stored as data, never as the exit code.
    /// </summary>
    public HAppExitException( T associatedData ) : base( associatedData )
    {
    }
    public HAppExitException( string message, T associatedData ) : base( message, associatedData )
    {
    }
    public HAppExitException( string message, Exception innerException, T associatedData ) : base( message, innerException, associatedData )
    {
    }
    public HAppExitException( string message, int exitCode, T associatedData ) : base( message, exitCode, associatedData )
    {
    }
    public HAppExitException( string message, Exception innerException, int? exitCode, T associatedData ) : base( message, innerException, exitCode, associatedData )
    {
    }
    public HAppExitException( int exitCode, T associatedData ) : base( exitCode, associatedData )
    {
    }
    public HAppExitException( Exception innerException, T associatedData ) : base( innerException, associatedData )
    {
    }
    public HAppExitException( Exception innerException, int exitCode, T associatedData ) : base( innerException, exitCode, associatedData )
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
    /// <seealso cref="HEscapeException.AssociatedData"/>
    [SuppressMessage( "Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "hides" )]
    public new T AssociatedData
    {
      // base.AssociatedData is the hiding property above, which has already unwrapped AppExitData.
      // When no packet was given, the value is the default of T (null for reference types).
      get { object? data = base.AssociatedData; return data == null ? default! : (T)data; }
    }

    #endregion
  }
}
