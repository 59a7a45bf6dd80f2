using System;

namespace CommonHelpers
{
  /// <summary>
  /// Marker for zero-based index values.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Parameter)]
  public class HZeroBasedIndexAttribute: Attribute
  {
  }
}
