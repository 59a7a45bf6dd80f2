/*
 * UIntPtr counterparts of the pointer null guards. They throw the same exception as
 * HPointerArgChecking.
 */
namespace CommonHelpers
{
    public static class HUPointerArgChecking
    {
        static HUPointerArgChecking() => CommonHelpers_PAccess.Access();

        #region HArguments_MemberExport

        public static void VerifyNotNull(System.UIntPtr value) { if (HUPointer.IsNull(value)) throw HPointerArgChecking.ArgumentException_NullPointer; }

        public static void VerifyNotNulls(params System.UIntPtr[] values)
        {
            // A null array is rejected first. An empty array passes, and any null element throws.
            HArgChecking.VerifyNotNull(values);

            foreach (System.UIntPtr i in values) if (HUPointer.IsNull(i)) throw HPointerArgChecking.ArgumentException_NullPointer;
        }

        #endregion
    }
}
