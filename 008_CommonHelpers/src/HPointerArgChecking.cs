/*
 * Argument guards that throw ArgumentException when an IntPtr is null, for one value or for each
 * value in a params array.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
    public static class HPointerArgChecking
    {
        static HPointerArgChecking() => CommonHelpers_PAccess.Access();

        #region HPointerArgChecking_OptionsMembers

        /// <summary>
        /// Each access creates a new exception. The unsigned and void* checkers throw this same
        /// NullPointer exception.
        /// </summary>
        public static ArgumentException ArgumentException_NullPointer => new ArgumentException("Pointer value is null.");

        public static ArgumentException ArgumentException_InvalidPointerValue => new ArgumentException("Pointer value is invalid.");

        #endregion

        #region HArguments_MemberExport

        public static void VerifyNotNull(IntPtr value) { if (HPointer.IsNull(value)) throw ArgumentException_NullPointer; }

        public static void VerifyNotNulls(params IntPtr[] values)
        {
            // The array itself must not be null. An empty array passes, and the first null element
            // stops the scan.
            HArgChecking.VerifyNotNull(values);

            foreach (IntPtr i in values) if (HPointer.IsNull(i)) throw ArgumentException_NullPointer;
        }

        #endregion
    }
}
