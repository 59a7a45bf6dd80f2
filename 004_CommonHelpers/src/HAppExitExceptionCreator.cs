namespace CommonHelpers
{
  /// <summary>
  /// Helper class used to create <see cref="HAppExitException"/> exceptions.
  /// </summary>
  public static class HAppExitExceptionCreator
  {
    public static HAppExitException Create( string messageFmt, params object?[] parameters )
    {
      HArgChecking.VerifyNotNulls( messageFmt, parameters );

      // string.Format throws FormatException when the placeholders outnumber the parameters.
      // Literal braces must be doubled even when there are no parameters.
      return new HAppExitException( string.Format( messageFmt, parameters ) );
    }

    static HAppExitExceptionCreator()
    {
      CommonHelpers_Core.Access();
    }
  }
}
