/*
 * Non-generic counterparts of the XHCollection lookup, counting, comparison and processing
 * helpers, working on IEnumerable with each element as object. The non-generic IEnumerator is not
 * IDisposable, so methods that drive an enumerator by hand dispose it in finally only when it
 * implements IDisposable. The foreach loops do the same implicitly. Lookups report zero-based
 * indexes with -1 for no match, and the callback-free overloads pass null so that object.Equals
 * decides.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LorvoZo
{
    public static class XHObjectCollection
    {
        static XHObjectCollection()
        {
            // Runs LorvoZo_Core.Access() before any member of this type is first used; the other
            // public types here do the same.
            LorvoZo_Core.Access();
        }

        /// <summary>
        /// Reads at most one element, and the enumerator is disposed even if MoveNext throws.
        /// </summary>
        public static bool IsEmpty(IEnumerable collection)
        {
            XHArgChecking.VerifyNotNull(collection);
            IEnumerator e = collection.GetEnumerator();
            try
            {
                return e.MoveNext() == false;
            }
            finally
            {
                if (e is IDisposable) ((IDisposable)e).Dispose();
            }
        }

        public static int Count(IEnumerable collection)
        {
            XHArgChecking.VerifyNotNull(collection);
            IEnumerator e = collection.GetEnumerator();
            try
            {
                int cnt = 0;
                while (e.MoveNext()) cnt++;
                return cnt;
            }
            finally
            {
                if (e is IDisposable) ((IDisposable)e).Dispose();
            }
        }

        /// <summary>
        /// Each element, nulls included, goes to condition, and the whole collection is always
        /// walked.
        /// </summary>
        public static int Count(IEnumerable collection, XHConditionDelegate condition)
        {
            XHArgChecking.VerifyNotNulls(collection, condition);
            int cnt = 0;
            foreach (object element in collection)
                if (condition(element)) cnt++;
            return cnt;
        }

        public static bool Contains(IEnumerable collection, object obj)
        {
            return Contains(collection, obj, null);
        }

        public static int ZBIndexOf(IEnumerable collection, [XHOptional] object obj)
        {
            return ZBIndexOf(collection, obj, null);
        }

        public static int StrictZBIndexOf(IEnumerable collection, [XHOptional] object obj)
        {
            return StrictZBIndexOf(collection, obj, null);
        }

        public static bool GetZBIndexOf(IEnumerable collection, [XHOptional] object obj, out int index)
        {
            return GetZBIndexOf(collection, obj, null, out index);
        }

        public static bool Contains(IEnumerable collection, [XHOptional] object obj, [XHOptional] XHEqualsCallback equalsCallback)
        {
            return ZBIndexOf(collection, obj, equalsCallback) >= 0;
        }

        public static int ZBIndexOf(IEnumerable collection, [XHOptional] object obj, [XHOptional] XHEqualsCallback equalsCallback)
        {
            int i;
            GetZBIndexOf(collection, obj, equalsCallback, out i);
            return i;
        }

        public static int StrictZBIndexOf(IEnumerable collection, [XHOptional] object obj, [XHOptional] XHEqualsCallback equalsCallback)
        {
            int i;
            if (GetZBIndexOf(collection, obj, equalsCallback, out i)) return i;
            else throw new XHElementNotFoundException();
        }

        /// <summary>
        /// Returns on the first match, so the lowest index wins. object.Equals handles null on
        /// either side, and a callback gets the element first and obj second.
        /// </summary>
        public static bool GetZBIndexOf(IEnumerable collection, [XHOptional] object obj, [XHOptional] XHEqualsCallback equalsCallback, out int index)
        {
            XHArgChecking.VerifyNotNull(collection);
            int i = -1;
            foreach (object element in collection)
            {
                i++;
                if (equalsCallback != null ? equalsCallback(element, obj) : object.Equals(element, obj))
                {
                    index = i;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        /// <summary>
        /// Two nulls, or the same instance, compare equal without enumerating. Otherwise elements
        /// are compared pairwise in order with object.Equals, and different lengths give false on
        /// the step where only one enumerator advances.
        /// </summary>
        public static bool ConventEquals([XHOptional] IEnumerable collection_1, [XHOptional] IEnumerable collection_2)
        {
            if (object.ReferenceEquals(collection_1, collection_2)) return true;
            else if ((collection_1 != null && collection_2 == null) || (collection_1 == null && collection_2 != null)) return false;
            // Neither collection is null from here on, since the both-null case was caught by
            // ReferenceEquals and the one-null case returned false.
            IEnumerator en1 = collection_1.GetEnumerator();
            try
            {
                // The nested try ensures en1 is disposed even if obtaining or reading en2 throws.
                IEnumerator en2 = collection_2.GetEnumerator();
                try
                {
                    while (true)
                    {
                        bool moveNext1 = en1.MoveNext(), moveNext2 = en2.MoveNext();
                        if (!moveNext1 && !moveNext2) return true;
                        else if (moveNext1 != moveNext2) return false;
                        object element1 = en1.Current, element2 = en2.Current;
                        if (!object.Equals(element1, element2)) return false;
                    }
                }
                finally
                {
                    if ((object)en2 is IDisposable) ((IDisposable)(object)en2).Dispose();
                }
            }
            finally
            {
                if ((object)en1 is IDisposable) ((IDisposable)(object)en1).Dispose();
            }
        }

        public static void Process(IEnumerable collection, XHEnumerationCallback procedure)
        {
            XHArgChecking.VerifyNotNulls(collection, procedure);
            // The anonymous method always returns true, so the stopping overload visits every
            // element.
            Process(collection, delegate(object element)
            {
                procedure(element);
                return true;
            });
        }

        /// <summary>
        /// Returns false at the first element for which procedure returns false, leaving the rest
        /// unvisited. Otherwise it returns true, including for an empty collection.
        /// </summary>
        public static bool Process(IEnumerable collection, XHContinueEnumerationCallback procedure)
        {
            XHArgChecking.VerifyNotNulls(collection, procedure);
            foreach (object element in collection)
                if (procedure(element) == false) return false;
            return true;
        }
    }
}
