/*
 * Empty marker attribute for methods and parameters only, with no members of its own.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public class HNeedsFreeAttribute: Attribute
  {
  }
}
