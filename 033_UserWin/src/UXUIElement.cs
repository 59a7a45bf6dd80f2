/*
 * Maps points between WPF coordinate spaces by asking an element for its transform to another
 * visual and applying that transform to a point.
 */
using System.Windows;
using System.Windows.Media;

namespace UserWin
{
    public static class UXUIElement
    {
        static UXUIElement()
        {
            UserWin_Library.Access();
        }

        public static Point GetRelativePoint(UIElement element, UIElement parent, Point point)
        {
            var transform = element.TransformToVisual(parent);
            return transform.Transform(point);
        }

        public static Point GetRelativeOffset(UIElement element, UIElement parent)
        {
            // new Point() is (0,0), so the result is where the element's top-left corner lies in
            // the parent's coordinates.
            return GetRelativePoint(element, parent, new Point());
        }
    }
}
