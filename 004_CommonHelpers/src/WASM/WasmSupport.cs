using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace CommonHelpers.WASM
{
  // Small helpers that the CommonHelpers.WASM classes call and that the tree holds nowhere.

  /// <summary>
  /// Cultures used for culture-independent text.
  /// </summary>
  public static class Culture
  {
    public static CultureInfo Invariant { get { return CultureInfo.InvariantCulture; } }
  }

  /// <summary>
  /// Values that mark a failed parse (all bits set).
  /// </summary>
  [CLSCompliant(false)]
  public static class HInvalid
  {
    public const uint UInt32 = uint.MaxValue;
    public const ulong UInt64 = ulong.MaxValue;
  }

  /// <summary>
  /// The lock taken by operations on primitive values that Interlocked can not make atomic.
  /// </summary>
  public static class HCommonGlobals
  {
    public static readonly object InterlockedPrimitiveAtomicAccess = new object();
  }

  public static class HHexDigitsTools
  {
    /// <summary>
    /// The hexadecimal digit of a value 0..15.
    /// </summary>
    [CLSCompliant(false)]
    public static char GetDigitForValue(uint value, bool upperCase)
    {
      if (value > 15) throw new ArgumentOutOfRangeException("value", value, "A hexadecimal digit value is 0..15.");
      return (char)(value < 10 ? '0' + value : (upperCase ? 'A' : 'a') + value - 10);
    }
  }

  /// <summary>
  /// Texts of the argument checks.
  /// </summary>
  public static class Semantics
  {
    public const string ListMustBeSpecified = "The list must be specified.";
  }

  /// <summary>
  /// Checks that hold while debugging: a false condition is an assertion failure.
  /// </summary>
  public static class DebugTools
  {
    public static void Assert(bool condition)
    {
      if (!condition) throw new HAssertionFailedException();
    }
  }

  public static class HArray<T>
  {
    public static readonly T[] Empty = new T[0];
  }

  public static partial class HArray
  {
    /// <summary>
    /// An array shorter than this counts as empty.
    /// </summary>
    public const int MinValidArrayLength = 1;
  }

  public static class HArrayUtils
  {
    /// <summary>
    /// The array that a fill operation writes into and returns: the given one (null stays null).
    /// </summary>
    public static T[,] GetResultForScalarReturn<T>([HOptional] T[,] array)
    {
      return array;
    }

    /// <summary>
    /// The result of a search that found nothing: the out element gets its default, or
    /// defaultElement when one is given, and result is returned.
    /// </summary>
    public static TResult CreateDefaultReturn<T, TResult>(out T element, [HOptional] object defaultElement, TResult result)
    {
      element = defaultElement is T ? (T)defaultElement : default(T);
      return result;
    }
  }

  public static partial class HPlatform
  {
    /// <summary>
    /// The lock for exchanges that Interlocked can not make.
    /// </summary>
    public static readonly object ExclusiveLockObject = new object();

    [CLSCompliant(false)]
    public static unsafe UIntPtr ExclusiveLockExchange32(ref UIntPtr operand, UIntPtr value)
    {
      fixed (UIntPtr* p = &operand)
        return (UIntPtr)unchecked((uint)Interlocked.Exchange(ref *(int*)p, unchecked((int)value.ToUInt32())));
    }

    [CLSCompliant(false)]
    public static unsafe UIntPtr ExclusiveLockExchange64(ref UIntPtr operand, UIntPtr value)
    {
      fixed (UIntPtr* p = &operand)
        return (UIntPtr)unchecked((ulong)Interlocked.Exchange(ref *(long*)p, unchecked((long)value.ToUInt64())));
    }
  }

  public static class HWasmExtensions
  {
    /// <summary>
    /// Throws ArgumentNullException for null; returns the value.
    /// </summary>
    public static T ValidateIsNotNull<T>([HOptional] this T value)
      where T : class
    {
      if (value == null) throw new ArgumentNullException();
      return value;
    }

    public static T ValidateArgumentIsNotNull<T>([HOptional] this T value)
      where T : class
    {
      if (value == null) throw new ArgumentNullException();
      return value;
    }

    /// <summary>
    /// Throws InvalidOperationException for null; returns the value.
    /// </summary>
    public static T EnsureNotNull<T>([HOptional] this T value)
      where T : class
    {
      if (value == null) throw new InvalidOperationException("Value is null.");
      return value;
    }

    public static string Fmt(this string format, params object[] args)
    {
      return args == null || args.Length == 0 ? format : string.Format(format, args);
    }

    /// <summary>
    /// A collection that counts the elements of the sequence once.
    /// </summary>
    public static ICollection<T> GetEvaluator<T>(this IEnumerable<T> collection)
    {
      return collection as ICollection<T> ?? new List<T>(collection);
    }

    public static ICollection GetEvaluator(this IEnumerable collection)
    {
      var list = collection as ICollection;
      if (list != null) return list;

      var result = new ArrayList();
      foreach (var item in collection) result.Add(item);
      return result;
    }

    public static T[] GetRow<T>(this T[,] array, int rowIdx)
    {
      var result = new T[array.GetLength(1)];
      for (int j = 0; j < result.Length; j++) result[j] = array[rowIdx, j];
      return result;
    }

    public static T[] GetColumn<T>(this T[,] array, int columnIdx)
    {
      var result = new T[array.GetLength(0)];
      for (int i = 0; i < result.Length; i++) result[i] = array[i, columnIdx];
      return result;
    }

    public static NumberStyles GetStdNumberStyles(this HHexParseOptions options)
    {
      return NumberStyles.HexNumber;
    }

    public static CultureInfo GetStdCulture(this HHexParseOptions options)
    {
      return CultureInfo.InvariantCulture;
    }
  }
}
