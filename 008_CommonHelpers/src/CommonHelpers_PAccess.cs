/*
 * Calling the empty Access method triggers the static constructor once, which in turn calls
 * CommonHelpers_Sys.Access.
 */
using static CommonHelpers.PAccessHlp;

namespace CommonHelpers
{
    public static class CommonHelpers_PAccess
    {
        static CommonHelpers_PAccess() => CommonHelpers_Sys.Access();
        public static void Access() { }
    }
}
