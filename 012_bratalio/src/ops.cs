/*
 * General helpers with no shared state. They capture exceptions (Catch, Try, TryAgain and their
 * async _A forms), look up positions (IndexOf, IsOneOf and the object _O forms) and test ranges.
 * Others swap values through ref locations, count nulls in params arrays and convert between bool?
 * and int codes. Lookups return -1 on a miss, and the Strict forms turn that into
 * EAssertionFailed. gtype_check relies on Try<R> returning default when the function throws.
 */
using System;
using System.Threading.Tasks;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Reflection.Emit;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Diagnostics.CodeAnalysis;

namespace bratalio {
public static class ops
{
  /// <summary>
  /// Returns the exception instead of throwing it, or null on success.
  /// </summary>
  public static Exception Catch(Action action) {
    try {
      action();
      return null;
    } catch(Exception error) { return error; }
  }

  /// <summary>
  /// result is set to default(R) first, so it holds a defined value when action throws.
  /// </summary>
  public static Exception Catch<R>(out R result, Func<R> action) {
    result = default(R);
    try {
      result = action();
      return null;
    } catch(Exception error) { return error; }
  }

  public static async Task<Exception> Catch_A(Func<Task> actionA) {
    try {
      await actionA();
      return null;
    } catch(Exception error) { return error; }
  }

  /// <summary>
  /// Yields (null, result) on success or (error, default(R)) on failure.
  /// </summary>
  public static async Task<(Exception,R)> Catch_A<R>(Func<Task<R>> functionA) {
    try {
      R result = await functionA();
      return (null,result);
    } catch(Exception error) { return (error,default(R)); }
  }

  /// <summary>
  /// List.FindIndex returns -1 when no element matches, which the Strict forms test for.
  /// </summary>
  [failure_as_minus_1]
  public static int IndexOf<T>(T val, List<T> values) // failure_as_minus_1
    => values.FindIndex(v => v.Equals(val));

  [strict_result]
  public static int StrictIndexOf<T>(T val, List<T> values) {
    var idx = IndexOf(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  public static bool IsOneOf<T>(T val, List<T> values)
    => IndexOf(val,values) >= 0;

  /// <summary>
  /// Returns the first element as it is; an empty list makes the indexer throw
  /// ArgumentOutOfRangeException.
  /// </summary>
  public static T Or<T>(List<T> values)
    => values[0];

  /// <summary>
  /// Both bounds are inclusive: IsBetween(5, 1, 5) is true, while IsExBetween(5, 1, 5) below is
  /// false.
  /// </summary>
  public static bool IsBetween<T>(T value, T lowerBound, T upperBound) 
      where T: IComparable<T>
    => lowerBound.CompareTo(value) <= 0 && value.CompareTo(upperBound) <= 0;

  public static bool IsExBetween<T>(T value, T lowerBound, T upperBound) 
      where T: IComparable<T>
    => lowerBound.CompareTo(value) < 0 && value.CompareTo(upperBound) < 0;

  /// <summary>
  /// A null array gives -1; otherwise the result is the first index whose element Equals val.
  /// ValueSubst and ReplaceValue call this with a single comparand, which turns it into an equality
  /// test.
  /// </summary>
  [failure_as_minus_1]
  public static int IndexOf<T>(T val, // failure_as_minus_1
           params T[] values) {
    if(values == null) return -1;
    int rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(!values[i].Equals(val)) continue;
      return i;
    }
    return -1;
  }

  [strict_result]
  public static int StrictIndexOf<T>(T val, params T[] values) {
    var idx = IndexOf(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  public static bool IsOneOf<T>(T val, params T[] values)
    => IndexOf(val,values) >= 0;

  // .. ByRef

  [returns_previous]
  public static T Exchange<T>(ref T location, T value) {
    // Read then write with no locking, unlike NullExchange below; the caller gets what location
    // held before.
    T previous = location;
    location = value;
    return previous;
  }

  /// <summary>
  /// Same body as Exchange.
  /// </summary>
  [returns_previous]
  public static T ExchangeN<T>(ref T location, T value) {
    T previous = location;
    location = value;
    return previous;
  }

  /// <summary>
  /// Interlocked.Exchange makes the swap to null atomic, so two threads cannot both receive the
  /// same previous reference.
  /// </summary>
  [returns_previous]
  public static T NullExchange<T>(ref T location) 
      where T: class
    => Interlocked.Exchange<T>(ref location, null);

  [returns_previous]
  public static T DefaultExchange<T>(ref T location)
    => ops.Exchange<T>(ref location, default(T));

  /// <summary>
  /// Returns subst when comparand Equals value, else value: ValueSubst(0, 0, 7) is 7 and
  /// ValueSubst(3, 0, 7) is 3.
  /// </summary>
  public static T ValueSubst<T>(T value, T comparand, T subst)
    => ops.IndexOf(value, comparand) < 0 ? value : subst;

  /// <summary>
  /// Exchange runs only when location equals comparand; otherwise location comes back
  /// unchanged.
  /// </summary>
  public static T ReplaceValue<T>(ref T location, T comparand, T subst)
    => ops.IndexOf(location, comparand) >= 0 
       ? ops.Exchange(ref location, subst) : location;

  public static T ValueSubstN<T>(T value, T comparand, T subst)
    => ops.IndexOf(value, comparand) < 0 ? value : subst;

  /// <summary>
  /// Like ReplaceValue, the swap here happens when location equals comparand, and the previous
  /// value is returned.
  /// </summary>
  public static T ReplaceValueN<T>(ref T location, T comparand, T subst)
    => ops.IndexOf(location, comparand) >= 0 ? ops.ExchangeN(ref location, subst) : location;

  /// <summary>
  /// Assigns subst only when location is null, and either way returns what location now holds.
  /// </summary>
  [returns_target]
  public static T ReplaceNull<T>(ref T location, T subst) 
    => location == null ? (location = subst) : location;

  /// <summary>
  /// True only when location was null and received subst; Exchange hands back the old null, so the
  /// == null test is true.
  /// </summary>
  public static bool IfReplaceNull<T>(ref T location, T subst) 
    => location == null ? ops.Exchange(ref location, subst) == null : false;

  /// <summary>
  /// Like the list form, returns the first element without inspecting it.
  /// </summary>
  public static T Or<T>(params T[] values)
    => values[0];

#region Nullable

  /// <summary>
  /// new T() is evaluated before ReplaceNull runs, so the constructor runs on every call, even when
  /// location already holds an object.
  /// </summary>
  public static T NewIfNull<T>(ref T location)
      where T: class, new()
    => ops.ReplaceNull(ref location,new T());

#endregion

  public static int VerifyListIndexOf(int idx) {
    return idx;
  }

  /// <summary>
  /// List&lt;int&gt;.IndexOf returns -1 for a missing value.
  /// </summary>
  [failure_as_minus_1]
  public static int IndexOf(// failure_as_minus_1
       int val, List<int> values) 
    => values.IndexOf(val);

  [strict_result]
  public static int StrictIndexOf(int val, List<int> values) {
    var idx = IndexOf(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  public static int VerifyArgListIndexOf(int idx) {
    return idx;
  }

  // == OBJECT

  [failure_as_minus_1]
  public static int IndexOf_O(object val, IEnumerable values) { // failure_as_minus_1
    if(val == null && values == null) return 0;
    // Counts positions while the enumerator advances and returns the first position whose Current
    // Equals val, or -1 after the last element.
    IEnumerator e = values.GetEnumerator();
    for(int i = 0; e.MoveNext(); i++) {
      if(!e.Current.Equals(val)) continue;
      return i;
    }
    return -1;
  }

  [strict_result]
  public static int StrictIndexOf_O(object val, IEnumerable values) {
    var idx = IndexOf_O(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  public static bool IsOneOf_O(object val, IEnumerable values)
    => IndexOf_O(val,values) >= 0;

  public static void NOP() { }

  public static bool True { get; } = true;
  public static bool False { get; } = false;

  [failure_as_minus_1]
  public static int IndexOf(// failure_as_minus_1
         int val, 
         params int[] values) {
    if(values == null) return -1;
    var rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(values[i] != val) continue;
      return i;
    }
    return -1;
  }

  [strict_result]
  public static int StrictIndexOf(int val, params int[] values) {
    var idx = IndexOf(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  /// <summary>
  /// Inclusive range test with int operators: IsBetween(0, 0, 9) is true.
  /// </summary>
  public static bool IsBetween(int value, int lowerBound, int upperBound) 
    => lowerBound <= value && value <= upperBound;

  public static bool IsExBetween<T>(int value, int lowerBound, int upperBound) 
    => lowerBound < value && value < upperBound;

  // == OBJECT

  [failure_as_minus_1]
  public static int IndexOf_O(object val, // failure_as_minus_1
         params object[] values) {
    if(val == null && values == null) return 0;
    var e = values.GetEnumerator();
    for(int i = 0; e.MoveNext(); i++) {
      if(!e.Current.Equals(val)) continue;
      return i;
    }
    return -1;
  }
  [strict_result]
  public static int StrictIndexOf_O(object val, params object[] values) {
    var idx = IndexOf_O(val,values);
    if(idx < 0) throw e_assertion_failed.New("Value={0} is not one of the values.",val);
    return idx;
  }

  public static bool IsOneOf_O(object val, params object[] values)
    => IndexOf_O(val,values) >= 0;

  /// <summary>
  /// For an empty or null array, HasNN and HasNull give false, while NotNulls and AllNulls give
  /// true. HasNN(null, 1) and HasNull(null, 1) are both true. A single null argument binds as the
  /// array itself, not as one null element, so HasNull(null) is false.
  /// </summary>
  public static bool HasNN(params object[] values)
  {
    if(values == null) return false;
    var rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(values[i] != null) return true;
    }
    return false;
  }

  public static bool HasNull(params object[] values)
  {
    if(values == null) return false;
    var rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(values[i] == null) return true;
    }
    return false;
  }

  public static bool NotNulls(params object[] values)
  {
    if(values == null) return true;
    var rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(values[i] == null) return false;
    }
    return true;
  }

  public static bool AllNulls(params object[] values)
  {
    if(values == null) return true;
    var rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(values[i] != null) return false;
    }
    return true;
  }

  /// <summary>
  /// Code 2 means null, 1 means true, and 0 and -1 mean false. Any other value maps by sign, so 5
  /// gives true and -3 gives false; NBoolToInt reverses this for 0, 1 and 2.
  /// </summary>
  public static bool? IntToNBool(int value)
  {
    switch(value) {
      case 2 : return null;
      case 1 : return true;
      case 0 : return false;
      case -1 : return false;
      default: break;
    }
    return value <= 0 ? false : true;
  }

  /// <summary>
  /// Same mapping, except that -1 gives null when liberalVersion is true.
  /// </summary>
  public static bool? IntToNBool(int value, bool liberalVersion)
  {
    switch(value) {
      case 2 : return null;
      case 1 : return true;
      case -1 : return liberalVersion ? (bool?)null : false;
      case 0 : return false;
      default: break;
    }
    return value <= 0 ? false : true;
  }

  public static int NBoolToInt(bool? value)
    => value == null ? 2 : value == false ? 0 : 1;
  
  /// <summary>
  /// null counts as false.
  /// </summary>
  public static bool IsTrueNV(bool? value)
    => value == true;

  /// <summary>
  /// Assigns true and returns true; the second overload assigns value and returns whether it is
  /// true.
  /// </summary>
  public static bool SetBoolNV(out bool? location)
    => (location = true) == true;
  public static bool SetBoolNV(out bool? location, bool value)
    => (location = value) == true;

  /// <summary>
  /// Swallows any exception and reports only success or failure.
  /// </summary>
  public static bool Try(Action action)
  {
    try {
      action();
      return true;
    } catch {
      return false;
    }
  }
  
  public static bool Try(out Exception error, Action action)
  {
    error = null;
    try {
      action();
      return true;
    } catch(Exception ex) { 
      error = ex;
      return false;
    }
  }
  
  /// <summary>
  /// Keeps the first error of a series, since error is set only while it is still null. After two
  /// failing calls it holds the first call's exception, so start with error = null.
  /// </summary>
  public static bool TryAgain(ref Exception error, Action action)
  {
    try {
      action();
      return true;
    } catch(Exception ex) { 
      if(error == null) error = ex;
      return false;
    }
  }

  /// <summary>
  /// Returns default(R) on failure, so a failing call and one that really returned default look the
  /// same. StdValueType relies on a null Type meaning failure.
  /// </summary>
  public static R Try<R>(Func<R> function)
  {
    try {
      return function();
    } catch {
      return default(R);
    }
  }
  
  public static R Try<R>(out Exception error, Func<R> function)
  {
    error = null;
    try {
      return function();
    } catch(Exception ex) { 
      error = ex;
      return default(R);
    }
  }
  
  public static R TryAgain<R>(ref Exception error, Func<R> function)
  {
    try {
      return function();
    } catch(Exception ex) { 
      if(error == null) error = ex;
      return default(R);
    }
  }
  
  /// <summary>
  /// The await sits inside the try, so a faulted task is caught as well as an exception thrown
  /// before the task is returned.
  /// </summary>
  public static async Task<bool> Try_A(Func<Task> actionA)
  {
    try {
      await actionA();
      return true;
    } catch {
      return false;
    }
  }
  
  public static async Task<R> Try_A<R>(Func<Task<R>> functionA)
  {
    try {
      return await functionA();
    } catch {
      return default(R);
    }
  }
} // ops


}
