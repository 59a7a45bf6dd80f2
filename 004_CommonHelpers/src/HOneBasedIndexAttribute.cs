/*
 * Empty marker attribute, allowed on methods, properties and parameters; it carries no data.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Parameter)]
  public class HOneBasedIndexAttribute: Attribute
  {
  }
}
