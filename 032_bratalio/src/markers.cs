/*
 * Defines marker attributes that can each go on any program element, through AttributeTargets.All.
 * With AllowMultiple left at its default of false, each can be applied at most once per element.
 * Most have no members. defAttribute and rangeAttribute keep their constructor arguments in
 * read-only properties, so that reflection can read the marked default or range back.
 */
using System;

namespace bratalio
{
  // Marker attributes: they carry no logic; they only mark members, parameters and results
  // (as sync_only_disposableAttribute and the others in TraceMessageCategory.cs do).

  [AttributeUsage(AttributeTargets.All)] public class returns_sourceAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class returns_targetAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class returns_selfAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class returns_zeroAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class returns_previousAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class returns_trueAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class returns_falseAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class returns_nullAttribute : Attribute { }
  /// <summary>
  /// Used beside returns_source on not_null._. That method returns the pointer it was given and
  /// never zero, since a zero pointer throws EZeroValue instead.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)] public class strict_resultAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class failure_as_minus_1Attribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class failure_as_nullAttribute : Attribute { }
  /// <summary>
  /// Marks the Execute_AsCritical and OnCriticalRunCompleted methods of task, which run their work
  /// inside critical.Do.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)] public class fatal_error_on_failureAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class doesnt_returnAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class volatile_accessAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class interlocked_accessAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class memory_barrierAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class thread_localAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class async_localAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class thread_safeAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class lock_freeAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class needs_in_lockAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class not_for_target_dispatcher_threadAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class win32Attribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class resetAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class reqAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class optAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class rel_optAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class opt_resultAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class opt_valueAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class opt_through_minus_1Attribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class not_negativeAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class positiveAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public class not_emptyAttribute : Attribute { }
  /// <summary>
  /// Unlike defAttribute below, it carries no value of its own.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)] public class def_trueAttribute : Attribute { }

  /// <summary>Marks the default value of a parameter or setting.</summary>
  [AttributeUsage(AttributeTargets.All)]
  public class defAttribute : Attribute
  {
    /// <summary>
    /// Value is kept exactly as passed, null included. As an attribute argument of type object, it
    /// must be a constant, a typeof expression or a one-dimensional array of them.
    /// </summary>
    public defAttribute(object value) { Value = value; }
    public object Value { get; }
  }

  /// <summary>Marks the accepted range of a parameter.</summary>
  [AttributeUsage(AttributeTargets.All)]
  public class rangeAttribute : Attribute
  {
    /// <summary>
    /// Min and Max are stored as passed, without being compared or checked for a shared type.
    /// Anyone reading the attribute must make any such checks itself.
    /// </summary>
    public rangeAttribute(object min, object max) { Min = min; Max = max; }
    public object Min { get; }
    public object Max { get; }
  }
}
