/*
 * A set of unique elements kept in a List, so enumeration, ToList and ToArray follow insertion
 * order, while Contains, Include and Exclude each cost a linear scan. Include and Exclude report
 * whether the set changed. Derived classes reach the underlying list through BaseList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public class HListSet<TElement>: IEnumerable<TElement>
	{
		static HListSet()
		{
			CommonHelpers_Core.Access();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<TElement> GetEnumerator()
		{
			// The iterator reads the live list, so changing the set while enumerating makes List
			// throw InvalidOperationException.
			foreach (TElement element in _List_)
				yield return element;
		}

		public void Clear()
		{
			_List_.Clear();
		}

		public Boolean Contains(TElement value)
		{
			HArgChecking.VerifyNotNull(value);
			return _List_.Contains(value);
		}

		public Boolean Include(TElement value)
		{
			HArgChecking.VerifyNotNull(value);

			if (_List_.Contains(value))
				return false;
			
			_List_.Add(value);
			return true;
		}

		public Boolean Exclude(TElement value)
		{
			HArgChecking.VerifyNotNull(value);
			// Removes every equal entry, covering duplicates a derived class may have added
			// through BaseList; returns true if at least one was removed.
			return _List_.RemoveAll((val) => Object.Equals(val, value)) > 0;
		}

		public void IncludeValues(IEnumerable<TElement> values)
		{
			HArgChecking.VerifyNotNulls(values);

			// Each value is checked against the list as it has grown so far, so duplicates inside
			// values are added only once.
			foreach (TElement value in values)
			{
				if (!_List_.Contains(value))
					_List_.Add(value);
			}
		}

		public void ExcludeValues(IEnumerable<TElement> values)
		{
			HArgChecking.VerifyNotNulls(values);

			foreach (TElement value in values)
				_List_.RemoveAll((val) => Object.Equals(val, value));
		}

		public List<TElement> ToList()
		{
			return new List<TElement>(_List_);
		}

		public TElement[] ToArray()
		{
			return _List_.ToArray();
		}

		protected List<TElement> BaseList
		{
			get {return _List_;}
		}

		private readonly List<TElement> _List_ = new List<TElement>();
	}
}
