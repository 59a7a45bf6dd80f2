/*
 * Class-only marker. The HDisposable finalizer checks for it through HType.IsMarkedWithAttribute
 * and, when it finds the mark, throws for a still-valid instance.
 */
using System;

namespace CommonHelpers
{

  [HEffectiveFlag]
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class HSyncOnlyDisposableAttribute : Attribute
  {
    static HSyncOnlyDisposableAttribute() { CommonHelpers_Core.Access(); }

    public HSyncOnlyDisposableAttribute()
    {
    }
  }

}
