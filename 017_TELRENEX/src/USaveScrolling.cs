/*
 * Holds a left and a top scroll offset as floats, set together by the constructor.
 */
namespace TELRENEX
{
    public struct USaveScrolling
    {
        public float Left;
        public float Top;

        public USaveScrolling(float left, float top)
        {
            this.Left = left;
            this.Top = top;
        }
    }
}
