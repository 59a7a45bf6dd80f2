/*
 * Static helpers for one-dimensional arrays: index enumeration, deep copies of jagged arrays,
 * searching, slicing, inserting and deleting, min and max, filling, and index conversion. Most
 * searches, slices, aggregates and ForEach overloads funnel into one ForEachEx overload taking an
 * XHContinueEnumerationWithIndexCallback. That overload validates the start index and count, then
 * walks the range forward or backward, stopping when the callback returns false. The public
 * overloads only supply null for an omitted start or count and a direction flag: a null start
 * means the first index (the last one when scanning backward), and a null count means up to the
 * end in the scan direction. Indices are taken and returned in the array's own index space, offset
 * by GetLowerBound(0). Length-changing operations return a new array unless nothing would change,
 * the ref overloads swap the caller's reference, and the fill methods write in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorvoZo
{
    public static class XHArray
    {
        /// <summary>
        /// Ascending order, from the lower bound up to the upper bound.
        /// </summary>
        public static IEnumerable<int> IndexEnumeration<T>(T[] array)
        {
            return
                IndexEnumeration(array, false);
        }

        /// <summary>
        /// Yields indices lazily from GetLowerBound(0) to GetUpperBound(0), or in reverse when
        /// backward is true; for an empty array neither loop yields anything. Because this is an
        /// iterator method, the VerifyNotNull check and the bound reads run on the first MoveNext,
        /// not at the moment the method is called.
        /// </summary>
        public static IEnumerable<int> IndexEnumeration<T>(T[] array, bool backward)
        {
            XHArgChecking.VerifyNotNull(array);
            if (!backward)
            {
                for (int idx = array.GetLowerBound(0); idx <= array.GetUpperBound(0); idx++)
                    yield return idx;
            }
            else
            {
                // The lower bound is read again on every test; for a three-element array starting
                // at 0 this yields 2, 1, 0.
                for (int idx = array.GetUpperBound(0); idx >= array.GetLowerBound(0); idx--)
                    yield return idx;
            }
        }

        /// <summary>
        /// Gives the same sequence as IndexEnumeration(array, true): the upper bound down to the
        /// lower bound.
        /// </summary>
        public static IEnumerable<int> DescendingIndexEnumeration<T>(T[] array)
        {
            return
                IndexEnumeration(array, true);
        }
        /// <summary>
        /// Returns the row length shared by every row once
        /// XHArrayArgChecking.VerifyUniformLengthJuggedArray has checked the array. An empty outer
        /// array gives 0 because there is no first row to read. Example: {{1,2,3},{4,5,6}} gives 3.
        /// </summary>
        public static int GetJuggedArrayUniformLength<T>(T[][] array)
        {
            XHArrayArgChecking.VerifyUniformLengthJuggedArray(array);

            return
                array.Length == 0 ? 0 : array[0].Length;
        }
        /// <summary>
        /// Copies a two-level jagged array: the outer array is cloned first, then each slot of the
        /// clone is replaced by a clone of its row, so the result shares no arrays with the input.
        /// Null rows stay null through DuplicateOrNull. Clone copies elements shallowly, so
        /// reference-type elements are still shared. The parameter is reused to hold the clone, and
        /// the loop writes only into that clone, never into the caller's array.
        /// </summary>
        public static T[][] DuplicateJuggedArray<T>(T[][] array)
        {
            array =
                Duplicate(array);

            // Indices come from the clone, which has the same bounds as the input.
            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateOrNull(array[idx]);

            return
                array;
        }
        /// <summary>
        /// The deeper overloads all follow one pattern: clone this level, then hand each element to
        /// the DuplicateJuggedArrayOrNull overload one level shallower. That recursion ends in the
        /// two-level overload, which clones the rows. Example: for T[][][] the outer array is
        /// cloned, each T[][] element goes through the T[][] overload, and each of its rows is
        /// cloned there.
        /// </summary>
        [CLSCompliant(false)]
        public static T[][][] DuplicateJuggedArray<T>(T[][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        [CLSCompliant(false)]
        public static T[][][][] DuplicateJuggedArray<T>(T[][][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        [CLSCompliant(false)]
        public static T[][][][][] DuplicateJuggedArray<T>(T[][][][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        [CLSCompliant(false)]
        public static T[][][][][][] DuplicateJuggedArray<T>(T[][][][][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        [CLSCompliant(false)]
        public static T[][][][][][][] DuplicateJuggedArray<T>(T[][][][][][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        [CLSCompliant(false)]
        public static T[][][][][][][][] DuplicateJuggedArray<T>(T[][][][][][][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        [CLSCompliant(false)]
        public static T[][][][][][][][][] DuplicateJuggedArray<T>(T[][][][][][][][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        /// <summary>
        /// The deepest overload here; its elements pass through the overload one level shallower,
        /// so every level down to the rows is copied.
        /// </summary>
        [CLSCompliant(false)]
        public static T[][][][][][][][][][] DuplicateJuggedArray<T>(T[][][][][][][][][][] array)
        {
            array =
                Duplicate(array);

            foreach (int idx in IndexEnumeration(array))
                array[idx] =
                    DuplicateJuggedArrayOrNull(array[idx]);

            return
                array;
        }
        /// <summary>
        /// Null-tolerant front for the two-level copy: a null input gives null instead of reaching
        /// Duplicate. The deeper overloads call these from their loops, so null elements at any
        /// level are kept as null in the copy.
        /// </summary>
        [XHOptionalResult]
        public static T[][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][][][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][][][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][][][][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][][][][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][][][][][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][][][][][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][][][][][][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][][][][][][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        [XHOptionalResult]
        [CLSCompliant(false)]
        public static T[][][][][][][][][][] DuplicateJuggedArrayOrNull<T>([XHOptional] T[][][][][][][][][][] array)
        {
            return
                array == null ?
                    null :
                    DuplicateJuggedArray(array);
        }
        /// <summary>
        /// Exists reports whether FindIndex locates any match in the selected range; match is
        /// called only until the first hit.
        /// </summary>
        public static bool Exists<T>(T[] array, Predicate<T> match)
        {
            return
                Exists(array, match, null, null, false);
        }

        public static bool Exists<T>(T[] array, Predicate<T> match, int? startIdx)
        {
            return
                Exists(array, match, startIdx, null, false);
        }

        public static bool Exists<T>(T[] array, Predicate<T> match, int? startIdx, int? count)
        {
            return
                Exists(array, match, startIdx, count, false);
        }

        /// <summary>
        /// The backward forms select their range from startIdx downward, so the same start and
        /// count cover different elements than in a forward call.
        /// </summary>
        public static bool BackwardExists<T>(T[] array, Predicate<T> match, int? startIdx)
        {
            return
                Exists(array, match, startIdx, null, true);
        }

        public static bool BackwardExists<T>(T[] array, Predicate<T> match, int? startIdx, int? count)
        {
            return
                Exists(array, match, startIdx, count, true);
        }

        /// <summary>
        /// Tests for a non-null index, so an element equal to default(T) still counts as found when
        /// match accepts it.
        /// </summary>
        private static bool Exists<T>(T[] array, Predicate<T> match, int? startIdx, int? count, bool backwardScan)
        {
            return
                FindIndex(array, match, startIdx, count, backwardScan) != null;
        }

        /// <summary>
        /// Returns a new array holding a slice; forward slices keep the array's order.
        /// </summary>
        public static T[] Extract<T>(T[] array, int? startIdx)
        {
            return
                Extract(array, startIdx, null, false);
        }

        public static T[] Extract<T>(T[] array, int? startIdx, int? count)
        {
            return
                Extract(array, startIdx, count, false);
        }

        /// <summary>
        /// A backward slice comes out reversed: BackwardExtract on {a,b,c} gives {c,b,a}.
        /// </summary>
        public static T[] BackwardExtract<T>(T[] array)
        {
            return
                Extract(array, null, null, true);
        }

        public static T[] BackwardExtract<T>(T[] array, int? startIdx)
        {
            return
                Extract(array, startIdx, null, true);
        }

        public static T[] BackwardExtract<T>(T[] array, int? startIdx, int? count)
        {
            return
                Extract(array, startIdx, count, true);
        }

        /// <summary>
        /// Copies the elements ForEachEx visits into a new array, in visit order.
        /// </summary>
        private static T[] Extract<T>(T[] array, int? startIdx, int? count, bool backwardScan)
        {
            XHArgChecking.VerifyNotNull(array);
            checked
            {
                int lBnd = array.GetLowerBound(0), uBnd = array.GetUpperBound(0);
                // cnt mirrors the number of elements ForEachEx will visit, so result is sized
                // exactly. By default a backward scan runs from fromIdx down to the lower bound,
                // and a forward scan from fromIdx up to the upper bound. Example: {a,b,c,d} with
                // startIdx 1 gives cnt 3 and {b,c,d}; backward with startIdx 2 gives cnt 3 and
                // {c,b,a}.
                int fromIdx = startIdx ?? (backwardScan ? uBnd : lBnd), cnt = count ?? (backwardScan ? fromIdx - lBnd + 1 : uBnd - fromIdx + 1);
                // result is allocated on the first visit. By then ForEachEx has already validated
                // startIdx and count, so cnt is never used to allocate from rejected arguments.
                T[] result = null;
                int idx = 0;

                // The original startIdx and count are passed on rather than fromIdx and cnt, so
                // ForEachEx applies the same defaults itself.
                ForEachEx(
                    array,
                    delegate(T element, int index)
                    {
                        if (result == null)
                            result = new T[cnt];

                        // idx counts visits from 0 upward, whatever the scan direction.
                        result[idx++] = array[index];

                        return true;
                    },
                    startIdx,
                    count,
                    backwardScan);

                // When nothing is visited, for example on an empty array, result is still null and
                // a fresh zero-length array is returned.
                return
                    result ?? new T[0];
            }
        }
        /// <summary>
        /// Find returns the first match in scan order. The out value is default(T) when nothing
        /// matches, so the bool result is the only way to tell a miss from a matching default
        /// value.
        /// </summary>
        public static bool Find<T>(T[] array, Predicate<T> match, out T element)
        {
            return
                Find(array, match, null, null, false, out element);
        }

        public static bool Find<T>(T[] array, Predicate<T> match, int? startIdx, out T element)
        {
            return
                Find(array, match, startIdx, null, false, out element);
        }

        public static bool Find<T>(T[] array, Predicate<T> match, int? startIdx, int? count, out T element)
        {
            return
                Find(array, match, startIdx, count, false, out element);
        }

        /// <summary>
        /// FindLast scans backward, so the first hit it meets is the match with the highest index
        /// in the range.
        /// </summary>
        public static bool FindLast<T>(T[] array, Predicate<T> match, out T element)
        {
            return
                Find(array, match, null, null, true, out element);
        }

        public static bool FindLast<T>(T[] array, Predicate<T> match, int? startIdx, out T element)
        {
            return
                Find(array, match, startIdx, null, true, out element);
        }

        public static bool FindLast<T>(T[] array, Predicate<T> match, int? startIdx, int? count, out T element)
        {
            return
                Find(array, match, startIdx, count, true, out element);
        }
        /// <summary>
        /// These return the matching index in the array's own index space, or null when no element
        /// in the range matches.
        /// </summary>
        public static int? FindIndex<T>(T[] array, Predicate<T> match)
        {
            return
                FindIndex(array, match, null, null, false);
        }

        public static int? FindIndex<T>(T[] array, Predicate<T> match, int? startIdx)
        {
            return
                FindIndex(array, match, startIdx, null, false);
        }

        public static int? FindIndex<T>(T[] array, Predicate<T> match, int? startIdx, int? count)
        {
            return
                FindIndex(array, match, startIdx, count, false);
        }

        public static int? FindLastIndex<T>(T[] array, Predicate<T> match)
        {
            return
                FindIndex(array, match, null, null, true);
        }

        public static int? FindLastIndex<T>(T[] array, Predicate<T> match, int? startIdx)
        {
            return
                FindIndex(array, match, startIdx, null, true);
        }

        public static int? FindLastIndex<T>(T[] array, Predicate<T> match, int? startIdx, int? count)
        {
            return
                FindIndex(array, match, startIdx, count, true);
        }
        /// <summary>
        /// Collects every match in the range into a new array; the Backward variants return the
        /// matches in descending index order.
        /// </summary>
        public static T[] FindAll<T>(T[] array, Predicate<T> match)
        {
            return
                FindAll(array, match, null, null, false);
        }

        public static T[] FindAll<T>(T[] array, Predicate<T> match, int? startIdx)
        {
            return
                FindAll(array, match, startIdx, null, false);
        }

        public static T[] FindAll<T>(T[] array, Predicate<T> match, int? startIdx, int? count)
        {
            return
                FindAll(array, match, startIdx, count, false);
        }

        public static T[] BackwardFindAll<T>(T[] array, Predicate<T> match)
        {
            return
                FindAll(array, match, null, null, true);
        }

        public static T[] BackwardFindAll<T>(T[] array, Predicate<T> match, int? startIdx)
        {
            return
                FindAll(array, match, startIdx, null, true);
        }

        public static T[] BackwardFindAll<T>(T[] array, Predicate<T> match, int? startIdx, int? count)
        {
            return
                FindAll(array, match, startIdx, count, true);
        }

        /// <summary>
        /// Looks up the index once and reads the element through it, so match runs only up to the
        /// first hit.
        /// </summary>
        private static bool Find<T>(T[] array, Predicate<T> match, int? startIdx, int? count, bool backwardScan, out T element)
        {
            int? idx;

            if ((idx = FindIndex(array, match, startIdx, count, backwardScan)).HasValue)
            {
                element = array[idx.Value];
                return true;
            }
            else
            {
                element = default(T);
                return false;
            }
        }

        /// <summary>
        /// Stops the walk at the first element match accepts, by returning false from the callback.
        /// With backwardScan, that first hit is the highest matching index in the range. Example:
        /// {1,4,6,4} with an even test gives 1 forward and 3 backward.
        /// </summary>
        private static int? FindIndex<T>(T[] array, Predicate<T> match, int? startIdx, int? count, bool backwardScan)
        {
            // Stays null when the range is empty or nothing matches.
            int? idx = null;

            ForEachEx(
                array,
                delegate(T element, int index)
                {
                    if (match(element))
                    {
                        idx = index;
                        return false;
                    }
                    else
                        return true;
                },
                startIdx,
                count,
                backwardScan);

            return idx;
        }

        /// <summary>
        /// The callback never stops the walk, so every element in the range is tested and the
        /// matches keep visit order.
        /// </summary>
        private static T[] FindAll<T>(T[] array, Predicate<T> match, int? startIdx, int? count, bool backwardScan)
        {
            XHArgChecking.VerifyNotNull(match);
            List<T> result = new List<T>();

            ForEachEx(
                array,
                delegate(T element)
                {
                    if (match(element))
                        result.Add(element);
                },
                startIdx,
                count,
                backwardScan);

            return result.ToArray();
        }
        /// <summary>
        /// IndexOf finds the first element equal to value, and LastIndexOf the last one, in the
        /// range; both return null when no element is equal.
        /// </summary>
        public static int? IndexOf<T>(T[] array, T value)
        {
            return
                IndexOf(array, value, null, null, false);
        }

        public static int? IndexOf<T>(T[] array, T value, int? startIdx)
        {
            return
                IndexOf(array, value, startIdx, null, false);
        }

        public static int? IndexOf<T>(T[] array, T value, int? startIdx, int? count)
        {
            return
                IndexOf(array, value, startIdx, count, false);
        }

        public static int? LastIndexOf<T>(T[] array, T value)
        {
            return
                IndexOf(array, value, null, null, true);
        }

        public static int? LastIndexOf<T>(T[] array, T value, int? startIdx)
        {
            return
                IndexOf(array, value, startIdx, null, true);
        }

        public static int? LastIndexOf<T>(T[] array, T value, int? startIdx, int? count)
        {
            return
                IndexOf(array, value, startIdx, count, true);
        }
        /// <summary>
        /// These run the same searches as IndexOf and LastIndexOf, but a missing value throws
        /// XHElementNotFoundException instead of returning null, so the result is a plain int.
        /// </summary>
        public static int StrictIndexOf<T>(T[] array, T value)
        {
            return
                StrictIndexOf(array, value, null, null, false);
        }

        public static int StrictIndexOf<T>(T[] array, T value, int? startIdx)
        {
            return
                StrictIndexOf(array, value, startIdx, null, false);
        }

        public static int StrictIndexOf<T>(T[] array, T value, int? startIdx, int? count)
        {
            return
                StrictIndexOf(array, value, startIdx, count, false);
        }

        public static int StrictLastIndexOf<T>(T[] array, T value)
        {
            return
                StrictIndexOf(array, value, null, null, true);
        }

        public static int StrictLastIndexOf<T>(T[] array, T value, int? startIdx)
        {
            return
                StrictIndexOf(array, value, startIdx, null, true);
        }

        public static int StrictLastIndexOf<T>(T[] array, T value, int? startIdx, int? count)
        {
            return
                StrictIndexOf(array, value, startIdx, count, true);
        }

        /// <summary>
        /// Equality goes through object.Equals(element, value). Two nulls count as equal, a null on
        /// one side only does not, and otherwise element's Equals override decides. Value-type
        /// operands are boxed on each comparison.
        /// </summary>
        private static int? IndexOf<T>(T[] array, T value, int? startIdx, int? count, bool backwardScan)
        {
            return
                FindIndex(
                    array,
                    element => object.Equals(element, value),
                    startIdx,
                    count,
                    backwardScan);
        }

        private static int StrictIndexOf<T>(T[] array, T value, int? startIdx, int? count, bool backwardScan)
        {
            int? result =
                IndexOf(array, value, startIdx, count, backwardScan);

            if (result != null)
                return result.Value;
            else
                throw new XHElementNotFoundException();
        }
        /// <summary>
        /// Joins the arrays in argument order into one new array, in two passes. The first pass
        /// sums the lengths so the result is allocated once; the second copies each array at its
        /// running offset. Example: {1,2}, {3} and {} give a total of 3, offsets 0, 2 and 3, and
        /// the result {1,2,3}.
        /// </summary>
        public static T[] Concatenate<T>(params T[][] arrays)
        {
            XHArgChecking.VerifyNotNulls(arrays);
            checked
            {
                int count = 0;

                foreach (T[] t in arrays)
                    count +=
                        unchecked(t.Length);

                T[] result = new T[count];
                int offset = 0;

                foreach (T[] t in arrays)
                {
                    int count_i = t.Length;
                    // Copying starts at the result's lower bound plus the running offset.
                    t.CopyTo(result, result.GetLowerBound(0) + offset);
                    offset += count_i;
                }

                return
                    result;
            }
        }

        /// <summary>
        /// Always builds a new array, even when values is empty.
        /// </summary>
        public static T[] Append<T>(T[] array, params T[] values)
        {
            return
                Concatenate(array, values);
        }

        /// <summary>
        /// Replaces the caller's reference only when there is something to add, so with no values
        /// the caller keeps the very same array instance.
        /// </summary>
        public static void Append<T>(ref T[] array, params T[] values)
        {
            XHArgChecking.VerifyNotNull(array);
            XHArgChecking.VerifyNotNull(values);

            if (values.Length > 0)
                array =
                    Append(array, values);
        }
        /// <summary>
        /// Returns a new array with values placed before index and the rest shifted up; index may
        /// also be one past the upper bound, which appends. Example: {a,b,c} with index 1 and
        /// values x, y gives relativeIdx 1 and a result of length 5. a is copied first, x and y
        /// land at 1 and 2, then b and c at 3 and 4: {a,x,y,b,c}.
        /// </summary>
        public static T[] Insert<T>(T[] array, int index, params T[] values)
        {
            XHArgChecking.VerifyNotNull(array);
            
            // One past the end is not a valid element index but is a valid insertion point, so it
            // bypasses VerifyIndex.
            if (index != array.GetUpperBound(0) + 1)
                XHArrayArgChecking.VerifyIndex(array, index);

            XHArgChecking.VerifyNotNull(values);
            checked
            {
                int count = array.Length, count_v = values.Length;
                int actualCount = count + count_v, offset = array.GetLowerBound(0), relativeIdx = index - offset;
                T[] result = new T[actualCount];

                // Copies the relativeIdx elements that come before the insertion point.
                Array.Copy(array, result, relativeIdx);

                values.CopyTo(
                    result,
                    offset + relativeIdx);

                // count_r is the number of elements from index onward. It is 0 when inserting at
                // the end, and then the tail copy is skipped.
                int count_r = count - relativeIdx;

                if (count_r > 0)
                {
                    Array.Copy(
                        array,
                        offset + relativeIdx,
                        result,
                        relativeIdx + count_v,
                        count - relativeIdx);
                }

                return
                    result;
            }
        }

        /// <summary>
        /// Replaces the caller's reference with the new array in every case, even when values is
        /// empty.
        /// </summary>
        public static void Insert<T>(ref T[] array, int index, params T[] values)
        {
            array =
                Insert(array, index, values);
        }

        /// <summary>
        /// Puts value at the first position of a new array that is one longer than array.
        /// </summary>
        public static T[] Prefix<T>(T[] array, T value)
        {
            return
                Concatenate(new T[] { value }, array);
        }

        public static void Prefix<T>(ref T[] array, T value)
        {
            array =
                Prefix(array, value);
        }
        /// <summary>
        /// Removes one element by building a new, shorter array.
        /// </summary>
        public static T[] Delete<T>(T[] array, int index)
        {
            return
                Delete(array, index, 1);
        }

        /// <summary>
        /// Returns a new array without the count elements starting at fromIdx. Example: {a,b,c,d,e}
        /// with fromIdx 1 and count 2 gives count_n 3. a is copied first, then count_r 2 elements
        /// from index 3, giving {a,d,e}.
        /// </summary>
        public static T[] Delete<T>(T[] array, int fromIdx, int count)
        {
            XHArgChecking.VerifyNotNull(array);
            XHArrayArgChecking.VerifyIndex(array, fromIdx);
            checked
            {
                // A count of zero returns the input itself rather than a copy, so callers cannot
                // rely on getting a distinct instance. For a positive count, the last removed
                // index, fromIdx + count - 1, must also pass VerifyIndex.
                if (count < 0)
                    throw new ArgumentOutOfRangeException();
                else if (count == 0)
                    return array;
                else
                    XHArrayArgChecking.VerifyIndex(array, fromIdx + count - 1);

                int lBnd = array.GetLowerBound(0), relativeFromIdx = fromIdx - lBnd, count_o = array.Length, count_n = count_o - count;
                T[] result = new T[count_n];

                Array.Copy(
                    array,
                    result,
                    relativeFromIdx);

                // count_r is how many elements follow the removed range; when the range reaches
                // the end it is 0 and nothing more is copied.
                int count_r = count_o - relativeFromIdx - count;

                if (count_r > 0)
                {
                    Array.Copy(
                        array,
                        lBnd + relativeFromIdx + count,
                        result,
                        relativeFromIdx,
                        count_r);
                }

                return
                    result;
            }
        }

        /// <summary>
        /// The ref forms replace the caller's reference with Delete's result; with a count of 0
        /// that result is the same array.
        /// </summary>
        public static void Delete<T>(ref T[] array, int index)
        {
            array =
                Delete(array, index);
        }

        public static void Delete<T>(ref T[] array, int fromIdx, int count)
        {
            array =
                Delete(array, fromIdx, count);
        }

        /// <summary>
        /// Drops everything from fromIdx through the upper bound by passing Delete the count uBnd -
        /// fromIdx + 1. For any fromIdx within the bounds, that count is at least 1. Example:
        /// {a,b,c,d} with fromIdx 2 deletes 2 elements and leaves {a,b}.
        /// </summary>
        public static T[] Truncate<T>(T[] array, int fromIdx)
        {
            XHArgChecking.VerifyNotNull(array);
            XHArrayArgChecking.VerifyIndex(array, fromIdx);

            return
                Delete(array, fromIdx, array.GetUpperBound(0) - fromIdx + 1);
        }

        public static void Truncate<T>(ref T[] array, int fromIdx)
        {
            array =
                Truncate(array, fromIdx);
        }
        /// <summary>
        /// StrictMin and StrictMax return the smallest or largest non-null element of the range.
        /// When the range has no such element they throw XHEmptySetException, where Min and Max
        /// would return default(T).
        /// </summary>
        public static T StrictMin<T>(T[] array)
            where T : IComparable
        {
            return
                StrictMinOrMax(array, XHMinOrMax.Min, null, null);
        }

        public static T StrictMin<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                StrictMinOrMax(array, XHMinOrMax.Min, startIdx, null);
        }

        public static T StrictMin<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                StrictMinOrMax(array, XHMinOrMax.Min, startIdx, count);
        }

        public static T StrictMax<T>(T[] array)
            where T : IComparable
        {
            return
                StrictMinOrMax(array, XHMinOrMax.Max, null, null);
        }

        public static T StrictMax<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                StrictMinOrMax(array, XHMinOrMax.Max, startIdx, null);
        }

        public static T StrictMax<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                StrictMinOrMax(array, XHMinOrMax.Max, startIdx, count);
        }

        /// <summary>
        /// The index variants return int?, but the value is never null here, because a missing
        /// index throws before the method returns.
        /// </summary>
        public static int? StrictIndexOfMin<T>(T[] array)
            where T : IComparable
        {
            return
                StrictIndexOfMinOrMax(array, XHMinOrMax.Min, null, null);
        }

        public static int? StrictIndexOfMin<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                StrictIndexOfMinOrMax(array, XHMinOrMax.Min, startIdx, null);
        }

        public static int? StrictIndexOfMin<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                StrictIndexOfMinOrMax(array, XHMinOrMax.Min, startIdx, count);
        }

        public static int? StrictIndexOfMax<T>(T[] array)
            where T : IComparable
        {
            return
                StrictIndexOfMinOrMax(array, XHMinOrMax.Max, null, null);
        }

        public static int? StrictIndexOfMax<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                StrictIndexOfMinOrMax(array, XHMinOrMax.Max, startIdx, null);
        }

        public static int? StrictIndexOfMax<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                StrictIndexOfMinOrMax(array, XHMinOrMax.Max, startIdx, count);
        }

        /// <summary>
        /// Emptiness is decided by the index out parameter, not by the value, since a real minimum
        /// can equal default(T), such as 0 for int.
        /// </summary>
        private static T StrictMinOrMax<T>(T[] array, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
        {
            int? idx;

            T result =
                GetMinOrMax(array, minmax, startIdx, count, out idx);

            if (idx == null)
                throw new XHEmptySetException();

            return
                result;
        }

        /// <summary>
        /// Keeps only the index; the null check matches the one in StrictMinOrMax.
        /// </summary>
        private static int? StrictIndexOfMinOrMax<T>(T[] array, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
        {
            int? idx;

            GetMinOrMax(array, minmax, startIdx, count, out idx);

            if (idx == null)
                throw new XHEmptySetException();

            return
                idx;
        }
        /// <summary>
        /// The ForEach and BackwardForEach overloads differ only in their callback type and in
        /// whether they pass on a start and count; each one reaches ForEachEx.
        /// </summary>
        public static void ForEach<T>(T[] array, XHEnumerationCallback<T> procedure)
        {
            ForEachEx(
                array,
                procedure,
                null,
                null,
                false);
        }

        public static void ForEach<T>(T[] array, XHEnumerationCallback<T> procedure, int? startIdx)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                null,
                false);
        }

        public static void ForEach<T>(T[] array, XHEnumerationCallback<T> procedure, int? startIdx, int? count)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                count,
                false);
        }

        public static void BackwardForEach<T>(T[] array, XHEnumerationCallback<T> procedure)
        {
            ForEachEx(
                array,
                procedure,
                null,
                null,
                true);
        }

        public static void BackwardForEach<T>(T[] array, XHEnumerationCallback<T> procedure, int? startIdx)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                null,
                true);
        }

        public static void BackwardForEach<T>(T[] array, XHEnumerationCallback<T> procedure, int? startIdx, int? count)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                count,
                true);
        }

        /// <summary>
        /// With a continue callback, the result tells whether the walk reached the end of the range
        /// (true) or was stopped by the callback returning false.
        /// </summary>
        public static bool ForEach<T>(T[] array, XHContinueEnumerationCallback<T> procedure)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    null,
                    null,
                    false);
        }

        public static bool ForEach<T>(T[] array, XHContinueEnumerationCallback<T> procedure, int? startIdx)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    null,
                    false);
        }

        public static bool ForEach<T>(T[] array, XHContinueEnumerationCallback<T> procedure, int? startIdx, int? count)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    count,
                    false);
        }

        public static bool BackwardForEach<T>(T[] array, XHContinueEnumerationCallback<T> procedure)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    null,
                    null,
                    true);
        }

        public static bool BackwardForEach<T>(T[] array, XHContinueEnumerationCallback<T> procedure, int? startIdx)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    null,
                    true);
        }

        public static bool BackwardForEach<T>(T[] array, XHContinueEnumerationCallback<T> procedure, int? startIdx, int? count)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    count,
                    true);
        }
        /// <summary>
        /// Index callbacks receive each element together with its index in the array's own index
        /// space.
        /// </summary>
        public static void ForEach<T>(T[] array, XHEnumerationWithIndexCallback<T> procedure)
        {
            ForEachEx(
                array,
                procedure,
                null,
                null,
                false);
        }

        public static void ForEach<T>(T[] array, XHEnumerationWithIndexCallback<T> procedure, int? startIdx)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                null,
                false);
        }

        public static void ForEach<T>(T[] array, XHEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                count,
                false);
        }

        public static void BackwardForEach<T>(T[] array, XHEnumerationWithIndexCallback<T> procedure)
        {
            ForEachEx(
                array,
                procedure,
                null,
                null,
                true);
        }

        public static void BackwardForEach<T>(T[] array, XHEnumerationWithIndexCallback<T> procedure, int? startIdx)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                null,
                true);
        }

        public static void BackwardForEach<T>(T[] array, XHEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
        {
            ForEachEx(
                array,
                procedure,
                startIdx,
                count,
                true);
        }

        public static bool ForEach<T>(T[] array, XHContinueEnumerationWithIndexCallback<T> procedure)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    null,
                    null,
                    false);
        }

        public static bool ForEach<T>(T[] array, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    null,
                    false);
        }

        public static bool ForEach<T>(T[] array, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    count,
                    false);
        }

        public static bool BackwardForEach<T>(T[] array, XHContinueEnumerationWithIndexCallback<T> procedure)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    null,
                    null,
                    true);
        }

        public static bool BackwardForEach<T>(T[] array, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    null,
                    true);
        }

        public static bool BackwardForEach<T>(T[] array, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count)
        {
            return
                ForEachEx(
                    array,
                    procedure,
                    startIdx,
                    count,
                    true);
        }
        /// <summary>
        /// The anonymous method returns nothing, so this call binds to the void index-callback
        /// overload. That overload then wraps it again to always continue, so every element in the
        /// range is visited.
        /// </summary>
        public static void ForEachEx<T>(T[] array, XHEnumerationCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
        {
            ForEachEx(
                array,
                delegate(T element, int idx)
                {
                    procedure(element);
                },
                startIdx,
                count,
                backwardScan);
        }

        /// <summary>
        /// Passes the callback's continue flag through unchanged and drops the index.
        /// </summary>
        public static bool ForEachEx<T>(T[] array, XHContinueEnumerationCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
        {
            return
                ForEachEx(
                    array,
                    delegate(T element, int idx)
                    {
                        return procedure(element);
                    },
                    startIdx,
                    count,
                    backwardScan);
        }

        /// <summary>
        /// Wraps a void callback in one that always returns true, so the walk covers the whole
        /// range.
        /// </summary>
        public static void ForEachEx<T>(T[] array, XHEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
        {
            ForEachEx(
                array,
                delegate(T element, int idx)
                {
                    procedure(element, idx);
                    return true;
                },
                startIdx,
                count,
                backwardScan);
        }

        /// <summary>
        /// Core walk behind the search, slice, min/max and ForEach helpers. It validates its
        /// arguments and picks the start: startIdx if given, else the upper bound when backward or
        /// the lower bound when forward. It then calls procedure for each index until the range
        /// ends or procedure returns false. It returns false only when procedure stopped it, even
        /// if that happened on the last element, and true otherwise, including for an empty range.
        /// </summary>
        public static bool ForEachEx<T>(T[] array, XHContinueEnumerationWithIndexCallback<T> procedure, int? startIdx, int? count, bool backwardScan)
        {
            XHArgChecking.VerifyNotNulls(array, procedure);
            checked
            {
                // An omitted startIdx skips VerifyIndex, so an empty array with no start visits
                // nothing: forward starts at 0 and fails idx <= -1, and backward starts at -1 and
                // fails idx >= 0.
                if (startIdx != null)
                    XHArrayArgChecking.VerifyIndex(array, startIdx.Value);

                int lBnd = array.GetLowerBound(0), uBnd = array.GetUpperBound(0), fromIdx = startIdx ?? (backwardScan ? uBnd : lBnd);

                // A negative count, or a range whose far end XHOps.IsBetween rejects against lBnd
                // and uBnd, throws ArgumentOutOfRangeException before any callback runs. The far
                // end is fromIdx + count - 1 forward and fromIdx - count + 1 backward. Example:
                // start 3 and count 2 give a far end of 4 forward and 2 backward. In the checked
                // block, extreme values throw OverflowException instead of wrapping.
                if
                (
                    count != null
                        &&
                    (
                        count < 0
                            ||
                        !XHOps.IsBetween((backwardScan ? fromIdx - count.Value + 1 : fromIdx + count.Value - 1), lBnd, uBnd)
                    )
                )
                    throw new ArgumentOutOfRangeException();

                if (!backwardScan)
                {
                    // Visits indices upward from fromIdx while fewer than count elements have been
                    // seen; idx <= uBnd is the only limit when count is null.
                    for (int idx = fromIdx; idx <= uBnd && (count == null || idx - fromIdx < count); idx++)
                        if (!procedure(array[idx], idx))
                            return false;
                }

                // Only one of the two blocks runs, because backwardScan does not change. The
                // backward loop mirrors the forward one, counting visits as fromIdx - idx.
                if (backwardScan)
                {
                    for (int idx = fromIdx; idx >= lBnd && (count == null || fromIdx - idx < count); idx--)
                        if (!procedure(array[idx], idx))
                            return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Min and Max return the smallest or largest non-null element, or default(T) when the
        /// range has none. That fallback cannot be told apart from a real default value, whereas
        /// IndexOfMin and IndexOfMax return null in that case.
        /// </summary>
        public static T Min<T>(T[] array)
            where T : IComparable
        {
            return
                MinOrMax(array, XHMinOrMax.Min, null, null);
        }

        public static T Min<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                MinOrMax(array, XHMinOrMax.Min, startIdx, null);
        }

        public static T Min<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                MinOrMax(array, XHMinOrMax.Min, startIdx, count);
        }

        public static T Max<T>(T[] array)
            where T : IComparable
        {
            return
                MinOrMax(array, XHMinOrMax.Max, null, null);
        }

        public static T Max<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                MinOrMax(array, XHMinOrMax.Max, startIdx, null);
        }

        public static T Max<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                MinOrMax(array, XHMinOrMax.Max, startIdx, count);
        }

        /// <summary>
        /// The index of the chosen element is reported in the array's own index space; on ties it
        /// is the lowest index, because the scan runs forward.
        /// </summary>
        public static int? IndexOfMin<T>(T[] array)
            where T : IComparable
        {
            return
                IndexOfMinOrMax(array, XHMinOrMax.Min, null, null);
        }

        public static int? IndexOfMin<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                IndexOfMinOrMax(array, XHMinOrMax.Min, startIdx, null);
        }

        public static int? IndexOfMin<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                IndexOfMinOrMax(array, XHMinOrMax.Min, startIdx, count);
        }

        public static int? IndexOfMax<T>(T[] array)
            where T : IComparable
        {
            return
                IndexOfMinOrMax(array, XHMinOrMax.Max, null, null);
        }

        public static int? IndexOfMax<T>(T[] array, int? startIdx)
            where T : IComparable
        {
            return
                IndexOfMinOrMax(array, XHMinOrMax.Max, startIdx, null);
        }

        public static int? IndexOfMax<T>(T[] array, int? startIdx, int? count)
            where T : IComparable
        {
            return
                IndexOfMinOrMax(array, XHMinOrMax.Max, startIdx, count);
        }

        /// <summary>
        /// GetMinAndMax finds both extremes in one pass over the range and returns whether any
        /// non-null element existed.
        /// </summary>
        public static bool GetMinAndMax<T>(T[] array, out T min, out T max)
            where T : IComparable
        {
            return
                GetMinAndMax(array, null, out min, out max);
        }

        public static bool GetMinAndMax<T>(T[] array, int? startIdx, out T min, out T max)
            where T : IComparable
        {
            return
                GetMinAndMax(array, startIdx, null, out min, out max);
        }

        public static bool GetMinAndMax<T>(T[] array, int? startIdx, int? count, out T min, out T max)
            where T : IComparable
        {
            // found records whether any non-null element was seen. Until it is set, the
            // first non-null element becomes both minimum and maximum, so default(T) is never
            // compared against. Null elements are skipped. An all-null or empty range returns
            // false, leaving min and max at default(T).
            bool found = false;
            T minimum = default(T), maximum = default(T);

            // The scan is always forward. Only a strictly smaller or larger element replaces the
            // current extreme, so on ties both min and max keep the first such element seen.
            ForEachEx(
                array,
                delegate(T element, int idx)
                {
                    if (element != null)
                    {
                        if (!found || element.CompareTo(minimum) < 0)
                            minimum = element;

                        if (!found || element.CompareTo(maximum) > 0)
                            maximum = element;

                        found = true;
                    }

                    return true;
                },
                startIdx,
                count,
                false);

            min = minimum;
            max = maximum;

            return
                found;
        }

        /// <summary>
        /// Discards the index; with no non-null element in range the result is default(T).
        /// </summary>
        private static T MinOrMax<T>(T[] array, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
        {
            int? index;

            return
                GetMinOrMax(array, minmax, startIdx, count, out index);
        }

        /// <summary>
        /// Discards the value; the index is null when no non-null element is in range.
        /// </summary>
        private static int? IndexOfMinOrMax<T>(T[] array, XHMinOrMax minmax, int? startIdx, int? count)
            where T : IComparable
        {
            int? index;

            GetMinOrMax(array, minmax, startIdx, count, out index);

            return
                index;
        }

        /// <summary>
        /// Shared min/max scan. Null elements are skipped, and the first non-null element seeds the
        /// result. After that, only a strictly smaller (Min) or strictly larger (Max) element
        /// replaces it, so ties keep the lowest index. Example: Min over {3, null, 1, 1} seeds with
        /// 3 at index 0, skips index 1, takes 1 at index 2 and keeps it at index 3, giving value 1
        /// and index 2.
        /// </summary>
        private static T GetMinOrMax<T>(T[] array, XHMinOrMax minmax, int? startIdx, int? count, out int? index)
            where T : IComparable
        {
            int? resultIdx;
            T resultValue;

            resultValue = default(T);
            resultIdx = null;

            ForEachEx(
                array,
                delegate(T element, int idx)
                {
                    // For non-nullable value types this test always passes.
                    if (element != null)
                    {
                        // resultIdx == null marks the first candidate, so CompareTo is never
                        // called against the default(T) placeholder.
                        if (resultIdx == null || (minmax == XHMinOrMax.Min && element.CompareTo(resultValue) < 0) || (minmax == XHMinOrMax.Max && element.CompareTo(resultValue) > 0))
                        {
                            resultIdx = idx;
                            resultValue = element;
                        }
                    }

                    return true;
                },
                startIdx,
                count,
                false);

            index = resultIdx;

            return
                resultValue;
        }
        /// <summary>
        /// Both overloads treat a null array and a zero-length array alike.
        /// </summary>
        public static bool IsNullOrEmpty(Array array)
        {
            return
                array == null
                    ||
                    array.Length == 0;
        }

        public static bool IsNullOrEmpty<T>(T[] array)
        {
            return
                array == null
                    ||
                    array.Length == 0;
        }

        /// <summary>
        /// Maps a 0-based position to the array's own index by adding the lower bound. No bounds
        /// check is made, and the checked block turns overflow into OverflowException.
        /// </summary>
        public static int RelativeIndex<T>(T[] array, int zeroBazedIdx)
        {
            checked
            {
                return
                    array.GetLowerBound(0) + zeroBazedIdx;
            }
        }

        /// <summary>
        /// With accountNotFoundIndexValue, the -1 not-found marker is mapped to
        /// NotFoundElementIndexOf, which is lower bound minus 1. For most lower bounds that equals
        /// the plain offset of -1. At a lower bound of int.MinValue it yields int.MaxValue, where
        /// the plain offset would overflow.
        /// </summary>
        public static int RelativeIndex<T>(T[] array, int zeroBazedIdx, bool accountNotFoundIndexValue)
        {
            return
                accountNotFoundIndexValue && zeroBazedIdx == -1 ?
                    NotFoundElementIndexOf(array) :
                    RelativeIndex(array, zeroBazedIdx);
        }

        /// <summary>
        /// Inverse of RelativeIndex: subtracts the lower bound, with overflow checked.
        /// </summary>
        public static int ZeroBasedIndex<T>(T[] array, int relativeIdx)
        {
            checked
            {
                return
                    relativeIdx - array.GetLowerBound(0);
            }
        }

        /// <summary>
        /// Recognizes this class's not-found index, including int.MaxValue at the int.MinValue
        /// lower bound, and maps it back to -1 before the plain conversion.
        /// </summary>
        public static int ZeroBasedIndex<T>(T[] array, int relativeIdx, bool accountNotFoundIndexValue)
        {
            return
                accountNotFoundIndexValue && relativeIdx == NotFoundElementIndexOf(array) ?
                    -1 :
                    ZeroBasedIndex(array, relativeIdx);
        }

        public static bool IsIndexInValidBounds<T>(T[] array, int index)
        {
            XHArgChecking.VerifyNotNull(array);
            return
                XHOps.IsBetween(index, array.GetLowerBound(0), array.GetUpperBound(0));
        }

        /// <summary>
        /// Applies the same bounds test to any dimension of a multi-dimensional array, after
        /// VerifyDimension has checked dimension.
        /// </summary>
        public static bool IsIndexInValidBounds(Array array, int dimension, int index)
        {
            XHArgChecking.VerifyNotNull(array);
            XHArrayArgChecking.VerifyDimension(array, dimension);
            return
                XHOps.IsBetween(index, array.GetLowerBound(dimension), array.GetUpperBound(dimension));
        }

        /// <summary>
        /// Valid dimensions run from 0 to Rank - 1; a two-dimensional array accepts 0 and 1.
        /// </summary>
        public static bool IsValidDimension(Array array, int dimension)
        {
            XHArgChecking.VerifyNotNull(array);
            return
                XHOps.IsBetween(dimension, 0, array.Rank - 1);
        }

        /// <summary>
        /// The not-found index is one below the base index, the same value Array.IndexOf returns
        /// for a miss. At int.MinValue there is no lower int, so int.MaxValue is used, which keeps
        /// the subtraction from overflowing in the checked block. Example: base 0 gives -1.
        /// </summary>
        public static int NotFoundElementIndex<T>(int baseIndex)
        {
            checked
            {
                return
                    baseIndex > int.MinValue ?
                        baseIndex - 1 :
                        int.MaxValue;
            }
        }

        public static int NotFoundElementIndexOf<T>(T[] array)
        {
            XHArgChecking.VerifyNotNull(array);
            return
                NotFoundElementIndex<T>(array.GetLowerBound(0));
        }

        /// <summary>
        /// Throws XHElementNotFoundException for any index outside the bounds, including the
        /// not-found index above.
        /// </summary>
        public static void VerifyElementFound<T>(T[] array, int index)
        {
            if (!IsIndexInValidBounds(array, index))
                throw new XHElementNotFoundException();
        }

        /// <summary>
        /// Converts a 0-based position through RelativeIndex; the array access itself supplies the
        /// bounds check.
        /// </summary>
        public static T GetAtZeroBasedIndex<T>(T[] array, int zeroBazedIdx)
        {
            return
                array[RelativeIndex(array, zeroBazedIdx)];
        }

        public static void SetAtZeroBasedIndex<T>(T[] array, int zeroBazedIdx, T value)
        {
            array[RelativeIndex(array, zeroBazedIdx)] = value;
        }

        /// <summary>
        /// Array.IndexOf returns lower bound minus 1 on a miss, which falls outside the bounds, so
        /// the bounds test turns its result into a bool. Array.IndexOf compares with
        /// EqualityComparer&lt;T&gt;.Default, not the object.Equals used by IndexOf in this class.
        /// </summary>
        public static bool Contains<T>(T[] array, T value)
        {
            return
                IsIndexInValidBounds(array, Array.IndexOf(array, value));
        }

        /// <summary>
        /// Shallow copy via Clone: the new array has the same bounds and elements, and
        /// reference-type elements are shared.
        /// </summary>
        public static T[] Duplicate<T>(T[] array)
        {
            XHArgChecking.VerifyNotNull(array);
            return
                (T[])array.Clone();
        }

        /// <summary>
        /// A null input is returned as null and never reaches the VerifyNotNull call in Duplicate.
        /// </summary>
        [XHOptionalResult]
        public static T[] DuplicateOrNull<T>([XHOptional] T[] array)
        {
            return
                array == null ?
                    null :
                    Duplicate(array);
        }
        /// <summary>
        /// Allocates a new array of length elements and fills every slot with uniformValue; with a
        /// reference type, every slot then refers to the same object.
        /// </summary>
        public static T[] CreateInit<T>(int length, T uniformValue)
        {
            return
                SetUniformValue(new T[length], uniformValue);
        }

        /// <summary>
        /// Fills the array in place and returns the same instance so calls can be chained; a null
        /// array returns null without filling.
        /// </summary>
        [XHOptionalResult]
        public static T[] SetUniformValue<T>([XHOptional] T[] array, T value)
        {
            if (array == null)
                return
                    null;

            checked
            {
                for (int idx = array.GetLowerBound(0); idx <= array.GetUpperBound(0); idx++)
                    array[idx] = value;

                return
                    array;
            }
        }

        [XHOptionalResult]
        public static T[] SetDefaultValueForAll<T>([XHOptional] T[] array)
        {
            return
                SetUniformValue(array, default(T));
        }

        /// <summary>
        /// The class constraint makes default(T) null, so this clears every slot.
        /// </summary>
        [XHOptionalResult]
        public static T[] SetNullForAll<T>([XHOptional] T[] array)
            where T : class
        {
            return
                SetDefaultValueForAll(array);
        }
        /// <summary>
        /// Fills from startIdx with the count array.Length - startIdx, which for a zero lower bound
        /// reaches the last element. Example: length 5 and startIdx 2 give count 3 and fill indices
        /// 2 to 4.
        /// </summary>
        public static T[] SetValue<T>(T[] array, T value, int startIdx)
        {
            XHArrayArgChecking.VerifyIndex(array, startIdx);

            checked
            {
                return
                    SetValue(array, value, startIdx, array.Length - startIdx);
            }
        }

        /// <summary>
        /// Fills count slots from startIdx in place and returns the same array. Unlike Delete, a
        /// count of 0 is rejected here. The end index startIdx + count - 1 must pass
        /// XHOps.IsBetween against the bounds before any slot is written. Example: startIdx 1 and
        /// count 3 give end index 3.
        /// </summary>
        public static T[] SetValue<T>(T[] array, T value, int startIdx, int count)
        {
            XHArrayArgChecking.VerifyIndex(array, startIdx);

            if (count <= 0)
                throw new ArgumentOutOfRangeException();

            checked
            {
                int endIdx = startIdx + count - 1;

                if (!XHOps.IsBetween(endIdx, array.GetLowerBound(0), array.GetUpperBound(0)))
                    throw new ArgumentOutOfRangeException();

                for (int idx = startIdx; idx <= endIdx; idx++)
                    array[idx] = value;

                return
                    array;
            }
        }

        /// <summary>
        /// These write default(T), which is null for reference types, over the selected slots.
        /// </summary>
        public static T[] SetDefaultValue<T>(T[] array, int startIdx)
        {
            return
                SetValue(array, default(T), startIdx);
        }

        public static T[] SetDefaultValue<T>(T[] array, int startIdx, int count)
        {
            return
                SetValue(array, default(T), startIdx, count);
        }

        /// <summary>
        /// Overwrites destination element by element with source and returns destination. The two
        /// arrays must have equal lengths, or ArgumentException is thrown before anything is
        /// copied.
        /// </summary>
        public static T[] Copy<T>(T[] source, T[] destination)
        {
            XHArgChecking.VerifyNotNulls(source, destination);
            checked
            {
                if (source.Length != destination.Length)
                    throw new ArgumentException();

                source.CopyTo(destination, destination.GetLowerBound(0));
            }

            return
                destination;
        }
        /// <summary>
        /// Converts each element with ToString, in order. Elements must be non-null, since ToString
        /// is called on each one directly.
        /// </summary>
        public static string[] ToStrings<T>(T[] array)
        {
            XHArrayArgChecking.VerifyOneDimensional(array);
            // The list is pre-sized to the array length, so it does not regrow while filling.
            List<string> result = new List<string>(array.GetLength(0));

            foreach (T t in array)
                result.Add(t.ToString());

            return
                result.ToArray();
        }
        /// <summary>
        /// Returns the array's SyncRoot, or null for a null array.
        /// </summary>
        [XHOptionalResult]
        public static object SyncRootOrNull(Array array)
        {
            return
                array == null ? null : array.SyncRoot;
        }

        /// <summary>
        /// Returns the non-null entries of arrays, in their input order, in a new array; null
        /// entries are dropped. A first pass counts them so the result can be allocated at its
        /// exact size.
        /// </summary>
        public static object[] SyncRoots(params Array[] arrays)
        {
            XHArgChecking.VerifyNotNull(arrays);

            checked
            {
                int count = 0;

                foreach (var a in arrays)
                    if (a != null)
                        count++;

                Array[] arrs = new Array[count];
                int idx = 0;

                foreach (var a in arrays)
                    if (a != null)
                        arrs[idx++] = a;

                // An Array[] is returned as object[] through array covariance, so storing a value
                // that is not an Array into the result throws ArrayTypeMismatchException.
                return
                    arrs;
            }
        }
    }
}
