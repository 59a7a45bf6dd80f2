/*
 * void* counterpart of HHandle. The sentinels are the same zero and -1 values cast to pointers,
 * and most members cast to IntPtr and forward to the matching HHandle member. There are two
 * exceptions to that pattern. Exchange and its null and invalid variants swap a ref void* plainly.
 * The interlocked, reset and close-with-reset members instead work on a void** slot through
 * HUnsafePtr.InterlockedExchange. Close with no category flag uses zero as the sentinel.
 */
using System;

namespace CommonHelpers
{
    public static class HUnsafeHandle
    {
        #region NullValue, InvalidValue

        /// <summary>
        /// Both pointers are initialized from the HHandle fields, so pointer comparisons here match
        /// the IntPtr sentinels.
        /// </summary>
        public static readonly unsafe void* NullValue = (void*)HHandle.NullValue;

        public static readonly unsafe void* InvalidValue = (void*)HHandle.InvalidValue;

        #endregion

        static HUnsafeHandle() => CommonHelpers_PAccess.Access();

        public static unsafe bool IsNull(void* handle) => handle == NullValue;

        public static unsafe bool IsInvalidValue(void* handle) => handle == InvalidValue;

        public static unsafe bool IsInvalid(void* handle, bool isOfInvalidHandleValueCategory) => HHandle.IsInvalid((IntPtr)handle, isOfInvalidHandleValueCategory);

        public static unsafe void* GetNullOrInvalidValue(bool isOfInvalidHandleValueCategory) => HHandle.GetNullOrInvalidValue(isOfInvalidHandleValueCategory).ToPointer();

        public static unsafe bool SimpleValidationCheck([HOptional] void* handle, bool isOfInvalidHandleValueCategory) => HHandle.SimpleValidationCheck((IntPtr)handle, isOfInvalidHandleValueCategory);

        public static unsafe void SimpleVerification([HOptional] void* handle, bool isOfInvalidHandleValueCategory) => HHandle.SimpleVerification((IntPtr)handle, isOfInvalidHandleValueCategory);

        /// <summary>
        /// A plain read followed by a write, with no atomicity, so two concurrent callers can both
        /// receive the same old value.
        /// </summary>
        public static unsafe void* Exchange(ref void* handle, void* subst) { var r = handle; handle = subst; return r; }

        public static unsafe void* NullValueExchange(ref void* handle) => Exchange(ref handle, NullValue);

        public static unsafe void* InvalidValueExchange(ref void* handle) => Exchange(ref handle, InvalidValue);

        public static unsafe void* InterlockedExchange([HIn, HOut, HInterlockedAccess] void** pHandle, void* subst) => HUnsafePtr.InterlockedExchange(pHandle, subst);

        public static unsafe void* InterlockedNullValueExchange([HIn, HOut, HInterlockedAccess] void** pHandle) => InterlockedExchange(pHandle, NullValue);

        public static unsafe void* InterlockedInvalidValueExchange([HIn, HOut, HInterlockedAccess] void** pHandle) => InterlockedExchange(pHandle, InvalidValue);

        /// <summary>
        /// Only forwards to InterlockedExchange.
        /// </summary>
        public static unsafe void* _InterlockedExchange([HIn, HOut, HInterlockedAccess] void** pHandle, void* subst) => InterlockedExchange(pHandle, subst);

        public static unsafe void* Reset([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle) => Reset(pHandle, false);

        /// <summary>
        /// Stores the category's sentinel in *pHandle and returns the handle it held before.
        /// </summary>
        public static unsafe void* Reset([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle, bool isOfInvalidHandleValueCategory) => HUnsafePtr.InterlockedExchange(pHandle, isOfInvalidHandleValueCategory ? InvalidValue : NullValue);

        public static unsafe bool Close([HOptional] void* handle) => HHandle.Close((IntPtr)handle);

        public static unsafe bool Close([HOptional] void* handle, bool isOfInvalidHandleValueCategory) => HHandle.Close((IntPtr)handle, isOfInvalidHandleValueCategory);

        public static unsafe bool Close([HOptional] void* handle, [HOptional] HCloseHandleCallback closeHandleCallback) => HHandle.Close((IntPtr)handle, closeHandleCallback);

        /// <summary>
        /// A sentinel returns false. Otherwise the callback or CloseHandle closes the handle, as in
        /// HHandle.Close.
        /// </summary>
        public static unsafe bool Close([HOptional] void* handle, bool isOfInvalidHandleValueCategory, [HOptional] HCloseHandleCallback closeHandleCallback) => HHandle.Close((IntPtr)handle, isOfInvalidHandleValueCategory, closeHandleCallback);

        /// <summary>
        /// *pHandle becomes zero first, then the old value is closed, so a slot that is already
        /// zero closes nothing.
        /// </summary>
        public static unsafe bool SetNullAndClose([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle) => Close(InterlockedNullValueExchange(pHandle));

        public static unsafe bool SetNullAndClose([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle, [HOptional] HCloseHandleCallback closeHandleCallback) => Close(InterlockedNullValueExchange(pHandle), closeHandleCallback);

        /// <summary>
        /// Stores -1 in *pHandle first, then closes the value it held.
        /// </summary>
        public static unsafe bool InvalidateAndClose([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle) => Close(InterlockedInvalidValueExchange(pHandle));

        public static unsafe bool InvalidateAndClose([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle, [HOptional] HCloseHandleCallback closeHandleCallback) => Close(InterlockedInvalidValueExchange(pHandle), closeHandleCallback);

        public static unsafe bool ResetAndClose([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle, bool isOfInvalidHandleValueCategory) => ResetAndClose(pHandle, isOfInvalidHandleValueCategory, null);

        /// <summary>
        /// Reset stores the sentinel before Close runs, and Close receives the same flag, so a slot
        /// that was already reset returns false.
        /// </summary>
        public static unsafe bool ResetAndClose([HOptional, HIn, HOut, HInterlockedAccess] void** pHandle, bool isOfInvalidHandleValueCategory, [HOptional] HCloseHandleCallback closeHandleCallback) => Close(Reset(pHandle, isOfInvalidHandleValueCategory), isOfInvalidHandleValueCategory, closeHandleCallback);
    }
}
