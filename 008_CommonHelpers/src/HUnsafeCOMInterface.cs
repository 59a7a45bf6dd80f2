/*
 * void* wrappers for releasing a COM interface pointer. ResetAndRelease exchanges *ppIUnknown
 * first, then releases the previous value.
 */
namespace CommonHelpers
{
    public static class HUnsafeCOMInterface
    {
        static HUnsafeCOMInterface() => CommonHelpers_PAccess.Access();

        public static unsafe bool Release([HOptional] void* pIUnknown) => HCOMInterface.Release((System.IntPtr)pIUnknown);

        public static unsafe bool ResetAndRelease([HOptional, HInterlockedAccess] void** ppIUnknown) => Release(HUnsafePtr.InterlockedNullValueExchange(ppIUnknown));
    }
}
