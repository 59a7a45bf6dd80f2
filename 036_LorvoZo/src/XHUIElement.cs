/*
 * Maps points from an element's coordinate space into that of another element, such as a parent.
 */
using System.Windows;


namespace LorvoZo
{


  public static class XHUIElement
  {
    static XHUIElement()
    {
      LorvoZo_Windows.Access();
    }


    public static Point GetRelativePoint(UIElement element, UIElement parent, Point point)
    {
      return element.TransformToVisual(parent).Transform(point);
    }


    public static Point GetRelativeOffset(UIElement element, UIElement parent)
    {
      // default(Point) is (0,0), so the result is the element's top-left corner in parent
      // coordinates.
      return GetRelativePoint(element, parent, default(Point));
    }
  }


}
