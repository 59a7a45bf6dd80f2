/*
 * Keeps unique elements as the keys of a Dictionary whose values are always null. Membership,
 * inclusion and removal all use the dictionary's key equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Represents collection of unique values: values can not be repetead
  /// </summary>
  public class HSet<TElement> : IEnumerable<TElement> {

    /// <summary>
    /// Returns enumerator that enumerates elements of the set
    /// </summary>
    public IEnumerator<TElement> GetEnumerator() {
      // Elements come out in the dictionary's key enumeration order, which is not defined as
      // insertion order.
      foreach(var element in this.BaseDictionary.Keys)
        yield return element;
    }

    #region Public members

    #region Clear
    public void Clear() {
      this.BaseDictionary.Clear();
    }
    #endregion

    #region Contains
    public bool Contains(TElement value) {
      return this.BaseDictionary.ContainsKey(value);
    }
    #endregion

    #region Include
    public void Include(TElement value) {
      // Assigning through the indexer overwrites an existing key, so including a duplicate has no
      // effect and nothing reports it. A null element throws ArgumentNullException because
      // Dictionary keys cannot be null.
      this.BaseDictionary[value] = null;
    }

    public bool Exclude(TElement value) {
      // Returns false when the element was not present.
      return this.BaseDictionary.Remove(value);
    }

    public void IncludeValues(IEnumerable<TElement> values) {
      foreach(var value in values)
        this.Include(value);
    }

    public void ExcludeValues(IEnumerable<TElement> values) {
      foreach(var value in values)
        this.Exclude(value);
    }
    #endregion

    #endregion

    #region Protected members
    /// <summary>
    /// The Object value slot carries nothing; only the keys matter.
    /// </summary>
    protected Dictionary<TElement, Object> BaseDictionary {
      get;
    } = new Dictionary<TElement, Object>();
    #endregion


    #region Interface Implementation: IEumerable
    IEnumerator IEnumerable.GetEnumerator() {
      return this.GetEnumerator();
    }
    #endregion
  }
}
