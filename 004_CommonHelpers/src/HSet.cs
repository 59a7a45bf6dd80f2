/*
 * An unordered set built on the keys of a Dictionary whose values are always null, which gives
 * hash-based Contains, Include and Exclude. Enumeration order is whatever the Dictionary yields.
 * Derived classes reach the dictionary through BaseDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public class HSet<TElement>: IEnumerable<TElement>
	{
		static HSet()
		{
			CommonHelpers_Core.Access();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<TElement> GetEnumerator()
		{
			foreach (TElement element in _Dictionary_.Keys)
				yield return element;
		}

		public void Clear()
		{
			_Dictionary_.Clear();
		}

		public Boolean Contains(TElement value)
		{
			HArgChecking.VerifyNotNull(value);
			return _Dictionary_.ContainsKey(value);
		}

		public void Include(TElement value)
		{
			HArgChecking.VerifyNotNull(value);
			// Uses indexer assignment rather than Add, so including an element that is already
			// present does nothing instead of throwing ArgumentException.
			_Dictionary_[value] = null;
		}

		public Boolean Exclude(TElement value)
		{
			HArgChecking.VerifyNotNull(value);
			return _Dictionary_.Remove(value);
		}

		public void IncludeValues(IEnumerable<TElement> values)
		{
			HArgChecking.VerifyNotNulls(values);

			// A null element here reaches the Dictionary, which throws ArgumentNullException.
			foreach (TElement value in values)
				_Dictionary_[value] = null;
		}

		public void ExcludeValues(IEnumerable<TElement> values)
		{
			HArgChecking.VerifyNotNulls(values);

			foreach (TElement value in values)
				_Dictionary_.Remove(value);
		}

		protected Dictionary<TElement, Object> BaseDictionary
		{
			get {return _Dictionary_;}
		}

		private readonly Dictionary<TElement, Object> _Dictionary_ = new Dictionary<TElement, Object>();
	}
}
