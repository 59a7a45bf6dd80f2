using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace LorvoZo
{
  /// <summary>
  ///   <note type="implement">Methods of this type must not hide basic methods.</note>
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
  [SuppressMessage("Microsoft.Usage", "CA1806")]
  public static class XHMonitor
  {
    #region Enter & Exit

    /// <remarks>
    ///   <para>If <paramref name="condition"/> is true.</para>
    ///   <para>The exception will not carry out any processing.</para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="condition"/> is <see langword="true"/> and <paramref name="obj"/> is <see langword="null"/> reference.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool EnterIf(bool condition, [XHPartiallyOptional] Object obj)
    {
      // When condition is false, nothing is locked and obj may be null.
      if (condition)
      {
        XHArgChecking.VerifyNotNull(obj);

        Monitor.Enter(obj);
      }

      // Returns whether the lock was taken, so the caller can pass the result to ExitIf.
      return condition;
    }

    /// <remarks>
    ///   <para>If <paramref name="condition"/> is true.</para>
    ///   <para>The exception will not carry out any processing.</para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="condition"/> is <see langword="true"/> and <paramref name="obj"/> is <see langword="null"/> reference.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool ExitIf(bool condition, [XHPartiallyOptional] Object obj)
    {
      if (condition)
      {
        XHArgChecking.VerifyNotNull(obj);

        Monitor.Exit(obj);
      }

      return condition;
    }

    /// <summary>
    /// Locks are taken from first to last. Exit releases them in reverse order.
    /// </summary>
    public static void Enter(params Object[] objects)
    {
      // A null element makes Monitor.Enter throw after the earlier elements are already held.
      XHArray.ForEach(objects, obj => Monitor.Enter(obj));
    }

    public static void Exit(params Object[] objects)
    {
      // Releases in reverse of the order used by Enter.
      XHArray.BackwardForEach(objects, obj => Monitor.Exit(obj));
    }

    public static void Exit_DirectOrder(params Object[] objects)
    {
      XHArray.ForEach(objects, obj => Monitor.Exit(obj));
    }

    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool EnterIfNotNull([XHOptional] Object obj)
    {
      return EnterIf(obj != null, obj);
    }

    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool ExitIfNotNull([XHOptional] Object obj)
    {
      return ExitIf(obj != null, obj);
    }

    /// <exception cref="ArgumentNullException">
    ///   <paramref name="objects"/>" is <see langword="null"/> reference.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool? EnterNotNulls(params Object[] objects)
    {
      XHArgChecking.VerifyNotNull(objects);

      // success turns false on any null element. isLocked holds only the outcome for the last
      // element.
      bool success = true;
      bool isLocked = false;

      for (Int32 i = objects.GetLowerBound(0); i <= objects.GetUpperBound(0); i++)
        if (!(isLocked = EnterIfNotNull(objects[i])))
          success = false;

      // Returns true if every element was locked. Otherwise it returns null if the last element
      // was locked, and false if it was null.
      return success ? true : (isLocked ? (System.Nullable<bool>)null : false);
    }

    /// <exception cref="ArgumentNullException">
    ///   <paramref name="objects"/>" is <see langword="null"/> reference.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool? ExitNotNulls(params Object[] objects)
    {
      XHArgChecking.VerifyNotNull(objects);

      bool success = true;
      bool isUnlocked = false;

      // Walks from the last element back to the first, mirroring the order used by EnterNotNulls.
      for (Int32 i = objects.GetUpperBound(0); i >= objects.GetLowerBound(0); i--)
        if (!(isUnlocked = ExitIfNotNull(objects[i])))
          success = false;

      // Same result scheme as EnterNotNulls, judged by the element visited last, which is index 0.
      return success ? true : (isUnlocked ? (System.Nullable<bool>)null : false);
    }

    /// <exception cref="ArgumentNullException">
    ///   <paramref name="objects"/>" is <see langword="null"/> reference.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool? ExitNotNulls_DirectOrder(params Object[] objects)
    {
      XHArgChecking.VerifyNotNull(objects);

      bool success = true;
      bool isUnlocked = false;

      // Walks from the first element to the last, in the same order the locks were taken.
      for (Int32 i = objects.GetLowerBound(0); i <= objects.GetUpperBound(0); i++)
        if (!(isUnlocked = ExitIfNotNull(objects[i])))
          success = false;

      return success ? true : (isUnlocked ? (bool?)null : false);
    }

    #endregion

    #region Lock

    /// <remarks>
    ///   <para>If <paramref name="condition"/> is true.</para>
    ///   <para>The exception will not carry out any processing.</para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    ///   <list type="table">
    ///     <item>
    ///       <paramref name="condition"/> is <see langword="true"/> and <paramref name="obj"/> is <see langword="null"/> reference.
    ///     </item>
    ///     <item>
    ///       <paramref name="callback"/> is <see langword="null"/> reference.
    ///     </item>
    ///   </list>
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool LockIf(bool condition, [XHPartiallyOptional] Object obj, Action callback)
    {
      // The callback is checked before anything is locked, so no lock can be left held by this
      // check.
      XHArgChecking.VerifyNotNull(callback);

      if (condition)
      {
        XHArgChecking.VerifyNotNull(obj);

        // lock releases obj even when the callback throws.
        lock (obj)
        {
          callback();
        }

        return true;
      }
      else
      {
        callback();
        
        return false;
      }
    }

    /// <exception cref="ArgumentNullException">
    ///   <paramref name="callback"/> is <see langword="null"/> reference.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool LockIfNotNull([XHOptional] Object obj, Action callback)
    {
      return LockIf(obj != null, obj, callback);
    }

    /// <exception cref="ArgumentNullException">
    ///   <paramref name="callback"/> is <see langword="null"/> reference.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062")]
    public static bool? LockNotNulls(object[] objects, Action callback)
    {
      XHArgChecking.VerifyNotNull(callback);

      // Null elements are skipped, and the return value reports whether any were skipped.
      bool? result = EnterNotNulls(objects);

      try
      {
        callback();

        return result;
      }
      finally
      {
        // Runs even when the callback throws and releases the locks in reverse order.
        ExitNotNulls(objects);
      }
    }

    #endregion

    #region Wait & Pulse

    /// <summary>
    /// The caller must already hold the lock on obj, or Monitor throws
    /// SynchronizationLockException. Wait gives up the lock until obj is pulsed and then takes it
    /// again.
    /// </summary>
    public static void PulseAndWait(Object obj)
    {
      Monitor.Pulse(obj);
      Monitor.Wait(obj);
    }

    /// <summary>
    /// The caller must hold the lock on obj. The pulse is sent only after this thread has been
    /// woken and has the lock back.
    /// </summary>
    public static void WaitAndPulse(Object obj)
    {
      Monitor.Wait(obj);
      Monitor.Pulse(obj);
    }

    public static void PulseWaitAndPulse(Object obj)
    {
      Monitor.Pulse(obj);
      Monitor.Wait(obj);
      Monitor.Pulse(obj);
    }

    /// <summary>
    /// Takes the lock itself, because Monitor.Wait requires the caller to hold it.
    /// </summary>
    public static void LockAndWait(Object obj)
    {
      lock (obj) { Monitor.Wait(obj); }
    }

    public static void LockAndPulse(Object obj)
    {
      lock (obj) { Monitor.Pulse(obj); }
    }

    /// <summary>
    /// The pulse is issued before the wait, so a thread already waiting can be released while this
    /// one waits.
    /// </summary>
    public static void LockPulseAndWait(Object obj)
    {
      lock (obj)
      {
        Monitor.Pulse(obj);
        Monitor.Wait(obj);
      }
    }

    #endregion
  }
}
