/*
 * Holds one value behind a private lock object, so each get and each set of Value is serialized
 * across threads.
 */
using System;

namespace LorvoZo
{
    [XHThreadSafe]
    public class XHValueSyncBox<T>
    {
        private T _Value_;
        public T Value
        {
            get
            {
                lock (SyncRoot)
                    return _Value_;
            }
            set
            {
                lock (SyncRoot)
                    _Value_ = value;
            }
        }

        /// <summary>
        /// Callers can lock SyncRoot themselves to make a read followed by a write atomic, such as
        /// incrementing Value.
        /// </summary>
        public Object SyncRoot => _SyncRoot_;
        private readonly Object _SyncRoot_ = new Object();

        public XHValueSyncBox() { }

        public XHValueSyncBox([XHOptional] T value)
        {
            _Value_ = value;
        }

        public static implicit operator T(XHValueSyncBox<T> box)
        {
            return box.Value;
        }

        static XHValueSyncBox()
        {
            LorvoZo_Core.Access();
        }
    }
}
