/*
 * Reads the first, second or last element of a list, giving null when the list is too short. It
 * also appends values in place and drops the last element, with an optional throw on an empty
 * list. Each V overload differs from its pair only in the struct constraint and the Nullable<T>
 * result.
 */
using System;
using System.Collections.Generic;

namespace bratalio
{
  public static class list
  {
    public static T FirstOrNull<T>( IList<T> list ) where T: class => list.Count > 0 ? list[0] : null;

    /// <summary>
    /// For a struct T the result is Nullable&lt;T&gt;, so an empty list gives no value rather than
    /// default(T).
    /// </summary>
    public static T? FirstOrNullV<T>( IList<T> list ) where T: struct => list.Count > 0 ? list[0] : null;

    public static T SecondOrNull<T>( IList<T> list ) where T: class => list.Count > 1 ? list[1] : null;

    public static T? SecondOrNullV<T>( IList<T> list ) where T: struct => list.Count > 1 ? list[1] : null;

    public static T LastOrNull<T>( IList<T> list ) where T: class
    {
    int count = list.Count;

      return count > 0 ? list[count - 1] : null;
    }

    public static T? LastOrNullV<T>( IList<T> list ) where T: struct
    {
    int count = list.Count;

      return count > 0 ? list[count - 1] : null;
    }

    [returns_target]
    public static List<T> AddRange<T>( List<T> list, params T[] elements )
    {
      foreach ( var element in elements )
        list.Add( element );

      // The same list comes back to allow chaining; elements are appended in argument order.
      return list;
    }

    public static bool RemoveLast<T>( List<T> list, bool throwIfEmpty = true ) where T: class
    {
    int count = list.Count;

      // Returns false only for an empty list with throwIfEmpty false; an empty list with
      // throwIfEmpty true throws inside the helper.
      if ( !VerifyRemoveLast( count, throwIfEmpty ) )
        return false;

      // Removing at the last index shifts no other elements.
      list.RemoveAt( count - 1 );
      return true;
    }

    public static bool RemoveLastV<T>( List<T> list, bool throwIfEmpty = true ) where T: struct
    {
    int count = list.Count;

      if ( !VerifyRemoveLast( count, throwIfEmpty ) )
        return false;

      list.RemoveAt( count - 1 );
      return true;
    }

    private static bool VerifyRemoveLast( int count, bool throwIfEmpty )
    {
      // Example: count 0 with throwIfEmpty false returns false; with true it throws
      // ArgumentException whose parameter name is "list".
      if ( count <= 0 )
        if ( !throwIfEmpty )
          return false;
        else
          throw new ArgumentException( "Attempt to remove last element from empty list has occured.", nameof(list) );

      return true;
    }
  }
}
