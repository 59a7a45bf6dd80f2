/*
 * Empty parameter-only marker; HDisposable puts it on parameters whose null input it handles.
 */
using System;

namespace CommonHelpers
{
  [AttributeUsage(AttributeTargets.Parameter)]
  public class HOptionalAttribute: Attribute
  {
  }
}
