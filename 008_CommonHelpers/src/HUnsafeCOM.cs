/*
 * void* versions of the COM task-memory free. Each pointer is forwarded to HCOM.FreeTaskMemory.
 */
using System;

namespace CommonHelpers
{
    public static class HUnsafeCOM
    {
        static HUnsafeCOM() => CommonHelpers_PAccess.Access();

        public static unsafe bool FreeTaskMemory([HOptional] void* pTaskMemory) => HCOM.FreeTaskMemory((IntPtr)pTaskMemory);

        public static unsafe bool FreeTaskMemory(params void*[] taskMemoryPointers)
        {
            HArgChecking.VerifyNotNull(taskMemoryPointers);

            bool result = false;
            // Walks the array by its bounds. The result is true when any element was non-null and
            // freed, and false for an empty array.
            for (int i = taskMemoryPointers.GetLowerBound(0); i <= taskMemoryPointers.GetUpperBound(0); ++i) if (FreeTaskMemory(taskMemoryPointers[i])) result = true;
            return result;
        }
    }
}
