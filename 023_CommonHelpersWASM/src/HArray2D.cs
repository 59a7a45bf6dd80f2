/*
 * Static helpers for rectangular `T[,]` arrays. A few methods work on the whole array: create and
 * fill, duplicate, set every element, and copy between arrays of equal shape. Every other method
 * first picks one row (dimension 0) or one column (dimension 1) by `subarrayIdx` and checks that
 * choice with `IsIndexInValidBounds`. It then takes that line as a one-dimensional array through
 * `GetRow` or `GetColumn` and hands it, with `startIdx` and `count`, to the `HArray` method of the
 * same name. Shorter overloads pass null for the omitted range values, and a bad selector returns
 * a fallback value instead of reaching `HArray`.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonHelpers.WASM
{
	public static class HArray2D
	{
		#region IsNullOrEmpty

		/// <summary>
		/// `Length` on a `T[,]` is the total element count, the product of both dimensions, so a
		/// 3x0 array counts as length 0 just like a 0x0 one before being compared with
		/// `HArray.MinValidArrayLength`.
		/// </summary>
		public static bool IsNullOrEmpty<T>(T[,] array) => array == null || array.Length < HArray.MinValidArrayLength;
		#endregion

		/// <summary>
		/// The dimension test runs first, so `GetLength` is never called with a dimension other
		/// than 0 or 1, which would throw. A null array gives false. For a 3x5 array, dimension 1
		/// accepts indexes 0 to 4, so index 5 fails. Dimension 0 accepts only 0 to 2.
		/// </summary>
		public static bool IsIndexInValidBounds<T>(T[,] array, int dimension, int index) => (dimension == 0 || dimension == 1) && (array != null && index >= 0 && index < array.GetLength(dimension));

		/// <summary>
		/// Checks only that the array exists and that the dimension is 0 or 1. A zero-sized array
		/// still passes because its lengths are not examined.
		/// </summary>
		public static bool IsValidDimension<T>(T[,] array, int dimension) => array == null ? false : (dimension == 0 || dimension == 1) ? true : false;

		#region CreateEmpty & Init
		/// <summary>
		/// A freshly allocated array already holds `default(T)` in every cell, so the fill loop is
		/// skipped when `uniformValue` equals that default. The static `Equals` also copes with a
		/// null `uniformValue`. If either length is zero, one of the nested loops runs no
		/// iterations, so nothing is written.
		/// </summary>
		public static T[,] CreateInit<T>(int lengthA, int lengthB, T uniformValue)
		{
			var result = new T[lengthA, lengthB];
			if (!Equals(uniformValue, default(T)) && (lengthA > 0 || lengthB > 0))
			{
				for (int i = 0; i < lengthA; i++)
					for (int j = 0; j < lengthB; j++)
						result[i, j] = uniformValue;
			}
			return result;
		}

		/// <summary>
		/// Produces a new array with the same two lengths and copies each cell one by one. For
		/// reference types, both arrays then point at the same element objects. A null input
		/// returns null instead of throwing.
		/// </summary>
		public static T[,] Duplicate<T>(T[,] array)
		{
			if (array == null)
				return null;

			T[,] result = new T[array.GetLength(0), array.GetLength(1)];
			for (int i = 0; i < array.GetLength(0); i++)
				for (int j = 0; j < array.GetLength(1); j++)
					result[i, j] = array[i, j];
			return result;
		}

		#region SetUniformValue & SetDefaultValueForAll & SetNullForAll

		/// <summary>
		/// The array that gets written, and returned, is whatever
		/// `HArrayUtils.GetResultForScalarReturn` yields for the input. When that is null, no cell
		/// is touched and null is returned.
		/// </summary>
		[HOptionalResult]
		public static T[,] SetUniformValue<T>([HOptional] T[,] array, T value)
		{
			T[,] result = HArrayUtils.GetResultForScalarReturn(array);
			if (result != null)
				for (int i = 0; i < result.GetLength(0); i++)
					for (int j = 0; j < result.GetLength(1); j++)
						result[i, j] = value;
			return result;
		}

		/// <summary>
		/// Passes `default(T)`, so numeric cells become zero and reference cells become null.
		/// </summary>
		[HOptionalResult]
		public static T[,] SetDefaultValueForAll<T>([HOptional] T[,] array) => SetUniformValue(array, default);

		/// <summary>
		/// The `class` constraint makes `default` here always null, so every cell is cleared to
		/// null.
		/// </summary>
		[HOptionalResult]
		public static T[,] SetNullForAll<T>([HOptional] T[,] array) where T : class => SetUniformValue(array, default);

		#endregion

		#endregion

		#region Copy
		/// <summary>
		/// Destination is validated before source, so when both are null the exception names
		/// `destination`. Shapes must match per dimension: a 2x3 source into a 3x2 destination
		/// throws even though both hold 6 elements. The destination is filled in place and
		/// returned, allowing calls to be chained.
		/// </summary>
		public static T[,] Copy<T>(T[,] source, T[,] destination)
		{
			if (destination == null)
				throw new ArgumentNullException(nameof(destination));

			if (source == null)
				throw new ArgumentNullException(nameof(source));

			if (source.GetLength(0) != destination.GetLength(0) || source.GetLength(1) != destination.GetLength(1))
				throw new ArgumentException("Array length mismatch!");

			for (int i = 0; i < source.GetLength(0); i++)
				for (int j = 0; j < source.GetLength(1); j++)
					destination[i, j] = source[i, j];

			return destination;
		}
		#endregion

		#region Exists

		/// <summary>
		/// Null `startIdx` and `count` are forwarded unchanged; how `HArray.Exists` reads a null
		/// range value is decided there.
		/// </summary>
		public static bool Exists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match) => Exists(array, dimension, subarrayIdx, match, null, null);

		public static bool Exists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx) => Exists(array, dimension, subarrayIdx, match, startIdx, null);

		/// <summary>
		/// The short-circuit `&amp;&amp;` keeps `GetRow` and `GetColumn` from running on a null
		/// array or an out-of-range selector; those cases simply yield false. Dimension 0 selects
		/// row `subarrayIdx`, and any other valid dimension, which can only be 1, selects column
		/// `subarrayIdx`.
		/// </summary>
		public static bool Exists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) && HArray.Exists(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), match, startIdx, count);

		#endregion
		#region BacwardExists

		/// <summary>
		/// Fills in a null `count`, so the backward scan covers everything `HArray.BackwardExists`
		/// treats as the default range from `startIdx`.
		/// </summary>
		public static bool BackwardExists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx) => BackwardExists(array, dimension, subarrayIdx, match, startIdx, null);

		/// <summary>
		/// Same guard and row/column choice as `Exists`, but the search is run by
		/// `HArray.BackwardExists`; a bad selector yields false.
		/// </summary>
		public static bool BackwardExists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) && HArray.BackwardExists(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), match, startIdx, count);

		#endregion
		#region Extract & BackwardExtract

		public static T[] Extract<T>(T[,] array, int dimension, int subarrayIdx) => Extract(array, dimension, subarrayIdx, null, null);

		public static T[] Extract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) => Extract(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// A bad selector yields the shared `HArray&lt;T&gt;.Empty` array rather than null, so
		/// callers can use the result without a null check. `FindAll` and `BackwardFindAll` below
		/// return null in the same situation.
		/// </summary>
		public static T[] Extract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.Extract(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : HArray<T>.Empty;

		public static T[] BackwardExtract<T>(T[,] array, int dimension, int subarrayIdx) => BackwardExtract(array, dimension, subarrayIdx, null, null);

		public static T[] BackwardExtract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) => BackwardExtract(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// Mirrors `Extract`, with the slice taken by `HArray.BackwardExtract` and
		/// `HArray&lt;T&gt;.Empty` returned for a bad selector.
		/// </summary>
		public static T[] BackwardExtract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.BackwardExtract(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : HArray<T>.Empty;


		#endregion
		#region Find & FindLast

		public static bool Find<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, out T element) => Find(array, dimension, subarrayIdx, match, null, null, out element);

		public static bool Find<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, out T element) => Find(array, dimension, subarrayIdx, match, startIdx, null, out element);

		/// <summary>
		/// When the selector is invalid, `HArrayUtils.CreateDefaultReturn` supplies the result.
		/// Because `element` is passed as `out` on both branches, it is assigned on every path as
		/// the language requires.
		/// </summary>
		public static bool Find<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, out T element) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.Find(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), match, startIdx, count, out element) : HArrayUtils.CreateDefaultReturn(out element, null, false);


		public static bool FindLast<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, out T element) => FindLast(array, dimension, subarrayIdx, match, null, null, out element);

		public static bool FindLast<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, out T element) => FindLast(array, dimension, subarrayIdx, match, startIdx, null, out element);

		/// <summary>
		/// Same shape as the full `Find` overload, but the match search is done by
		/// `HArray.FindLast`.
		/// </summary>
		public static bool FindLast<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, out T element) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.FindLast(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), match, startIdx, count, out element) : HArrayUtils.CreateDefaultReturn(out element, null, false);
		#endregion
		#region FindIndex & FindLastIndex

		public static int? FindIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match) => FindIndex(array, dimension, subarrayIdx, match, null, null);

		public static int? FindIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx) => FindIndex(array, dimension, subarrayIdx, match, startIdx, null);

		/// <summary>
		/// The returned index is a position inside the selected row or column, not a pair of 2D
		/// coordinates. For dimension 1, a result of 2 means cell `[2, subarrayIdx]`. Null is
		/// returned when the selector is invalid.
		/// </summary>
		public static int? FindIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.FindIndex(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), match, startIdx, count) : null;


		public static int? FindLastIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match) => FindLastIndex(array, dimension, subarrayIdx, match, null, null);

		public static int? FindLastIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx) => FindLastIndex(array, dimension, subarrayIdx, match, startIdx, null);

		/// <summary>
		/// Same as `FindIndex`, but the position comes from `HArray.FindLastIndex`; null for a bad
		/// selector.
		/// </summary>
		public static int? FindLastIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.FindLastIndex(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), match, startIdx, count) : null;

		#endregion
		#region FindAll & BackwardFindAll

		public static T[] FindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match) => FindAll(array, dimension, subarrayIdx, match, null, null);

		public static T[] FindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx) => FindAll(array, dimension, subarrayIdx, match, startIdx, null);

		/// <summary>
		/// Collects matches by walking the selected line with `HArray.ForEach` over the given
		/// range. An empty array means the line was valid but nothing matched, while null means the
		/// selector was invalid.
		/// </summary>
		public static T[] FindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
		{
			if (IsIndexInValidBounds(array, dimension, subarrayIdx))
			{
				List<T> list = new List<T>();

				// The lambda captures `list`, so each match is appended in the order
				// `HArray.ForEach` visits elements. The index argument `idx` is ignored.
				HArray.ForEach(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), (arrayElement, idx) =>
				{
					if (match(arrayElement))
						list.Add(arrayElement);

				}, startIdx, count);

				// Copies the collected matches into an array of exactly the number found, possibly
				// zero.
				return list.ToArray();
			}
			return null;
		}


		public static T[] BackwardFindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match) => BackwardFindAll(array, dimension, subarrayIdx, match, null, null);

		public static T[] BackwardFindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx) => BackwardFindAll(array, dimension, subarrayIdx, match, startIdx, null);

		/// <summary>
		/// Identical to `FindAll` except that the walk uses `HArray.BackwardForEach`, so matches
		/// land in the order that backward walk visits them.
		/// </summary>
		public static T[] BackwardFindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
		{
			if (IsIndexInValidBounds(array, dimension, subarrayIdx))
			{
				List<T> list = new List<T>();

				HArray.BackwardForEach(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), (arrayElement, idx) =>
				{
					if (match(arrayElement))
						list.Add(arrayElement);

				}, startIdx, count);

				// Empty when nothing matched in the scanned range; null below is reserved for an
				// invalid selector.
				return list.ToArray();
			}
			return null;
		}
		#endregion
		#region Enumerations
		#region ForEach

		/// <summary>
		/// Each of the four callback types gets forward and backward overloads, and all of them end
		/// in one `ForEachEx` overload that differs only in the `backwardScan` flag.
		/// </summary>
		public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationCallback<T> procedure) => ForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationCallback<T> procedure, int? startIdx) => ForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		/// <summary>
		/// Fixes `backwardScan` to false; this is the only difference from the backward form below.
		/// </summary>
		public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

		public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationCallback<T> procedure) => BackwardForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationCallback<T> procedure, int? startIdx) => BackwardForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		/// <summary>
		/// Fixes `backwardScan` to true and otherwise passes every argument through unchanged.
		/// </summary>
		public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);
		#endregion
		#region ContinueForEach

		/// <summary>
		/// For continue-style callbacks the bool result is false on an invalid selector; otherwise
		/// it is whatever `HArray.ForEachEx` reports for the walk.
		/// </summary>
		public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationCallback<T> procedure) => ForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationCallback<T> procedure, int? startIdx) => ForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		/// <summary>
		/// Forward variant of the continue-style walk, routed to the bool-returning `ForEachEx`.
		/// </summary>
		public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

		public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationCallback<T> procedure) => BackwardForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationCallback<T> procedure, int? startIdx) => BackwardForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		/// <summary>
		/// Backward variant of the continue-style walk, routed to the bool-returning `ForEachEx`
		/// with the flag set.
		/// </summary>
		public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);
		#endregion
		#region ForEachWithIndex

		/// <summary>
		/// Index-aware callbacks receive the position within the selected row or column, since
		/// `HArray` only sees the one-dimensional line.
		/// </summary>
		public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationWithIndexCallback<T> procedure) => ForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationWithIndexCallback<T> procedure, int? startIdx) => ForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

		public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationWithIndexCallback<T> procedure) => BackwardForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationWithIndexCallback<T> procedure, int? startIdx) => BackwardForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);
		#endregion
		#region ContinueForEachWithIndex & BackawardConitnueForEachWithIndex

		/// <summary>
		/// Combines the index-aware callback with a bool result; an invalid selector again yields
		/// false without invoking `procedure`.
		/// </summary>
		public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationWithIndexCallback<T> procedure) => ForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationWithIndexCallback<T> procedure, int? startIdx) => ForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

		public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationWithIndexCallback<T> procedure) => BackwardForEach(array, dimension, subarrayIdx, procedure, null, null); //dimension and column are checked in ForEachEx

		public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationWithIndexCallback<T> procedure, int? startIdx) => BackwardForEach(array, dimension, subarrayIdx, procedure, startIdx, null); //dimension and column are checked in ForEachEx

		public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count) => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);
		#endregion
		#region ForEachEx

		/// <summary>
		/// With an invalid selector this does nothing at all: `procedure` is never called and no
		/// error is raised.
		/// </summary>
		public static void ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
		{
			if (IsIndexInValidBounds(array, dimension, subarrayIdx))
				HArray.ForEachEx(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), procedure, startIdx, count, backwardScan);
		}

		/// <summary>
		/// False can mean either an invalid selector or a false result from `HArray.ForEachEx`; the
		/// two cases are not distinguished.
		/// </summary>
		public static bool ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationCallback<T> procedure, int? startIdx, int? count, bool backwardScan) => IsIndexInValidBounds(array, dimension, subarrayIdx) && HArray.ForEachEx(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), procedure, startIdx, count, backwardScan);


		/// <summary>
		/// Like the plain void form, except that `HArray.ForEachEx` also hands each element's
		/// line-relative index to `procedure`.
		/// </summary>
		public static void ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, HEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
		{
			if (IsIndexInValidBounds(array, dimension, subarrayIdx))
				HArray.ForEachEx(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), procedure, startIdx, count, backwardScan);
		}

		/// <summary>
		/// Indexed, bool-returning form: the `&amp;&amp;` means no row or column is fetched and
		/// false is returned when the selector check fails.
		/// </summary>
		public static bool ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, HContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count, bool backwardScan) => IsIndexInValidBounds(array, dimension, subarrayIdx) && HArray.ForEachEx(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), procedure, startIdx, count, backwardScan);
		#endregion

		#endregion
		#region IndexOf & LastIndexOf & StrictIndex

		/// <summary>
		/// Equality matching is done by `HArray.IndexOf`; this layer only picks the line and maps a
		/// bad selector to null.
		/// </summary>
		public static int? IndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value) => IndexOf(array, dimension, subarrayIdx, value, null, null);

		public static int? IndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx) => IndexOf(array, dimension, subarrayIdx, value, startIdx, null);

		/// <summary>
		/// The result is an index within the chosen row or column, or null when the selector fails.
		/// </summary>
		public static int? IndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.IndexOf(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), value, startIdx, count) : null;


		public static int? LastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value) => LastIndexOf(array, dimension, subarrayIdx, value, null, null);

		public static int? LastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx) => LastIndexOf(array, dimension, subarrayIdx, value, startIdx, null);

		/// <summary>
		/// Searches through `HArray.LastIndexOf`; a bad selector gives null, just as in `IndexOf`.
		/// </summary>
		public static int? LastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.LastIndexOf(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), value, startIdx, count) : null;


		/// <summary>
		/// The Strict variants return a plain int, so an invalid selector is reported as -1 instead
		/// of null.
		/// </summary>
		public static int StrictIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value) => StrictIndexOf(array, dimension, subarrayIdx, value, null, null);

		public static int StrictIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx) => StrictIndexOf(array, dimension, subarrayIdx, value, startIdx, null);

		/// <summary>
		/// Only when the selector passes does `HArray.StrictIndexOf` run. Any -1 it returns looks
		/// the same as the -1 for a bad selector.
		/// </summary>
		public static int StrictIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.StrictIndexOf(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), value, startIdx, count) : -1;


		public static int StrictLastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value) => StrictLastIndexOf(array, dimension, subarrayIdx, value, null, null);

		public static int StrictLastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx) => StrictLastIndexOf(array, dimension, subarrayIdx, value, startIdx, null);

		/// <summary>
		/// Same as `StrictIndexOf`, with the search done by `HArray.StrictLastIndexOf`; -1 for a
		/// bad selector.
		/// </summary>
		public static int StrictLastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count) => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.StrictLastIndexOf(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), value, startIdx, count) : -1;
		#endregion
		#region Minimum & Maximum

		/// <summary>
		/// Only types implementing `IComparable` are accepted, so `HArray.Min` can order the
		/// elements.
		/// </summary>
		public static T Min<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => Min(array, dimension, subarrayIdx, null, null);

		public static T Min<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => Min(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// A bad selector returns `default(T)`. For `int` that is 0, which cannot be told apart
		/// from a real minimum of 0, whereas `GetMinAndMax` reports validity as a bool.
		/// </summary>
		public static T Min<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.Min(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : default;


		public static T Max<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => Max(array, dimension, subarrayIdx, null, null);

		public static T Max<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => Max(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// Same fallback as `Min`: `default(T)` when the row or column cannot be selected,
		/// otherwise `HArray.Max` over the range.
		/// </summary>
		public static T Max<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.Max(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : default;


		public static int? IndexOfMin<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => IndexOfMin(array, dimension, subarrayIdx, null, null);

		public static int? IndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => IndexOfMin(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// Null when the selector fails; otherwise a position inside the selected line as reported
		/// by `HArray.IndexOfMin`.
		/// </summary>
		public static int? IndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.IndexOfMin(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : null;


		public static int? IndexOfMax<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => IndexOfMax(array, dimension, subarrayIdx, null, null);

		public static int? IndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => IndexOfMax(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// Same convention as `IndexOfMin`: null for a bad selector, otherwise the line-relative
		/// index from `HArray.IndexOfMax`.
		/// </summary>
		public static int? IndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.IndexOfMax(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : null;


		public static bool GetMinAndMax<T>(T[,] array, int dimension, int subarrayIdx, out T min, out T max) where T : IComparable => GetMinAndMax(array, dimension, subarrayIdx, null, null, out min, out max);

		public static bool GetMinAndMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, out T min, out T max) where T : IComparable => GetMinAndMax(array, dimension, subarrayIdx, startIdx, null, out min, out max);

		/// <summary>
		/// The only min/max helper whose return value tells success apart from a default-valued
		/// result. Both `out` values come from `HArray.GetMinAndMax` when the selector is valid.
		/// </summary>
		public static bool GetMinAndMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count, out T min, out T max) where T : IComparable
		{
			if (IsIndexInValidBounds(array, dimension, subarrayIdx))
				return HArray.GetMinAndMax(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count, out min, out max);
			// Both `out` parameters must be assigned before returning, so the failure path sets
			// them to `default(T)` before reporting false.
			min = default;
			max = default;
			return false;
		}
		#endregion
		#region StrictMinimum & StrictMaximum

		public static T StrictMin<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => StrictMin(array, dimension, subarrayIdx, null, null);

		public static T StrictMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => StrictMin(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// `default(T)` on an invalid selector, as with `Min`; otherwise the result of
		/// `HArray.StrictMin`.
		/// </summary>
		public static T StrictMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.StrictMin(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : default;


		public static T StrictMax<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => StrictMax(array, dimension, subarrayIdx, null, null);

		public static T StrictMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => StrictMax(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// `default(T)` on an invalid selector; otherwise the value from `HArray.StrictMax` over
		/// the requested range.
		/// </summary>
		public static T StrictMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.StrictMax(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : default;


		public static int? StrictIndexOfMin<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => StrictIndexOfMin(array, dimension, subarrayIdx, null, null);

		public static int? StrictIndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => StrictIndexOfMin(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// Unlike `StrictIndexOf`, this returns a nullable index, so an invalid selector is null
		/// rather than -1.
		/// </summary>
		public static int? StrictIndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.StrictIndexOfMin(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : null;


		public static int? StrictIndexOfMax<T>(T[,] array, int dimension, int subarrayIdx) where T : IComparable => StrictIndexOfMax(array, dimension, subarrayIdx, null, null);

		public static int? StrictIndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx) where T : IComparable => StrictIndexOfMax(array, dimension, subarrayIdx, startIdx, null);

		/// <summary>
		/// Null for a bad selector; otherwise the line-relative index computed by
		/// `HArray.StrictIndexOfMax`.
		/// </summary>
		public static int? StrictIndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count) where T : IComparable => IsIndexInValidBounds(array, dimension, subarrayIdx) ? HArray.StrictIndexOfMax(dimension == 0 ? array.GetRow(subarrayIdx) : array.GetColumn(subarrayIdx), startIdx, count) : null;

		#endregion
	}

}
