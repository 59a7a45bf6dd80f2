/*
 * Declares a static class with one parameterless Access method that returns without doing
 * anything.
 */
namespace CommonHelpers
{
    public static class CommonHelpers_Console
    {
        public static void Access()
        {
        }
    }
}
