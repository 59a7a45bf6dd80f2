/*
 * Method-only attribute that stores one arbitrary object in its settable Value property.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Method)]
  public class HReturnsAttribute: Attribute
  {
    public object Value { get; set; }
  }
}
