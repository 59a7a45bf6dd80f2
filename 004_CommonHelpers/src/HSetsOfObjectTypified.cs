/*
 * Presents a non-generic sequence as IEnumerable<T>: HTypifiedEnumerable keeps the source and
 * hands out an HTypifiedEnumerator<T> over a new source enumerator for each walk. The enumerator
 * forwards MoveNext and Reset to the wrapped one and casts to T only when Current is read.
 */
namespace CommonHelpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class HTypifiedEnumerable<T> : IEnumerable<T>
    {
        private IEnumerable _Enumerable_;

        /* ####################################################################*/
        /* Constructors
        /* ####################################################################*/
        #region Constructors

        static HTypifiedEnumerable()
        {
            CommonHelpers_Core.Access();
        }

        public HTypifiedEnumerable(IEnumerable enumerable)
        {
            HArgChecking.VerifyNotNull(enumerable);

            // The sequence is kept here, and each walk gets its own enumerator.
            _Enumerable_ = enumerable;
        }

        #endregion
        /* ####################################################################*/
        /* Interface implementation
        /* ####################################################################*/
        #region Interface implementation

        public IEnumerator<T> GetEnumerator()
        {
            // Returns a fresh enumerator on every call.
            return new HTypifiedEnumerator<T>(_Enumerable_.GetEnumerator());
        }

        /// <summary>
        /// The non-generic path returns the same typed enumerator, so both interfaces walk the
        /// sequence the same way.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

    }
    public class HTypifiedEnumerator<T> : IEnumerator<T>
    {
        private IEnumerator _BaseEnumerator_;

        /// <summary>
        /// It goes through the typed Current, so the cast to T applies here as well.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public T Current
        {
            get
            {
                // The cast runs on every read, so an element that is not a T fails here rather
                // than in MoveNext, and reading Current twice casts twice.
                return (T)_BaseEnumerator_.Current;
            }
        }

        /* ####################################################################*/
        /* Constructors
        /* ####################################################################*/
        #region Constructors

        static HTypifiedEnumerator()
        {
            CommonHelpers_Core.Access();
        }

        public HTypifiedEnumerator(IEnumerator enumerator)
        {
            HArgChecking.VerifyNotNull(enumerator);

            // The enumerator is stored as given, so advancing this wrapper advances the source
            // enumerator too.
            _BaseEnumerator_ = enumerator;
        }

        #endregion
        /* ####################################################################*/
        /* Interface implementation
        /* ####################################################################*/
        #region Interface implementation

        public bool MoveNext()
        {
            return _BaseEnumerator_.MoveNext();
        }

        public void Reset()
        {
            _BaseEnumerator_.Reset();
        }

        void IDisposable.Dispose()
        {
        }

        #endregion
    }
}
