/*
 * Reads the first, second or last element of a list, or null when the list is too short. The V
 * variants serve value types by returning Nullable<T>, because a plain struct T cannot be null. A
 * null list always throws ArgumentNullException with the Semantics message.
 */
using System;
using System.Collections.Generic;


namespace CommonHelpers.WASM {
  public static class HList {

    public static T FirstOrNull<T>(
      IList<T> list
      )where T : class
    {
      if(list == null)
        throw new ArgumentNullException(nameof(list), Semantics.ListMustBeSpecified);
      // For reference types, a stored null element and an empty list both return null and cannot
      // be told apart.
      return (list.Count == 0)?  null : list[0];
    }


    public static Nullable<T> FirstOrNullV<T>(
      IList<T> list
      )where T : struct
    {
      if(list == null)
        throw new ArgumentNullException(nameof(list), Semantics.ListMustBeSpecified);
      return (list.Count == 0)?  null : list[0];
    }


    public static T SecondOrNull<T>(
      IList<T> list
      )where T : class
    {
      if(list == null)
        throw new ArgumentNullException(nameof(list), Semantics.ListMustBeSpecified);
      // The index is checked against the count, so a list with one element returns null here
      // instead of throwing.
      return (2 > list.Count)?  null : list[1];
    }


    public static Nullable<T> SecondOrNullV<T>(
      IList<T> list
      )where T : struct
    {
      if(list == null)
        throw new ArgumentNullException(nameof(list), Semantics.ListMustBeSpecified);
      return (2 > list.Count)?  null : list[1];
    }


    public static T LastOrNull<T>(
      IList<T> list
      )where T : class
    {
      if(list == null)
        throw new ArgumentNullException(nameof(list), Semantics.ListMustBeSpecified);
      // The last element is at Count - 1, so for [a, b, c] the result is c.
      return (list.Count == 0)?  null : list[list.Count - 1];
    }


    public static Nullable<T> LastOrNullV<T>(
      IList<T> list
      )where T : struct
    {
      if(list == null)
        throw new ArgumentNullException(nameof(list), Semantics.ListMustBeSpecified);
      return (list.Count == 0)?  null : list[list.Count - 1];
    }

  }
}
