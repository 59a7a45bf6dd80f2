/*
 * Empty marker attribute that may annotate only methods; it has no data.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Method)]
  public class HReturnsSourceAttribute: Attribute
  {
  }
}
