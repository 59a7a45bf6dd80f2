/*
 * Holds a single static Access method whose body does nothing.
 */
namespace CommonHelpers
{
    public static class CommonHelpers_Data
    {
        public static void Access( ) { }
    }
}
