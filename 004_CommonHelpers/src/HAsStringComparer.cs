/*
 * Compares any two objects by their string forms, as a non-generic IComparer. Each non-null object
 * becomes a string through the to-string callback if one is set, otherwise through ToString(). A
 * string-comparison callback, if set, then decides the result on its own. Without one, nulls sort
 * first and the strings are compared by the StringComparison value, or else ordinally, or by
 * invariant culture, or by the current culture. Settings are fixed once the object is built, and
 * the ordinal and invariant modes are set only by the static factories.
 */
using System;
using System.Collections;
using JetBrains.Annotations;

namespace CommonHelpers
{
	/// <summary>
	/// Объект, у которого имеются ..Callback для получения строкового представления или сравнения, обладает
	/// приоритетом над соответствующими настройками, заданными при создании "As String Comparer".
	/// </summary>
	public class HAsStringComparer : IComparer
	{
		/// <summary>
		/// Only CreateOrdinal sets the ordinal flag and only CreateInvariant sets the invariant
		/// flag, so no instance has both.
		/// </summary>
		private bool _Ordinal_ = false, _Invariant_ = false, _IgnoreCase_ = false;
		/// <summary>
		/// When it has a value, Compare uses it and ignores the three flags; the StringComparison
		/// constructor leaves IgnoreCase false.
		/// </summary>
		private StringComparison? _StringComparison_ = null;
		/// <summary>
		/// Gets both strings, either of which may be null, and its result is returned as-is,
		/// skipping the null ordering below.
		/// </summary>
		private HStringComparisonCallback _StringComparisonCallback_ = null;
		private HToStringCallback _ToStringCallback_ = null;

		// -

		public bool IsOrdinal => _Ordinal_;

		public bool IsInvariant => _Invariant_;

		public bool IgnoreCase => _IgnoreCase_;

		public StringComparison? StringComparison => _StringComparison_;

		public HStringComparisonCallback StringComparisonCallback => _StringComparisonCallback_;

		public HToStringCallback ToStringCallback => _ToStringCallback_;

		// +

		public HAsStringComparer() {}

		public HAsStringComparer(bool ignoreCase) : this(null, ignoreCase) {}

		public HAsStringComparer(StringComparison stringComparison) : this(null, stringComparison) {}

		public HAsStringComparer([HOptional] HStringComparisonCallback stringComparisonCallback) :
			this(null, stringComparisonCallback) {}

		public HAsStringComparer([HOptional] HToStringCallback toStringCallback, bool ignoreCase)
		{
			_ToStringCallback_ = toStringCallback;
			_IgnoreCase_ = ignoreCase;
		}

		public HAsStringComparer([HOptional] HToStringCallback toStringCallback, StringComparison stringComparison)
		{
			_ToStringCallback_ = toStringCallback;
			_StringComparison_ = stringComparison;
		}

		public HAsStringComparer(
			[HOptional] HToStringCallback toStringCallback,
			[HOptional] HStringComparisonCallback stringComparisonCallback)
		{
			_ToStringCallback_ = toStringCallback;
			_StringComparisonCallback_ = stringComparisonCallback;
		}

		// +

		public int Compare([HOptional] object o1, [HOptional] object o2)
		{
			string s1 = null, s2 = null;
			// A null object stays a null string, so the to-string callback never receives null.
			if (o1 != null) s1 = ToStringCallback != null ? ToStringCallback(o1) : o1.ToString();
			if (o2 != null) s2 = ToStringCallback != null ? ToStringCallback(o2) : o2.ToString();
			if (StringComparisonCallback != null) return StringComparisonCallback(s1, s2);
			// Nulls order before everything: Compare(null, null) = 0, Compare(null, "a") = -1,
			// Compare("a", null) = 1.
			if (s1 == null && s2 == null) return 0;
			if (s1 == null && s2 != null) return -1;
			if (s1 != null && s2 == null) return 1;
			// Precedence is StringComparison, then ordinal, then invariant, then current culture;
			// only the last three use IgnoreCase.
			return StringComparison != null ? string.Compare(s1, s2, StringComparison.Value) :
				IsOrdinal ? HString.CompareOrdinal(s1, s2, IgnoreCase) :
				IsInvariant ? HString.CompareInvariant(s1, s2, IgnoreCase) : string.Compare(s1, s2, IgnoreCase);
		}

		// +

		public static HAsStringComparer CreateOrdinal(bool ignoreCase) => CreateOrdinal(null, ignoreCase);

		public static HAsStringComparer CreateInvariant(bool ignoreCase) => CreateInvariant(null, ignoreCase);

		public static HAsStringComparer CreateOrdinal([HOptional] HToStringCallback toStringCallback, bool ignoreCase)
		{
			// The constructor leaves the to-string callback null, so the factory sets it after
			// setting the mode flag.
			var result = new HAsStringComparer(ignoreCase);
			result._Ordinal_ = true;
			result._ToStringCallback_ = toStringCallback;
			return result;
		}

		public static HAsStringComparer CreateInvariant(
			[HOptional] HToStringCallback toStringCallback, bool ignoreCase)
		{
			var result = new HAsStringComparer(ignoreCase);
			result._Invariant_ = true;
			result._ToStringCallback_ = toStringCallback;
			return result;
		}

		// +

		static HAsStringComparer()
		{
			CommonHelpers_Core.Access();
		}
	}
}
