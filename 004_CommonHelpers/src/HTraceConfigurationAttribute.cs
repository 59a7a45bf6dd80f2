using System;
using System.Reflection;

namespace CommonHelpers
{
  /// <summary>
  /// Assembly-level flag attribute. It has no members, so only its presence can carry meaning.
  /// </summary>
  [HEffectiveFlag]
  [AttributeUsage(AttributeTargets.Assembly)]
  public sealed class HTraceConfigurationAttribute: Attribute
  {
    public HTraceConfigurationAttribute()
    {
    }
  }
}
