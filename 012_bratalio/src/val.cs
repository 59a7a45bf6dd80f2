/*
 * Value-type versions of the ops lookups, range tests and swaps, plus zero handling, where zero
 * means default(T). The IEquatable<T> constraint lets Equals bind to Equals(T) without boxing. The
 * variants with only a struct constraint call object.Equals and box. Lookups return -1 on a miss,
 * and the Strict forms throw EAssertionFailed.
 */
using System;
using System.Collections.Generic;

namespace bratalio {
// special version of ops, for usg with value types only
public static class val
{
  [failure_as_minus_1]
  public static int IndexOf<T>(T val, List<T> values) // failure_as_minus_1
      where T : struct, IEquatable<T>
    => values.FindIndex(v => v.Equals(val));

  [strict_result]
  public static int StrictIndexOf<T>(T val, List<T> values) 
      where T : struct, IEquatable<T>
  {
    var idx = IndexOf(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  public static bool IsOneOf<T>(T val, List<T> values) 
      where T : struct, IEquatable<T>
    => IndexOf(val,values) >= 0;

  /// <summary>
  /// IsZero(0) and IsZero(Guid.Empty) are true; for DateTime only DateTime.MinValue counts as zero.
  /// </summary>
  public static bool IsZero<T>(T val) 
      where T : struct, IEquatable<T>
    => val.Equals(default(T));

  /// <summary>
  /// Accepts structs without IEquatable&lt;T&gt;, at the cost of boxing through object.Equals.
  /// </summary>
  public static bool IsZeroB<T>(T val)
      where T : struct
    => val.Equals(default(T));

  [failure_as_minus_1]
  public static int IndexOf<T>(T val, // failure_as_minus_1
           params T[] values) 
      where T : struct, IEquatable<T>
  {
    if(values == null) return -1;
    int rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(!values[i].Equals(val)) continue;
      return i;
    }
    return -1;
  }

  [strict_result]
  public static int StrictIndexOf<T>(T val, params T[] values) 
      where T : struct, IEquatable<T>
  {
    var idx = IndexOf(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  public static bool IsOneOf<T>(T val, params T[] values)
      where T : struct, IEquatable<T>
    => IndexOf(val,values) >= 0;
  
  public static bool IsBetween<T>(T value, T lowerBound, T upperBound) 
      where T: struct, IComparable<T>
    => lowerBound.CompareTo(value) <= 0 && value.CompareTo(upperBound) <= 0;

  public static bool IsExBetween<T>(T value, T lowerBound, T upperBound) 
      where T: struct, IComparable<T>
    => lowerBound.CompareTo(value) < 0 && value.CompareTo(upperBound) < 0;

  // .. ByRef

  public static T ZeroExchange<T>(ref T location)
       where T: struct
    => ops.Exchange<T>(ref location, default(T));

  /// <summary>
  /// Returns subst when comparand equals value: ValueSubst(0, 0, 9) is 9, ValueSubst(4, 0, 9) is 4.
  /// </summary>
  public static T ValueSubst<T>(T value, T comparand, T subst) 
      where T : struct, IEquatable<T>
    => IndexOf(value, comparand) < 0 ? value : subst;

  public static T ReplaceValue<T>(ref T location, T comparand, T subst) 
      where T : struct, IEquatable<T>
    => IndexOf(location, comparand) >= 0 ? ops.Exchange(ref location, subst) : location;

  /// <summary>
  /// Returns the previous value when it swaps: location 0 with subst 5 stores 5 and returns 0. A
  /// non-zero location is returned unchanged.
  /// </summary>
  public static T ReplaceZero<T>(ref T location, T subst) 
      where T : struct, IEquatable<T>
    => IsZero(location) ? ops.Exchange(ref location, subst) : location;

  /// <summary>
  /// True exactly when the swap happened, since the value Exchange hands back was zero.
  /// </summary>
  public static bool IfReplaceZero<T>(ref T location, T subst)
      where T : struct, IEquatable<T>
    => IsZero(location) ? IsZero(ops.Exchange(ref location, subst)) : false;

  public static T ReplaceZeroB<T>(ref T location, T subst) 
      where T : struct
    => IsZeroB(location) ? ops.Exchange(ref location, subst) : location;

  public static bool IfReplaceZeroB<T>(ref T location, T subst) 
      where T: struct
    => IsZeroB(location) ? IsZeroB(ops.Exchange(ref location, subst)) : false;

  /// <summary>
  /// Returns the first non-zero element among all but the last, otherwise the last element whatever
  /// it is: Or(0, 3, 4) is 3 and Or(0, 0, 0) is 0. An empty array makes the final index -1, so the
  /// access throws IndexOutOfRangeException.
  /// </summary>
  public static T Or<T>(params T[] values) 
      where T : struct, IEquatable<T>
  {
    var rank = values.Length;
    for(int i=0; i<rank-1; i++) {
      if(!IsZero(values[i])) return values[i];
    }
    return values[rank-1];
  }

  /// <summary>
  /// Same search using IsZeroB, for structs without IEquatable&lt;T&gt;.
  /// </summary>
  public static T OrB<T>(params T[] values) 
      where T : struct
  {
    var rank = values.Length;
    for(int i=0; i<rank-1; i++) {
      if(!IsZeroB(values[i])) return values[i];
    }
    return values[rank-1];
  }
  
} // val
}
