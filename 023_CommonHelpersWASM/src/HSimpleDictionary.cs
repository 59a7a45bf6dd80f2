/*
 * Wraps a Dictionary<TKey, TValue> behind a per-instance lock: members reach the inner dictionary
 * through BaseDictionary inside Access, and BaseDictionary creates it on first use with the
 * comparer given at construction. The indexer getter returns default(TValue) for a missing key,
 * while StrictGetValue throws HElementNotFoundException. The list and array exports copy keys and
 * values, ordering them by key when asked, and several of them call other locked members inside a
 * callback, which works because C# locks are re-entrant. IsStrictReadonly always returns false, so
 * the readonly check in BaseDictionary does not throw in this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonHelpers.WASM {
    public class HSimpleDictionary<TKey, TValue>: IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable {

        [HLockFree]
        public bool IsStrictReadonly {
            get => false;
        }

        public HSimpleDictionary() {
        }

        /// <summary>
        /// Keys are compared with keyComparer (null: the default comparer of the key type).
        /// </summary>
        public HSimpleDictionary([HOptional] IEqualityComparer<TKey> keyComparer) {
            // Only stored here; it takes effect when BaseDictionary first creates the inner
            // dictionary.
            _keyComparer = keyComparer;
        }

        public bool CanBeMadeStrictReadonly {
            get => true;
        }

        [HLockFree]
        public bool IsSynchronized {
            get => false;
        }

        /// <summary>
        /// Returns the object Access locks, so callers can group several calls under one lock.
        /// </summary>
        public object SyncRoot {
            get => _lockSyncRoot;
        }

        /// <summary>
        /// Virtual so a subclass can add checks on read; the getter gives the default value for a
        /// missing key (HStrictIndexerDictionary is the one that throws).
        /// </summary>
        public virtual TValue this[TKey key] {
            get {
                return Access(delegate () {
                    TValue value;
                    BaseDictionary.TryGetValue(key, out value);
                    return value;
                });
            }
            // Adds the key or overwrites its value, unlike Add, which throws on an existing key.
            set {
                Access(delegate () {
                    BaseDictionary[key] = value;
                });
            }
        }

        /// <summary>
        /// Reading Comparer also creates the inner dictionary if it does not exist yet.
        /// </summary>
        public IEqualityComparer<TKey> Comparer {
            get {
                return Access(delegate () {
                    return BaseDictionary.Comparer;
                });
            }
        }

        public int Count {
            get {
                return Access(delegate () {
                    return BaseDictionary.Count;
                });
            }
        }

        /// <summary>
        /// Returns the inner dictionary's live key collection; it reflects later changes and is
        /// enumerated outside the lock.
        /// </summary>
        public Dictionary<TKey, TValue>.KeyCollection Keys {
            get {
                return Access(delegate () {
                    return BaseDictionary.Keys;
                });
            }
        }

        public Dictionary<TKey, TValue>.ValueCollection Values {
            get {
                return Access(delegate () {
                    return BaseDictionary.Values;
                });
            }
        }

        /// <summary>
        /// Forces creation of the inner dictionary and stores it back into _baseDict, then returns
        /// this; the assignment itself happens after Access has released the lock.
        /// </summary>
        [HReadonlyObject]
        public HSimpleDictionary<TKey, TValue> MakeStrictReadonly() {
            _baseDict = Access(delegate () {
                return BaseDictionary;
            });

            return this;
        }

        /// <summary>
        /// The new wrapper gets this wrapper's inner dictionary by reference, created first if
        /// needed, with its own lock and a null _keyComparer; since its _baseDict is already set,
        /// that null comparer is never used.
        /// </summary>
        public HSimpleDictionary<TKey, TValue> MakeSynchronized() {
            return new HSimpleDictionary<TKey, TValue>() { _baseDict = Access(delegate () {
                return BaseDictionary;
            })};
        }        

        /// <summary>
        /// Returns the inner dictionary itself; changes made through it bypass this wrapper's lock.
        /// </summary>
        public Dictionary<TKey, TValue> GetBaseDictionary() {
            return Access(delegate () {
                return BaseDictionary;
            });
        }

        /// <summary>
        /// Returns a new wrapper over the same inner dictionary; this instance keeps it.
        /// </summary>
        public HSimpleDictionary<TKey, TValue> GetShallowReadonlyInstance() {
            return MakeSynchronized();
        }

        #region IEnumerable implementation

        /// <summary>
        /// Only creating the enumerator is locked; the enumeration runs outside the lock, and
        /// Dictionary's enumerator throws InvalidOperationException if entries are added meanwhile.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
            return Access(delegate () {
                return BaseDictionary.GetEnumerator();
            });
        }

        #endregion

        /// <summary>
        /// Copies the keys into a new list and, when ordered, sorts them with the default comparer
        /// of TKey, not the dictionary's equality comparer, so keys without IComparable can make
        /// Sort throw InvalidOperationException. The Keys property re-enters the lock.
        /// </summary>
        public List<TKey> GetKeyList(bool ordered = true) {
            return Access(delegate () {
                var keyList = new List<TKey>(Keys);

                if(ordered) {
                    keyList.Sort();
                }

                return keyList;
            });
        }

        /// <summary>
        /// Takes the key list first and then looks up each value, so values follow
        /// GetKeyList(orderedByKey): {b: 2, a: 1} gives [1, 2] when ordered.
        /// </summary>
        public List<TValue> GetValueList(bool orderedByKey = true) {
            return Access(delegate () {
                var keyList = GetKeyList(orderedByKey);

                var valList = new List<TValue>(keyList.Count);

                foreach(var key in keyList) {
                    valList.Add(BaseDictionary[key]);
                }

                return valList;
            });
        }

        public TKey[] GetKeyArray(bool ordered = true) {
            List<TKey> keyList = GetKeyList(ordered);
            return keyList.ToArray();
        }

        public TValue[] GetValueArray(bool orderedByKey = true) {
            var valList = GetValueList(orderedByKey);
            return valList.ToArray();
        }

        /// <summary>
        /// Passes false, so the values follow the dictionary's enumeration order, not sorted key
        /// order.
        /// </summary>
        public List<TValue> GetOrderedValueList() {
            return GetValueList(false);
        } 

        public TValue[] GetOrderedValueArray() {
            return GetValueArray(false);
        }

        protected Dictionary<TKey, TValue> BaseDictionary {
            get {
                DenyReadonlyAccess();

                if(_baseDict == null) {
                    _baseDict = new Dictionary<TKey, TValue>(_keyComparer);
                }

                return _baseDict;
            }
        }

        protected void DenyReadonlyAccess() {
            if(IsStrictReadonly) {
                throw new InvalidOperationException("Ne može se vršiti modifikacija readonly verzije dictionary-a");
            }
        }

        /// <summary>
        /// Holds the lock for the whole callback; because the lock is re-entrant, callbacks such as
        /// StrictGetValue's can call TryGetValue and Keys, which lock again, without blocking.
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
        /// Can run the readonly check under the lock before the callback.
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

        /// <summary>
        /// The non-generic enumerator is the generic one, also obtained under the lock.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return Access(delegate () {
                return GetEnumerator();
            });
        }

        /// <summary>
        /// An out parameter cannot be used inside an anonymous method, so the lookup writes a
        /// captured local, which is copied to value after the lock is released; a missing key
        /// leaves default(TValue).
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value) {
            var tmpValue = default(TValue);
            var result = Access(delegate () {
                return BaseDictionary.TryGetValue(key, out tmpValue);
            });

            value = tmpValue;
            return result;
        }

        /// <summary>
        /// For a missing key, the message names the key and every existing key, joined by ", " in
        /// enumeration order: with keys a and b, a lookup of c lists c and then a, b.
        /// </summary>
        public TValue StrictGetValue(TKey key) {
            return Access(delegate () {
                TValue tmpValue;
                if(!TryGetValue(key, out tmpValue)) {
                    var keyList = new List<TKey>(Keys);
                    string elmStr = string.Join(", ", keyList);

                    throw new HElementNotFoundException(string.Format("Nema elementa {0} u listi elementa [{1}]", key, elmStr));
                }

                return tmpValue;
            });
        }

        /// <summary>
        /// Sized from Count, then filled either by walking GetKeyArray() in sorted key order and
        /// looking up each value, or by copying the pairs in enumeration order through
        /// ICollection.CopyTo.
        /// </summary>
        public KeyValuePair<TKey, TValue>[] ToArray(bool orderedByKey = true) {
            return Access(() => {
                var array = new KeyValuePair<TKey, TValue>[BaseDictionary.Count];
                if(orderedByKey) {
                    int idx = 0;
                    foreach(var key in GetKeyArray()) {
                        var value = BaseDictionary[key];
                        array[idx++] = new KeyValuePair<TKey, TValue>(key, value);
                    }
                }
                else {
                    ((ICollection<KeyValuePair<TKey, TValue>>)BaseDictionary).CopyTo(array, 0);
                }

                return array;
            });
        }

        /// <summary>
        /// Collects pairs in enumeration order and, when keyComparison is given, sorts them by key
        /// with Array.Sort; keys are unique, so that sort's instability cannot reorder equal keys.
        /// A null comparison leaves enumeration order.
        /// </summary>
        public KeyValuePair<TKey, TValue>[] ToArray([HOptional] Comparison<TKey> keyComparison) {
            return Access(() => {
                var array = new KeyValuePair<TKey, TValue>[BaseDictionary.Count];

                int idx = 0;
                foreach(var key in GetKeyList(false)) {
                    array[idx++] = new KeyValuePair<TKey, TValue>(key, BaseDictionary[key]);
                }

                if(keyComparison != null) {
                    Array.Sort(array, delegate (KeyValuePair<TKey, TValue> left, KeyValuePair<TKey, TValue> right) {
                        return keyComparison(left.Key, right.Key);
                    });
                }

                return array;
            });
        }

        /// <summary>
        /// Same as the Comparison overload, comparing keys through an IComparer&lt;TKey&gt;.
        /// </summary>
        public KeyValuePair<TKey, TValue>[] ToArray([HOptional] IComparer<TKey> keyComparer) {
            return Access(() => {
                var array = new KeyValuePair<TKey, TValue>[BaseDictionary.Count];

                int idx = 0;
                foreach(var key in GetKeyList(false)) {
                    array[idx++] = new KeyValuePair<TKey, TValue>(key, BaseDictionary[key]);
                }

                if(keyComparer != null) {
                    Array.Sort(array, delegate (KeyValuePair<TKey, TValue> left, KeyValuePair<TKey, TValue> right) {
                        return keyComparer.Compare(left.Key, right.Key);
                    });
                }

                return array;
            });
        }

        /// <summary>
        /// The list is built from a fresh array, so neither is tied to the dictionary.
        /// </summary>
        public List<KeyValuePair<TKey, TValue>> ToList(bool orderedByKey = true) {
            return Access(() => new List<KeyValuePair<TKey, TValue>>(ToArray(orderedByKey)));
        }

        public List<KeyValuePair<TKey, TValue>> ToList([HOptional] Comparison<TKey> keyComparison) {
            return Access(() => new List<KeyValuePair<TKey, TValue>>(ToArray(keyComparison)));
        }

        public List<KeyValuePair<TKey, TValue>> ToList([HOptional] IComparer<TKey> keyComparer) {
            return Access(() => new List<KeyValuePair<TKey, TValue>>(ToArray(keyComparer)));
        }

        /// <summary>
        /// Adapts a non-generic IComparer into a Comparison&lt;TKey&gt; and passes it to the
        /// Comparison overload; value-type keys are boxed for each comparison.
        /// </summary>
        public List<KeyValuePair<TKey, TValue>> ToList([HOptional] IComparer keyComparer) {
            return Access(() => new List<KeyValuePair<TKey, TValue>>(ToArray(keyComparer == null ? null : new Comparison<TKey>((left, right) => keyComparer.Compare(left, right)))));
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key already exists.
        /// </summary>
        public void Add(TKey key, TValue value) {
            Access(() => BaseDictionary.Add(key, value));
        }

        /// <summary>
        /// Goes through ICollection.Add, which also throws when the key exists, even if the value
        /// is equal.
        /// </summary>
        public void AddKeyValuePair(KeyValuePair<TKey, TValue> keyValuePair) {
            Access(() => ((ICollection<KeyValuePair<TKey, TValue>>)BaseDictionary).Add(keyValuePair));
        }

        public bool ContainsKey(TKey key) {
            return Access(() => BaseDictionary.ContainsKey(key));
        }

        public bool ContainsValue(TValue value) {
            return Access(() => BaseDictionary.ContainsValue(value));
        }

        /// <summary>
        /// Returns false, without throwing, when the key is absent.
        /// </summary>
        public bool Remove(TKey key) {
            return Access(() => BaseDictionary.Remove(key));
        }

        public void Clear() {
            Access(() => BaseDictionary.Clear());
        }

        #region Ostala şifra
        /// <summary>
        /// Null until BaseDictionary or MakeSynchronized sets it.
        /// </summary>
        Dictionary<TKey, TValue> _baseDict = null;
        /// <summary>
        /// Read only when the inner dictionary is created.
        /// </summary>
        IEqualityComparer<TKey> _keyComparer = null;
        /// <summary>
        /// Per instance, so wrappers that share a dictionary through MakeSynchronized still use
        /// separate locks.
        /// </summary>
        object _lockSyncRoot = new object();

        #endregion
    }
}
