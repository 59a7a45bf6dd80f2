/*
 * Static helpers that treat one row or one column of a two-dimensional array as a sequence, so it
 * can be scanned, searched, extracted and measured. The class also has a few whole-array helpers
 * for filling, cloning and copying. The dimension argument names the axis that subarrayIdx
 * indexes. The elements are walked along the other axis and read through GetValue. Extract,
 * FindIndex, FindAll, GetMinAndMax and GetMinOrMax all go through the ForEachEx overload that
 * takes a continue-with-index callback. That overload checks the start index and count, walks
 * forward or backward, and stops when the callback returns false. Exists, Find, IndexOf and the
 * Min/Max families are layered on FindIndex and GetMinOrMax, so they all share the same range
 * rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvoZo.Commons;

namespace LorvoZo
{
    /// <summary>
    /// Has no fields, so each call works only on the arrays passed to it.
    /// </summary>
    public static class XHArray2D
    {
        #region Exists
        /// <summary>
        /// The public overloads only fill in defaults. A null startIdx begins at the first index
        /// along the axis, or at the last for a backward scan. A null count runs to the far end in
        /// the scan direction.
        /// </summary>
        public static bool Exists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match)
            => Exists(array, dimension, subarrayIdx, match, null, null, false);

        public static bool Exists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx)
            => Exists(array, dimension, subarrayIdx, match, startIdx, null, false);

        public static bool Exists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
            => Exists(array, dimension, subarrayIdx, match, startIdx, count, false);

        public static bool BackwardExists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx)
            => Exists(array, dimension, subarrayIdx, match, startIdx, null, true);

        public static bool BackwardExists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
            => Exists(array, dimension, subarrayIdx, match, startIdx, count, true);

        /// <summary>
        /// True exactly when FindIndex reports a match. Direction matters because startIdx and
        /// count are read relative to it. With bounds 0..9, a backward scan from startIdx 5 with
        /// count 2 tests only indices 5 and 4.
        /// </summary>
        private static bool Exists<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, bool backwardScan)
            => FindIndex(array, dimension, subarrayIdx, match, startIdx, count, backwardScan).HasValue;
        #endregion

        #region Extract
        /// <summary>
        /// Returns a new one-dimensional array holding the chosen row or column, or the part of it
        /// picked by startIdx and count.
        /// </summary>
        public static T[] Extract<T>(T[,] array, int dimension, int subarrayIdx)
            => Extract(array, dimension, subarrayIdx, null, null, false);

        public static T[] Extract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            => Extract(array, dimension, subarrayIdx, startIdx, null, false);

        public static T[] Extract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            => Extract(array, dimension, subarrayIdx, startIdx, count, false);

        public static T[] BackwardExtract<T>(T[,] array, int dimension, int subarrayIdx)
            => Extract(array, dimension, subarrayIdx, null, null, true);

        public static T[] BackwardExtract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            => Extract(array, dimension, subarrayIdx, startIdx, null, true);

        public static T[] BackwardExtract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            => Extract(array, dimension, subarrayIdx, startIdx, count, true);

        private static T[] Extract<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count, bool backwardScan)
        {
            XHArrayArgChecking.VerifyIndex(array, dimension, subarrayIdx);
            // 1 - dimension selects the axis the elements run along. For dimension 0 this is axis
            // 1, the position within the fixed first index.
            int firstIdx = array.GetLowerBound(1 - dimension);
            int lastIdx = array.GetUpperBound(1 - dimension);
            // These mirror the range ForEachEx will walk, so the result is sized to the elements
            // it visits. With bounds 0..4 and a backward scan from startIdx 3 with no count, the
            // length is 3 - 0 + 1 = 4, covering 3, 2, 1, 0.
            int startIdxValue = startIdx ?? (backwardScan ? lastIdx : firstIdx);
            int lengthValue = count ?? (backwardScan ? startIdxValue - firstIdx + 1 : lastIdx - startIdxValue + 1);
            T[] result = null;
            int idx = 0;
            ForEachEx(array, dimension, subarrayIdx, (element, index) =>
            {
                // The array is created inside the callback, which ForEachEx only reaches after its
                // range checks pass, so a negative or out-of-range count throws before any array
                // is sized. If no element is visited, the empty array on the return line is used
                // instead.
                if (result == null) result = new T[lengthValue];
                // The fill order follows the scan, so a backward extract comes out reversed:
                // result[0] is the element at the start index.
                result[idx++] = GetValue(array, dimension, subarrayIdx, index);
                return true;
            }, startIdx, count, backwardScan);
            return result ?? new T[0];
        }
        #endregion

        #region ForEach
        /// <summary>
        /// Four callback shapes are accepted: with or without the element index, each either void
        /// or returning a continue flag. Overloads taking a continue flag return false when the
        /// callback stopped the walk, and true otherwise.
        /// </summary>
        public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, false);

        public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, false);

        public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

        public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, true);

        public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, true);

        public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);

        public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, false);

        public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, false);

        public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

        public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, true);

        public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, true);

        public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);

        public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationWithIndexCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, false);

        public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationWithIndexCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, false);

        public static void ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

        public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationWithIndexCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, true);

        public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationWithIndexCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, true);

        public static void BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);

        public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationWithIndexCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, false);

        public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, false);

        public static bool ForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, false);

        public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationWithIndexCallback<T> procedure)
            => ForEachEx(array, dimension, subarrayIdx, procedure, null, null, true);

        public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, null, true);

        public static bool BackwardForEach<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
            => ForEachEx(array, dimension, subarrayIdx, procedure, startIdx, count, true);

        /// <summary>
        /// Turns the element-only void callback into the index-taking void form by ignoring the
        /// index. The overload it calls then supplies the true that keeps the walk going.
        /// </summary>
        public static void ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
            => ForEachEx(array, dimension, subarrayIdx, (element, idx) => { procedure(element); }, startIdx, count, backwardScan);

        /// <summary>
        /// Drops the index and passes the callback's continue flag through unchanged, so an early
        /// stop still ends the walk.
        /// </summary>
        public static bool ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
            => ForEachEx(array, dimension, subarrayIdx, (element, idx) => procedure(element), startIdx, count, backwardScan);

        /// <summary>
        /// Always returns true to the core loop, so a void callback sees every element in the
        /// range.
        /// </summary>
        public static void ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, XHEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
            => ForEachEx(array, dimension, subarrayIdx, (element, idx) => { procedure(element, idx); return true; }, startIdx, count, backwardScan);

        /// <summary>
        /// The core walk that every other sequence operation relies on. Validation happens before
        /// the first callback, so an invalid range never produces a partial visit.
        /// </summary>
        public static bool ForEachEx<T>(T[,] array, int dimension, int subarrayIdx, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
        {
            XHArrayArgChecking.VerifyIndex(array, dimension, subarrayIdx);
            XHArgChecking.VerifyNotNull(procedure);
            // These are the bounds of the axis being walked, not the axis that subarrayIdx
            // selects.
            int firstIdx = array.GetLowerBound(1 - dimension);
            int lastIdx = array.GetUpperBound(1 - dimension);
            // Without an explicit start, a forward walk begins at the lower bound and a backward
            // walk at the upper bound.
            int idx0 = startIdx ?? (backwardScan ? lastIdx : firstIdx);
            // Only an explicit start is checked against the bounds. A defaulted start is one of
            // the bounds itself.
            if (startIdx.HasValue && !XHOps.IsBetween(startIdx.Value, firstIdx, lastIdx))
                throw XHArrayArgChecking.ArgumentOutOfRangeException_IncorrectIndex;
            // count must be non-negative, and the last index it would reach must lie within the
            // bounds. With bounds 0..4, a forward walk from 3 with count 3 would end at 5 and
            // throws. A backward walk from 3 with count 3 ends at 1 and is accepted.
            if (count.HasValue && (count < 0 || !XHOps.IsBetween(backwardScan ? idx0 - count.Value + 1 : idx0 + count.Value - 1, firstIdx, lastIdx)))
                throw new ArgumentOutOfRangeException();
            // Without count the loop runs to lastIdx; with count it stops after count elements.
            // When the callback returns false the walk ends at once and false is returned.
            if (!backwardScan) for (int idx = idx0; !count.HasValue && idx <= lastIdx || count.HasValue && idx - idx0 < count; idx++)
                {
                    if (!procedure(GetValue(array, dimension, subarrayIdx, idx), idx)) return false;
                }
            // The backward loop counts down from idx0 by the same rules. From 3 with count 3 it
            // visits 3, 2 and 1, then stops because 3 - 0 is not below 3.
            if (backwardScan) for (int idx = idx0; !count.HasValue && idx >= firstIdx || count.HasValue && idx0 - idx < count; idx--)
                {
                    if (!procedure(GetValue(array, dimension, subarrayIdx, idx), idx)) return false;
                }
            // Reached when the range is used up, including an empty range. A false result
            // therefore always means the callback asked to stop.
            return true;
        }
        #endregion

        #region Strict MIN/MAX
        /// <summary>
        /// The strict forms scan forward, like the other Min/Max forms. They throw
        /// XHEmptySetException when the range holds no non-null element, where Min and Max would
        /// return default(T).
        /// </summary>
        public static T StrictMin<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => StrictMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, null, null);

        public static T StrictMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => StrictMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, null);

        public static T StrictMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => StrictMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, count);

        public static T StrictMax<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => StrictMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, null, null);

        public static T StrictMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => StrictMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, null);

        public static T StrictMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => StrictMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, count);

        public static int? StrictIndexOfMin<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => StrictIndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, null, null);

        public static int? StrictIndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => StrictIndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, null);

        public static int? StrictIndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => StrictIndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, count);

        public static int? StrictIndexOfMax<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => StrictIndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, null, null);

        public static int? StrictIndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => StrictIndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, null);

        public static int? StrictIndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => StrictIndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, count);

        /// <summary>
        /// Emptiness is judged by the returned index, not by the value, because default(T) such as
        /// 0 can be a genuine minimum.
        /// </summary>
        private static T StrictMinOrMax<T>(T[,] array, int dimension, int subarrayIdx, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
        {
            int? index;
            T value = GetMinOrMax(array, dimension, subarrayIdx, minmax, startIdx, count, out index);
            if (!index.HasValue)
                throw new XHEmptySetException();
            return value;
        }

        /// <summary>
        /// Throws in the same case, so when this returns, its int? result always holds a value.
        /// </summary>
        private static int? StrictIndexOfMinOrMax<T>(T[,] array, int dimension, int subarrayIdx, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
        {
            int? index;
            T value = GetMinOrMax(array, dimension, subarrayIdx, minmax, startIdx, count, out index);
            if (!index.HasValue)
                throw new XHEmptySetException();
            return index;
        }
        #endregion

        #region Other Functions
        /// <summary>
        /// An array shaped 3 by 0 or 0 by 3 also counts as empty, because Length is the product of
        /// both lengths.
        /// </summary>
        public static bool IsNullOrEmpty<T>(T[,] array)
            => array is null || array.Length == 0;

        /// <summary>
        /// Unlike the sequence helpers, dimension here is the axis the index belongs to, not the
        /// axis held fixed.
        /// </summary>
        public static bool IsIndexInValidBounds<T>(T[,] array, int dimension, int index)
        {
            XHArgChecking.VerifyNotNull(array);
            XHArrayArgChecking.VerifyDimension(array, dimension);
            return XHOps.IsBetween(index, array.GetLowerBound(dimension), array.GetUpperBound(dimension));
        }

        /// <summary>
        /// True only for 0 and 1, the two axes of a two-dimensional array. The array is passed to
        /// the null check, but its shape does not change the answer.
        /// </summary>
        public static bool IsValidDimension<T>(T[,] array, int dimension)
        {
            XHArgChecking.VerifyNotNull(array);
            return XHOps.IsOneOf(dimension, 0, 1);
        }

        /// <summary>
        /// The new array has lower bounds of zero, and all lengthA * lengthB cells receive
        /// uniformValue.
        /// </summary>
        public static T[,] CreateInit<T>(int lengthA, int lengthB, T uniformValue)
            => SetUniformValue(new T[lengthA, lengthB], uniformValue);

        /// <summary>
        /// Array.Clone gives a shallow copy, so reference-type elements are shared with the
        /// original.
        /// </summary>
        public static T[,] Duplicate<T>(T[,] array)
            => (T[,])array.Clone();

        /// <summary>
        /// A null array is passed through as null. Otherwise the same instance is filled in place
        /// and returned, which lets CreateInit build and fill an array in one expression.
        /// </summary>
        [XHOptionalResult]
        public static T[,] SetUniformValue<T>([XHOptional] T[,] array, T value)
        {
            if (array is null) return null;
            // Both loops run from each axis's lower bound to its upper bound, so arrays with
            // non-zero lower bounds are filled completely.
            for (int idxA = array.GetLowerBound(0); idxA <= array.GetUpperBound(0); idxA++)
            {
                for (int idxB = array.GetLowerBound(1); idxB <= array.GetUpperBound(1); idxB++)
                    array[idxA, idxB] = value;
            }
            return array;
        }

        /// <summary>
        /// Writes default(T) into every cell: zero for numeric types and null for reference types.
        /// </summary>
        [XHOptionalResult]
        public static T[,] SetDefaultValueForAll<T>([XHOptional] T[,] array)
            => SetUniformValue(array, default(T));

        /// <summary>
        /// The class constraint makes default(T) null, so this behaves as SetDefaultValueForAll
        /// limited to reference types.
        /// </summary>
        [XHOptionalResult]
        public static T[,] SetNullForAll<T>([XHOptional] T[,] array)
            where T : class
            => SetDefaultValueForAll(array);
        
        /// <summary>
        /// Copies cell by cell using offsets from each array's own lower bounds, so the lengths per
        /// axis must match but the bounds need not. With source bounds 1..2 by 5..6 and destination
        /// bounds 0..1 by 0..1, source[1,5] lands in destination[0,0]. Returns destination.
        /// </summary>
        public static T[,] Copy<T>(T[,] source, T[,] destination)
        {
            XHArgChecking.VerifyNotNulls(source, destination);
            // A length mismatch on either axis throws ArgumentException before any cell is
            // written.
            for (int dim = 0; dim <= 1; dim++)
                if (source.GetLength(dim) != destination.GetLength(dim)) throw new ArgumentException();
            int lengthA = source.GetLength(0);
            int lengthB = source.GetLength(1);
            int offsetA0 = source.GetLowerBound(0), offsetB0 = source.GetLowerBound(1);
            int offsetA1 = destination.GetLowerBound(0), offsetB1 = destination.GetLowerBound(1);
            for (int idxA = 0; idxA < lengthA; idxA++)
            {
                for (int idxB = 0; idxB < lengthB; idxB++)
                    destination[offsetA1 + idxA, offsetB1 + idxB] = source[offsetA0 + idxA, offsetB0 + idxB];
            }
            return destination;
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access before any member of this class is first used.
        /// </summary>
        static XHArray2D()
        {
            LorvoZo_Core.Access();
        }
        #endregion

        #region Internal Implementation
        /// <summary>
        /// Dimension 0 fixes the first index at subarrayIdx and varies the second; any other value
        /// fixes the second index and varies the first. It does no checking of its own; the indices
        /// it gets come from the walk in ForEachEx.
        /// </summary>
        private static T GetValue<T>(T[,] array, int dimension, int subarrayIdx, int elementIdx)
            => dimension == 0 ? array[subarrayIdx, elementIdx] : array[elementIdx, subarrayIdx];

        #region Find
        /// <summary>
        /// Find scans forward and FindLast scans backward. FindLast therefore returns the match
        /// nearest its start index, which is the last index by default.
        /// </summary>
        public static bool Find<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, out T element)
            => Find(array, dimension, subarrayIdx, match, null, null, false, out element);

        public static bool Find<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, out T element)
            => Find(array, dimension, subarrayIdx, match, startIdx, null, false, out element);

        public static bool Find<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, out T element)
            => Find(array, dimension, subarrayIdx, match, startIdx, count, false, out element);

        public static bool FindLast<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, out T element)
            => Find(array, dimension, subarrayIdx, match, null, null, true, out element);

        public static bool FindLast<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, out T element)
            => Find(array, dimension, subarrayIdx, match, startIdx, null, true, out element);

        public static bool FindLast<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, out T element)
            => Find(array, dimension, subarrayIdx, match, startIdx, count, true, out element);

        public static int? FindIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match)
            => FindIndex(array, dimension, subarrayIdx, match, null, null, false);

        public static int? FindIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx)
            => FindIndex(array, dimension, subarrayIdx, match, startIdx, null, false);

        public static int? FindIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
            => FindIndex(array, dimension, subarrayIdx, match, startIdx, count, false);

        public static int? FindLastIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match)
            => FindIndex(array, dimension, subarrayIdx, match, null, null, true);

        public static int? FindLastIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx)
            => FindIndex(array, dimension, subarrayIdx, match, startIdx, null, true);

        public static int? FindLastIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
            => FindIndex(array, dimension, subarrayIdx, match, startIdx, count, true);

        public static T[] FindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match)
            => FindAll(array, dimension, subarrayIdx, match, null, null, false);

        public static T[] FindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx)
            => FindAll(array, dimension, subarrayIdx, match, startIdx, null, false);

        public static T[] FindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
            => FindAll(array, dimension, subarrayIdx, match, startIdx, count, false);

        public static T[] BackwardFindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match)
            => FindAll(array, dimension, subarrayIdx, match, null, null, true);

        public static T[] BackwardFindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx)
            => FindAll(array, dimension, subarrayIdx, match, startIdx, null, true);

        public static T[] BackwardFindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count)
            => FindAll(array, dimension, subarrayIdx, match, startIdx, count, true);

        /// <summary>
        /// On a match the element is read again through GetValue at the found index. On no match,
        /// element is set to default(T) and false is returned, so the return value separates a real
        /// default-valued match from no match.
        /// </summary>
        private static bool Find<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, bool backwardScan, out T element)
        {
            int? index = FindIndex(array, dimension, subarrayIdx, match, startIdx, count, backwardScan);
            if (index.HasValue)
            {
                element = GetValue(array, dimension, subarrayIdx, index.Value);
                return true;
            }
            element = default(T);
            return false;
        }

        /// <summary>
        /// The closure records the first matching index in scan order and returns false to halt
        /// ForEachEx, so later elements are never tested. A null result means nothing in the range
        /// matched.
        /// </summary>
        private static int? FindIndex<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, bool backwardScan)
        {
            int? idx = null;
            ForEachEx(array, dimension, subarrayIdx, (element, index) =>
            {
                if (match(element))
                {
                    idx = index;
                    return false;
                }
                return true;
            }, startIdx, count, backwardScan);
            return idx;
        }

        /// <summary>
        /// Uses the void element callback, so every element in the range is tested. Matches keep
        /// scan order, so BackwardFindAll lists them from the start index downward.
        /// </summary>
        private static T[] FindAll<T>(T[,] array, int dimension, int subarrayIdx, Predicate<T> match, int? startIdx, int? count, bool backwardScan)
        {
            XHArgChecking.VerifyNotNull(match);
            var list = new List<T>();
            ForEachEx(array, dimension, subarrayIdx, element => { if (match(element)) list.Add(element); }, startIdx, count, backwardScan);
            return list.ToArray();
        }
        #endregion

        #region Index Of
        public static int? IndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value)
            => IndexOf(array, dimension, subarrayIdx, value, null, null, false);

        public static int? IndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx)
            => IndexOf(array, dimension, subarrayIdx, value, startIdx, null, false);

        public static int? IndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count)
            => IndexOf(array, dimension, subarrayIdx, value, startIdx, count, false);

        public static int? LastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value)
            => IndexOf(array, dimension, subarrayIdx, value, null, null, true);

        public static int? LastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx)
            => IndexOf(array, dimension, subarrayIdx, value, startIdx, null, true);

        public static int? LastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count)
            => IndexOf(array, dimension, subarrayIdx, value, startIdx, count, true);

        public static int StrictIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value)
            => StrictIndexOf(array, dimension, subarrayIdx, value, null, null, false);

        public static int StrictIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx)
            => StrictIndexOf(array, dimension, subarrayIdx, value, startIdx, null, false);

        public static int StrictIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count)
            => StrictIndexOf(array, dimension, subarrayIdx, value, startIdx, count, false);

        public static int StrictLastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value)
            => StrictIndexOf(array, dimension, subarrayIdx, value, null, null, true);

        public static int StrictLastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx)
            => StrictIndexOf(array, dimension, subarrayIdx, value, startIdx, null, true);

        public static int StrictLastIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count)
            => StrictIndexOf(array, dimension, subarrayIdx, value, startIdx, count, true);

        /// <summary>
        /// Compares with the static object.Equals, which treats two nulls as equal and otherwise
        /// calls the element's Equals. Searching for null therefore finds the first null element.
        /// </summary>
        private static int? IndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count, bool backwardScan)
            => FindIndex(array, dimension, subarrayIdx, element => Equals(element, value), startIdx, count, backwardScan);

        /// <summary>
        /// Throws XHElementNotFoundException when the value is absent, instead of returning null as
        /// IndexOf does.
        /// </summary>
        private static int StrictIndexOf<T>(T[,] array, int dimension, int subarrayIdx, T value, int? startIdx, int? count, bool backwardScan)
        {
            int? idx = IndexOf(array, dimension, subarrayIdx, value, startIdx, count, backwardScan);
            if (idx.HasValue)
                return idx.Value;
            else throw new XHElementNotFoundException();
        }
        #endregion

        #region MIN/MAX
        /// <summary>
        /// When the range has no non-null element, the non-strict value forms return default(T) and
        /// the index forms return null. A default(T) result is indistinguishable from a stored
        /// default value.
        /// </summary>
        public static T Min<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => MinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, null, null);

        public static T Min<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => MinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, null);

        public static T Min<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => MinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, count);

        public static T Max<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => MinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, null, null);

        public static T Max<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => MinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, null);

        public static T Max<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => MinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, count);

        public static int? IndexOfMin<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => IndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, null, null);

        public static int? IndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => IndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, null);

        public static int? IndexOfMin<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => IndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Min, startIdx, count);

        public static int? IndexOfMax<T>(T[,] array, int dimension, int subarrayIdx)
            where T : IComparable
            => IndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, null, null);

        public static int? IndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx)
            where T : IComparable
            => IndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, null);

        public static int? IndexOfMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count)
            where T : IComparable
            => IndexOfMinOrMax(array, dimension, subarrayIdx, XHMinOrMax.Max, startIdx, count);

        /// <summary>
        /// This overload passes null for startIdx. The next overload then passes null for count to
        /// the full version.
        /// </summary>
        public static bool GetMinAndMax<T>(T[,] array, int dimension, int subarrayIdx, out T min, out T max)
            where T : IComparable
            => GetMinAndMax(array, dimension, subarrayIdx, null, out min, out max);

        public static bool GetMinAndMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, out T min, out T max)
            where T : IComparable
            => GetMinAndMax(array, dimension, subarrayIdx, startIdx, null, out min, out max);

        /// <summary>
        /// Finds both extremes in a single forward pass. Null elements are skipped, and the first
        /// non-null element sets both minimum and maximum. Returns whether any non-null element was
        /// found; if none was, min and max are default(T).
        /// </summary>
        public static bool GetMinAndMax<T>(T[,] array, int dimension, int subarrayIdx, int? startIdx, int? count, out T min, out T max)
            where T : IComparable
        {
            // Local variables hold the running results because out parameters cannot be captured
            // by the lambda. They are copied to min and max after the walk.
            bool found = false; T minimum = default(T), maximum = default(T);
            ForEachEx(array, dimension, subarrayIdx, (element, idx) =>
            {
                if (element is not null)
                {
                    // Only strictly smaller or larger elements replace the current extreme, so
                    // when values are equal the earliest one is kept.
                    if (!found || element.CompareTo(minimum) < 0) minimum = element;
                    if (!found || element.CompareTo(maximum) > 0) maximum = element;
                    found = true;
                }
                return true;
            }, startIdx, count, false);
            min = minimum; max = maximum;
            return found;
        }

        /// <summary>
        /// Discards the index and returns only the value, which is default(T) when no candidate was
        /// found.
        /// </summary>
        private static T MinOrMax<T>(T[,] array, int dimension, int subarrayIdx, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
            => GetMinOrMax(array, dimension, subarrayIdx, minmax, startIdx, count, out _);

        /// <summary>
        /// Keeps only the index, which is null when the range holds no non-null element.
        /// </summary>
        private static int? IndexOfMinOrMax<T>(T[,] array, int dimension, int subarrayIdx, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
        {
            GetMinOrMax(array, dimension, subarrayIdx, minmax, startIdx, count, out var retIdx);
            return retIdx;
        }

        /// <summary>
        /// Always scans forward, whatever the caller. Ties keep the first index, because only a
        /// strictly smaller or larger element replaces the candidate: in 3, 1, 1 the minimum's
        /// index is that of the first 1. For value types the null test never skips anything.
        /// </summary>
        private static T GetMinOrMax<T>(T[,] array, int dimension, int subarrayIdx, XHMinOrMax minmax, int? startIdx, int? count, out int? index)
            where T : IComparable
        {
            int? resultIdx = null; T resultValue = default;
            ForEachEx(array, dimension, subarrayIdx, (element, idx) =>
            {
                if (element is not null)
                {
                    // resultIdx, not resultValue, marks whether a candidate exists, because
                    // default(T) may be a real element.
                    if (!resultIdx.HasValue || minmax == XHMinOrMax.Min && element.CompareTo(resultValue) < 0 || minmax == XHMinOrMax.Max && element.CompareTo(resultValue) > 0)
                    {
                        resultIdx = idx;
                        resultValue = element;
                    }
                }
                return true;
            }, startIdx, count, false);
            // index is assigned only after the walk, because out parameters cannot be captured by
            // the lambda that updates resultIdx.
            index = resultIdx;
            return resultValue;
        }
        #endregion
        #endregion
    }
}
