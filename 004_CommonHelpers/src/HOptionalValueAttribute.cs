/*
 * Empty marker attribute, usable only on properties and fields; it carries no data.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
  public class HOptionalValueAttribute: Attribute
  {
  }
}
