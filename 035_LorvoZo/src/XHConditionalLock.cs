/*
 * Runs a callback inside a monitor lock on a given object, or with no lock, chosen by a flag or by
 * whether the object is non-null. Action overloads forward to XHMonitor, while Func<T> overloads
 * lock here and return the callback's result.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace LorvoZo
{
  [SuppressMessage("Microsoft.Maintainability", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
  public static class XHConditionalLock
  {
    public static void LockIf(bool condition, [XHPartiallyOptional] Object obj, Action callback)
    {
      XHMonitor.LockIf(condition, obj, callback);
    }

    public static void LockIfNotNull([XHOptional] Object obj, Action callback)
    {
      XHMonitor.LockIfNotNull(obj, callback);
    }

    public static T LockIf<T>(bool condition, [XHPartiallyOptional] Object obj, Func<T> callback)
    {
      // The callback is checked before the condition, so a null callback fails even when no lock
      // would be taken.
      XHArgChecking.VerifyNotNull(callback);

      if (condition)
      {
        XHArgChecking.VerifyNotNull(obj);

        lock (obj)
          return callback();
      }
      else
        return callback();
    }

    public static T LockIfNotNull<T>([XHOptional] Object obj, Func<T> callback)
    {
      return LockIf(obj != null, obj, callback);
    }
  }
}
