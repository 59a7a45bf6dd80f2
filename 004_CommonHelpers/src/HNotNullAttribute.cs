/*
 * Empty marker attribute, usable on methods, properties and fields; it has no data.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
  public class HNotNullAttribute: Attribute
  {
  }
}
