/*
 * Reports whether the calling code runs in the process's default application domain.
 */
namespace CommonHelpers.WASM
{
    public static class HAppDomain
    {/*a*/
        public static bool IsInDefaultAppDomain => System.AppDomain.CurrentDomain.IsDefaultAppDomain();
    }
}
