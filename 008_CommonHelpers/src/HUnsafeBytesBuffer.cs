/*
 * byte* front end to HMemory. Each method casts the pointer to IntPtr, calls the generic HMemory
 * member with T = byte, and casts the result back. Because of this, every count and capacity here
 * is both an element count and a byte count.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
    using IntPtrNullable = Nullable<Int32>;

    public static class HUnsafeBytesBuffer
    {
        static HUnsafeBytesBuffer() => CommonHelpers_PAccess.Access();

        #region HUnsafeBytesBuffer_Members

        /// <summary>
        /// A null count is passed to HMemory.Clear unchanged. IntPtrNullable is an alias for int?,
        /// not a pointer type.
        /// </summary>
        public static unsafe byte* Clear([HOut] byte* pDestinationBytes, IntPtrNullable count = null) => (byte*)HMemory.Clear<byte>((IntPtr)pDestinationBytes, count);

        public static unsafe byte* Copy([HIn] byte* pSourceBytes, [HOut] byte* pDestinationBytes, int count) => (byte*)HMemory.Copy<byte>((IntPtr)pSourceBytes, (IntPtr)pDestinationBytes, count);

        #endregion

        public static unsafe byte[] ToArray([HIn] byte* pSourceBytes, int count) => HUnsafeMemory.ToArray<byte>(pSourceBytes, count);

        public static unsafe byte* Allocate(int capacity) => (byte*)HMemory.Allocate<byte>(capacity);

        public static unsafe byte* ReAllocate([HIn] byte* pAllocatedBuffer, int newCapacity) => (byte*)HMemory.ReAllocate<byte>((IntPtr)pAllocatedBuffer, newCapacity);

        /// <summary>
        /// Writes the new address back into the caller's variable and also returns it.
        /// </summary>
        public static unsafe byte* ReAllocate([HIn] ref byte* pAllocatedBuffer, int newCapacity) => pAllocatedBuffer = ReAllocate(pAllocatedBuffer, newCapacity);

        public static unsafe byte* Duplicate([HIn] byte* pAllocatedBuffer) => (byte*)HMemory.Duplicate<byte>((IntPtr)pAllocatedBuffer);

        public static unsafe int GetAllocatedCapacity(byte* pAllocatedBuffer) => HMemory.GetAllocatedCapacity<byte>((IntPtr)pAllocatedBuffer);

        public static unsafe bool Free([HOptional] byte* pAllocatedBuffer) => HMemory.Free<byte>((IntPtr)pAllocatedBuffer);

        /// <summary>
        /// Swaps *ppAllocatedBuffer through HUnsafePtr.InterlockedNullValueExchange, then frees the
        /// value that call returned.
        /// </summary>
        public static unsafe bool Free([HOptional, HIn, HOut, HInterlockedAccess] byte** ppAllocatedBuffer) => Free((byte*)HUnsafePtr.InterlockedNullValueExchange((void**)ppAllocatedBuffer));
    }
}
