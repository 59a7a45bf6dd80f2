namespace CommonHelpers
{
  /// <summary>
  /// Marks exceptions that are to pass through handlers that catch the others.
  /// </summary>
  public interface HIThroughExceptionMarker
  {
  }
}
