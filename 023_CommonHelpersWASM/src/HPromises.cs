/*
 * An always-empty typed sequence: each enumerator it returns reports no elements on the first
 * MoveNext, has Current equal to default(T), and does nothing on Reset or Dispose.
 */
using System;
using System.Collections.Generic;

namespace CommonHelpers.WASM
{
    public class HTypifiedEnumerable<T> : IEnumerable<T>
    {
        public IEnumerator<T> GetEnumerator()
        {
            return new HTypifiedEnumerator<T>();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class HTypifiedEnumerator<T> : IEnumerator<T>
    {
        object System.Collections.IEnumerator.Current => Current;

        public T Current => default( T );

        public bool MoveNext() { return false; }

        public void Reset() { }

        void IDisposable.Dispose() { }
    }
}
