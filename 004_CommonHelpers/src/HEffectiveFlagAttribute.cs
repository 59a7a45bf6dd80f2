/*
 * Empty attribute with no usage limits; HSyncOnlyDisposableAttribute and
 * HTraceConfigurationAttribute carry it.
 */
using System;

namespace CommonHelpers
{
  public class HEffectiveFlagAttribute: Attribute
  {
  }
}
