/*
 * Loads the native helper implementation once, on first use, from the assembly returned by
 * CommonHelpersLibrary. Access has an empty body; calling it only makes sure the static
 * constructor has run.
 */
namespace CommonHelpers {
    internal static class PAccessHlp {
        public static readonly ISysHelpers_PAccess Impl;

        public static void Access() {
        }

        static PAccessHlp() {
            CommonHelpers_PAccess.Access();
            // GetType with true throws if the type is missing, and the cast throws if the type
            // does not implement ISysHelpers_PAccess.
            Impl = (ISysHelpers_PAccess) HType.CreateInstance(
                CommonHelpersLibrary.GetOrLoadCommonHelpersAssembly_CPP().GetType("CommonHelpers.SysHelpers_PAccess", true));
        }
    }
}
