/*
 * Empty marker attribute, allowed only on methods and properties; it carries nothing.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public class HReadonlyObjectAttribute: Attribute
  {
  }
}
