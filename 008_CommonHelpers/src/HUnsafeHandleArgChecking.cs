/*
 * void* versions of the handle argument guards. Each casts to IntPtr and calls the matching
 * HHandleArgChecking check, so messages and sentinels are the same.
 */
using System;

namespace CommonHelpers
{
    public static class HUnsafeHandleArgChecking
    {
        static HUnsafeHandleArgChecking() => CommonHelpers_PAccess.Access();

        public static unsafe void VerifyNotNull(void* value) => HHandleArgChecking.VerifyNotNull((IntPtr)value);

        public static unsafe void VerifyNotInvalidValue(void* value) => HHandleArgChecking.VerifyNotInvalidValue((IntPtr)value);

        /// <summary>
        /// With the flag set only -1 fails, and with it clear only zero fails.
        /// </summary>
        public static unsafe void VerifyNotInvalid(void* value, bool isOfInvalidHandleValueCategory) => HHandleArgChecking.VerifyNotInvalid((IntPtr)value, isOfInvalidHandleValueCategory);
    }
}
