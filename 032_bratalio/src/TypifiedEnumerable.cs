using System.Collections;
using System.Collections.Generic;

namespace bratalio
{
  /// <summary>
  /// Wraps a non-generic sequence as IEnumerable&lt;T&gt;; each element is cast on access, so a
  /// wrong element type throws InvalidCastException.
  /// </summary>
  public class TypifiedEnumerable<T>: IEnumerable<T>
  {
    /// <summary>
    /// Constructs enumerable with typified enumerator binded to original. 
    /// </summary>
    /// <param name="enumerable">Original enumerable.</param>
    public TypifiedEnumerable( IEnumerable enumerable ) => _enumerator = new TypifiedEnumerator<T>( enumerable.GetEnumerator() );

    /// <summary>
    /// Every call returns the same single enumerator, so the sequence can be walked only once
    /// unless Reset is called, and nested or parallel loops share one position.
    /// </summary>
    public IEnumerator<T> GetEnumerator() => _enumerator;

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /*
      PRIVATE DATA
    */

    /// <summary>
    /// Typified enumerator object.
    /// </summary>
    private TypifiedEnumerator<T> _enumerator;
  }
}
