namespace ConsoleCalculator {

/// <summary>
/// Marker objects compared by reference to recognise specific failure exits.
/// </summary>
internal static class AppExitFailureExceptionMarkers {
	public static readonly object UnexpectedArguments = new();
}

} // end of namespace ConsoleCalculator
