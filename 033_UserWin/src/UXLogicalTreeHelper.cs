/*
 * Walks a WPF logical tree, either to find a named element of a required type or to run a callback
 * over FrameworkElement nodes. The ProcessNodes overloads fill in defaults and lead to
 * ProcessChildren, which visits each child's descendants before the child itself, so the root,
 * when included, is handled last. The set and clear helpers pass a callback that sets or clears
 * one dependency property on each visited node.
 */
using System.Windows;
using CommonHelpers;

namespace UserWin
{
    public static class UXLogicalTreeHelper
    {
        /// <summary>
        /// Runs once before any member of this class is first used, so UserWin_Library.Access is
        /// called ahead of any lookup or walk.
        /// </summary>
        static UXLogicalTreeHelper()
        {
            UserWin_Library.Access();
        }

        public static T StrictFindLogicalNode<T>(FrameworkElement root, string elementName)
            where T : FrameworkElement
        {
            HArgChecking.VerifyNotNulls(root, elementName);

            // FindLogicalNode searches root and its logical descendants by name and returns null
            // when nothing matches, which the next check turns into an exception.
            var element = LogicalTreeHelper.FindLogicalNode(root, elementName);

            if (element == null)
                throw HOpFailedExceptionCreator.Create("Logical node not found by name: \"{0}\".", elementName);

            // A node found by name but of another type also fails, so the cast below cannot throw.
            if (!(element is T))
                throw HOpFailedExceptionCreator.Create("Named logical node \"{0}\" is not of \"{1}\" type.", elementName, typeof(T));

            return (T)element;
        }

        public static void ProcessNodes(FrameworkElement root, HProcessElementCallback callback)
        {
            ProcessNodes(root, true, callback);
        }

        public static void ProcessNodes(FrameworkElement root, bool processRoot, HProcessElementCallback callback)
        {
            ProcessNodes(root, processRoot, true, callback);
        }

        public static void ProcessNodes(FrameworkElement root, bool processRoot, bool recursive,
            HProcessElementCallback callback)
        {
            // Children are processed before root, and with processRoot false only descendants are
            // touched, which is how the Children variants below leave root alone.
            ProcessChildren(root, recursive, callback);

            if (processRoot)
            {
                callback(root);
            }
        }


        public static void ProcessChildren(FrameworkElement root, HProcessElementCallback callback)
        {
            ProcessChildren(root, true, callback);
        }

        public static void ProcessChildren(FrameworkElement root, bool recursive, HProcessElementCallback callback)
        {
            // Process the rest of the levels.
            foreach (var o in LogicalTreeHelper.GetChildren(root))
            {
                // Logical children can be non-element objects such as strings; these are skipped
                // along with anything beneath them.
                var child = o as FrameworkElement;

                if (child != null)
                {
                    // Recursion goes through the two-argument overload, which passes true, so
                    // deeper levels are also walked fully. For Grid > Panel > Button the callback
                    // order is Button, Panel, then Grid only if processRoot is set.
                    if (recursive)
                    {
                        ProcessChildren(child, callback);
                    }

                    callback(child);
                }
            }
        }


        public static void SetNodeValue(FrameworkElement root, DependencyProperty property, object value)
        {
            SetNodeValue(root, true, property, value);
        }

        public static void SetNodeValue(FrameworkElement root, bool processRoot, DependencyProperty property,
            object value)
        {
            SetNodeValue(root, processRoot, true, property, value);
        }

        public static void SetNodeValue(FrameworkElement root, bool processRoot, bool recursive,
            DependencyProperty property, object value)
        {
            // The lambda captures property and value and calls SetValue on every visited node,
            // giving each one a local value that overrides style and inherited values.
            ProcessNodes(root, processRoot, recursive,
                element => { element.SetValue(property, value); });
        }

        public static void SetChildrenValue(FrameworkElement root, DependencyProperty property, object value)
        {
            SetChildrenValue(root, true, property, value);
        }

        public static void SetChildrenValue(FrameworkElement root, bool recursive, DependencyProperty property,
            object value)
        {
            // Passes processRoot as false, so root keeps its own value while its children are
            // changed.
            SetNodeValue(root, false, recursive, property, value);
        }


        public static void ClearNodeValue(FrameworkElement root, DependencyProperty property)
        {
            ClearNodeValue(root, true, property);
        }

        public static void ClearNodeValue(FrameworkElement root, bool processRoot, DependencyProperty property)
        {
            ClearNodeValue(root, processRoot, true, property);
        }

        public static void ClearNodeValue(FrameworkElement root, bool processRoot, bool recursive,
            DependencyProperty property)
        {
            // ClearValue removes each visited node's local value, letting it fall back to style,
            // inherited or default values.
            ProcessNodes(root, processRoot, recursive,
                element => { element.ClearValue(property); });
        }

        public static void ClearChildrenValue(FrameworkElement root, DependencyProperty property)
        {
            ClearChildrenValue(root, true, property);
        }

        public static void ClearChildrenValue(FrameworkElement root, bool recursive, DependencyProperty property)
        {
            ClearNodeValue(root, false, recursive, property);
        }
    }
}
