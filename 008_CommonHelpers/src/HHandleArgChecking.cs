/*
 * Argument guards that throw ArgumentException when a handle equals a sentinel: zero, -1, or the
 * one picked by the category flag.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
    public static class HHandleArgChecking
    {
        static HHandleArgChecking() => CommonHelpers_PAccess.Access();

        #region HHandleArgChecking_OptionsMembers

        /// <summary>
        /// Each access builds a new exception instance, so every throw uses its own object.
        /// </summary>
        public static ArgumentException ArgumentException_InvalidHandle => new ArgumentException("Handle is invalid.");

        public static ArgumentException ArgumentException_InvalidHandleValue => new ArgumentException("Handle value is invalid.");

        #endregion

        #region HHandleArgChecking_MemberExport

        public static void VerifyNotNull(IntPtr value)
        {
            if (HHandle.IsNull(value)) throw ArgumentException_InvalidHandle; 
        }

        public static void VerifyNotInvalidValue(IntPtr value)
        {
            if (HHandle.IsInvalidValue(value)) throw ArgumentException_InvalidHandleValue; 
        }

        /// <summary>
        /// The same InvalidHandle message is used whichever sentinel matched. Only
        /// VerifyNotInvalidValue uses the InvalidHandleValue message.
        /// </summary>
        public static void VerifyNotInvalid(IntPtr value, bool isOfInvalidHandleValueCategory) { if (HHandle.IsInvalid(value, isOfInvalidHandleValueCategory)) throw ArgumentException_InvalidHandle; }

        #endregion
    }
}
