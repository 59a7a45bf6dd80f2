/*
 * Keeps unique elements in a List in the order they were first included. Include checks for an
 * existing equal element by a linear scan before adding, so each insert costs time proportional to
 * the current size.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace CommonHelpers.WASM {
  public partial class HListSet<TElement> : IEnumerable<TElement> {

    public IEnumerator<TElement> GetEnumerator() {
      // This enumerates the live list, so including or excluding elements during a foreach makes
      // List throw InvalidOperationException.
      foreach(var element in this.BaseList)
        yield return element;
    }


    #region Public members
    #region Clear
    public void Clear() {
      this.BaseList.Clear();
    }
    #endregion
    #region Contains
    public bool Contains(TElement value) {
      // Uses the static object.Equals, so a stored null element is compared safely.
      return this.BaseList.Exists(val => object.Equals(val, value));
    }
    #endregion
    #region Include
    public bool Include(TElement value) {
      // A duplicate is rejected with false, and the existing element keeps its position.
      if(this.Contains(value))
        return false;

      this.BaseList.Add(value);
      return true;
    }

    public bool Exclude(TElement value) {
      // List.Remove deletes only the first match and returns false when nothing matched.
      return this.BaseList.Remove(value);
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
    #region Convinience tools
    public List<TElement> ToList() {
      // ToList and ToArray return copies, so changes to them do not affect the set.
      return this.BaseList.ToList();
    }

    public TElement[] ToArray() {
      return this.BaseList.ToArray();
    }
    #endregion
    #endregion
    #region Protected members
    protected List<TElement> BaseList {
      get;
    } = new List<TElement>();
    #endregion


    #region Interface Implementation: IEumerable
    IEnumerator IEnumerable.GetEnumerator() {
      return this.GetEnumerator();
    }
    #endregion
  }
}
