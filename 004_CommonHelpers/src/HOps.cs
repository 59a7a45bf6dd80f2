using System;

namespace CommonHelpers
{
  /// <summary>
  /// Small operations on values: exchanges, substitutions, range and set tests, enumeration and
  /// guarded calls.
  /// </summary>
  public static class HOps
  {
    private static readonly Action _Nop_;

    static HOps()
    {
      _Nop_ = delegate () { };

      CommonHelpers_Core.Access();
    }

    /// <summary>
    /// A shared delegate that does nothing.
    /// </summary>
    public static Action Nop { get { return _Nop_; } }

    // ----- exchanges and substitutions -----

    public static bool IsDefaultValue<T>(T value)
      where T : struct
    {
      return value.Equals(default(T));
    }

    /// <summary>
    /// Assigns value to operand and returns the previous value of operand.
    /// </summary>
    public static T Exchange<T>(ref T operand, T value)
    {
      T result = operand;
      operand = value;
      return result;
    }

    public static T NullExchange<T>(ref T operand)
      where T : class
    {
      return Exchange<T>(ref operand, null);
    }

    public static T DefaultExchange<T>(ref T operand)
    {
      return Exchange(ref operand, default(T));
    }

    /// <summary>
    /// subst when value is null, otherwise value.
    /// </summary>
    public static T IsNullSubstitution<T>(T value, T subst)
    {
      return value != null ? value : subst;
    }

    /// <summary>
    /// Writes subst into operand when operand is null; returns the resulting operand.
    /// </summary>
    public static T SubstituteIfNull<T>(ref T operand, T subst)
    {
      return operand != null ? operand : (operand = subst);
    }

    public static T ReplaceNull<T>(ref T operand, T subst)
    {
      return SubstituteIfNull(ref operand, subst);
    }

    /// <summary>
    /// subst when value equals xValue (two nulls are equal), otherwise value.
    /// </summary>
    public static T XValueSubstitution<T>(T value, T xValue, T subst)
    {
      return Object.Equals(value, xValue) ? subst : value;
    }

    // ----- ranges and sets -----

    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    public static bool IsBetween<T>(this T value, T lowerBound, T upperBound)
      where T : IComparable<T>
    {
      return value.CompareTo(lowerBound) >= 0 && value.CompareTo(upperBound) <= 0;
    }

    /// <summary>
    /// Both bounds are exclusive.
    /// </summary>
    public static bool IsExBetween<T>(this T value, T lowerBound, T upperBound)
      where T : IComparable<T>
    {
      return value.CompareTo(lowerBound) > 0 && value.CompareTo(upperBound) < 0;
    }

    public static bool IsOneOf<T>([HOptional] this T value, params T[] values)
    {
      return IsOneOf<T>((HEqualsCallback<T>)null, value, values);
    }

    /// <summary>
    /// A null callback compares with Object.Equals. The callback gets the searched value first.
    /// </summary>
    public static bool IsOneOf<T>([HOptional] HEqualsCallback<T> equalsCallback, [HOptional] T value, params T[] values)
    {
      HArgChecking.VerifyNotNull(values);

      for (int i = 0; i < values.Length; i++)
      {
        if (equalsCallback != null ? equalsCallback(value, values[i]) : Object.Equals(value, values[i]))
          return true;
      }

      return false;
    }

    /// <summary>
    /// True when no element is null (an empty array included).
    /// </summary>
    public static bool CheckNotNulls<T>(params T[] values)
    {
      HArgChecking.VerifyNotNull(values);

      foreach (T value in values)
      {
        if (value == null) return false;
      }

      return true;
    }

    // ----- enumeration -----

    public static void ForEach<T>(T[] array, HEnumerationCallback<T> procedure)
    {
      HArgChecking.VerifyNotNull(array);
      HArgChecking.VerifyNotNull(procedure);

      for (int i = 0; i < array.Length; i++)
        procedure(array[i]);
    }

    /// <summary>
    /// Stops at the first element for which procedure returns false; returns whether all elements
    /// were passed.
    /// </summary>
    public static bool ForEach<T>(T[] array, HContinueEnumerationCallback<T> procedure)
    {
      HArgChecking.VerifyNotNull(array);
      HArgChecking.VerifyNotNull(procedure);

      for (int i = 0; i < array.Length; i++)
        if (!procedure(array[i])) return false;

      return true;
    }

    // ----- nullable booleans stored as integers -----

    /// <summary>
    /// 0 → false, 1 → true, any other value → null.
    /// </summary>
    public static bool? IntToNullableBool(int value)
    {
      switch (value)
      {
        case 0: return false;
        case 1: return true;
      }

      return null;
    }

    /// <summary>
    /// null → -1, false → 0, true → 1.
    /// </summary>
    public static int NullableBoolToInt(bool? value)
    {
      return value != null ? (value.Value ? 1 : 0) : -1;
    }

    // ----- guarded calls -----

    /// <summary>
    /// Runs operation; any exception is swallowed and only the success flag is returned.
    /// </summary>
    public static bool Try(Action operation)
    {
      HArgChecking.VerifyNotNull(operation);

      try { operation(); }
      catch { return false; }

      return true;
    }

    public static bool Try(Action operation, out Exception error)
    {
      HArgChecking.VerifyNotNull(operation);

      try
      {
        operation();
      }
      catch (Exception err)
      {
        error = err;
        return false;
      }

      error = null;
      return true;
    }

    /// <summary>
    /// Runs operation; its exception is kept in error unless error already holds an earlier one,
    /// so a chain of cleanup calls reports the first failure.
    /// </summary>
    public static bool Try(ref Exception error, Action operation)
    {
      Exception err;
      if (Try(operation, out err)) return true;

      if (error == null) error = err;
      return false;
    }
  }
}
