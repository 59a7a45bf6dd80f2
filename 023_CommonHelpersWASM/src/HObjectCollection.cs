/*
 * Non-generic versions of the collection helpers, for plain IEnumerable. They compare with the
 * static object.Equals, so a null element equals a null search value. ZBIndexOf is the core
 * search; Contains, StrictZBIndexOf and GetZBIndexOf wrap it, and the overload taking a callback
 * falls back to it when the callback is null. Enumerators obtained explicitly are disposed in
 * finally blocks when they implement IDisposable.
 */
using System;
using System.Collections;

namespace CommonHelpers.WASM
{
    public static class HObjectCollection
    {
        public static bool IsEmpty( IEnumerable collection )
        {
            collection.ValidateIsNotNull();

            // The non-generic IEnumerator does not derive from IDisposable, so disposal is tried
            // through a cast in the finally block.
            var rator = collection.GetEnumerator();

            try
            {
                return !rator.MoveNext();
            }
            finally
            {
                (rator as IDisposable)?.Dispose();
            }
        }

        public static int Count( IEnumerable collection )
        {
            collection.ValidateIsNotNull();
            return collection.GetEvaluator().Count;
        }

        public static int Count( IEnumerable collection, HConditionDelegate condition )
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

        public static bool Contains( IEnumerable collection, object obj )
        {
            return ZBIndexOf( collection, obj ) != -1;
        }

        public static int ZBIndexOf( IEnumerable collection, [HOptional] object obj )
        {
            collection.ValidateIsNotNull();

            int i = 0;

            foreach (var element in collection)
            {
                // object.Equals treats two nulls as equal and otherwise calls the element's
                // Equals. Boxed values compare by value and type: a boxed int 1 matches an int 1
                // but not 1L.
                if (object.Equals( element, obj ))
                    return i;

                ++i;
            }

            return -1;
        }

        public static int StrictZBIndexOf( IEnumerable collection, [HOptional] object obj )
        {
            var zbIdx = ZBIndexOf( collection, obj );

            if (zbIdx == -1)
                throw new InvalidOperationException();

            return zbIdx;
        }

        public static bool GetZBIndexOf( IEnumerable collection, [HOptional] object obj, out int index )
        {
            return (index = ZBIndexOf( collection, obj )) != -1;
        }

        public static bool Contains( IEnumerable collection, [HOptional] object obj,
            [HOptional] HEqualsCallback equalsCallback )
        {
            return ZBIndexOf( collection, obj, equalsCallback ) != -1;
        }

        public static int ZBIndexOf( IEnumerable collection, [HOptional] object obj,
            [HOptional] HEqualsCallback equalsCallback )
        {
            collection.ValidateIsNotNull();

            if (equalsCallback == null)
                return ZBIndexOf( collection, obj );

            int i = 0;

            foreach (var element in collection)
            {
                if (equalsCallback( element, obj ))
                    return i;

                ++i;
            }

            return -1;
        }

        public static int StrictZBIndexOf( IEnumerable collection, [HOptional] object obj, [HOptional] HEqualsCallback equalsCallback )
        {
            var zbIdx = ZBIndexOf( collection, obj, equalsCallback );

            if (zbIdx == -1)
                throw new InvalidOperationException();

            return zbIdx;
        }

        public static bool GetZBIndexOf( IEnumerable collection, [HOptional] object obj,
            [HOptional] HEqualsCallback equalsCallback, out int index )
        {
            return (index = ZBIndexOf( collection, obj, equalsCallback )) != -1;
        }

        /// <summary>
        /// Follows the same rules as the generic version: two nulls are equal, one null is unequal,
        /// and otherwise the lengths must match and object.Equals must hold for every pair in
        /// order.
        /// </summary>
        public static bool ConventEquals( [HOptional] IEnumerable collection_1, [HOptional] IEnumerable collection_2 )
        {
            if (collection_1 == null || collection_2 == null)
                return collection_1 == collection_2;

            var rator_1 = collection_1.GetEnumerator();
            var rator_2 = collection_2.GetEnumerator();

            try
            {
                while (true)
                {
                    bool moved_1 = rator_1.MoveNext();

                    if (moved_1 != rator_2.MoveNext())
                        return false;

                    if (!moved_1)
                        return true;

                    if (!object.Equals( rator_1.Current, rator_2.Current ))
                        return false;
                }
            }
            finally
            {
                (rator_1 as IDisposable)?.Dispose();
                (rator_2 as IDisposable)?.Dispose();
            }
        }

        public static void Process( IEnumerable collection, HEnumerationCallback procedure )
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

        public static bool Process( IEnumerable collection, HContinueEnumerationCallback procedure )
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
    }
}
