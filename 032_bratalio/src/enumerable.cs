/*
 * Query helpers over sequences that step the enumerator by hand and stop as soon as the answer is
 * known. The non-generic group works on Object values and passes the enumerator to
 * disposable.DisposeIfDisposable in a finally block, because IEnumerator is not IDisposable. The
 * generic group uses a using block instead. The First, Second, HasValues, Exists and FindIndex
 * helpers read only as far as needed, so they can return on long or endless sequences, but Count
 * always walks to the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
  
namespace bratalio {

public static class enumerable {

/*
  NilEnumerators 
    - these routines can't be used with nil-enumerators => the respective exceptions will be thrown
*/
  public static bool HasValues(IEnumerable collection) {
    // The finally block releases the enumerator even when MoveNext throws.
    var e=collection.GetEnumerator();
    try {
      return e.MoveNext();
    }

    finally {
      disposable.DisposeIfDisposable(e);
    }
  }

  public static bool IsEmpty(IEnumerable collection) => !(HasValues(collection));

  public static int Count(IEnumerable collection) {
    // Always counts by stepping through every element, so the cost grows with the length of the
    // sequence.
    var e=collection.GetEnumerator();
    try {
      int i=0;
      while (e.MoveNext()) i++;
      return i;
    }

    finally {
      disposable.DisposeIfDisposable(e);
    }
  }

  public static Object FirstOrNull_O(IEnumerable collection) {
    var e=collection.GetEnumerator();
    try {
      // Null comes back both for an empty sequence and for a sequence whose first element is null.
      return e.MoveNext() ? e.Current : null;
    }

    finally {
      disposable.DisposeIfDisposable(e);
    }
  }

  public static Object SecondOrNull_O(IEnumerable collection) {
    var e=collection.GetEnumerator();
    try {
      // The && short-circuits, so for {a} the second MoveNext never runs and the result is null,
      // while for {a,b,c} the result is b.
      return e.MoveNext() && e.MoveNext() ? e.Current : null;
    }

    finally {
      disposable.DisposeIfDisposable(e);
    }
  }

  /// <summary>
  /// Object.Equals treats two nulls as equal, so searching for null finds a null element.
  /// </summary>
  public static bool Exists_O(IEnumerable collection, Object obj) => Exists_O(collection,(Object o) => Object.Equals(o,obj));

  public static bool Exists_O(IEnumerable collection, Func<Object,bool> predicate) {
    var e=collection.GetEnumerator();
    try {
      while (e.MoveNext()) if (predicate(e.Current)) return true;
      return false;
    }

    finally {
      disposable.DisposeIfDisposable(e);
    }
  }

  public static void ForEach_O(IEnumerable collection, Action<Object> processElementProc) {
    foreach(var o in collection)processElementProc(o);
  }

  public static async Task ForEach_OA<T>(IEnumerable collection, Func<Object,Task> processElementAP) {
    // Elements are processed one at a time, and each task is awaited before the next element is
    // read.
    foreach(var o in collection)await processElementAP(o).ConfigureAwait(false);
  }

  public static bool HasNN(IEnumerable values) {
    foreach(var v in values) {
      if (v!=null) return true;
    }

    return false;
  }

  public static bool HasNull(IEnumerable values) {
    foreach (var v in values) {
      if (v==null) return true;
    }

    return false;
  }

  /// <summary>
  /// Reads the collection twice. An empty collection gives false, and {1,null} gives false because
  /// HasNull finds the null.
  /// </summary>
  public static bool NotNulls(IEnumerable values) => HasValues(values) && !HasNull(values);

  /// <summary>
  /// An empty collection gives false, while {null,null} gives true.
  /// </summary>
  public static bool AllNulls(IEnumerable values) => HasValues(values) && !HasNN(values);

  [opt_through_minus_1]
  public static int FindIndex<T>(IEnumerable collection, Predicate<Object> predicate) {
    // The index starts at -1 and is raised before the predicate runs. If the predicate matches b
    // in {a,b,c}, the result is 1; if nothing matches, the result is -1.
    var ix=-1;
    var e=collection.GetEnumerator();
    try {
      while (e.MoveNext()) {
        ix=ix+1;
        if (predicate(e.Current)) return ix;
      }

      return -1;
    }

    finally {
      disposable.DisposeIfDisposable(e);
    }
  }


/*
  Nil[able]Enumerators 
    - these routines can't be used with nil[able]-enumerators => the respective exceptions will be thrown

  HasNull(s) 
    - these routines don't throw exceptions on null CE values (unlike *_functions, though they are very similar)

*/
  public static bool HasValues<T>(IEnumerable<T> collection) {
    using(var e=collection.GetEnumerator()) {
      return e.MoveNext();
    }
  }

  public static bool IsEmpty<T>(IEnumerable<T> collection) => !HasValues(collection);

  public static int Count<T>(IEnumerable<T> collection) {
    using (var e=collection.GetEnumerator()) {
      int i=0; 
      while (e.MoveNext()) i++;
      return i;
    }
  }

  public static T FirstOrNull<T>(IEnumerable<T> collection) where T: class {
    using(var e=collection.GetEnumerator()) {
      return e.MoveNext() ? e.Current : null;
    }
  }

  public static T SecondOrNull<T>(IEnumerable<T> collection) where T: class {
    using(var e=collection.GetEnumerator()) {
      return e.MoveNext() && e.MoveNext() ? e.Current : null;
    }
  }

  public static T? FirstOrNullV<T> (IEnumerable<T> collection) where T:struct {
    using(var e=collection.GetEnumerator()) {
      // Wrapping the element in Nullable lets an empty sequence give null, which is distinct from
      // a real default element such as 0.
      return e.MoveNext() ? new T?(e.Current) : null;
    }
  }

  public static T? SecondOrNullV<T>(IEnumerable<T> collection) where T: struct {
    using(var e=collection.GetEnumerator()) {
      return e.MoveNext() && e.MoveNext() ? new T?(e.Current) : null;
    }
  }

  public static T FirstOrDefault<T>(IEnumerable<T> collection) {
    using(var e=collection.GetEnumerator()) {
      // For value types, an empty sequence gives default(T), such as 0 for int, which cannot be
      // told apart from a stored 0.
      return e.MoveNext() ? e.Current : default(T);
    }
  }

  public static T SecondOrDefault<T>(IEnumerable<T> collection) {
    using(var e=collection.GetEnumerator()) {
      return e.MoveNext() && e.MoveNext() ? e.Current : default(T);
    }
  }
  
  /// <summary>
  /// Equals is called on each element, so with a reference type T a null element throws
  /// NullReferenceException.
  /// </summary>
  public static bool Exists<T>(IEnumerable<T> collection, T value) where T: IEquatable<T> => Exists(collection, (T val) => val.Equals(value));

  public static bool ExistsB<T>(IEnumerable<T> collection,T value) where T: struct => Exists(collection,(T val) => val.Equals(value));
  
  public static bool Exists<T>(IEnumerable<T> collection, Func<T,bool> predicate) {
    using(var e=collection.GetEnumerator()) {
      while (e.MoveNext()) if (predicate(e.Current)) return true;
      return false;
    }
  }

  public static T Find<T>(IEnumerable<T> collection, Func<T,bool> predicate) where T: class {
    foreach(var o in collection) if (predicate(o)) return o;
    // A null result cannot tell "no match" apart from a matching null element.
    return default(T);
  }

  public static T? FindV<T> (IEnumerable<T> collection,Func<T,bool> predicate) where T:struct {
    foreach(var o in collection) if (predicate(o)) return o;
    return null;
  }

  public static T FindOrDefault<T>(IEnumerable<T> collection,Func<T,bool> predicate) {
    foreach(var o in collection) if (predicate(o)) return o;
    return default(T);
  }
 
  [strict_result]
  public static T StrictFind<T>(IEnumerable<T> collection,Func<T,bool> predicate) {
    foreach(var o in collection) if (predicate(o)) return o;
    throw new EElementNotFound();
  }

/*
  ForEach functions 
    performed at all the elements of a collection
*/
  public static void ForEach<T>(IEnumerable<T> collection, Action<T> processElementProc) {
    foreach(var elem in collection)processElementProc(elem);
  }

  public static async Task ForEach_A<T>(IEnumerable<T> collection, Func<T,Task> processElementAP) {
    // Runs sequentially, awaiting each element's task before the next element is processed.
    foreach(var elem in collection)await processElementAP(elem).ConfigureAwait(false);
  }

  [opt_through_minus_1]
  public static int FindIndex<T>(IEnumerable<T> collection, Predicate<T> predicate) {
    // Works the same way as the non-generic FindIndex: for {a,b,c} with a match on c the result is
    // 2, and with no match it is -1.
    var ix=-1;
    using(var e=collection.GetEnumerator()) {
      while (e.MoveNext()) {
        ix=ix+1;
        if (predicate(e.Current)) return ix;
      }

      return -1;
    }
  }
}
}
