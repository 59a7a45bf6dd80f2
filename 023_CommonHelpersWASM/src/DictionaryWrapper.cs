/*
 * Extends Dictionary with a key-checked indexer and with helpers that copy keys, values or
 * key-value pairs into new lists and arrays, optionally sorted by key or by a supplied comparer.
 * The ToArray overloads build on the matching ToList overloads, and GetValueList(true) also goes
 * through ToList(true), so each kind of ordering is defined in one place. Every result is a fresh
 * collection, and changing it does not touch the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides wrapper base type for some specific real and artificial types of <see cref="Dictionary{TKey, TValue}"/> class to make them more and more easier to use
  /// </summary>
  internal class DictionaryWrapper<TKey, TValue> : Dictionary<TKey, TValue> {
    #region Indexers
    #region Accessing within assertion
    /// <summary>
    /// The new indexer hides the base one only when the static type is DictionaryWrapper; through a
    /// Dictionary or IDictionary reference the base indexer runs instead, and that one throws
    /// KeyNotFoundException for a missing key.
    /// </summary>
    [HOptionalValue]
    public new TValue this[TKey key] {
      get {
        HArgChecking.VerifyNotNull(key);
        #region Verbouse exception about key does NOT contains
        {
          // A missing key raises ArgumentException naming the wrapper type and the key, instead of
          // the base KeyNotFoundException.
          if( ! this.ContainsKey(key))
            throw new ArgumentException($"{this.GetType()} does not contain key {key}", nameof(key));
        }
        #endregion

        return base[key];
      }
      // Setting either adds the key or overwrites its value, so a missing key is not an error
      // here, unlike in the getter.
      set {
        HArgChecking.VerifyNotNull(key);

        base[key] = value;
      }
    }

    public TValue StrictGetValue(TKey key) {
      HArgChecking.VerifyNotNull(key);
      if( ! this.ContainsKey(key))
        throw new ArgumentException($"{this.GetType()} does not contain key {key}", nameof(key));
      return base[key];
    }
    #endregion
    #endregion

    #region Getting list of keys or values
    public List<TKey> GetKeyList(Boolean ordered) {
      var keys = this.Keys.ToList();
      // Sorting uses Comparer<TKey>.Default, so List.Sort throws InvalidOperationException when
      // TKey has no IComparable implementation.
      if(ordered)
        keys.Sort();
      return keys;
    }


    /// <summary>
    /// Unordered values come out in dictionary enumeration order. Ordered values follow their keys:
    /// for {3:"c", 1:"a"} the result is ["a", "c"].
    /// </summary>
    public List<TValue> GetValueList(Boolean orderedByKey) {
      if( ! orderedByKey)
        return this.Values.ToList();

      var values = new List<TValue>(this.Count);
      foreach(var pair in this.ToList(orderedByKey))
        values.Add(pair.Value);
      return values;
    }


    /// <summary>
    /// The values themselves are sorted here, not their keys.
    /// </summary>
    public List<TValue> GetOrderedValueList() {
      var values = this.Values.ToList();
      values.Sort();
      return values;
    }
    #endregion

    #region Converting to list and array of paired keys and values
    public KeyValuePair<TKey, TValue>[] ToArray(Boolean orderedByKey) {
      var pairedArray = new KeyValuePair<TKey, TValue>[this.Count];
      // Pairs come from ToList with the same ordering and are then copied into an array sized to
      // Count.
      Array.Copy(this.ToList(orderedByKey).ToArray(), pairedArray, this.Count);
      return pairedArray;
    }


    /// <summary>
    /// A null comparer leaves the pairs in enumeration order. A bare null literal matches both this
    /// overload and the IComparer&lt;TKey&gt; one, so it needs a cast to choose between them.
    /// </summary>
    public KeyValuePair<TKey, TValue>[] ToArray([HOptional] Comparison<TKey> keyComparison) {
      var pairedArray = new KeyValuePair<TKey, TValue>[this.Count];
      Array.Copy(this.ToList(keyComparison).ToArray(), pairedArray, this.Count);
      return pairedArray;
    }


    public KeyValuePair<TKey, TValue>[] ToArray([HOptional] IComparer<TKey> keyComparer) {
      var pairedArray = new KeyValuePair<TKey, TValue>[this.Count];
      Array.Copy(this.ToList(keyComparer).ToArray(), pairedArray, this.Count);
      return pairedArray;
    }


    public List<KeyValuePair<TKey, TValue>> ToList(Boolean orderedByKey) {
      var resultList = new List<KeyValuePair<TKey, TValue>>(this.Count);
      foreach(var pair in this)
        resultList.Add(pair);
      if(orderedByKey)
        resultList.Sort((r1, r2) => Comparer<TKey>.Default.Compare(r1.Key, r2.Key));
      return resultList;
    }


    public List<KeyValuePair<TKey, TValue>> ToList([HOptional] Comparison<TKey> keyComparison) {
      var resultList = new List<KeyValuePair<TKey, TValue>>(this.Count);
      foreach(var pair in this)
        resultList.Add(pair);
      if(keyComparison != null)
        resultList.Sort((r1, r2) => keyComparison(r1.Key, r2.Key));
      return resultList;
    }


    public List<KeyValuePair<TKey, TValue>> ToList([HOptional] IComparer<TKey> keyComparer) {
      var resultList = new List<KeyValuePair<TKey, TValue>>(this.Count);
      foreach(var pair in this)
        resultList.Add(pair);
      if(keyComparer != null)
        resultList.Sort((r1, r2) => keyComparer.Compare(r1.Key, r2.Key));
      return resultList;
    }


    /// <summary>
    /// The non-generic comparer receives each key as an object, so value-type keys are boxed on
    /// every comparison.
    /// </summary>
    public List<KeyValuePair<TKey, TValue>> ToList([HOptional] IComparer keyComparer) {
      var resultList = new List<KeyValuePair<TKey, TValue>>(this.Count);
      foreach(var pair in this)
        resultList.Add(pair);
      if(keyComparer != null)
        resultList.Sort((r1, r2) => keyComparer.Compare(r1.Key, r2.Key));
      return resultList;
    }
    #endregion

    #region Methods for handling parameterless constructor
    /// <summary>
    /// Dictionary.Add throws ArgumentException for a duplicate key and ArgumentNullException for a
    /// null key.
    /// </summary>
    public void AddKeyValuePair(KeyValuePair<TKey, TValue> keyValuePair) {
      this.Add(keyValuePair.Key, keyValuePair.Value);
    }
    #endregion
  }
}
