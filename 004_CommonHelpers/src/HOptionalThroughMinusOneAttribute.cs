/*
 * Empty marker attribute, allowed on methods, properties, fields and parameters; it holds no data.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
  public class HOptionalThroughMinusOneAttribute: Attribute
  {
  }
}
