/*
 * Holds a left and a top scroll offset as two mutable float fields.
 */
namespace TELRENEX {
    public struct USaveScrolling {
        public USaveScrolling(float left, float top) {
            Left = left;
            Top = top;
        }
        
        public float Left;
        public float Top;
    }
}
