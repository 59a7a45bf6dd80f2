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
    /// Constructs enumerable binded to original. 
    /// </summary>
    /// <param name="enumerable">Original enumerable.</param>
    public TypifiedEnumerable( IEnumerable enumerable ) => _enumerable = enumerable;

    /// <summary>
    /// Every call returns a new typified enumerator over the original sequence.
    /// </summary>
    public IEnumerator<T> GetEnumerator() => new TypifiedEnumerator<T>( _enumerable.GetEnumerator() );

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /*
      PRIVATE DATA
    */

    /// <summary>
    /// Original enumerable object.
    /// </summary>
    private IEnumerable _enumerable;
  }
}
