/*
 * Keeps a collection of distinct values in the order they were first added, backed by a private
 * List. Include and IncludeValues skip any value the list already contains, while Exclude and
 * ExcludeValues remove every matching entry using Object.Equals. Each membership check scans the
 * whole list, so each add or remove costs time proportional to Count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace bratalio {

public class ListSet<TElement>: IEnumerable<TElement> {
  private readonly List<TElement> _list=new List<TElement>();

  public int Count => _list.Count;
  public bool HasValues => Count>0;

  public bool IsEmpty => !HasValues;

  public IEnumerator<TElement> GetEnumerator() {
    foreach(var element in _list)yield return element;
  }

  public void Clear() => _list.Clear(); 

  public bool Contains(TElement value) => _list.Contains(value);
  /// <summary>
  /// Returns false and leaves the list unchanged when the value is already present, so repeated
  /// calls keep a single copy.
  /// </summary>
  public bool Include(TElement value) {
    if (_list.Contains(value)) return false;
 
    _list.Add(value);
    return true;
  }

  public bool Exclude(TElement value) => _list.RemoveAll((TElement val) => Object.Equals(val,value)) > 0;

  public void IncludeValues(IEnumerable<TElement> values) {
    foreach(var v in values) if (!_list.Contains(v)) _list.Add(v);
  }

  public void ExcludeValues(IEnumerable<TElement> values) {
    foreach (var value in values) _list.RemoveAll((TElement val) => Object.Equals(val,value));
  }

  /// <summary>
  /// Copies the backing list, so changes made to the returned list do not affect the set.
  /// </summary>
  public List<TElement> ToList() => new List<TElement>(_list);
  public TElement[] ToArray() => _list.ToArray();
  /// <summary>
  /// Derived classes share the same backing list, and additions made through it skip the duplicate
  /// check.
  /// </summary>
  protected List<TElement> BaseList => _list;

  IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

}
