/*
 * Releases a COM interface pointer through the IUnknown release helper and skips null.
 * ResetAndRelease first takes the caller's value out through
 * HPointer.InterlockedNullValueExchange, then releases the value that call returned.
 */
using System;

namespace CommonHelpers
{
    public static class HCOMInterface
    {
        static HCOMInterface() => CommonHelpers_PAccess.Access();

        [HFullFunctionalModeRequired]
        public static unsafe bool Release([HOptional] IntPtr ptrIUnknown)
        {
            bool result = false;
            // A null pointer returns false and makes no release call.
            if (HPointer.IsNull(ptrIUnknown)) result = false; else
            {
                PAccessHlp.Impl.ReleaseIUnknown(ptrIUnknown.ToPointer());
                result = true;
            }
            
            return result;
        }

        /// <summary>
        /// Release receives whatever the exchange returned, so a field that already holds null
        /// gives false.
        /// </summary>
        [HFullFunctionalModeRequired]
        public static bool ResetAndRelease([HOptional] ref IntPtr ptrIUnknown) => Release(HPointer.InterlockedNullValueExchange(ref ptrIUnknown));
    }
}
