/*
 * Holds one parameterless static method, CollectAndWait, with no return value.
 */
namespace CommonHelpers.WASM
{
    public static class HGC
    {/*a*/
        public static void CollectAndWait() { /*sc*/
            throw null;
        } /*fc*/
    }
}
