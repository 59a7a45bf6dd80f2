/*
 * Static helpers that query generic sequences by walking each one with its enumerator at most once
 * per call. They cover the first and second element, index searches, counts, emptiness,
 * element-wise equality, callback processing, copying to an array, and minimum and maximum. Most
 * methods pass the sequence to HArgChecking first, then enumerate it through using or foreach so
 * the enumerator is disposed on every exit. Searches funnel into GetZBIndexOf and extremum queries
 * into GetMinOrMax, so the wrappers differ only in how a miss is reported: -1, false, default(T)
 * or an exception.
 */
namespace CommonHelpers
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Set-collection related functions.
    /// </summary>
    public static class HCollection
    {
        /* ####################################################################*/
        /* Static constructor
        /* ####################################################################*/
        #region Static constructor

        static HCollection()
        {
            CommonHelpers_Core.Access();
        }

        #endregion
        /* ####################################################################*/
        /* Overloads
        /* ####################################################################*/
        #region Overloads

        public static T FirstOrNull<T>(IEnumerable<T> collection) where T : class
        {
            return FirstOrDefaultUnsafe<T>(collection);
        }
        /// <summary>
        /// Value types must come as T?, so an empty sequence yields null rather than a zeroed
        /// struct; a stored null first element gives the same result.
        /// </summary>
        public static T? FirstOrDefault<T>(IEnumerable<T?> collection) where T : struct
        {
            return FirstOrDefaultUnsafe<T?>(collection);
        }

        /// <summary>
        /// Same split as the first-element pair; for [4] the first MoveNext succeeds and the second
        /// fails, so null comes back.
        /// </summary>
        public static T SecondOrNull<T>(IEnumerable<T> collection) where T : class
        {
            return SecondOrDefaultUnsafe<T>(collection);
        }
        public static T? SecondOrDefault<T>(IEnumerable<T?> collection) where T : struct
        {
            return SecondOrDefaultUnsafe<T?>(collection);
        }

        #endregion
        /* ####################################################################*/
        /* Nested implementation
        /* ####################################################################*/
        #region Nested implementation

        public static T FirstOrDefaultUnsafe<T>(IEnumerable<T> collection)
        {
            HArgChecking.VerifyNotNull(collection);

            using var enumerator = collection.GetEnumerator();

            // MoveNext runs once, so only the head is touched, and Current is never read for an
            // empty sequence.
            return enumerator.MoveNext() ? enumerator.Current : default(T);
        }
        public static T SecondOrDefaultUnsafe<T>(IEnumerable<T> collection)
        {
            HArgChecking.VerifyNotNull(collection);

            using var enumerator = collection.GetEnumerator();

            // The && reads Current only after two successful MoveNext calls, which leave it on the
            // second element; [3, 8] gives 8, while [3] gives default(T).
            return enumerator.MoveNext() && enumerator.MoveNext() ? enumerator.Current : default(T);
        }

        [HOptionalThroughMinusOne]
        public static int FindIndex<T>(IEnumerable<T> collection, Predicate<T> predicate)
        {
            HArgChecking.VerifyNotNull(collection);

            using var enumerator = collection.GetEnumerator();

            // index starts at -1 and is bumped before the test, so it always matches Current's
            // position; for [5, 7, 9] with x > 6, 5 fails at index 0 and 7 is returned at index 1.
            var index = -1;
            while (enumerator.MoveNext())
            {
                index++;
                if (predicate(enumerator.Current))
                    return index;
            }

            return -1;
        }
        public static bool HasElements<T>(IEnumerable<T> collection)
        {
            HArgChecking.VerifyNotNull(collection);

            using var enumerator = collection.GetEnumerator();

            // One MoveNext answers the question without walking the rest of a long or lazy
            // sequence.
            return enumerator.MoveNext();
        }
        public static bool IsEmpty<T>(IEnumerable<T> collection)
        {
            return !HasElements(collection);
        }
        public static int Count<T>(IEnumerable<T> collection)
        {
            HArgChecking.VerifyNotNull(collection);

            using var enumerator = collection.GetEnumerator();

            var count = 0;
            while (enumerator.MoveNext())
                count++;

            return count;
        }
        public static int Count<T>(IEnumerable<T> collection, HConditionDelegate<T> condition)
        {
            HArgChecking.VerifyNotNulls(collection, condition);

            var count = 0;
            // Each element is tested in order; [1, 2, 3, 4] with an even test counts 2.
            foreach (var element in collection)
            {
                if (condition(element))
                    ++count;
            }
            return count;
        }
        public static bool Contains<T>(IEnumerable<T> collection, [HOptional] T value)
        {
            return Contains(collection, value, null);
        }
        public static int ZBIndexOf<T>(IEnumerable<T> collection, [HOptional] T value)
        {
            return ZBIndexOf(collection, value, null);
        }
        public static int StrictZBIndexOf<T>(IEnumerable<T> collection, [HOptional] T value)
        {
            return StrictZBIndexOf(collection, value, null);
        }
        public static bool GetZBIndexOf<T>(IEnumerable<T> collection, [HOptional] T value, out int index)
        {
            return GetZBIndexOf(collection, value, null, out index);
        }

        public static bool Contains<T>(IEnumerable<T> collection, [HOptional] T value, [HOptional] HEqualsCallback<T> equalsCallback)
        {
            return ZBIndexOf(collection, value, equalsCallback) >= 0;
        }
        public static int ZBIndexOf<T>(IEnumerable<T> collection, [HOptional] T value, [HOptional] HEqualsCallback<T> equalsCallback)
        {
            // The bool result is dropped, because index is already -1 on a miss.
            GetZBIndexOf(collection, value, equalsCallback, out var index);
            return index;
        }
        public static int StrictZBIndexOf<T>(IEnumerable<T> collection, [HOptional] T value, [HOptional] HEqualsCallback<T> equalsCallback)
        {
            // A miss raises HElementNotFoundException instead of returning -1, so a returned index
            // is never negative.
            if (GetZBIndexOf(collection, value, equalsCallback, out var index))
                return index;
            else
                throw new HElementNotFoundException();
        }
        public static bool GetZBIndexOf<T>(IEnumerable<T> collection, [HOptional] T value, [HOptional] HEqualsCallback<T> equalsCallback, out int index)
        {
            HArgChecking.VerifyNotNull(collection);

            var i = -1;

            foreach (var item in collection)
            {
                ++i;
                // Without a callback, the static object.Equals decides: two nulls match, a null
                // and a non-null do not, and otherwise item.Equals(value) decides. A callback gets
                // the element first and the searched value second.
                var found = equalsCallback != null ? equalsCallback(item, value) : Equals(item, value);
                if (found)
                {
                    index = i;
                    return true;
                }
            }

            index = -1;
            return false;
        }

        public static bool ConventEquals<T>([HOptional] IEnumerable<T> collection_1, [HOptional] IEnumerable<T> collection_2)
        {
            if (ReferenceEquals(collection_1, collection_2))
                return true;

            // Only a mixed null pair is rejected here; both-null already returned true through
            // ReferenceEquals, so both enumerators below come from non-null sequences.
            if (collection_1 == null && collection_2 != null
                || collection_1 != null && collection_2 == null)
                return false;

            using var enumerator1 = collection_1.GetEnumerator();
            using var enumerator2 = collection_2.GetEnumerator();
            for (; ; )
            {
                var isEndOfCollection1 = !enumerator1.MoveNext();
                var isEndOfCollection2 = !enumerator2.MoveNext();

                // The sequences are equal only when both end on the same step; [1, 2] against [1,
                // 2, 3] reaches step three with one ended and the other not, and returns false.
                if (isEndOfCollection1 && isEndOfCollection2)
                    return true;
                else if (isEndOfCollection1 != isEndOfCollection2)
                    return false;

                var element1 = enumerator1.Current;
                var element2 = enumerator2.Current;

                // Order matters, elements go through object.Equals so value types are boxed, and
                // no comparer is taken.
                if (!Equals(element1, element2))
                    return false;
            }
        }

        public static void Process<T>(IEnumerable<T> collection, HEnumerationCallback<T> procedure)
        {
            HArgChecking.VerifyNotNulls(collection, procedure);

            // The action is wrapped to always return true, so the stopping overload walks the
            // whole sequence.
            Process(collection, element =>
            {
                procedure(element);
                return true;
            });
        }
        public static bool Process<T>(IEnumerable<T> collection, HContinueEnumerationCallback<T> procedure)
        {
            HArgChecking.VerifyNotNulls(collection, procedure);

            foreach (var element in collection)
            {
                if (!procedure(element))
                    return false;
            }

            return true;
        }

        public static T[] ToArray<T>(IEnumerable<T> collection)
        {
            HArgChecking.VerifyNotNull(collection);

            // The length is unknown until the end, so elements are gathered into a List and then
            // copied out.
            var list = new List<T>();
            foreach (var element in collection)
                list.Add(element);

            return list.ToArray();
        }

        #endregion
        /* ####################################################################*/
        /* Minimum and maximum
        /* ####################################################################*/
        #region Minimum and maximum

        public static T Min<T>(IEnumerable<T> collection) where T : IComparable
        {
            var min = GetMin(collection, out var index);
            // index is -1 both when the sequence is empty and when it holds only nulls, and
            // default(T) comes back in both cases; for value types that can look like a real
            // minimum of 0, which is why GetMin exposes the index.
            return index < 0 ? default(T) : min;
        }
        public static T Max<T>(IEnumerable<T> collection) where T : IComparable
        {
            var max = GetMax(collection, out var index);
            return index < 0 ? default(T) : max;
        }
        public static T StrictMin<T>(IEnumerable<T> collection) where T : IComparable
        {
            var min = GetMin(collection, out var index);
            // It throws whenever no non-null element exists, not only when the sequence is empty.
            if (index < 0)
                throw new HEmptySetException();
            return min;
        }
        public static T StrictMax<T>(IEnumerable<T> collection) where T : IComparable
        {
            var max = GetMax(collection, out var index);
            if (index < 0)
                throw new HEmptySetException();
            return max;
        }
        public static bool GetMinAndMax<T>(IEnumerable<T> collection, out T min, out T max) where T : IComparable
        {
            min = default(T);
            max = default(T);
            var found = false;

            foreach (var element in collection)
            {
                // Nulls are skipped, so they never become min or max and CompareTo is never called
                // on them.
                if (element == null)
                    continue;

                // While found is false, the first non-null element seeds both bounds; for [5,
                // null, 2, 9] min ends at 2, max at 9, and the result is true.
                if (!found || element.CompareTo(min) < 0)
                    min = element;
                if (!found || element.CompareTo(max) > 0)
                    max = element;
                found = true;
            }

            return found;
        }
        public static int IndexOfMin<T>(IEnumerable<T> collection) where T : IComparable
        {
            GetMin(collection, out var index);
            return index;
        }
        public static int IndexOfMax<T>(IEnumerable<T> collection) where T : IComparable
        {
            GetMax(collection, out var index);
            return index;
        }
        public static int StrictIndexOfMin<T>(IEnumerable<T> collection) where T : IComparable
        {
            var index = IndexOfMin(collection);
            if (index < 0)
                throw new HEmptySetException();
            return index;
        }
        public static int StrictIndexOfMax<T>(IEnumerable<T> collection) where T : IComparable
        {
            var index = IndexOfMax(collection);
            if (index < 0)
                throw new HEmptySetException();
            return index;
        }
        public static T GetMin<T>(IEnumerable<T> collection, out int index) where T : IComparable
        {
            return GetMinOrMax(collection, HMinOrMax.Min, out index);
        }
        public static T GetMax<T>(IEnumerable<T> collection, out int index) where T : IComparable
        {
            return GetMinOrMax(collection, HMinOrMax.Max, out index);
        }
        private static T GetMinOrMax<T>(IEnumerable<T> collection, HMinOrMax minmax, out int index) where T : IComparable
        {
            HArgChecking.VerifyNotNull(collection);

            var result = default(T);
            index = -1;

            using var enumerator = collection.GetEnumerator();

            if (!enumerator.MoveNext())
                return result;

            var i = 0;
            do
            {
                var current = enumerator.Current;
                // An element is taken when it is non-null and either nothing is held yet or it is
                // strictly smaller (Min) or larger (Max) than the held one. Strict comparison
                // keeps the first of equal extremes: Min over [null, 3, 1, 1] skips index 0, takes
                // 3 at 1 and 1 at 2, then rejects the second 1, giving 1 at index 2.
                var take = current != null
                    && (index < 0
                        || minmax == HMinOrMax.Min && current.CompareTo(result) < 0
                        || minmax == HMinOrMax.Max && current.CompareTo(result) > 0);

                if (take)
                {
                    result = current;
                    index = i;
                }
                // i counts every element, nulls included, so the index refers to positions in the
                // original sequence.
                i++;
            }
            while (enumerator.MoveNext());

            return result;
        }

        #endregion
    }
}
