/*
 * Searches the WPF visual tree upward or downward for the first object that satisfies a predicate.
 * The two base methods take the predicate directly. The generic overloads build predicates that
 * match by type, or by type and Name, and cast the result. The Strict versions turn a null result
 * into an exception. Every search stops at its first hit.
 */
using System.Windows;
using System.Windows.Media;


namespace LorvoZo
{


  public static class XHVisualTreeHelper
  {
    static XHVisualTreeHelper()
    {
      LorvoZo_Windows.Access();
    }


    public static DependencyObject FindAncestor(DependencyObject descendantObject, XHVisualObjectPredicate predicate)
    {
      // The start object itself is never tested. The walk begins at its visual parent and recurses
      // upward until a match is found or the root's null parent ends it with null.
      XHArgChecking.VerifyNotNulls(descendantObject, predicate);

      DependencyObject ancestor = VisualTreeHelper.GetParent(descendantObject);
      return ancestor != null ? predicate(ancestor) ? ancestor : FindAncestor(ancestor, predicate) : null;
    }


    public static DependencyObject FindDescendantObject(DependencyObject parent, XHVisualObjectPredicate predicate)
    {
      XHArgChecking.VerifyNotNulls(parent, predicate);

      // Depth-first pre-order: each child is tested before its own descendants and before its
      // later siblings, so for children A and B, a match deep under A wins over B itself. The
      // parent is not tested.
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(parent, i);
        if (predicate(child))
          return child;

        DependencyObject descendant = FindDescendantObject(child, predicate);
        if (descendant != null)
          return descendant;
      }

      return null;
    }


    public static T FindAncestor<T>(DependencyObject descendantObject)
      where T : DependencyObject
    {
      // A null result casts to null for T, so a failed search returns null rather than throwing.
      return (T) FindAncestor(descendantObject,
                              delegate(DependencyObject visualObject)
                              {
                                return visualObject is T;
                              });
    }


    public static T FindAncestor<T>(DependencyObject descendantObject, string name)
      where T : FrameworkElement
    {
      XHArgChecking.VerifyNotNulls(descendantObject, name);

      return (T) FindAncestor(descendantObject,
                              delegate(DependencyObject visualObject)
                              {
                                T result = visualObject as T;
                                // Name must equal the given string exactly, with case significant;
                                // objects of another type fail even when their Name matches.
                                return result != null && result.Name == name;
                              });
    }


    public static T FindDescendantObject<T>(DependencyObject parent)
      where T : DependencyObject
    {
      return (T) FindDescendantObject(parent,
                                      delegate(DependencyObject visualObject)
                                      {
                                        return visualObject is T;
                                      });
    }


    public static T FindDescendantObject<T>(DependencyObject parent, string name)
      where T : FrameworkElement
    {
      XHArgChecking.VerifyNotNulls(parent, name);

      return (T) FindDescendantObject(parent,
                                      delegate(DependencyObject visualObject)
                                      {
                                        T result = visualObject as T;
                                        return result != null && result.Name == name;
                                      });
    }


    /// <summary>
    /// Unlike FindAncestor&lt;T&gt;, a failed search throws an operation-failed exception that
    /// names the type.
    /// </summary>
    public static T StrictFindAncestor<T>(DependencyObject descendantObject)
      where T : DependencyObject
    {
      T result = FindAncestor<T>(descendantObject);
      if (result == null)
        throw XHOpFailedExceptionCreator.Create("Visual ancestor of \"{0}\" type not found.", typeof(T));

      return result;
    }


    public static T StrictFindAncestor<T>(DependencyObject descendantObject, string name)
      where T : FrameworkElement
    {
      T result = FindAncestor<T>(descendantObject, name);
      if (result == null)
        throw XHOpFailedExceptionCreator.Create("Visual ancestor of \"{0}\" type not found by name: \"{1}\".", typeof(T), name);

      return result;
    }


    public static T StrictFindDescendantObject<T>(DependencyObject parent)
      where T : DependencyObject
    {
      T result = FindDescendantObject<T>(parent);
      if (result == null)
        throw XHOpFailedExceptionCreator.Create("Visual descendant object of \"{0}\" type not found.", typeof(T));

      return result;
    }


    public static T StrictFindDescendantObject<T>(DependencyObject parent, string name)
      where T : FrameworkElement
    {
      T result = FindDescendantObject<T>(parent, name);
      if (result == null)
        throw XHOpFailedExceptionCreator.Create("Visual descendant object of \"{0}\" type not found by name: \"{1}\".", typeof(T), name);

      return result;
    }
  }


}
