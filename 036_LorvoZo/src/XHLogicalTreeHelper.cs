/*
 * Walks a WPF logical tree for named lookups and bulk property changes. ProcessChildren visits
 * descendants depth-first, calling the callback on each child only after its own subtree, and
 * ProcessNodes handles the root last. The Set and Clear overloads pass a SetValue or ClearValue
 * lambda to ProcessNodes, and the Children variants just force processRoot to false. Only
 * FrameworkElement nodes are visited; other logical children, such as plain string content, are
 * skipped together with everything below them.
 */
using System;
using System.Windows;


namespace LorvoZo
{
  public static class XHLogicalTreeHelper
  {
    static XHLogicalTreeHelper()
    {
      LorvoZo_Windows.Access();
    }


    /// <summary>
    /// Throws instead of returning null: first when no node has the name, then when the node found
    /// is not a T. LogicalTreeHelper.FindLogicalNode also matches the root itself.
    /// </summary>
    public static T StrictFindLogicalNode<T>(FrameworkElement root, String elementName)
      where T : FrameworkElement
    {
      XHArgChecking.VerifyNotNulls(root, elementName);

      DependencyObject logicalObject = LogicalTreeHelper.FindLogicalNode(root, elementName);
      if (logicalObject == null)
        throw XHOpFailedExceptionCreator.Create("Logical node not found by name: \"{0}\".", elementName);
      if (!(logicalObject is T))
        throw XHOpFailedExceptionCreator.Create("Named logical node \"{0}\" is not of \"{1}\" type.", elementName, typeof(T));

      return (T) logicalObject;
    }


    public static void ProcessNodes(FrameworkElement root, XHProcessElementCallback callback)
    {
      ProcessNodes(root, true, callback);
    }


    public static void ProcessNodes(FrameworkElement root, bool processRoot, XHProcessElementCallback callback)
    {
      ProcessNodes(root, processRoot, true, callback);
    }


    public static void ProcessNodes(FrameworkElement root, bool processRoot, bool recursive, XHProcessElementCallback callback)
    {
      // Children are processed before the root, so for a window holding a panel that holds a
      // button, the order is button, panel, window.
      ProcessChildren(root, recursive, callback);

      if (processRoot)
        callback(root);
    }


    public static void ProcessChildren(FrameworkElement root, XHProcessElementCallback callback)
    {
      ProcessChildren(root, true, callback);
    }


    public static void ProcessChildren(FrameworkElement root, bool recursive, XHProcessElementCallback callback)
    {
      foreach (object obj in LogicalTreeHelper.GetChildren(root))
      {
        FrameworkElement element = obj as FrameworkElement;
        if (element != null)
        {
          // Recursing before the callback gives post-order; the two-argument overload keeps
          // recursion on for the whole subtree.
          if (recursive)
            ProcessChildren(element, callback);

          callback(element);
        }
      }
    }


    public static void SetNodeValue(FrameworkElement root, DependencyProperty property, Object value)
    {
      SetNodeValue(root, true, property, value);
    }


    public static void SetNodeValue(FrameworkElement root, bool processRoot, DependencyProperty property, Object value)
    {
      SetNodeValue(root, processRoot, true, property, value);
    }


    public static void SetNodeValue(FrameworkElement root, bool processRoot, bool recursive, DependencyProperty property, Object value)
    {
      // The same value reference is set on every visited node; by default the root is included and
      // the whole subtree is covered.
      ProcessNodes(root, processRoot, recursive,
                   element => element.SetValue(property, value));
    }


    public static void SetChildrenValue(FrameworkElement root, DependencyProperty property, Object value)
    {
      SetChildrenValue(root, true, property, value);
    }


    public static void SetChildrenValue(FrameworkElement root, bool recursive, DependencyProperty property, Object value)
    {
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


    public static void ClearNodeValue(FrameworkElement root, bool processRoot, bool recursive, DependencyProperty property)
    {
      ProcessNodes(root, processRoot, recursive,
                   element => element.ClearValue(property));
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
