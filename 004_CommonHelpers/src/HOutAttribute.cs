/*
 * Empty marker attribute that may be placed only on parameters; no members.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Parameter)]
  public class HOutAttribute: Attribute
  {
  }
}
