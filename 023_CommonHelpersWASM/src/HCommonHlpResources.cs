/*
 * Exposes a ResourceManager for library resources and a string lookup keyed by a MethodBase passed
 * as a getter method.
 */
namespace CommonHelpers.WASM
{
    using System.Reflection;
    using System.Resources;
    using HEscapingExceptions;

    public static class HCommonHlpResources
    {
        public static ResourceManager ResourceManager => throw null;

        public static string TryGetString(MethodBase getMethod)
        { /*sc*/
            throw null;
        }/*fc*/
    }
}
