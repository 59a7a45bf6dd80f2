/*
 * Generic helpers over any IEnumerable<T> that work by enumerating rather than indexing: first or
 * second element, search by predicate or equality returning a zero-based index or -1, counting,
 * sequence equality, callback processing, array conversion, and min/max. Search comes in three
 * forms layered on ZBIndexOf: the plain form, a Strict form that throws InvalidOperationException
 * on -1, and GetZBIndexOf, which returns a bool plus an out index. Enumerators obtained with an
 * explicit GetEnumerator call are disposed through using blocks. StrictMin, StrictMax,
 * StrictIndexOfMin and StrictIndexOfMax enumerate the collection twice, so the sequence must yield
 * the same items on each pass.
 */
using System;
using System.Collections.Generic;

namespace CommonHelpers.WASM
{
    public static class HCollection
    {
        /// <summary>
        /// The class and struct? constraints make the empty-case result null; a collection whose
        /// first element is null gives the same result.
        /// </summary>
        public static T FirstOrNull<T>( IEnumerable<T> collection ) where T : class
        {
            return FirstOrDefaultUnsafe( collection );
        }

        public static T? FirstOrDefault<T>( IEnumerable<T?> collection ) where T : struct
        {
            return FirstOrDefaultUnsafe( collection );
        }

        public static T SecondOrNull<T>( IEnumerable<T> collection ) where T : class
        {
            return SecondOrDefaultUnsafe( collection );
        }

        public static T? SecondOrDefault<T>( IEnumerable<T?> collection ) where T : struct
        {
            return SecondOrDefaultUnsafe( collection );
        }

        /// <summary>
        /// For value types an empty collection yields default(T), e.g. 0, which cannot be told
        /// apart from a stored 0.
        /// </summary>
        public static T FirstOrDefaultUnsafe<T>( IEnumerable<T> collection )
        {
            collection.ValidateIsNotNull();

            using (var rator = collection.GetEnumerator())
                return rator.MoveNext() ? rator.Current : default;
        }

        public static T SecondOrDefaultUnsafe<T>( IEnumerable<T> collection )
        {
            collection.ValidateIsNotNull();

            // The first MoveNext skips the first element and the second lands on the second
            // element; a collection with fewer than two elements yields default.
            using (var rator = collection.GetEnumerator())
                return rator.MoveNext() && rator.MoveNext() ? rator.Current : default;
        }

        [HOptionalThroughMinusOne]
        public static int FindIndex<T>( IEnumerable<T> collection, Predicate<T> predicate )
        {
            collection.ValidateIsNotNull();
            predicate.ValidateIsNotNull();

            int i = 0;

            foreach (var element in collection)
            {
                if (predicate( element ))
                    return i;

                ++i;
            }

            return -1;
        }

        public static bool HasElements<T>( IEnumerable<T> collection )
        {
            return !IsEmpty( collection );
        }

        /// <summary>
        /// Calls MoveNext only once, so a lazy or long sequence is not walked in full.
        /// </summary>
        public static bool IsEmpty<T>( IEnumerable<T> collection )
        {
            collection.ValidateIsNotNull();

            using (IEnumerator<T> rator = collection.GetEnumerator())
                return !rator.MoveNext();
        }

        public static int Count<T>( IEnumerable<T> collection )
        {
            collection.ValidateIsNotNull();

            return collection.GetEvaluator().Count;
        }

        public static int Count<T>( IEnumerable<T> collection, HConditionDelegate<T> condition )
        {
            collection.ValidateIsNotNull();
            condition.ValidateIsNotNull();

            int count = 0;

            foreach (var element in collection)
            {
                if (condition( element ))
                    ++count;
            }

            return count;
        }

        public static bool Contains<T>( IEnumerable<T> collection, [HOptional] T value )
        {
            return ZBIndexOf( collection, value ) != -1;
        }

        /// <summary>
        /// Uses EqualityComparer&lt;T&gt;.Default, so a null value matches the first null element.
        /// </summary>
        public static int ZBIndexOf<T>( IEnumerable<T> collection, [HOptional] T value )
        {
            collection.ValidateIsNotNull();

            int i = 0;

            foreach (var element in collection)
            {
                if (EqualityComparer<T>.Default.Equals( element, value ))
                    return i;

                ++i;
            }

            return -1;
        }

        public static int StrictZBIndexOf<T>( IEnumerable<T> collection, [HOptional] T value )
        {
            var zbIdx = ZBIndexOf( collection, value );

            if (zbIdx == -1)
                throw new InvalidOperationException();

            return zbIdx;
        }

        public static bool GetZBIndexOf<T>( IEnumerable<T> collection, [HOptional] T value, out int index )
        {
            // When the value is absent the out index is -1 and the method returns false.
            return (index = ZBIndexOf( collection, value )) != -1;
        }

        public static bool Contains<T>( IEnumerable<T> collection, [HOptional] T value,
            [HOptional] HEqualsCallback<T> equalsCallback )
        {
            return ZBIndexOf( collection, value, equalsCallback ) != -1;
        }

        /// <summary>
        /// A null callback falls back to the default comparer. The callback receives the element
        /// first and the search value second.
        /// </summary>
        public static int ZBIndexOf<T>( IEnumerable<T> collection, [HOptional] T value,
            [HOptional] HEqualsCallback<T> equalsCallback )
        {
            collection.ValidateIsNotNull();

            if (equalsCallback == null)
                return ZBIndexOf( collection, value );

            int i = 0;

            foreach (var element in collection)
            {
                if (equalsCallback( element, value ))
                    return i;

                ++i;
            }

            return -1;
        }

        public static int StrictZBIndexOf<T>( IEnumerable<T> collection, [HOptional] T value,
            [HOptional] HEqualsCallback<T> equalsCallback )
        {
            var zbIdx = ZBIndexOf( collection, value, equalsCallback );

            if (zbIdx == -1)
                throw new InvalidOperationException();

            return zbIdx;
        }

        public static bool GetZBIndexOf<T>( IEnumerable<T> collection, [HOptional] T value,
            [HOptional] HEqualsCallback<T> equalsCallback, out int index )
        {
            return (index = ZBIndexOf( collection, value, equalsCallback )) != -1;
        }

        /// <summary>
        /// Two null collections are equal, and exactly one null is unequal. Otherwise the sequences
        /// are equal only when they have the same length and the default comparer matches every
        /// pair in order.
        /// </summary>
        public static bool ConventEquals<T>( [HOptional] IEnumerable<T> collection_1,
            [HOptional] IEnumerable<T> collection_2 )
        {
            if (collection_1 == null || collection_2 == null)
                return collection_1 == collection_2;

            using (var rator_1 = collection_1.GetEnumerator())
            using (var rator_2 = collection_2.GetEnumerator())
            {
                while (true)
                {
                    bool moved_1 = rator_1.MoveNext();

                    // Both enumerators advance together, so a length mismatch shows up as one of
                    // them moving while the other does not, e.g. [1,2] against [1,2,3] fails on
                    // the third step.
                    if (moved_1 != rator_2.MoveNext())
                        return false;

                    if (!moved_1)
                        return true;

                    if (!EqualityComparer<T>.Default.Equals( rator_1.Current, rator_2.Current ))
                        return false;
                }
            }
        }

        public static void Process<T>( IEnumerable<T> collection, HEnumerationCallback<T> procedure )
        {
            collection.ValidateIsNotNull();
            procedure.ValidateIsNotNull();

            // Wraps the void callback into one that always continues, so every element is
            // processed.
            Process( collection, element =>
            {
                procedure( element );

                return true;
            } );
        }

        public static bool Process<T>( IEnumerable<T> collection, HContinueEnumerationCallback<T> procedure )
        {
            collection.ValidateIsNotNull();
            procedure.ValidateIsNotNull();

            foreach (var element in collection)
            {
                if (!procedure( element ))
                    return false;
            }

            return true;
        }

        public static T[] ToArray<T>( IEnumerable<T> collection )
        {
            collection.ValidateIsNotNull();

            // An input that is already a T[] is returned as the same instance, not copied, so
            // writes to the result also change the source.
            return collection as T[] ?? new List<T>( collection ).ToArray();
        }

        /// <summary>
        /// Throws on an empty collection; with equal values the first one found is kept.
        /// </summary>
        public static T Min<T>( IEnumerable<T> collection ) where T : IComparable
        {
            collection.ValidateIsNotNull();

            using (IEnumerator<T> rator = collection.GetEnumerator())
            {
                if (!rator.MoveNext())
                    throw new InvalidOperationException();

                T result = rator.Current;

                while (rator.MoveNext())
                {
                    if (rator.Current.CompareTo( result ) < 0)
                        result = rator.Current;
                }

                return result;
            }
        }

        public static T Max<T>( IEnumerable<T> collection ) where T : IComparable
        {
            collection.ValidateIsNotNull();

            using (IEnumerator<T> rator = collection.GetEnumerator())
            {
                if (!rator.MoveNext())
                    throw new InvalidOperationException();

                T result = rator.Current;

                while (rator.MoveNext())
                {
                    if (rator.Current.CompareTo( result ) > 0)
                        result = rator.Current;
                }

                return result;
            }
        }

        /// <summary>
        /// Enumerates twice and throws unless the minimum lies strictly below the maximum: [5,5]
        /// and single-element collections throw, while [1,3] returns 1.
        /// </summary>
        public static T StrictMin<T>( IEnumerable<T> collection ) where T : IComparable
        {
            var ret = Min( collection );

            if (ret.CompareTo( Max( collection ) ) >= 0)
                throw new InvalidOperationException();

            return ret;
        }

        public static T StrictMax<T>( IEnumerable<T> collection ) where T : IComparable
        {
            var ret = Max( collection );

            if (ret.CompareTo( Min( collection ) ) <= 0)
                throw new InvalidOperationException();

            return ret;
        }

        public static bool GetMinAndMax<T>( IEnumerable<T> collection, out T min, out T max )
            where T : IComparable
        {
            collection.ValidateIsNotNull();

            // The outputs are assigned before the loop because out parameters must be set even
            // when the collection is empty, in which case the method returns false.
            min = max = default;
            bool found = false;

            foreach (var element in collection)
            {
                if (!found)
                {
                    min = max = element;
                    found = true;
                }
                else if (element.CompareTo( min ) < 0)
                    min = element;
                else if (element.CompareTo( max ) > 0)
                    max = element;
            }

            return found;
        }

        public static int IndexOfMin<T>( IEnumerable<T> collection ) where T : IComparable
        {
            // Returns -1 for an empty collection.
            GetMin( collection, out var index );

            return index;
        }

        public static int IndexOfMax<T>( IEnumerable<T> collection ) where T : IComparable
        {
            GetMax( collection, out var index );

            return index;
        }

        public static int StrictIndexOfMin<T>( IEnumerable<T> collection ) where T : IComparable
        {
            // Throws for an empty collection, or when every element compares equal to the maximum.
            var ret = GetMin( collection, out var index );

            if (index == -1 || ret.CompareTo( Max( collection ) ) >= 0)
                throw new InvalidOperationException();

            return index;
        }

        public static int StrictIndexOfMax<T>( IEnumerable<T> collection ) where T : IComparable
        {
            var ret = GetMax( collection, out var index );

            if (index == -1 || ret.CompareTo( Min( collection ) ) <= 0)
                throw new InvalidOperationException();

            return index;
        }

        /// <summary>
        /// The index -1 doubles as the "nothing seen yet" flag, so the first element seeds the
        /// result without a comparison. For [4,2,2] the result is 2 at index 1, because later ties
        /// do not replace it.
        /// </summary>
        public static T GetMin<T>( IEnumerable<T> collection, out int index ) where T : IComparable
        {
            collection.ValidateIsNotNull();

            T result = default;
            int i = 0;

            index = -1;

            foreach (var element in collection)
            {
                if (index == -1 || element.CompareTo( result ) < 0)
                {
                    result = element;
                    index = i;
                }

                ++i;
            }

            return result;
        }

        public static T GetMax<T>( IEnumerable<T> collection, out int index ) where T : IComparable
        {
            collection.ValidateIsNotNull();

            T result = default;
            int i = 0;

            index = -1;

            foreach (var element in collection)
            {
                if (index == -1 || element.CompareTo( result ) > 0)
                {
                    result = element;
                    index = i;
                }

                ++i;
            }

            return result;
        }
    }
}
