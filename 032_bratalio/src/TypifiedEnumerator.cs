/*
 * Lets a non-generic IEnumerator be used as IEnumerator<T>. MoveNext and Reset pass straight to
 * the wrapped enumerator, and Current casts each element to T only when it is read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace bratalio
{
  [sync_only_disposable]
  public class TypifiedEnumerator<T>: DisposableSyncImpl<TypifiedEnumerator<T>>, IEnumerator<T>
  {
    object IEnumerator.Current => Current;

    /// <summary>
    /// The cast runs on each read, so an element that is not a T fails here, not in MoveNext.
    /// </summary>
    public T Current => (T) _baseEnumerator.Current;

    [MethodImpl( MethodImplOptions.NoInlining )]
    public TypifiedEnumerator( IEnumerator enumerator )
    {
      _baseEnumerator = enumerator;
      ValidateDisposable();
    }

    public bool MoveNext() => _baseEnumerator.MoveNext();

    public void Reset() => _baseEnumerator.Reset();

    protected override TypifiedEnumerator<T> DisposableSelf => this;

    /*
      PRIVATE DATA
    */

    /// <summary>
    /// Original enumerator.
    /// </summary>
    private readonly IEnumerator _baseEnumerator;
  }
}
