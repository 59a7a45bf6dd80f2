/*
 * Static helpers for one-dimensional and jagged arrays: index arithmetic, bounds checks, filling,
 * copying, inserting and deleting, searching, min/max, and iteration over part of an array. Many
 * of the range-based operations go through the ForEachEx overload that takes an
 * HContinueEnumerationWithIndexCallback. That overload turns an optional start index and count
 * into a forward or backward walk and stops as soon as the callback returns false. Find,
 * FindIndex, IndexOf, Extract, FindAll, GetMinAndMax and IndexOfMinOrMax are all callbacks over
 * that walk. Searches report a missing value as a null int?, which the Strict variants turn into
 * InvalidOperationException. Insert, Delete, Truncate, Append and Prefix always build a new array,
 * and their ref overloads only reassign the caller's variable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CommonHelpers.WASM
{
    public static partial class HArray
    {
        /// <summary>
        /// Works for arrays of any rank, because Length counts every element; a 0-by-3
        /// multidimensional array therefore counts as empty.
        /// </summary>
        public static bool IsNullOrEmpty( Array array )
        {
            return array == null || array.Length == 0;
        }

        public static bool IsNullOrEmpty<T>( T[] array )
        {
            return array == null || array.Length == 0;
        }

        public static int RelativeIndex<T>( T[] array, int zeroBazedIdx )
        {
            return RelativeIndex( array, zeroBazedIdx, false );
        }

        /// <summary>
        /// Counts a position from the end. With accountNotFoundIndexValue false the result is
        /// Length - idx - 1, so in a 5-element array index 0 gives 4 and index 4 gives 0. With it
        /// true the result is Length + idx + 1, so index -1 gives Length.
        /// </summary>
        public static int RelativeIndex<T>( T[] array, int zeroBazedIdx, bool accountNotFoundIndexValue )
        {
            return array.Length + (accountNotFoundIndexValue ? zeroBazedIdx + 1 : -zeroBazedIdx - 1);
        }

        public static int ZeroBasedIndex<T>( T[] array, int relativeIdx )
        {
            return ZeroBasedIndex( array, relativeIdx, false );
        }

        /// <summary>
        /// Uses the same arithmetic as RelativeIndex, so in the false case the mapping is its own
        /// inverse: with 5 elements, relative 4 maps back to 0 and relative 0 maps back to 4.
        /// </summary>
        public static int ZeroBasedIndex<T>( T[] array, int relativeIdx, bool accountNotFoundIndexValue )
        {
            return array.Length + (accountNotFoundIndexValue ? relativeIdx + 1 : -relativeIdx - 1);
        }

        /// <summary>
        /// Accepts the half-open range from 0 up to but not including Length; for an empty array no
        /// index passes.
        /// </summary>
        public static bool IsIndexInValidBounds<T>( this T[] array, int index )
        {
            return index >= 0 && index < array.Length;
        }

        public static bool IsIndexInValidBounds( this Array array, int dimension, int index )
        {
            array.ValidateIsNotNull();

            // The dimension is checked first, and && stops evaluation when it fails, so GetLength
            // is never called with a rank that the array does not have.
            return IsValidDimension( array, dimension ) && index >= 0 && index < array.GetLength( dimension );
        }

        public static bool IsValidDimension( this Array array, int dimension )
        {
            array.ValidateIsNotNull();

            return dimension >= 0 && dimension < array.Rank;
        }

        public static int NotFoundElementIndex<T>( int baseIndex )
        {
            // A non-negative base yields -1 and a negative base yields 0.
            return baseIndex >= 0 ? -1 : 0;
        }

        public static int NotFoundElementIndexOf<T>( T[] array )
        {
            // ZeroBasedIndex(array, 0) is Length - 1, so a 3-element array gives base 2 and the
            // result -1, while an empty array gives base -1 and the result 0.
            return NotFoundElementIndex<T>( ZeroBasedIndex( array, 0 ) );
        }

        /// <summary>
        /// Throws IndexOutOfRangeException only when index equals NotFoundElementIndexOf, e.g. -1
        /// for a non-empty array; any other value, even one out of range, passes.
        /// </summary>
        public static void VerifyElementFound<T>( T[] array, int index )
        {
            array.EnsureNotNull();

            if (index == NotFoundElementIndexOf( array ))
                throw new IndexOutOfRangeException();
        }

        public static T GetAtZeroBasedIndex<T>( T[] array, int zeroBazedIdx )
        {
            array.ValidateIsNotNull();

            // The bounds test runs before the access, so a negative index or one at or past Length
            // throws here.
            if (!IsIndexInValidBounds( array, zeroBazedIdx ))
                throw new IndexOutOfRangeException();

            return array[zeroBazedIdx];
        }

        public static void SetAtZeroBasedIndex<T>( T[] array, int zeroBazedIdx, T value )
        {
            array.ValidateIsNotNull();

            if (!IsIndexInValidBounds( array, zeroBazedIdx ))
                throw new IndexOutOfRangeException();

            array[zeroBazedIdx] = value;
        }

        /// <summary>
        /// Linear scan over the whole array using EqualityComparer&lt;T&gt;.Default via IndexOf; a
        /// null value matches null elements.
        /// </summary>
        public static bool Contains<T>( T[] array, T value )
        {
            return IndexOf( array, value ) != null;
        }

        /// <summary>
        /// The copy is shallow: Clone copies the slots, so reference-type elements are shared with
        /// the source. The result is null only when the input is null, and that is the case
        /// ValidateArgumentIsNotNull is applied to.
        /// </summary>
        public static T[] Duplicate<T>( T[] array )
        {
            return DuplicateOrNull( array )
                .ValidateArgumentIsNotNull();
        }

        [HOptionalResult]
        public static T[] DuplicateOrNull<T>( [HOptional] T[] array )
        {
            return array == null ? null : (T[])array.Clone();
        }

        public static T[] CreateInit<T>( int length, T uniformValue )
        {
            // Fills from index 0 to the end; a length of 0 yields an empty array because SetValue
            // returns early on a zero count.
            return SetUniformValue( new T[length], uniformValue );
        }

        [HOptionalResult]
        public static T[] SetUniformValue<T>( [HOptional] T[] array, T value )
        {
            return array == null ? null : SetValue( array, value, 0 );
        }

        [HOptionalResult]
        public static T[] SetDefaultValueForAll<T>( [HOptional] T[] array )
        {
            return array == null ? null : SetDefaultValue( array, 0 );
        }

        [HOptionalResult]
        public static T[] SetNullForAll<T>( [HOptional] T[] array ) where T : class
        {
            // The class constraint lets null be passed as a T value.
            return array == null ? null : SetValue( array, null, 0 );
        }

        public static T[] SetValue<T>( T[] array, T value, int startIdx )
        {
            array.ValidateIsNotNull();

            // The count is derived as Length - startIdx, so startIdx 2 on 5 elements writes slots
            // 2, 3 and 4, and startIdx equal to Length gives count 0 and leaves the array
            // unchanged.
            return SetValue( array, value, startIdx, array.Length - startIdx );
        }

        /// <summary>
        /// The sign of count selects the direction and its magnitude the number of slots. For
        /// example, startIdx 4 with count -3 writes slots 4, 3 and 2, while count 3 writes 4, 5 and
        /// 6. Positions are not checked in advance, so an out-of-range slot throws from the indexer
        /// after the earlier slots have already been written.
        /// </summary>
        public static T[] SetValue<T>( T[] array, T value, int startIdx, int count )
        {
            array.ValidateIsNotNull();

            if (count == 0)
                return array;

            int step = count > 0 ? 1 : -1;

            for (int i = startIdx, n = Math.Abs( count ); n > 0; i += step, --n)
                array[i] = value;

            return array;
        }

        public static T[] SetDefaultValue<T>( T[] array, int startIdx )
        {
            return SetValue( array, default, startIdx );
        }

        public static T[] SetDefaultValue<T>( T[] array, int startIdx, int count )
        {
            return SetValue( array, default, startIdx, count );
        }

        /// <summary>
        /// Copies source.Length elements into the start of destination; slots past that length are
        /// left untouched, and the same destination instance is returned.
        /// </summary>
        public static T[] Copy<T>( T[] source, T[] destination )
        {
            source.ValidateIsNotNull();
            destination.ValidateIsNotNull();

            Array.Copy( source, destination, source.Length );

            return destination;
        }

        public static string[] ToStrings<T>( T[] array )
        {
            // String interpolation formats a null element as an empty string, so the result holds
            // no null entries.
            return Array.ConvertAll( array, element => $"{element}" );
        }

        [HOptionalResult]
        public static object SyncRootOrNull( Array array )
        {
            // Every non-null Array implements ICollection, so null comes back only for a null
            // argument.
            return array is ICollection collection ? collection.SyncRoot : null;
        }

        public static object[] SyncRoots( params Array[] arrays )
        {
            // The result has one entry per argument, in the same order, with null for any null
            // array.
            return Array.ConvertAll( arrays, SyncRootOrNull );
        }

        public static bool Exists<T>( T[] array, Predicate<T> match )
        {
            return FindIndex( array, match ) != null;
        }

        public static bool Exists<T>( T[] array, Predicate<T> match, int? startIdx )
        {
            return FindIndex( array, match, startIdx ) != null;
        }

        public static bool Exists<T>( T[] array, Predicate<T> match, int? startIdx, int? count )
        {
            return FindIndex( array, match, startIdx, count ) != null;
        }

        /// <summary>
        /// With startIdx null the backward walk begins at the last element.
        /// </summary>
        public static bool BackwardExists<T>( T[] array, Predicate<T> match, int? startIdx )
        {
            return FindLastIndex( array, match, startIdx ) != null;
        }

        public static bool BackwardExists<T>(
            T[] array, Predicate<T> match, int? startIdx, int? count )
        {
            return FindLastIndex( array, match, startIdx, count ) != null;
        }

        /// <summary>
        /// Returns a new array holding the range in scan order; a count of null takes everything
        /// from startIdx to the end.
        /// </summary>
        public static T[] Extract<T>( T[] array, int? startIdx )
        {
            return Extract( array, startIdx, null, false );
        }

        public static T[] Extract<T>( T[] array, int? startIdx, int? count )
        {
            return Extract( array, startIdx, count, false );
        }

        public static T[] BackwardExtract<T>( T[] array )
        {
            return BackwardExtract( array, null );
        }

        public static T[] BackwardExtract<T>( T[] array, int? startIdx )
        {
            // The backward form returns elements in descending index order: [a,b,c,d] with
            // startIdx 2 gives [c,b,a].
            return Extract( array, startIdx, null, true );
        }

        public static T[] BackwardExtract<T>( T[] array, int? startIdx, int? count )
        {
            return Extract( array, startIdx, count, true );
        }

        /// <summary>
        /// On no match the out element is default(T), so only the bool tells a missing element
        /// apart from a stored default value.
        /// </summary>
        public static bool Find<T>( T[] array, Predicate<T> match, out T element )
        {
            return Find( array, match, null, null, false, out element );
        }

        public static bool Find<T>( T[] array, Predicate<T> match, int? startIdx, out T element )
        {
            return Find( array, match, startIdx, null, out element );
        }

        public static bool Find<T>( T[] array, Predicate<T> match, int? startIdx, int? count,
            out T element )
        {
            return Find( array, match, startIdx, count, false, out element );
        }

        public static bool FindLast<T>( T[] array, Predicate<T> match, out T element )
        {
            return Find( array, match, null, null, true, out element );
        }

        public static bool FindLast<T>( T[] array, Predicate<T> match, int? startIdx, out T element )
        {
            return FindLast( array, match, startIdx, null, out element );
        }

        public static bool FindLast<T>( T[] array, Predicate<T> match, int? startIdx,
            int? count, out T element )
        {
            return Find( array, match, startIdx, count, true, out element );
        }

        public static int? FindIndex<T>( T[] array, Predicate<T> match )
        {
            return FindIndex( array, match, null, null, false );
        }

        public static int? FindIndex<T>( T[] array, Predicate<T> match, int? startIdx )
        {
            return FindIndex( array, match, startIdx, null, false );
        }

        public static int? FindIndex<T>( T[] array, Predicate<T> match, int? startIdx,
            int? count )
        {
            return FindIndex( array, match, startIdx, count, false );
        }

        /// <summary>
        /// Scans downward, so the first hit is the highest matching index within the range.
        /// </summary>
        public static int? FindLastIndex<T>( T[] array, Predicate<T> match )
        {
            return FindIndex( array, match, null, null, true );
        }

        public static int? FindLastIndex<T>( T[] array, Predicate<T> match, int? startIdx )
        {
            return FindLastIndex( array, match, startIdx, null );
        }

        public static int? FindLastIndex<T>( T[] array, Predicate<T> match, int? startIdx,
            int? count )
        {
            return FindIndex( array, match, startIdx, count, true );
        }

        public static T[] FindAll<T>( T[] array, Predicate<T> match )
        {
            return FindAll( array, match, null, null );
        }

        public static T[] FindAll<T>( T[] array, Predicate<T> match, int? startIdx )
        {
            return FindAll( array, match, startIdx, null );
        }

        public static T[] FindAll<T>( T[] array, Predicate<T> match, int? startIdx, int? count )
        {
            // Copies the range with Extract first and filters the copy, so matches keep ascending
            // order.
            return Array.FindAll( Extract( array, startIdx, count ), match );
        }

        public static T[] BackwardFindAll<T>( T[] array, Predicate<T> match )
        {
            return BackwardFindAll( array, match, null, null );
        }

        public static T[] BackwardFindAll<T>( T[] array, Predicate<T> match, int? startIdx )
        {
            return BackwardFindAll( array, match, startIdx, null );
        }

        public static T[] BackwardFindAll<T>(
            T[] array, Predicate<T> match, int? startIdx, int? count )
        {
            // Matches come back in descending index order because the range is extracted backward.
            return Array.FindAll( BackwardExtract( array, startIdx, count ), match );
        }

        public static void ForEach<T>( T[] array, HEnumerationCallback<T> procedure )
        {
            ForEachEx( array, procedure, null, null, false );
        }

        public static void ForEach<T>( T[] array, HEnumerationCallback<T> procedure, int? startIdx )
        {
            ForEach( array, procedure, startIdx, null );
        }

        public static void ForEach<T>( T[] array, HEnumerationCallback<T> procedure, int? startIdx,
            int? count )
        {
            ForEachEx( array, procedure, startIdx, count, false );
        }

        public static void BackwardForEach<T>( T[] array, HEnumerationCallback<T> procedure )
        {
            ForEachEx( array, procedure, null, null, true );
        }

        public static void BackwardForEach<T>( T[] array, HEnumerationCallback<T> procedure, int? startIdx )
        {
            BackwardForEach( array, procedure, startIdx, null );
        }

        public static void BackwardForEach<T>( T[] array, HEnumerationCallback<T> procedure, int? startIdx,
            int? count )
        {
            ForEachEx( array, procedure, startIdx, count, true );
        }

        /// <summary>
        /// The continue-callback overloads return false when the callback stopped the walk, and
        /// true when the range ran out (including an empty range).
        /// </summary>
        public static bool ForEach<T>( T[] array, HContinueEnumerationCallback<T> procedure )
        {
            return ForEachEx( array, procedure, null, null, false );
        }

        public static bool ForEach<T>( T[] array, HContinueEnumerationCallback<T> procedure, int? startIdx )
        {
            return ForEach( array, procedure, startIdx, null );
        }

        public static bool ForEach<T>( T[] array, HContinueEnumerationCallback<T> procedure, int? startIdx,
            int? count )
        {
            return ForEachEx( array, procedure, startIdx, count, false );
        }

        public static bool BackwardForEach<T>( T[] array, HContinueEnumerationCallback<T> procedure )
        {
            return ForEachEx( array, procedure, null, null, true );
        }

        public static bool BackwardForEach<T>( T[] array, HContinueEnumerationCallback<T> procedure,
            int? startIdx )
        {
            return BackwardForEach( array, procedure, startIdx, null );
        }

        public static bool BackwardForEach<T>( T[] array, HContinueEnumerationCallback<T> procedure,
            int? startIdx, int? count )
        {
            return ForEachEx( array, procedure, startIdx, count, true );
        }

        /// <summary>
        /// idx is the real array index, not the position within the range, so a backward walk over
        /// [a,b,c] passes (c,2), (b,1), (a,0).
        /// </summary>
        public static void ForEach<T>( T[] array, HEnumerationWithIndexCallback<T> procedure )
        {
            ForEachEx( array, procedure, null, null, false );
        }

        public static void ForEach<T>( T[] array, HEnumerationWithIndexCallback<T> procedure, int? startIdx )
        {
            ForEach( array, procedure, startIdx, null );
        }

        public static void ForEach<T>( T[] array, HEnumerationWithIndexCallback<T> procedure, int? startIdx,
            int? count )
        {
            ForEachEx( array, procedure, startIdx, count, false );
        }

        public static void BackwardForEach<T>( T[] array, HEnumerationWithIndexCallback<T> procedure )
        {
            ForEachEx( array, procedure, null, null, true );
        }

        public static void BackwardForEach<T>( T[] array, HEnumerationWithIndexCallback<T> procedure, int? startIdx )
        {
            BackwardForEach( array, procedure, startIdx, null );
        }

        public static void BackwardForEach<T>( T[] array, HEnumerationWithIndexCallback<T> procedure,
            int? startIdx, int? count )
        {
            ForEachEx( array, procedure, startIdx, count, true );
        }

        public static bool ForEach<T>( T[] array, HContinueEnumerationWithIndexCallback<T> procedure )
        {
            return ForEachEx( array, procedure, null, null, false );
        }

        public static bool ForEach<T>( T[] array, HContinueEnumerationWithIndexCallback<T> procedure,
            int? startIdx )
        {
            return ForEach( array, procedure, startIdx, null );
        }

        public static bool ForEach<T>( T[] array, HContinueEnumerationWithIndexCallback<T> procedure,
            int? startIdx, int? count )
        {
            return ForEachEx( array, procedure, startIdx, count, false );
        }

        public static bool BackwardForEach<T>( T[] array, HContinueEnumerationWithIndexCallback<T> procedure )
        {
            return ForEachEx( array, procedure, null, null, true );
        }

        public static bool BackwardForEach<T>( T[] array, HContinueEnumerationWithIndexCallback<T> procedure,
            int? startIdx )
        {
            return BackwardForEach( array, procedure, startIdx, null );
        }

        public static bool BackwardForEach<T>( T[] array, HContinueEnumerationWithIndexCallback<T> procedure,
            int? startIdx, int? count )
        {
            return ForEachEx( array, procedure, startIdx, count, true );
        }

        public static void ForEachEx<T>( T[] array, HEnumerationCallback<T> procedure, int? startIdx, int? count,
            bool backwardScan )
        {
            // The block lambda returns no value, so it binds to the void index-callback adapter
            // below, which in turn wraps it into a callback that always continues. A null
            // procedure is tolerated: the range is still walked and nothing is called.
            ForEachEx( array, ( element, idx ) =>
            {
                if (procedure != null)
                    procedure( element );
            }, startIdx, count, backwardScan );
        }

        public static bool ForEachEx<T>( T[] array, HContinueEnumerationCallback<T> procedure, int? startIdx,
            int? count, bool backwardScan )
        {
            return ForEachEx( array, ( element, idx ) =>
            {
                // With a null procedure the wrapper returns false, so a non-empty range stops at
                // its first element and the result is false; an empty range still yields true.
                return procedure != null && procedure( element );
            }, startIdx, count, backwardScan );
        }

        public static void ForEachEx<T>( T[] array, HEnumerationWithIndexCallback<T> procedure, int? startIdx,
            int? count, bool backwardScan )
        {
            // Always returning true makes the core walk visit the whole range.
            ForEachEx( array, ( element, idx ) =>
            {
                if (procedure != null)
                    procedure( element, idx );

                return true;
            }, startIdx, count, backwardScan );
        }

        /// <summary>
        /// Core walk shared by every iteration, search and min/max helper in this class. The
        /// procedure validated here is the caller's callback or an adapter lambda built by the
        /// overloads above.
        /// </summary>
        public static bool ForEachEx<T>( T[] array, HContinueEnumerationWithIndexCallback<T> procedure, int? startIdx,
            int? count, bool backwardScan )
        {
            array.ValidateIsNotNull();
            procedure.ValidateIsNotNull();

            // The default start is the last element for a backward walk and index 0 otherwise.
            int firstIdx = startIdx ?? (backwardScan ? array.Length - 1 : 0);
            // This is the number of elements reachable from firstIdx in the chosen direction. With
            // Length 5 and startIdx 2, a forward walk has 3 (indices 2 to 4) and a backward walk
            // has 3 (indices 2 to 0). For an empty array with default arguments it is 0, so
            // nothing is visited and the method returns true.
            int available = backwardScan ? firstIdx + 1 : array.Length - firstIdx;

            // Negative only when a forward start lies past Length or a backward start lies below
            // -1.
            if (available < 0)
                throw new ArgumentOutOfRangeException( nameof( startIdx ) );

            // A null count means the walk covers everything that is reachable.
            int total = count ?? available;

            // A count larger than what is reachable is rejected before any element is visited, so
            // the callback never sees a partial walk caused by a bad count.
            if (total < 0 || total > available)
                throw new ArgumentOutOfRangeException( nameof( count ) );

            // i is the array position and n the number of elements visited; a false from the
            // callback ends the loop and is passed straight back to the caller.
            for (int i = firstIdx, n = 0; n < total; i += backwardScan ? -1 : 1, ++n)
            {
                if (!procedure( array[i], i ))
                    return false;
            }

            return true;
        }

        public static IEnumerable<int> IndexEnumeration<T>( T[] array )
        {
            return IndexEnumeration( array, false );
        }

        /// <summary>
        /// The body of an iterator method is deferred, so Length is read when enumeration starts,
        /// not when this method is called. The backward form yields Length - 1 down to 0.
        /// </summary>
        public static IEnumerable<int> IndexEnumeration<T>( T[] array, bool backward )
        {
            if (backward)
                for (var i = array.Length; --i >= 0;)
                    yield return i;
            else
                for (var i = 0; i < array.Length; ++i)
                    yield return i;
        }

        public static IEnumerable<int> DescendingIndexEnumeration<T>( T[] array )
        {
            return IndexEnumeration( array, true );
        }

        /// <summary>
        /// Returns null when the value is absent; a null value finds the first null element.
        /// </summary>
        public static int? IndexOf<T>( T[] array, T value )
        {
            return IndexOf( array, value, null );
        }

        public static int? IndexOf<T>( T[] array, T value, int? startIdx )
        {
            return IndexOf( array, value, startIdx, null );
        }

        public static int? IndexOf<T>( T[] array, T value, int? startIdx, int? count )
        {
            return IndexOf( array, value, startIdx, count, false );
        }

        public static int? LastIndexOf<T>( T[] array, T value )
        {
            return LastIndexOf( array, value, null );
        }

        public static int? LastIndexOf<T>( T[] array, T value, int? startIdx )
        {
            return LastIndexOf( array, value, startIdx, null );
        }

        public static int? LastIndexOf<T>( T[] array, T value, int? startIdx, int? count )
        {
            return IndexOf( array, value, startIdx, count, true );
        }

        /// <summary>
        /// Converts the null "not found" result into InvalidOperationException.
        /// </summary>
        public static int StrictIndexOf<T>( T[] array, T value )
        {
            return IndexOf( array, value ) ?? throw new InvalidOperationException();
        }

        public static int StrictIndexOf<T>( T[] array, T value, int? startIdx )
        {
            return IndexOf( array, value, startIdx ) ?? throw new InvalidOperationException();
        }

        public static int StrictIndexOf<T>( T[] array, T value, int? startIdx, int? count )
        {
            return IndexOf( array, value, startIdx, count ) ?? throw new InvalidOperationException();
        }

        public static int StrictLastIndexOf<T>( T[] array, T value )
        {
            return LastIndexOf( array, value ) ?? throw new InvalidOperationException();
        }

        public static int StrictLastIndexOf<T>( T[] array, T value, int? startIdx )
        {
            return LastIndexOf( array, value, startIdx ) ?? throw new InvalidOperationException();
        }

        public static int StrictLastIndexOf<T>( T[] array, T value, int? startIdx,
            int? count )
        {
            return LastIndexOf( array, value, startIdx, count ) ?? throw new InvalidOperationException();
        }

        /// <summary>
        /// Uses the first row's length as the reference; Exists then rechecks every row, including
        /// the first. Any null row or differing length, e.g. rows of length 3, 3 and 2, throws
        /// InvalidOperationException, and an empty outer array yields 0.
        /// </summary>
        public static int GetJuggedArrayUniformLength<T>( T[][] array )
        {
            array.ValidateIsNotNull();

            int length = array.Length == 0 ? 0 : array[0].EnsureNotNull().Length;

            if (Exists( array, e => e == null || e.Length != length ))
                throw new InvalidOperationException();

            return length;
        }

        public static T[][] DuplicateJuggedArray<T>( T[][] array )
        {
            // The result is null only for a null input, which ValidateArgumentIsNotNull is applied
            // to.
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][] DuplicateJuggedArray<T>( T[][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][][] DuplicateJuggedArray<T>( T[][][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][][][] DuplicateJuggedArray<T>( T[][][][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][][][][] DuplicateJuggedArray<T>( T[][][][][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][][][][][] DuplicateJuggedArray<T>( T[][][][][][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][][][][][][] DuplicateJuggedArray<T>( T[][][][][][][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][][][][][][][] DuplicateJuggedArray<T>( T[][][][][][][][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        [CLSCompliant( false )]
        public static T[][][][][][][][][][] DuplicateJuggedArray<T>( T[][][][][][][][][][] array )
        {
            return DuplicateJuggedArrayOrNull( array ).ValidateArgumentIsNotNull();
        }

        /// <summary>
        /// Each jagged depth has its own overload, and each level allocates a new outer array and
        /// recurses into the next shallower depth. At the innermost level DuplicateOrNull clones
        /// each row, so every nested array is new, while reference-type elements stay shared. Null
        /// rows are copied as null.
        /// </summary>
        [HOptionalResult]
        public static T[][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][];

            // Calls the overload one level shallower, so every nested array at every depth is
            // newly allocated.
            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][][][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][][][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][][][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][][][][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][][][][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][][][][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][][][][][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][][][][][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][][][][][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][][][][][][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][][][][][][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][][][][][][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][][][][][][][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        [HOptionalResult]
        [CLSCompliant( false )]
        public static T[][][][][][][][][][] DuplicateJuggedArrayOrNull<T>( [HOptional] T[][][][][][][][][][] array )
        {
            if (array == null)
                return null;

            var resArr = new T[array.Length][][][][][][][][][];

            for (var idx = 0; idx < array.Length; ++idx)
                resArr[idx] = DuplicateJuggedArrayOrNull( array[idx] );

            return resArr;
        }

        public static T Min<T>( T[] array ) where T : IComparable
        {
            return Min( array, null );
        }

        public static T Min<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return Min( array, startIdx, null );
        }

        /// <summary>
        /// An empty range does not throw here: the result of GetMinAndMax is ignored and the
        /// default value comes back, e.g. 0 for int[]. Use StrictMin to tell an empty range from a
        /// stored default.
        /// </summary>
        public static T Min<T>( T[] array, int? startIdx, int? count ) where T : IComparable
        {
            array.ValidateIsNotNull();

            T min = default, max;

            GetMinAndMax( array, startIdx, count, out min, out max );

            return min;
        }

        public static T Max<T>( T[] array ) where T : IComparable
        {
            return Max( array, null );
        }

        public static T Max<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return Max( array, startIdx, null );
        }

        public static T Max<T>( T[] array, int? startIdx, int? count ) where T : IComparable
        {
            array.ValidateIsNotNull();

            T min, max = default;

            GetMinAndMax( array, startIdx, count, out min, out max );

            return max;
        }

        public static int? IndexOfMin<T>( T[] array ) where T : IComparable
        {
            return IndexOfMin( array, null );
        }

        public static int? IndexOfMin<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return IndexOfMin( array, startIdx, null );
        }

        /// <summary>
        /// Returns null for an empty range; with equal values the lowest index wins.
        /// </summary>
        public static int? IndexOfMin<T>( T[] array, int? startIdx, int? count )
            where T : IComparable
        {
            array.ValidateIsNotNull();

            return IndexOfMinOrMax( array, startIdx, count, HMinOrMax.MINIMUM );
        }

        public static int? IndexOfMax<T>( T[] array ) where T : IComparable
        {
            return IndexOfMax( array, null );
        }

        public static int? IndexOfMax<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return IndexOfMax( array, startIdx, null );
        }

        public static int? IndexOfMax<T>( T[] array, int? startIdx, int? count )
            where T : IComparable
        {
            array.ValidateIsNotNull();

            return IndexOfMinOrMax( array, startIdx, count, HMinOrMax.MAXIMUM );
        }

        public static bool GetMinAndMax<T>( T[] array, out T min, out T max ) where T : IComparable
        {
            return GetMinAndMax( array, null, out min, out max );
        }

        public static bool GetMinAndMax<T>( T[] array, int? startIdx, out T min, out T max )
            where T : IComparable
        {
            return GetMinAndMax( array, startIdx, null, out min, out max );
        }

        /// <summary>
        /// The first element seeds both min and max. The else-if chain is sufficient because an
        /// element below the current minimum cannot also be above the current maximum. Trace for
        /// [3,1,4]: the seed is 3/3, then 1 becomes min and 4 becomes max. The method returns false
        /// for an empty range, and both outputs are then default(T).
        /// </summary>
        public static bool GetMinAndMax<T>( T[] array, int? startIdx, int? count,
            out T min, out T max ) where T : IComparable
        {
            array.ValidateArgumentIsNotNull();

            T minimum = default, maximum = default;
            bool found = false;

            // The lambda writes to minimum and maximum rather than to the out parameters, because
            // out parameters cannot be captured by a lambda.
            ForEachEx( array, ( element, idx ) =>
            {
                if (!found)
                {
                    minimum = maximum = element;
                    found = true;
                }
                else if (element.CompareTo( minimum ) < 0)
                    minimum = element;
                else if (element.CompareTo( maximum ) > 0)
                    maximum = element;

                return true;
            }, startIdx, count, false );

            min = minimum;
            max = maximum;

            return found;
        }

        public static T StrictMin<T>( T[] array ) where T : IComparable
        {
            return StrictMin( array, null );
        }

        public static T StrictMin<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return StrictMin( array, startIdx, null );
        }

        /// <summary>
        /// Throws only when the range holds no element; otherwise the result matches Min.
        /// </summary>
        public static T StrictMin<T>( T[] array, int? startIdx, int? count )
            where T : IComparable
        {
            array.ValidateIsNotNull();

            T min = default, max;

            if (!GetMinAndMax( array, startIdx, count, out min, out max ))
                throw new InvalidOperationException();

            return min;
        }

        public static T StrictMax<T>( T[] array ) where T : IComparable
        {
            return StrictMax( array, null );
        }

        public static T StrictMax<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return StrictMax( array, startIdx, null );
        }

        public static T StrictMax<T>( T[] array, int? startIdx, int? count )
            where T : IComparable
        {
            array.ValidateIsNotNull();

            T min, max = default;

            if (!GetMinAndMax( array, startIdx, count, out min, out max ))
                throw new InvalidOperationException();

            return max;
        }

        public static int? StrictIndexOfMin<T>( T[] array ) where T : IComparable
        {
            return StrictIndexOfMin( array, null );
        }

        public static int? StrictIndexOfMin<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return StrictIndexOfMin( array, startIdx, null );
        }

        /// <summary>
        /// The int? return type is kept, but this method never returns null, because null turns
        /// into an exception.
        /// </summary>
        public static int? StrictIndexOfMin<T>( T[] array, int? startIdx, int? count )
            where T : IComparable
        {
            array.ValidateIsNotNull();

            int? result = IndexOfMin( array, startIdx, count );

            if (result == null)
                throw new InvalidOperationException();

            return result;
        }

        public static int? StrictIndexOfMax<T>( T[] array ) where T : IComparable
        {
            return StrictIndexOfMax( array, null );
        }

        public static int? StrictIndexOfMax<T>( T[] array, int? startIdx ) where T : IComparable
        {
            return StrictIndexOfMax( array, startIdx, null );
        }

        public static int? StrictIndexOfMax<T>( T[] array, int? startIdx, int? count )
            where T : IComparable
        {
            array.ValidateIsNotNull();

            int? result = IndexOfMax( array, startIdx, count );

            if (result == null)
                throw new InvalidOperationException();

            return result;
        }

        public static T[] Concatenate<T>( params T[][] arrays )
        {
            // Flattens the arrays in argument order; with no arrays the result is an empty array.
            return arrays.SelectMany( array => array )
                .ToArray();
        }

        public static T[] Append<T>( T[] array, params T[] values )
        {
            // Always returns a new array; the original array is left unchanged.
            return Concatenate( array.EnsureNotNull(), values );
        }

        public static void Append<T>( ref T[] array, params T[] values )
        {
            array = Append( array, values );
        }

        /// <summary>
        /// Builds a new array with the values placed at index, so [a,b,c] with index 1 and values
        /// [x,y] becomes [a,x,y,b,c]. An index equal to Length appends the values.
        /// </summary>
        public static T[] Insert<T>( T[] array, int index, params T[] values )
        {
            array.ValidateIsNotNull();
            values.ValidateIsNotNull();

            if (index < 0 || index > array.Length)
                throw new ArgumentOutOfRangeException( nameof( index ) );

            var resArr = new T[array.Length + values.Length];

            // Copies the head before index, then the inserted values, then the shifted tail.
            Array.Copy( array, 0, resArr, 0, index );
            Array.Copy( values, 0, resArr, index, values.Length );
            Array.Copy( array, index, resArr, index + values.Length, array.Length - index );

            return resArr;
        }

        public static void Insert<T>( ref T[] array, int index, params T[] values )
        {
            array = Insert( array, index, values );
        }

        public static T[] Prefix<T>( T[] array, T value )
        {
            // Passes value as a single-element params array, so the result is one element longer.
            return Insert( array, 0, value );
        }

        public static void Prefix<T>( ref T[] array, T value )
        {
            Insert( ref array, 0, value );
        }

        public static T[] Delete<T>( T[] array, int index )
        {
            return Delete( array, index, 1 );
        }

        /// <summary>
        /// A negative count removes backward, ending at fromIdx. For example, fromIdx 5 with count
        /// -2 gives firstIdx 4 and removes slots 4 and 5. Count 0 returns a same-length copy. The
        /// range must fit entirely inside the array.
        /// </summary>
        public static T[] Delete<T>( T[] array, int fromIdx, int count )
        {
            array.ValidateIsNotNull();

            int firstIdx = count >= 0 ? fromIdx : fromIdx + count + 1;
            int length = Math.Abs( count );

            if (firstIdx < 0 || firstIdx + length > array.Length)
                throw new ArgumentOutOfRangeException( nameof( fromIdx ) );

            var resArr = new T[array.Length - length];

            Array.Copy( array, 0, resArr, 0, firstIdx );
            // Shifts everything after the removed block down to firstIdx.
            Array.Copy( array, firstIdx + length, resArr, firstIdx, array.Length - firstIdx - length );

            return resArr;
        }

        public static void Delete<T>( ref T[] array, int index )
        {
            array = Delete( array, index );
        }

        public static void Delete<T>( ref T[] array, int fromIdx, int count )
        {
            array = Delete( array, fromIdx, count );
        }

        public static T[] Truncate<T>( T[] array, int fromIdx )
        {
            array.ValidateIsNotNull();

            // Removes from fromIdx to the end: Length 5 with fromIdx 3 gives count 2 and keeps
            // slots 0 to 2; fromIdx equal to Length returns an unchanged copy.
            return Delete( array, fromIdx, array.Length - fromIdx );
        }

        public static void Truncate<T>( ref T[] array, int fromIdx )
        {
            array = Truncate( array, fromIdx );
        }

        private static T[] Extract<T>( T[] array, int? startIdx, int? count, bool backwardScan )
        {
            var list = new List<T>();

            // The single-argument lambda returns no value, so it goes through the void adapter,
            // and every element in the range is collected.
            ForEachEx( array, element => list.Add( element ), startIdx, count, backwardScan );

            return list.ToArray();
        }

        private static bool Find<T>( T[] array, Predicate<T> match, int? startIdx, int? count, bool inverse,
            out T element )
        {
            array.ValidateIsNotNull();

            // inverse selects the backward walk, so FindLast returns the match nearest the end of
            // the range.
            int? index = FindIndex( array, match, startIdx, count, inverse );

            element = index != null ? array[index.Value] : default;

            return index != null;
        }

        private static int? FindIndex<T>( T[] array, Predicate<T> match, int? startIdx, int? count, bool inverse )
        {
            match.ValidateIsNotNull();

            int? foundIdx = null;

            // The callback returns false on the first match, which ends the walk there; if nothing
            // matches, foundIdx stays null.
            ForEachEx( array, ( element, index ) =>
            {
                if (!match( element ))
                    return true;

                foundIdx = index;

                return false;
            }, startIdx, count, inverse );

            return foundIdx;
        }

        private static int? IndexOf<T>( T[] array, T value, int? startIdx, int? count, bool backwardScan )
        {
            array.ValidateIsNotNull();

            // EqualityComparer<T>.Default uses IEquatable<T> when T implements it and handles null
            // on both sides.
            return FindIndex( array, element => EqualityComparer<T>.Default.Equals( element, value ), startIdx, count,
                backwardScan );
        }

        /// <summary>
        /// Always scans forward, and the strict &lt; or &gt; comparison keeps the earliest index on
        /// ties, so MINIMUM over [2,1,1] gives 1. The index being null marks the first element,
        /// which seeds the result without a comparison.
        /// </summary>
        private static int? IndexOfMinOrMax<T>( T[] array, int? startIdx, int? count, HMinOrMax minmax )
            where T : IComparable
        {
            int? resultIdx = null;
            T resultValue = default;

            ForEachEx( array, ( element, idx ) =>
            {
                int cr = resultIdx == null ? 0 : element.CompareTo( resultValue );

                if (resultIdx == null || (minmax == HMinOrMax.MINIMUM ? cr < 0 : cr > 0))
                {
                    resultIdx = idx;
                    resultValue = element;
                }

                return true;
            }, startIdx, count, false );

            return resultIdx;
        }
    }
}
