/*
 * Wraps a List<T> so that element positions are one-based: indices passed in are shifted down by
 * one before they reach the inner list, and positions returned are shifted up by one, so the -1
 * "not found" of IndexOf and the Find*Index methods becomes 0. Every read and write of the inner
 * list runs inside Access, which locks a private object exposed as SyncRoot; because C# locks are
 * re-entrant, a callback may call other locked members of the same instance. Mutating members
 * first call DenyReadonlyAccess, which throws once MakeStrictReadonly has set the flag, while
 * reads keep working. Duplicate, GetRange and ConvertAll return wrappers over new lists, while
 * MakeSynchronized shares this one's list.
 */
using System;
using System.Collections.Generic;
using System.Text;

using static CommonHelpers.WASM.DebugTools;

namespace CommonHelpers.WASM {
    public class HFromOneListIndexer<T> {

        /// <summary>
        /// Reads the flag without taking the lock; the flag only goes from false to true, in
        /// MakeStrictReadonly.
        /// </summary>
        [HLockFree]
        public bool IsStrictReadonly {
            get => _isStrictReadonly;
        }

        public bool CanBeMadeStrictReadonly {
            get => true;
        }

        [HLockFree]
        public bool IsSynchronized {
            get => false;
        }

        /// <summary>
        /// This is the object Access locks, so a caller can lock SyncRoot to make several calls one
        /// step, such as reading Count and then indexing.
        /// </summary>
        public object SyncRoot {
            get => _lockSyncRoot;
        }

        /// <summary>
        /// A new List&lt;T&gt; with the same elements, copied under the lock; changing it does not
        /// affect this wrapper, though reference-type elements are the same objects.
        /// </summary>
        public List<T> ListCopy {
            get {
                return Access(delegate () {
                    return new List<T>(_baseList);
                });
            }
        }

        public int Count {
            get {
                return Access(delegate () {
                    return _baseList.Count;
                });
            }
        }

        public int Capacity {
            get {
                return Access(delegate () {
                    return _baseList.Capacity;
                });
            }
            set {
                Access(delegate () {
                    _baseList.Capacity = value;
                });
            }
        }

        /// <summary>
        /// Index 1 is the first element and Count the last: for [a, b, c], this[3] reads zero-based
        /// slot 2, which is c. The range check reads Count under its own lock, before the access
        /// lock is taken.
        /// </summary>
        public T this[int oneBasedIdx] {
            get {
                Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count);

                return Access(delegate () {

                    return _baseList[oneBasedIdx - 1];
                });
            }
            set {
                Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count);

                Access(delegate () {
                    // Throws InvalidOperationException before writing if the wrapper has been made
                    // strict readonly.
                    DenyReadonlyAccess();
                    _baseList[oneBasedIdx - 1] = value;
                });
            }
        }

        /// <summary>
        /// Converting to List&lt;T&gt; yields ListCopy, a detached copy, not the inner list.
        /// </summary>
        public static implicit operator List<T>(HFromOneListIndexer<T> indexer) {
            return indexer.ListCopy;
        }

        #region RALImmutable
        /// <summary>
        /// Sets the flag under the lock and returns this for chaining; because of the check just
        /// before, calling it a second time throws InvalidOperationException.
        /// </summary>
        public HFromOneListIndexer<T> MakeStrictReadonly() {
            lock(SyncRoot) {
                DenyReadonlyAccess();
                _isStrictReadonly = true;
            }

            return this;
        }

        /// <summary>
        /// The new wrapper gets this wrapper's list itself, not a copy, but its own lock object, so
        /// the two instances do not exclude each other; BaseList throws if this wrapper is strict
        /// readonly, and the new wrapper starts writable.
        /// </summary>
        public HFromOneListIndexer<T> MakeSynchronized() {
            return new HFromOneListIndexer<T>() { _baseList = Access(delegate () {
                return BaseList;
            })};
        }

        /// <summary>
        /// Builds a bracketed, comma-separated text from each element's ToString, e.g. [1, 2, 3]
        /// for three ints and [] when empty; the whole walk runs under the lock.
        /// </summary>
        public override string ToString() {
            return Access(delegate () {
                var strBuilder = new StringBuilder();
                strBuilder.Append("[");
                bool isFirst = true;
                foreach(var value in _baseList) {
                    if(isFirst) {
                        isFirst = false;
                    }
                    else {
                        strBuilder.Append(", ");
                    }

                    strBuilder.Append(value.ToString());
                }

                strBuilder.Append("]");

                return strBuilder.ToString();
            });
        }

        /// <summary>
        /// Copies the elements into a fresh wrapper that is writable and has its own lock, whatever
        /// the readonly state of this one.
        /// </summary>
        public virtual HFromOneListIndexer<T> Duplicate() {
            return new HFromOneListIndexer<T>() {
                _baseList = ListCopy
            };
        }

        /// <summary>
        /// Fills with default(T), e.g. CreateWithLength(3) for int gives [0, 0, 0].
        /// </summary>
        public static HFromOneListIndexer<T> CreateWithLength(int length) {
            return CreateWithLength(length, default(T));
        }

        /// <summary>
        /// Calls Add length times; a length of zero or less gives an empty wrapper, and for a
        /// reference type every slot holds the same object.
        /// </summary>
        public static HFromOneListIndexer<T> CreateWithLength(int length, T value) {
            var retList = new HFromOneListIndexer<T>();
            for(int i = 0; i < length; ++i) {
                retList.Add(value);
            }

            return retList;
        }
        #endregion

        /// <summary>
        /// Hands out the inner list itself after the readonly check, so code holding that reference
        /// can change the list without the lock.
        /// </summary>
        protected List<T> BaseList {
            get {
                DenyReadonlyAccess();
                return _baseList;
            }
        }

        /// <summary>
        /// Called first by the mutating members; throws InvalidOperationException when the flag is
        /// set.
        /// </summary>
        protected void DenyReadonlyAccess() {
            if(IsStrictReadonly) {
                throw new InvalidOperationException("Ne može se vršiti modifikacija readonly verzije liste");
            }
        }

        /// <summary>
        /// The lock covers the whole callback, so its reads and writes form one step with respect
        /// to other Access calls on this instance.
        /// </summary>
        protected void Access(Action callback) {
            lock(_lockSyncRoot) {
                callback();
            }
        }

        protected R Access<R>(Func<R> callback) {
            lock(_lockSyncRoot) {
                return callback();
            }
        }

        /// <summary>
        /// Like Access, but can run the readonly check inside the lock before the callback.
        /// </summary>
        protected void Access(bool denyReadonlyAccess, Action callback) {
            lock(_lockSyncRoot) {
                if(denyReadonlyAccess) {
                    DenyReadonlyAccess();
                }

                callback();
            }
        }

        protected R Access<R>(bool denyReadonlyAccess, Func<R> callback) {
            lock(_lockSyncRoot) {
                if(denyReadonlyAccess) {
                    DenyReadonlyAccess();
                }

                return callback();
            }
        }

        #region RAL
        /// <summary>
        /// Copies count elements starting at one-based oneBasedIdx: GetRange(2, 3) on [a, b, c, d,
        /// e] reads zero-based 1 to 3 and gives [b, c, d]. A count of zero or less gives an empty
        /// wrapper, and a range past the end makes the list indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public HFromOneListIndexer<T> GetRange(int oneBasedIdx, int count) {
            return Access(delegate () {

                var retList = new HFromOneListIndexer<T>();

                for(int idx = oneBasedIdx - 1; idx < oneBasedIdx - 1 + count; ++idx) {
                    // retList.Add takes retList's own lock, a different object, so this nested
                    // lock does not block.
                    retList.Add(_baseList[idx]);
                }

                return retList;
            });
        }

        /// <summary>
        /// The converted list becomes the new wrapper's inner list directly; the result is writable
        /// whatever this wrapper's state.
        /// </summary>
        public HFromOneListIndexer<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter) {
            return Access(delegate () {
                return new HFromOneListIndexer<TOutput>() { _baseList = _baseList.ConvertAll(converter) };
            });
        }

        /// <summary>
        /// Only obtaining the enumerator is locked; the foreach that uses it runs outside the lock,
        /// and List&lt;T&gt;'s enumerator throws InvalidOperationException if the list changes
        /// during the walk.
        /// </summary>
        public List<T>.Enumerator GetEnumerator() {
            return Access(delegate () {
                return _baseList.GetEnumerator();
            });
        }

        public void Clear() {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Clear();
            });
        }

        public void TrimExcess() {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.TrimExcess();
            });
        }

        public void Add(T item) {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Add(item);
            });
        }

        public void AddRange(IEnumerable<T> collection) {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.AddRange(collection);
            });
        }

        /// <summary>
        /// Inserts before the element now at oneBasedIdx, so Insert(1, x) puts x first; the
        /// asserted range is 1 to Count.
        /// </summary>
        public void Insert(int oneBasedIdx, T item) {
            Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count);

            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Insert(oneBasedIdx - 1, item);
            });
        }

        /// <summary>
        /// RemoveAt(1) on [a, b] leaves [b].
        /// </summary>
        public void RemoveAt(int oneBasedIdx) {
            Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count);

            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.RemoveAt(oneBasedIdx - 1);
            });
        }

        /// <summary>
        /// Returns how many elements matched and were removed; the predicate runs under the lock.
        /// </summary>
        public int RemoveAll(Predicate<T> match) {
            return Access(delegate () {
                DenyReadonlyAccess();
                return _baseList.RemoveAll(match);
            });
        }

        /// <summary>
        /// Unlike RemoveAt, the range is left for List&lt;T&gt;.RemoveRange to check after the
        /// shift by one, which throws ArgumentException or ArgumentOutOfRangeException for a bad
        /// range.
        /// </summary>
        public void RemoveRange(int oneBasedIdx, int count) {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.RemoveRange(oneBasedIdx - 1, count);
            });
        }

        public bool Contains(T item) {
            return Access(delegate () {
                return _baseList.Contains(item);
            });
        }

        public bool Exists(Predicate<T> match) {
            return Access(delegate () {
                return _baseList.Exists(match);
            });
        }

        public T Find(Predicate<T> match) {
            return Access(delegate () {
                return _baseList.Find(match);
            });
        }

        public bool TrueForAll(Predicate<T> match) {
            return Access(delegate () {
                return _baseList.TrueForAll(match);
            });
        }

        /// <summary>
        /// The action runs under the lock for each element, so it must not wait on another thread
        /// that needs this wrapper; calling this wrapper's own members from it works, because the
        /// lock is re-entrant.
        /// </summary>
        public void ForEach(Action<T> action) {
            Access(delegate () {
                _baseList.ForEach(action);
            });
        }

        /// <summary>
        /// Returns a plain List&lt;T&gt; of the matches, not a wrapper.
        /// </summary>
        public List<T> FindAll(Predicate<T> match) {
            return Access(delegate () {
                return _baseList.FindAll(match);
            });
        }

        public T FindLast(Predicate<T> match) {
            return Access(delegate () {
                return _baseList.FindLast(match);
            });
        }

        public T[] ToArray() {
            return Access(delegate () {
                return _baseList.ToArray();
            });
        }
        #endregion

        #region Fient
        /// <summary>
        /// The list must already be sorted. The zero-based result is shifted by one: a match at
        /// zero-based 2 returns 3, and a miss with insertion point 2 gives List's ~2 = -3, so -2
        /// here.
        /// </summary>
        public int BinarySearch(T item) {
            return Access(delegate () {
                return _baseList.BinarySearch(item);
            }) + 1;
        }
        #endregion

        public int BinarySearch(T item, IComparer<T> comparer) {
            return Access(delegate () {
                return _baseList.BinarySearch(item, comparer);
            }) + 1;
        }

        /// <summary>
        /// Both the start and the returned position are one-based; count elements are searched from
        /// the start.
        /// </summary>
        public int BinarySearch(int oneBasedIdx, int count, T item, IComparer<T> comparer) {

            return Access(delegate () {
                return _baseList.BinarySearch(oneBasedIdx - 1, count, item, comparer);
            }) + 1;
        }

        /// <summary>
        /// Returns the first one-based position of item, or 0 when List's -1 is shifted up.
        /// </summary>
        public int IndexOf(T item) {
            return Access(delegate () {
                return _baseList.IndexOf(item);
            }) + 1;
        }

        public int IndexOf(T item, int oneBasedIdx) {
            Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count);

            return Access(delegate () {
                return _baseList.IndexOf(item, oneBasedIdx - 1);
            }) + 1;
        }

        /// <summary>
        /// The start may be Count + 1, which maps to zero-based Count, a position
        /// List&lt;T&gt;.IndexOf accepts with a count of 0.
        /// </summary>
        public int IndexOf(T item, int oneBasedIdx, int count) {
            Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count + 1);

            return Access(delegate () {
                return _baseList.IndexOf(item, oneBasedIdx - 1, count);
            }) + 1;
        }

        public int FindIndex(Predicate<T> match) {
            return Access(delegate () {
                return _baseList.FindIndex(match);
            }) + 1;
        }

        /// <summary>
        /// A start of Count + 1 maps to zero-based Count, which List&lt;T&gt;.FindIndex accepts;
        /// nothing is found there, so the result is 0.
        /// </summary>
        public int FindIndex(int oneBasedStartIdx, Predicate<T> match) {
            Assert(oneBasedStartIdx >= 1 && oneBasedStartIdx <= Count + 1);

            return Access(delegate () {
                return _baseList.FindIndex(oneBasedStartIdx - 1, match);
            }) + 1;
        }

        public int FindIndex(int oneBasedStartIdx, int count, Predicate<T> match) {
            Assert(oneBasedStartIdx >= 1 && oneBasedStartIdx <= Count + 1);

            return Access(delegate () {
                return _baseList.FindIndex(oneBasedStartIdx - 1, count, match);
            }) + 1;
        }

        public int FindLastIndex(Predicate<T> match) {

            return Access(delegate () {
                return _baseList.FindLastIndex(match);
            }) + 1;
        }

        /// <summary>
        /// Searches backward from the one-based start toward the first element; 0 means no match.
        /// </summary>
        public int FindLastIndex(int oneBasedStartIdx, Predicate<T> match) {
            Assert(oneBasedStartIdx >= 1 && oneBasedStartIdx <= Count);

            return Access(delegate () {
                return _baseList.FindLastIndex(oneBasedStartIdx - 1, match);
            }) + 1;
        }

        /// <summary>
        /// Searches count elements backward, ending at the start: start 5 with count 3 covers
        /// one-based 3 to 5.
        /// </summary>
        public int FindLastIndex(int oneBasedStartIdx, int count, Predicate<T> match) {
            Assert(oneBasedStartIdx >= 1 && oneBasedStartIdx <= Count);

            return Access(delegate () {
                return _baseList.FindLastIndex(oneBasedStartIdx - 1, count, match);
            }) + 1;
        }

        public int LastIndexOf(T item) {

            return Access(delegate () {
                return _baseList.LastIndexOf(item);
            }) + 1;
        }

        public int LastIndexOf(T item, int oneBasedIdx) {
            Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count);

            return Access(delegate () {
                return _baseList.LastIndexOf(item, oneBasedIdx - 1);
            }) + 1;
        }

        public int LastIndexOf(T item, int oneBasedIdx, int count) {
            Assert(oneBasedIdx >= 1 && oneBasedIdx <= Count);

            return Access(delegate () {
                return _baseList.LastIndexOf(item, oneBasedIdx - 1, count);
            }) + 1;
        }

        public void Reverse() {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Reverse();
            });
        }

        /// <summary>
        /// Reverse(2, 3) on [a, b, c, d, e] reverses one-based 2 to 4, giving [a, d, c, b, e].
        /// </summary>
        public void Reverse(int oneBasedIdx, int count) {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Reverse(oneBasedIdx - 1, count);
            });
        }

        /// <summary>
        /// Uses Comparer&lt;T&gt;.Default, so a T without an IComparable implementation makes
        /// List&lt;T&gt;.Sort throw InvalidOperationException.
        /// </summary>
        public void Sort() {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Sort();
            });
        }

        public void Sort(Comparison<T> comparison) {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Sort(comparison);
            });
        }

        public void Sort(IComparer<T> comparer) {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Sort(comparer);
            });
        }

        /// <summary>
        /// Sorts count elements starting at one-based oneBasedIdx.
        /// </summary>
        public void Sort(int oneBasedIdx, int count, IComparer<T> comparer) {
            Access(delegate () {
                DenyReadonlyAccess();
                _baseList.Sort(oneBasedIdx - 1, count, comparer);
            });
        }

        #region Ostala šifra
        /// <summary>
        /// Set only by MakeStrictReadonly and never cleared; protected, so subclasses can read it
        /// directly.
        /// </summary>
        protected bool _isStrictReadonly = false;

        /// <summary>
        /// The wrapped list; Duplicate, ConvertAll and MakeSynchronized set it on new instances in
        /// object initializers, which this generic class's code may do although the field is
        /// private.
        /// </summary>
        List<T> _baseList = new List<T>();

        /// <summary>
        /// Created per instance, so wrappers never share a lock, even when MakeSynchronized makes
        /// them share a list.
        /// </summary>
        object _lockSyncRoot = new object();
        #endregion
    }
}
