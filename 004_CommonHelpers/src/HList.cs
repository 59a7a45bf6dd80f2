/*
 * Null-returning positional accessors for IList. The class-constrained variants share private
 * helpers that return default(T), which is null for reference types. The V variants wrap value
 * types in Nullable, so an empty or too short list yields null. The list itself must not be null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	public static class HList
	{
		public static T FirstOrNull<T>(IList<T> list)
			where T: class
		{
			// A null result means either a missing element or a stored null element; the two
			// cannot be told apart here.
			return FirstOrDefaultUnsafe(list);
		}

		public static T? FirstOrNullV<T>(IList<T> list)
			where T: struct
		{
			HArgChecking.VerifyNotNull(list);
			return list.Count > 0 ? list[0] : (T?) null;
		}

		public static T SecondOrNull<T>(IList<T> list)
			where T: class
		{
			return SecondOrDefaultUnsafe(list);
		}

		public static T? SecondOrNullV<T>(IList<T> list)
			where T: struct
		{
			HArgChecking.VerifyNotNull(list);
			// Example: for the list [7], FirstOrNullV returns 7 and SecondOrNullV returns null.
			return list.Count > 1 ? list[1] : (T?) null;
		}

		public static T LastOrNull<T>(IList<T> list)
			where T: class
		{
			return LastOrDefaultUnsafe(list);
		}

		public static T? LastOrNullV<T>(IList<T> list)
			where T: struct
		{
			HArgChecking.VerifyNotNull(list);
			Int32 count = list.Count;
			// count is at least 1 here, so the last index is count - 1 and never negative.
			return count > 0 ? list[checked(count - 1)] : (T?) null;
		}

		private static T FirstOrDefaultUnsafe<T>(IList<T> list)
		{
			HArgChecking.VerifyNotNull(list);
			return list.Count > 0 ? list[0] : default(T);
		}

		private static T SecondOrDefaultUnsafe<T>(IList<T> list)
		{
			HArgChecking.VerifyNotNull(list);
			return list.Count > 1 ? list[1] : default(T);
		}

		private static T LastOrDefaultUnsafe<T>(IList<T> list)
		{
			HArgChecking.VerifyNotNull(list);
			Int32 count = list.Count;
			return count > 0 ? list[checked(count - 1)] : default(T);
		}
	}
}
