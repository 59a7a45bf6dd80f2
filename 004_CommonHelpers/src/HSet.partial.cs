/*
 * DictionaryWrapper extends Dictionary with a forgiving indexer and snapshot helpers. Reading a
 * missing key through its indexer yields default(TValue), while StrictGetValue keeps the throwing
 * base lookup. The list and array methods copy the entries and can sort them. ToList(Comparison)
 * does the copying and sorting; the Boolean, IComparer and array overloads all route through it,
 * and so do GetValueList and GetOrderedValueList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CommonHelpers
{
	internal class DictionaryWrapper<TKey, TValue>: Dictionary<TKey, TValue>
	{
		[HOptionalValue]
		public new TValue this[TKey key]
		{
			get
			{
				TValue value;
				TryGetValue(key, out value);
				return value;
			}
			set
			{
				base[key] = value;
			}
		}

		public DictionaryWrapper()
		{}

		public DictionaryWrapper(IEqualityComparer<TKey> comparer):
			base(comparer)
		{}

		public DictionaryWrapper(IDictionary<TKey, TValue> initialContent): base(initialContent)
		{}

		public DictionaryWrapper(IDictionary<TKey, TValue> initialContent, IEqualityComparer<TKey> comparer): base(initialContent, comparer)
		{}

		public TValue StrictGetValue(TKey key)
		{
			return base[key];
		}

		public List<TKey> GetKeyList(Boolean ordered)
		{
			// Ordering requires the non-generic IComparable on the key type and throws
			// HGenericTypeException otherwise; ToList(Boolean) instead leaves the entries unsorted
			// in that case.
			if (ordered && !HType.ImplementsInterface<IComparable>(typeof(TKey)))
				throw HGenericTypeExceptionCreator.Create("Dictionary key type \"{0}\" is not subclass of \"IComparable\" interface.", typeof(TKey));

			var keys = new List<TKey>(Count);
			foreach (TKey key in Keys)
				keys.Add(key);

			if (ordered)
				keys.Sort((k1, k2) => ((IComparable) k1).CompareTo(k2));
			return keys;
		}

		public List<TValue> GetValueList(Boolean orderedByKey)
		{
			var values = new List<TValue>(Count);
			if (orderedByKey)
			{
				foreach (KeyValuePair<TKey, TValue> record in ToList(true))
					values.Add(record.Value);
			}
			else
			{
				foreach (TValue value in Values)
					values.Add(value);
			}
			
			return values;
		}

		public List<TValue> GetOrderedValueList()
		{
			// The values are first gathered in key order, then sorted by their own IComparable.
			if (!HType.ImplementsInterface<IComparable>(typeof(TValue)))
				throw HGenericTypeExceptionCreator.Create("Dictionary value type \"{0}\" is not subclass of \"IComparable\" interface.", typeof(TValue));

			var values = GetValueList(true);
			values.Sort((v1, v2) => ((IComparable) v1).CompareTo(v2));
			return values;
		}

		public KeyValuePair<TKey, TValue>[] ToArray(Boolean orderedByKey)
		{
			return ToList(orderedByKey).ToArray();
		}

		public KeyValuePair<TKey, TValue>[] ToArray([HOptional] Comparison<TKey> keyComparison)
		{
			return ToList(keyComparison).ToArray();
		}

		public KeyValuePair<TKey, TValue>[] ToArray([HOptional] IComparer<TKey> keyComparer)
		{
			return ToList(keyComparer).ToArray();
		}

		public List<KeyValuePair<TKey, TValue>> ToList(Boolean orderedByKey)
		{
			Comparison<TKey> keyComparison = null;
			// Example: keys 3, 1, 2 give pairs ordered 1, 2, 3; a key type without IComparable
			// yields the pairs in Dictionary order.
			if (orderedByKey && typeof(IComparable).IsAssignableFrom(typeof(TKey)))
				keyComparison = (k1, k2) => ((IComparable) k1).CompareTo(k2);

			return ToList(keyComparison);
		}

		public List<KeyValuePair<TKey, TValue>> ToList([HOptional] Comparison<TKey> keyComparison)
		{
			var list = new List<KeyValuePair<TKey, TValue>>(Count);

			foreach (var keyValuePair in this)
				list.Add(keyValuePair);

			if (keyComparison != null)
				list.Sort((r1, r2) => keyComparison(r1.Key, r2.Key));

			return list;
		}

		public List<KeyValuePair<TKey, TValue>> ToList([HOptional] IComparer<TKey> keyComparer)
		{
			return
				ToList
				(
					keyComparison: keyComparer != null ? (k1, k2) => keyComparer.Compare(k1, k2) : (Comparison<TKey>) null
				);
		}

		public List<KeyValuePair<TKey, TValue>> ToList([HOptional] IComparer keyComparer)
		{
			return
				ToList
				(
					keyComparison: keyComparer != null ? (k1, k2) => keyComparer.Compare(k1, k2) : (Comparison<TKey>) null
				);
		}

		public void AddKeyValuePair(KeyValuePair<TKey, TValue> keyValuePair)
		{
			HArgChecking.VerifyNotNull(keyValuePair);
			// Add throws ArgumentException when the key is already present, unlike the indexer
			// setter.
			Add(keyValuePair.Key, keyValuePair.Value);
		}
	}
}
