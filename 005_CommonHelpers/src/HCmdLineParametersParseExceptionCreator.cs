using System;

using CommonHelpers;

namespace CommonHelpers
{
  /// <summary>
  /// Factory methods for <see cref="HCmdLineParametersParseException"/>.
  /// </summary>

  public static class HCmdLineParametersParseExceptionCreator
  {

    /// <summary>
    /// Creates a parse exception, with unspecified position, using formatted message.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Argument <paramref name="messageFmt"/> or <paramref name="parameters"/>
    /// is null.
    /// </exception>
    /// <exception cref="FormatException">
    /// Format of <paramref name="messageFmt"/> is invalid or index of a formatted
    /// parameter is less than zero, or greater than or equal to the length of
    /// the <paramref name="parameters"/> array.
    /// </exception>

    public static HCmdLineParametersParseException Create( string messageFmt, params object[] parameters )
    {
      HArgChecking.VerifyNotNulls( messageFmt, parameters );
      return new HCmdLineParametersParseException( string.Format( messageFmt, parameters ) );
    } // Create

    /// <summary>
    /// Creates a parse exception using formatted message and the specific
    /// position in a parameter or in the command line.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="zeroBasedPosition"/> is less than zero.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// Argument <paramref name="messageFmt"/> or <paramref name="parameters"/>
    /// is null.
    /// </exception>
    /// <exception cref="FormatException">
    /// Format of <paramref name="messageFmt"/> is invalid or index of a formatted
    /// parameter is less than zero, or greater than or equal to the length of
    /// the <paramref name="parameters"/> array.
    /// </exception>

    public static HCmdLineParametersParseException Create( int zeroBasedPosition, string messageFmt, params object[] parameters )
    {
      HArgChecking.VerifyNotNulls( messageFmt, parameters );
      return new HCmdLineParametersParseException( string.Format( messageFmt, parameters ), zeroBasedPosition );
    } // Create

    /// <summary>
    /// Creates a parse exception using formatted message, the specific
    /// position in a parameter or in the command line, and an indication,
    /// whether the position is specified related to the start position of
    /// the parse operation input string, or to the entire command line known
    /// from the process.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="zeroBasedPosition"/> is less than zero.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// Argument <paramref name="messageFmt"/> or <paramref name="parameters"/>
    /// is null.
    /// </exception>
    /// <exception cref="FormatException">
    /// Format of <paramref name="messageFmt"/> is invalid or index of a formatted
    /// parameter is less than zero, or greater than or equal to the length of
    /// the <paramref name="parameters"/> array.
    /// </exception>

    public static HCmdLineParametersParseException Create( int zeroBasedPosition, bool isInFullCmdLinePosition, string messageFmt, params object[] parameters )
    {
      HArgChecking.VerifyNotNulls( messageFmt, parameters );
      return new HCmdLineParametersParseException( string.Format( messageFmt, parameters ), zeroBasedPosition, isInFullCmdLinePosition );
    } // Create

    /// <summary>
    /// Creates a parse exception, with unspecified position, as a wrapper
    /// of the specified exception.
    /// </summary>
    /// <exception cref="ArgumentNullException">Argument <paramref name="error"/> is null.</exception>

    public static HCmdLineParametersParseException Create( Exception error )
    {
      HArgChecking.VerifyNotNulls( error );
      return new HCmdLineParametersParseException( HException.GetErrorMessage( error ) );
    } // Create

    /// <summary>
    /// Creates a parse exception as a wrapper of the specified exception
    /// using the specified position in a parameter or in the command line.
    /// </summary>
    /// <exception cref="ArgumentNullException">Argument <paramref name="error"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="zeroBasedPosition"/> is less than zero.
    /// </exception>

    public static HCmdLineParametersParseException Create( int zeroBasedPosition, Exception error )
    {
      HArgChecking.VerifyNotNulls( error );
      return new HCmdLineParametersParseException( error.Message, zeroBasedPosition );
    } // Create

    /// <summary>
    /// Creates a parse exception as a wrapper of the specified exception
    /// using the specified position in a parameter or in the command line,
    /// and an indication, whether the position is specified related to the
    /// start position of the parse operation input string, or to the entire
    /// command line known from the process.
    /// </summary>
    /// <exception cref="ArgumentNullException">Argument <paramref name="error"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="zeroBasedPosition"/> is less than zero.
    /// </exception>

    public static HCmdLineParametersParseException Create( int zeroBasedPosition, bool isInFullCmdLinePosition, Exception error )
    {
      HArgChecking.VerifyNotNulls( error );
      return new HCmdLineParametersParseException( error.Message, zeroBasedPosition, isInFullCmdLinePosition );
    } // Create

    /// <summary>
    /// Runs before the first use of any factory method, so the CommonHelpers_Plus.Access call
    /// happens exactly once per application domain.
    /// </summary>
    static HCmdLineParametersParseExceptionCreator()
    {
      CommonHelpers_Plus.Access();
    }
  } // HCmdLineParametersParseExceptionCreator

} // CommonHelpers
