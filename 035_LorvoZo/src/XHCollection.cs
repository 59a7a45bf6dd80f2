/*
 * Generic helpers over IEnumerable<T> that enumerate each collection at most once per call and
 * report positions as zero-based indexes, with -1 meaning none. Minimum and maximum search goes
 * through GetMinOrMax, which skips null elements. The non-strict wrappers fall back to default(T)
 * or -1, while the Strict ones throw XHEmptySetException or XHElementNotFoundException. Lookup
 * goes through GetZBIndexOf, which compares with an optional callback or object.Equals, and the
 * callback-free overloads pass null for the callback. The Process pair runs a callback per
 * element, and one form can stop early.
 */
using System;
using System.Collections.Generic;

namespace LorvoZo
{
    public static class XHCollection
    {
        static XHCollection()
        {
            LorvoZo_Core.Access();
        }

        /// <summary>
        /// Empty or all-null input yields default(T), which for a value type such as int is 0 and
        /// cannot be told apart from a real 0. StrictMin throws instead.
        /// </summary>
        public static T Min<T>(IEnumerable<T> collection) where T : IComparable
        {
            int i;
            T result = GetMin(collection, out i);
            return i >= 0 ? result : default(T);
        }

        public static T Max<T>(IEnumerable<T> collection) where T : IComparable
        {
            int i;
            T result = GetMax(collection, out i);
            return i >= 0 ? result : default(T);
        }

        public static T StrictMin<T>(IEnumerable<T> collection) where T : IComparable
        {
            int i;
            T result = GetMin(collection, out i);
            if (i < 0) throw new XHEmptySetException();
            return result;
        }

        public static T StrictMax<T>(IEnumerable<T> collection) where T : IComparable
        {
            int i;
            T result = GetMax(collection, out i);
            if (i < 0) throw new XHEmptySetException();
            return result;
        }

        /// <summary>
        /// Works in a single pass that skips nulls. The first non-null element seeds both bounds,
        /// and later ones replace them only when strictly smaller or larger. For {3, null, 1, 5}
        /// min is 1, max is 5 and it returns true. For an empty or all-null input both bounds stay
        /// default(T) and it returns false.
        /// </summary>
        public static bool GetMinAndMax<T>(IEnumerable<T> collection, out T min, out T max) where T : IComparable
        {
            bool isFirstElement = true;
            max = min = default(T);
            foreach (T element in collection)
            {
                // For a value type T this comparison is never true, so no element is skipped.
                if (element == null) continue;
                if (isFirstElement || element.CompareTo(min) < 0) min = element;
                if (isFirstElement || element.CompareTo(max) > 0) max = element;
                isFirstElement = false;
            }
            return !isFirstElement;
        }

        /// <summary>
        /// The index counts every element, nulls included. On ties the first occurrence wins,
        /// because only a strict comparison replaces the candidate, so {null, 4, 2, 2} gives 2.
        /// </summary>
        public static int IndexOfMin<T>(IEnumerable<T> collection) where T : IComparable
        {
            int index;
            GetMin(collection, out index);
            return index;
        }

        public static int IndexOfMax<T>(IEnumerable<T> collection) where T : IComparable
        {
            int index;
            GetMax(collection, out index);
            return index;
        }

        public static int StrictIndexOfMin<T>(IEnumerable<T> collection) where T : IComparable
        {
            int i = IndexOfMin(collection);
            if (i < 0) throw new XHEmptySetException();
            return i;
        }

        public static int StrictIndexOfMax<T>(IEnumerable<T> collection) where T : IComparable
        {
            int i = IndexOfMax(collection);
            if (i < 0) throw new XHEmptySetException();
            return i;
        }

        public static T GetMin<T>(IEnumerable<T> collection, out int index) where T : IComparable
        {
            return GetMinOrMax(collection, XHMinOrMax.Min, out index);
        }

        public static T GetMax<T>(IEnumerable<T> collection, out int index) where T : IComparable
        {
            return GetMinOrMax(collection, XHMinOrMax.Max, out index);
        }

        /// <summary>
        /// A negative index doubles as "no candidate yet", so the first non-null element is taken
        /// without calling CompareTo on the default result. Trace for Min over {null, 7, 3, 3}:
        /// position 0 is skipped, 7 is taken at 1, 3 replaces it at 2, and the second 3 is not
        /// smaller, giving 3 with index 2.
        /// </summary>
        private static T GetMinOrMax<T>(IEnumerable<T> collection, XHMinOrMax minmax, out int index) where T : IComparable
        {
            XHArgChecking.VerifyNotNull(collection);
            T result = default(T);
            index    = -1;
            using (IEnumerator<T> en = collection.GetEnumerator())
            {
                // Empty input returns here with default(T) and index -1.
                if (!en.MoveNext()) return result;
                int ii = 0;
                do
                {
                    T element = en.Current;
                    if (element != null && (index < 0 || (minmax == XHMinOrMax.Min && element.CompareTo(result) < 0) || (minmax == XHMinOrMax.Max && element.CompareTo(result) > 0)))
                    {
                        result = element;
                        index  = ii;
                    }
                    ii++;
                }
                while (en.MoveNext());
            }
            return result;
        }

        /// <summary>
        /// Reads at most one element, so it stays cheap on long or endless sequences.
        /// </summary>
        public static bool IsEmpty<T>(IEnumerable<T> collection)
        {
            XHArgChecking.VerifyNotNull(collection);
            using (IEnumerator<T> e = collection.GetEnumerator())
                return e.MoveNext() == false;
        }

        /// <summary>
        /// Walks the whole sequence even when the source already knows its size.
        /// </summary>
        public static int Count<T>(IEnumerable<T> collection)
        {
            XHArgChecking.VerifyNotNull(collection);
            using (IEnumerator<T> e = collection.GetEnumerator())
            {
                int cnt = 0;
                while (e.MoveNext()) cnt++;
                return cnt;
            }
        }

        /// <summary>
        /// Every element, null ones included, is passed to condition.
        /// </summary>
        public static int Count<T>(IEnumerable<T> collection, XHConditionDelegate<T> condition)
        {
            XHArgChecking.VerifyNotNulls(collection, condition);
            int cnt = 0;
            foreach (T element in collection)
                if (condition(element)) cnt++;
            return cnt;
        }

        public static bool Contains<T>(IEnumerable<T> collection, [XHOptional] T value)
        {
            return Contains(collection, value, null);
        }

        public static int ZBIndexOf<T>(IEnumerable<T> collection, [XHOptional] T value)
        {
            return ZBIndexOf(collection, value, null);
        }

        public static int StrictZBIndexOf<T>(IEnumerable<T> collection, [XHOptional] T value)
        {
            return StrictZBIndexOf(collection, value, null);
        }

        public static bool GetZBIndexOf<T>(IEnumerable<T> collection, [XHOptional] T value, out int index)
        {
            return GetZBIndexOf(collection, value, null, out index);
        }

        public static bool Contains<T>(IEnumerable<T> collection, [XHOptional] T value, [XHOptional] XHEqualsCallback<T> equalsCallback)
        {
            return ZBIndexOf(collection, value, equalsCallback) >= 0;
        }

        public static int ZBIndexOf<T>(IEnumerable<T> collection, [XHOptional] T value, [XHOptional] XHEqualsCallback<T> equalsCallback)
        {
            int i;
            GetZBIndexOf(collection, value, equalsCallback, out i);
            return i;
        }

        public static int StrictZBIndexOf<T>(IEnumerable<T> collection, [XHOptional] T value, [XHOptional] XHEqualsCallback<T> equalsCallback)
        {
            int i;
            if (GetZBIndexOf(collection, value, equalsCallback, out i)) return i;
            else throw new XHElementNotFoundException();
        }

        /// <summary>
        /// Returns at the first match, so with duplicates the lowest index is reported. With no
        /// callback, object.Equals is used, which treats two nulls as equal. A callback receives
        /// the element first and the searched value second.
        /// </summary>
        public static bool GetZBIndexOf<T>(IEnumerable<T> collection, [XHOptional] T value, [XHOptional] XHEqualsCallback<T> equalsCallback, out int index)
        {
            XHArgChecking.VerifyNotNull(collection);
            int i = -1;
            foreach (T element in collection)
            {
                i++;
                if (equalsCallback != null ? equalsCallback(element, value) : object.Equals(element, value))
                {
                    index = i;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        /// <summary>
        /// Compares element by element, in order, with object.Equals, and the sequences count as
        /// equal only if both end on the same step. Two nulls, or the same instance, are equal
        /// without enumerating. {1, 2} against {1, 2, 3} fails on the third step, where only the
        /// second enumerator advances.
        /// </summary>
        public static bool ConventEquals<T>([XHOptional] IEnumerable<T> collection_1, [XHOptional] IEnumerable<T> collection_2)
        {
            if (object.ReferenceEquals(collection_1, collection_2)) return true;
            else if ((collection_1 != null && collection_2 == null) || (collection_1 == null && collection_2 != null)) return false;
            else
            {
                using (IEnumerator<T> en1 = collection_1.GetEnumerator(), en2 = collection_2.GetEnumerator())
                {
                    while (true)
                    {
                        bool moveNext1 = en1.MoveNext(), moveNext2 = en2.MoveNext();
                        if (!moveNext1 && !moveNext2) return true;
                        else if (moveNext1 != moveNext2) return false;
                        T element1 = en1.Current, element2 = en2.Current;
                        if (!object.Equals(element1, element2)) return false;
                    }
                }
            }
        }

        public static void Process<T>(IEnumerable<T> collection, XHEnumerationCallback<T> procedure)
        {
            XHArgChecking.VerifyNotNulls(collection, procedure);
            // Wraps procedure in a callback that always returns true, so the stopping overload
            // visits every element.
            Process(collection, delegate(T element)
            {
                procedure(element);
                return true;
            });
        }

        /// <summary>
        /// Stops at the first false and returns false. It returns true when every call returned
        /// true or the sequence is empty.
        /// </summary>
        public static bool Process<T>(IEnumerable<T> collection, XHContinueEnumerationCallback<T> procedure)
        {
            XHArgChecking.VerifyNotNulls(collection, procedure);
            foreach (T element in collection)
                if (procedure(element) == false) return false;
            return true;
        }

        /// <summary>
        /// Buffers through a List&lt;T&gt; because the length is unknown before enumerating, and
        /// each call returns a new array.
        /// </summary>
        public static T[] ToArray<T>(IEnumerable<T> collection)
        {
            XHArgChecking.VerifyNotNull(collection);
            List<T> arr = new List<T>();
            foreach (T element in collection) arr.Add(element);
            return arr.ToArray();
        }
    }
}
