/*
 * void* null-pointer guards that throw the shared ArgumentException_NullPointer from
 * HPointerArgChecking.
 */
namespace CommonHelpers
{
    public static class HUnsafePtrArgChecking
    {
        static HUnsafePtrArgChecking() => CommonHelpers_PAccess.Access();

        public static unsafe void VerifyNotNull(void* value) => HPointerArgChecking.VerifyNotNull((System.IntPtr)value);

        public static unsafe void VerifyNotNulls(params void*[] values)
        {
            // Unlike the IntPtr version, a null array throws ArgumentNullException here directly,
            // without going through HArgChecking.
            if (values == null) throw new System.ArgumentNullException();
            foreach (void* i in values) if (HUnsafePtr.IsNull(i)) throw HPointerArgChecking.ArgumentException_NullPointer;
        }
    }
}
