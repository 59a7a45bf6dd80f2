/*
 * Static helpers for Windows-style handles with two sentinels, NullValue (zero) and InvalidValue
 * (-1). The bool isOfInvalidHandleValueCategory picks which sentinel means "no handle" for a call.
 * Validation, reset and close members compare only against that chosen sentinel. Every close path
 * ends in one Close, which skips the sentinel and otherwise runs the callback or CloseHandle. The
 * ResetAndClose family first swaps the caller's variable to the sentinel with
 * Interlocked.Exchange, so the variable is cleared before the close runs.
 */
using System;
using System.Threading;

namespace CommonHelpers
{
    public static class HHandle
    {
        #region NullValue, InvalidValue

        public static readonly IntPtr NullValue = IntPtr.Zero;

        public static readonly IntPtr InvalidValue = new IntPtr(-1);

        #endregion

        static HHandle() => CommonHelpers_PAccess.Access();

        public static bool IsNull(IntPtr handle) => handle == NullValue;

        public static bool IsInvalidValue(IntPtr handle) => handle == InvalidValue;

        /// <summary>
        /// Example: with the flag false, zero is invalid while -1 is treated as a usable handle.
        /// </summary>
        public static bool IsInvalid(IntPtr handle, bool isOfInvalidHandleValueCategory) => handle == GetNullOrInvalidValue(isOfInvalidHandleValueCategory);

        public static IntPtr GetNullOrInvalidValue(bool isOfInvalidHandleValueCategory) => isOfInvalidHandleValueCategory ? InvalidValue : NullValue;

        /// <summary>
        /// Only the category's own sentinel fails this check, so a zero handle in the -1 category
        /// passes.
        /// </summary>
        public static bool SimpleValidationCheck([HOptional] IntPtr handle, bool isOfInvalidHandleValueCategory) => isOfInvalidHandleValueCategory ? handle != InvalidValue : handle != NullValue;

        public static void SimpleVerification([HOptional] nint handle, bool isOfInvalidHandleValueCategory) { if (!SimpleValidationCheck(handle, isOfInvalidHandleValueCategory)) throw new ArgumentException(isOfInvalidHandleValueCategory ? "Handle value is invalid." : "Handle value is null."); }

        public static IntPtr Exchange([HVolatileAccess] ref IntPtr handle, IntPtr subst) => HPointer.Exchange(ref handle, subst);

        public static IntPtr NullValueExchange([HVolatileAccess] ref IntPtr handle) => Exchange(ref handle, NullValue);

        public static IntPtr InvalidValueExchange([HVolatileAccess] ref IntPtr handle) => Exchange(ref handle, InvalidValue);

        /// <summary>
        /// Atomic swap through Interlocked.Exchange that returns the previous value.
        /// </summary>
        public static IntPtr InterlockedExchange([HInterlockedAccess] ref IntPtr handle, IntPtr subst) => Interlocked.Exchange(ref handle, subst);

        public static IntPtr InterlockedNullValueExchange([HInterlockedAccess] ref IntPtr handle) => InterlockedExchange(ref handle, NullValue);

        public static IntPtr InterlockedInvalidValueExchange([HInterlockedAccess] ref IntPtr handle) => InterlockedExchange(ref handle, InvalidValue);

        /// <summary>
        /// This overload uses the null category.
        /// </summary>
        public static IntPtr Reset([HOptional, HInterlockedAccess] ref IntPtr handle) => Reset(ref handle, false);

        /// <summary>
        /// Atomically stores the sentinel and returns the old value. Among callers racing on one
        /// variable, only one of them receives the non-sentinel handle.
        /// </summary>
        public static IntPtr Reset([HOptional, HInterlockedAccess] ref IntPtr handle, bool isOfInvalidHandleValueCategory) => Interlocked.Exchange(ref handle, isOfInvalidHandleValueCategory ? InvalidValue : NullValue);

        /// <summary>
        /// This overload uses the null category and closes with CloseHandle.
        /// </summary>
        public static bool Close([HOptional] IntPtr handle) => Close(handle, false);

        public static bool Close([HOptional] IntPtr handle, bool isOfInvalidHandleValueCategory) => Close(handle, isOfInvalidHandleValueCategory, null);

        public static bool Close([HOptional] IntPtr handle, [HOptional] HCloseHandleCallback closeHandleCallback) => Close(handle, false, closeHandleCallback);

        public static bool Close([HOptional] IntPtr handle, bool isOfInvalidHandleValueCategory, [HOptional] HCloseHandleCallback closeHandleCallback)
        {
            // A sentinel returns false without closing anything, so closing a variable that was
            // already reset does nothing.
            if (!SimpleValidationCheck(handle, isOfInvalidHandleValueCategory)) return false;

            // A supplied callback replaces CloseHandle entirely. When CloseHandle reports failure,
            // an exception is built from the last Win32 error and thrown.
            if (closeHandleCallback != null) closeHandleCallback(handle); else if (!Win32_PAccess.CloseHandle(handle)) throw HWin32Error.CreateExceptionFromLastError();

            return true;
        }

        /// <summary>
        /// SetNullAndClose uses the zero category and InvalidateAndClose uses the -1 category. Both
        /// clear the variable before closing.
        /// </summary>
        public static bool SetNullAndClose([HOptional, HInterlockedAccess] ref IntPtr handle) => SetNullAndClose(ref handle, null);

        public static bool SetNullAndClose([HOptional, HInterlockedAccess] ref IntPtr handle, [HOptional] HCloseHandleCallback closeHandleCallback) => ResetAndClose(ref handle, false, closeHandleCallback);

        public static bool InvalidateAndClose([HOptional, HInterlockedAccess] ref IntPtr handle) => InvalidateAndClose(ref handle, null);

        public static bool InvalidateAndClose([HOptional, HInterlockedAccess] ref IntPtr handle, [HOptional] HCloseHandleCallback closeHandleCallback) => ResetAndClose(ref handle, true, closeHandleCallback);

        public static bool ResetAndClose([HOptional, HInterlockedAccess] ref IntPtr handle, bool isOfInvalidHandleValueCategory) => ResetAndClose(ref handle, isOfInvalidHandleValueCategory, null);

        /// <summary>
        /// Reset runs first as the argument, so the variable already holds the sentinel even if
        /// Close or the callback throws.
        /// </summary>
        public static bool ResetAndClose([HOptional, HInterlockedAccess] ref IntPtr handle, bool isOfInvalidHandleValueCategory, [HOptional] HCloseHandleCallback closeHandleCallback) => Close(Reset(ref handle, isOfInvalidHandleValueCategory), isOfInvalidHandleValueCategory, closeHandleCallback);
    }
}
