/*
 * Non-generic counterparts of the sequence helpers, working on IEnumerable with object elements:
 * emptiness, counts, index searches, element-wise equality and callback processing. A non-generic
 * IEnumerator need not implement IDisposable. So methods that drive one by hand dispose it in a
 * finally block only when it does, while foreach loops leave that to the language. Every search
 * ends in GetZBIndexOf, and the searches differ only in whether a miss is reported as -1, false or
 * HElementNotFoundException.
 */
namespace CommonHelpers
{
    using System;
    using System.Collections;

    /// <summary>
    /// Set-collection related functions.
    /// </summary>
    public static class HObjectCollection
    {
        /* ####################################################################*/
        /* Static constructor
        /* ####################################################################*/
        #region Static constructor

        static HObjectCollection()
        {
            CommonHelpers_Core.Access();
        }

        #endregion
        /* ####################################################################*/
        /* Nested implementation
        /* ####################################################################*/
        #region Nested implementation

        public static bool IsEmpty(IEnumerable collection)
        {
            HArgChecking.VerifyNotNull(collection);

            var enumerator = collection.GetEnumerator();

            // try/finally stands in for using, since the enumerator is typed as IEnumerator and
            // may or may not be disposable.
            try
            {
                return !enumerator.MoveNext();
            }
            finally
            {
                if (enumerator is IDisposable)
                    ((IDisposable)enumerator).Dispose();
            }
        }
        public static int Count(IEnumerable collection)
        {
            HArgChecking.VerifyNotNull(collection);

            var enumerator = collection.GetEnumerator();

            try
            {
                var count = 0;
                // Every element is enumerated, so the cost is linear whatever the concrete
                // collection is.
                while (enumerator.MoveNext())
                    count++;

                return count;
            }
            finally
            {
                if (enumerator is IDisposable)
                    ((IDisposable)enumerator).Dispose();
            }
        }
        public static int Count(IEnumerable collection, HConditionDelegate condition)
        {
            HArgChecking.VerifyNotNulls(collection, condition);

            var count = 0;
            foreach (var element in collection)
            {
                // The condition sees each element as object; with a string test over ["a", 1, "b"]
                // the count is 2.
                if (condition(element))
                    ++count;
            }
            return count;
        }

        public static bool Contains(IEnumerable collection, object obj)
        {
            return Contains(collection, obj, null);
        }
        public static int ZBIndexOf(IEnumerable collection, [HOptional] object obj)
        {
            return ZBIndexOf(collection, obj, null);
        }
        public static int StrictZBIndexOf(IEnumerable collection, [HOptional] object obj)
        {
            return StrictZBIndexOf(collection, obj, null);
        }
        public static bool GetZBIndexOf(IEnumerable collection, [HOptional] object obj, out int index)
        {
            return GetZBIndexOf(collection, obj, null, out index);
        }

        public static bool Contains(IEnumerable collection, [HOptional] object obj, [HOptional] HEqualsCallback equalsCallback)
        {
            // The result is true when the search finds a position of 0 or above, so it stops at
            // the first match.
            return ZBIndexOf(collection, obj, equalsCallback) >= 0;
        }
        public static int ZBIndexOf(IEnumerable collection, [HOptional] object obj, [HOptional] HEqualsCallback equalsCallback)
        {
            GetZBIndexOf(collection, obj, equalsCallback, out var index);
            return index;
        }
        public static int StrictZBIndexOf(IEnumerable collection, [HOptional] object obj, [HOptional] HEqualsCallback equalsCallback)
        {
            // A miss becomes HElementNotFoundException here, so a returned index is never
            // negative.
            if (GetZBIndexOf(collection, obj, equalsCallback, out var index))
                return index;
            else
                throw new HElementNotFoundException();
        }
        public static bool GetZBIndexOf(IEnumerable collection, [HOptional] object obj, [HOptional] HEqualsCallback equalsCallback, out int index)
        {
            HArgChecking.VerifyNotNull(collection);

            var i = -1;

            foreach (var item in collection)
            {
                ++i;
                // With no callback, the static object.Equals decides, so two nulls match and boxed
                // values compare through their own Equals. The callback gets the element first and
                // obj second.
                var found = equalsCallback != null ? equalsCallback(item, obj) : Equals(item, obj);
                if (found)
                {
                    index = i;
                    return true;
                }
            }

            // Reached only after the whole sequence was walked without a match.
            index = -1;
            return false;
        }

        public static bool ConventEquals([HOptional] IEnumerable collection_1, [HOptional] IEnumerable collection_2)
        {
            if (ReferenceEquals(collection_1, collection_2))
                return true;

            // Only a mixed null pair is rejected; both-null was caught by ReferenceEquals, so both
            // sequences are non-null below.
            if (collection_1 == null && collection_2 != null
                || collection_1 != null && collection_2 == null)
                return false;

            var enumerator1 = collection_1.GetEnumerator();
            var enumerator2 = collection_2.GetEnumerator();
            try
            {
                for (; ; )
                {
                    // Both enumerators step together; equal lengths end on the same step, while a
                    // shorter sequence makes the end flags differ and the result false.
                    var isEndOfCollection1 = !enumerator1.MoveNext();
                    var isEndOfCollection2 = !enumerator2.MoveNext();

                    if (isEndOfCollection1 && isEndOfCollection2)
                        return true;
                    else if (isEndOfCollection1 != isEndOfCollection2)
                        return false;

                    var element1 = enumerator1.Current;
                    var element2 = enumerator2.Current;

                    if (!Equals(element1, element2))
                        return false;
                }
            }
            finally
            {
                // Each enumerator is disposed when it is disposable, on every path out of the
                // loop.
                if (enumerator1 is IDisposable)
                    ((IDisposable)enumerator1).Dispose();

                if (enumerator2 is IDisposable)
                    ((IDisposable)enumerator2).Dispose();
            }
        }

        public static void Process(IEnumerable collection, HEnumerationCallback procedure)
        {
            HArgChecking.VerifyNotNulls(collection, procedure);

            // The action is wrapped to return true, so the stopping overload walks every element.
            Process(collection, element =>
            {
                procedure(element);
                return true;
            });
        }
        public static bool Process(IEnumerable collection, HContinueEnumerationCallback procedure)
        {
            HArgChecking.VerifyNotNulls(collection, procedure);

            foreach (var element in collection)
            {
                // The first false from the callback ends the walk and becomes the result.
                if (!procedure(element))
                    return false;
            }

            return true;
        }

        #endregion
    }
}
