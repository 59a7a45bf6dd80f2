/*
 * char* counterpart of HUnsafeBytesBuffer over HMemory. Each method casts to IntPtr, calls the
 * generic HMemory member with T = char, and casts back. Counts and capacities here are in
 * characters, and CountToSize converts a count to bytes.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
    using IntPtrNullable = Nullable<Int32>;

    public static class HUnsafeCharBuffer
    {
        static HUnsafeCharBuffer() => CommonHelpers_PAccess.Access();

        #region HUnsafeCharBuffer_Members

        public static int ElementSize() => HMemory.ElementSize<char>();
        
        /// <summary>
        /// Example: 10 characters become 20 bytes when ElementSize returns 2.
        /// </summary>
        public static int CountToSize(int count) => HMemory.CountToSize<char>(count);

        /// <summary>
        /// A null count is forwarded to HMemory.Clear as is.
        /// </summary>
        public static unsafe char* Clear([HOut] char* pDestinationChars, IntPtrNullable count = null) => (char*)HMemory.Clear<char>((IntPtr)pDestinationChars, count);

        public static unsafe char* Copy([HIn] char* pSourceChars, [HOut] char* pDestinationChars, int count) => (char*)HMemory.Copy<char>((IntPtr)pSourceChars, (IntPtr)pDestinationChars, count);

        #endregion

        public static unsafe char[] ToArray([HIn] char* pSourceCharacters, int count) => HUnsafeMemory.ToArray<char>(pSourceCharacters, count);

        public static unsafe char* Allocate(int capacity) => (char*)HMemory.Allocate<char>(capacity);

        public static unsafe char* ReAllocate([HIn] char* pAllocatedBuffer, int newCapacity) => (char*)HMemory.ReAllocate<char>((IntPtr)pAllocatedBuffer, newCapacity);

        /// <summary>
        /// Updates the caller's pointer to the new block and also returns it.
        /// </summary>
        public static unsafe char* ReAllocate([HIn] ref char* pAllocatedBuffer, int newCapacity) => pAllocatedBuffer = ReAllocate(pAllocatedBuffer, newCapacity);

        public static unsafe char* Duplicate([HIn] char* pAllocatedBuffer) => (char*)HMemory.Duplicate<char>((IntPtr)pAllocatedBuffer);

        public static unsafe int GetAllocatedCapacity([HIn] char* pAllocatedBuffer) => HMemory.GetAllocatedCapacity<char>((IntPtr)pAllocatedBuffer);

        public static unsafe bool Free([HOptional] char* pAllocatedBuffer) => HMemory.Free<char>((IntPtr)pAllocatedBuffer);

        /// <summary>
        /// Frees the value that HUnsafePtr.InterlockedNullValueExchange returned from
        /// *ppAllocatedBuffer.
        /// </summary>
        public static unsafe bool Free([HOptional, HIn, HOut, HInterlockedAccess] char** ppAllocatedBuffer) => Free((char*)HUnsafePtr.InterlockedNullValueExchange((void**)ppAllocatedBuffer));
    }
}
