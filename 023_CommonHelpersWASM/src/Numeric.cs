/*
 * Internal class, visible only inside this assembly, declaring two ToHexString overloads. Each
 * takes any object and a width, and one adds a withPrefix switch.
 */
namespace CommonHelpers.WASM
{
    internal static class Numeric
    {/*a*/
        public static string ToHexString(object value, int width) { /*sc*/
            throw null;
        } /*fc*/

        public static string ToHexString(object value, int width, bool withPrefix) { /*sc*/
            throw null;
        } /*fc*/
    }
}
