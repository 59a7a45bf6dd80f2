/*
 * Keeps a list of value-type elements without duplicates on top of BaseList. Each addition checks
 * membership first, and each removal deletes every equal entry.
 */
using System;
using System.Collections.Generic;

namespace bratalio
{
  public class ListSetV<TElement>: ListSet<TElement>
    where TElement: struct, IEquatable<TElement>
  {
    public bool Contains( TElement value ) => BaseList.Contains( value );

    public bool Include( TElement value )
    {
      if ( BaseList.Contains( value ) )
        return false;

      BaseList.Add( value );
      return true;
    }

    /// <summary>
    /// RemoveAll deletes every entry equal to value, so the result is true when one or more were
    /// removed and false when none matched.
    /// </summary>
    public bool Exclude( TElement value ) => BaseList.RemoveAll( val => val.Equals(value) ) > 0;

    public void IncludeValues( IEnumerable<TElement> values )
    {
      foreach ( var value in values )
        if ( !BaseList.Contains( value ) )
          BaseList.Add( value );
    }

    public void ExcludeValues( IEnumerable<TElement> values )
    {
      foreach ( var value in values )
        BaseList.RemoveAll( val => val.Equals(value) );
    }
  }
}
