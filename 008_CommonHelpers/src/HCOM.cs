/*
 * Frees COM task-memory blocks. The single-pointer overload skips null and otherwise calls
 * CoTaskMemFree, and the array overload applies it to each element.
 */
namespace CommonHelpers
{
    public static class HCOM
    {
        static HCOM() => CommonHelpers_PAccess.Access();

        public static bool FreeTaskMemory([HOptional] nint ptrTaskMemory)
        {
            if (HPointer.IsNull(ptrTaskMemory)) return false; else
            {
                Win32_PAccess.CoTaskMemFree(ptrTaskMemory);
                return true;
            }
        }

        public static bool FreeTaskMemory(params nint[] taskMemoryPointers)
        {
            HArgChecking.VerifyNotNull(taskMemoryPointers);

            bool result = false;
            // The result is true if at least one non-null pointer was freed, so an empty or
            // all-null array gives false.
            foreach (nint ptrTaskMemory in taskMemoryPointers) if (FreeTaskMemory(ptrTaskMemory)) result = true;
            return result;
        }
    }
}
