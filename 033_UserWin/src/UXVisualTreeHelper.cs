/*
 * Searches the WPF visual tree upward or downward for the first object that matches a predicate, a
 * type, or a type together with a Name. The two predicate overloads do the recursive walks. The
 * generic overloads wrap them with type or name tests and cast the result. The Strict variants
 * call the generic ones and throw the exception built by HOpFailedExceptionCreator instead of
 * returning null.
 */
using System.Windows;
using System.Windows.Media;

using CommonHelpers;

namespace UserWin
{
    public static class UXVisualTreeHelper
    {
        static UXVisualTreeHelper()
        {
            UserWin_Library.Access();
        }

        public static DependencyObject FindAncestor(DependencyObject descendantObject, HVisualObjectPredicate predicate)
        {
            HArgChecking.VerifyNotNulls(descendantObject, predicate);

            // The starting object itself is never tested; parents are tested nearest first, and
            // recursion stops when GetParent returns null at the root, giving one call level per
            // ancestor.
            DependencyObject parent = VisualTreeHelper.GetParent(descendantObject);
            if (parent != null)
                return predicate(parent) ? parent : FindAncestor(parent, predicate);

            return null;
        }

        public static DependencyObject FindDescendantObject(DependencyObject parent, HVisualObjectPredicate predicate)
        {
            HArgChecking.VerifyNotNulls(parent, predicate);

            // The search is depth-first pre-order: each child is tested before its own subtree,
            // and that subtree is searched fully before the next sibling. The first match in that
            // order wins, which need not be the shallowest, and the start object is never tested.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); ++i)
            {
                DependencyObject childObject = VisualTreeHelper.GetChild(parent, i);
                if (predicate(childObject))
                    return childObject;

                DependencyObject descendant = FindDescendantObject(childObject, predicate);
                if (descendant != null)
                    return descendant;
            }
            return null;
        }

        public static T FindAncestor<T>(DependencyObject descendantObject) where T : DependencyObject
        {
            // The predicate accepts only T, so the cast cannot fail; a null result casts to null.
            // The null check on the argument happens in the predicate overload.
            return (T)FindAncestor(descendantObject, visualObject => visualObject is T);
        }

        public static T FindAncestor<T>(DependencyObject descendantObject, string name) where T : FrameworkElement
        {
            HArgChecking.VerifyNotNulls(descendantObject, name);

            // Both type and exact Name must match; a T with another name is skipped and the walk
            // keeps going upward.
            return (T)FindAncestor(descendantObject, visualObject => visualObject is T && ((T)visualObject).Name == name);
        }

        public static T FindDescendantObject<T>(DependencyObject parent) where T : DependencyObject
        {
            return (T)FindDescendantObject(parent, visualObject => visualObject is T);
        }

        public static T FindDescendantObject<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            HArgChecking.VerifyNotNulls(parent, name);

            // The Name test uses string ==, so case must match exactly.
            return (T)FindDescendantObject(parent, visualObject => visualObject is T && ((T)visualObject).Name == name);
        }

        public static T StrictFindAncestor<T>(DependencyObject descendantObject) where T : DependencyObject
        {
            T ancestor = FindAncestor<T>(descendantObject);

            // Unlike FindAncestor<T>, finding nothing is an error here, so callers need no null
            // check.
            if (ancestor == null)
                throw HOpFailedExceptionCreator.Create("Visual ancestor of \"{0}\" type not found.", typeof(T));

            return ancestor;
        }

        public static T StrictFindAncestor<T>(DependencyObject descendantObject, string name) where T : FrameworkElement
        {
            T ancestor = FindAncestor<T>(descendantObject, name);

            // The message includes both the type and the searched name.
            if (ancestor == null)
                throw HOpFailedExceptionCreator.Create("Visual ancestor of \"{0}\" type not found by name: \"{1}\".", typeof(T), name);

            return ancestor;
        }

        public static T StrictFindDescendantObject<T>(DependencyObject parent) where T : DependencyObject
        {
            T descendant = FindDescendantObject<T>(parent);

            // The failure happens only after the whole subtree below the parent has been searched.
            if (descendant == null)
                throw HOpFailedExceptionCreator.Create("Visual descendant object of \"{0}\" type not found.", typeof(T));

            return descendant;
        }

        public static T StrictFindDescendantObject<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            T descendant = FindDescendantObject<T>(parent, name);

            if (descendant == null)
                throw HOpFailedExceptionCreator.Create("Visual descendant object of \"{0}\" type not found by name: \"{1}\".", typeof(T), name);

            return descendant;
        }
    }
}
