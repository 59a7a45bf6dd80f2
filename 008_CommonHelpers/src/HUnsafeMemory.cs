/*
 * Gives void* versions of HMemory's operations for unsafe code. Each method wraps the pointer in
 * an IntPtr, calls the matching HMemory method and casts the result back, so the size checks,
 * overlap checks and heap calls all happen there. The exceptions are ToArray<T>, which validates
 * its own arguments before calling the native helper, and the void** Free overloads, which
 * atomically clear a pointer slot before freeing.
 */
using System;

namespace CommonHelpers {
    public static unsafe class HUnsafeMemory {
        public static void* Clear([HOut] void* pDestination, int? lengthInBytes) {
            return (void*) HMemory.Clear(new IntPtr(pDestination), lengthInBytes);
        }

        public static void* Copy([HIn] void* pSourceBlock, [HOut] void* pDestination, int lengthInBytes) {
            return (void*) HMemory.Copy(new IntPtr(pSourceBlock), new IntPtr(pDestination), lengthInBytes);
        }

        public static void* Allocate(int sizeInBytes) {
            return (void*) HMemory.Allocate(sizeInBytes);
        }

        public static void* ReAllocate([HIn] void* pAllocatedBlock, int newSizeInBytes) {
            return (void*) HMemory.ReAllocate(new IntPtr(pAllocatedBlock), newSizeInBytes);
        }

        public static void* ReAllocate([HIn] ref void* pAllocatedBlock, int newSizeInBytes) {
            // Overwrites the caller's variable with the possibly moved pointer by a plain
            // assignment, without the volatile read and write that HMemory's ref overload uses.
            return pAllocatedBlock = (void*) HMemory.ReAllocate(new IntPtr(pAllocatedBlock), newSizeInBytes);
        }

        public static void* Duplicate([HIn] void* pAllocatedBlock) {
            return (void*) HMemory.Duplicate(new IntPtr(pAllocatedBlock));
        }

        public static int GetAllocatedSize(void* pAllocatedBlock) {
            return HMemory.GetAllocatedSize(new IntPtr(pAllocatedBlock));
        }

        public static bool Free([HOptional] void* pAllocatedBlock) {
            return HMemory.Free(new IntPtr(pAllocatedBlock));
        }

        public static bool Free([HOptional] [HIn] [HOut] [HInterlockedAccess] void** ppAllocatedBlock) {
            // HUnsafePtr.InterlockedNullValueExchange throws if ppAllocatedBlock itself is null; a
            // slot that already holds null makes Free return false.
            return Free(HUnsafePtr.InterlockedNullValueExchange(ppAllocatedBlock));
        }

        static HUnsafeMemory() {
            CommonHelpers_PAccess.Access();
        }

        public static void* Clear<T>([HOut] void* pDestinationElements) where T : struct {
            return (void*) HMemory.Clear<T>(new IntPtr(pDestinationElements));
        }

        public static void* Clear<T>([HOut] void* pDestinationElements, int? count) where T : struct {
            return (void*) HMemory.Clear<T>(new IntPtr(pDestinationElements), count);
        }

        public static void* Copy<T>([HIn] void* pSourceElements, [HOut] void* pDestinationElements, int count) where T : struct {
            return (void*) HMemory.Copy<T>(new IntPtr(pSourceElements), new IntPtr(pDestinationElements), count);
        }

        public static T[] ToArray<T>([HIn] void* pSourceElements, int count) where T : struct {
            HUnsafePtrArgChecking.VerifyNotNull(pSourceElements);
            if (count < 0)
                throw new ArgumentException("Negative source element count for copy-to-array operation.", "count");
            // A zero count returns an empty array without reading the source, though a null source
            // has already thrown above.
            if (0 == count)
                return new T[0];
            // Otherwise the helper fills a new T[count] from the source, and its return value is
            // passed back.
            return PAccessHlp.Impl.CopyBufferToArray(pSourceElements, new T[count]);
        }

        public static void* Allocate<T>() where T : struct {
            return (void*) HMemory.Allocate<T>();
        }

        public static void* Allocate<T>(int capacity) where T : struct {
            return (void*) HMemory.Allocate<T>(capacity);
        }

        public static void* ReAllocate<T>([HIn] void* pAllocatedBuffer, int newCapacity) where T : struct {
            return (void*) HMemory.ReAllocate<T>(new IntPtr(pAllocatedBuffer), newCapacity);
        }

        public static void* ReAllocate<T>([HIn] ref void* pAllocatedBuffer, int newCapacity) where T : struct {
            // Assigns the result through the ref, so the caller does not keep the old pointer.
            return pAllocatedBuffer = ReAllocate<T>(pAllocatedBuffer, newCapacity);
        }

        public static void* Duplicate<T>([HIn] void* pAllocatedBuffer) where T : struct {
            return (void*) HMemory.Duplicate<T>(new IntPtr(pAllocatedBuffer));
        }

        public static int GetAllocatedCapacity<T>(void* pAllocatedBuffer) where T : struct {
            return HMemory.GetAllocatedCapacity<T>(new IntPtr(pAllocatedBuffer));
        }

        public static bool Free<T>([HOptional] void* pAllocatedBuffer) where T : struct {
            return HMemory.Free<T>(new IntPtr(pAllocatedBuffer));
        }

        public static bool Free<T>([HOptional] [HInterlockedAccess] void** ppAllocatedBuffer) where T : struct {
            // Like HMemory.Free<T>(ref), this skips the element-size check.
            return Free(HUnsafePtr.InterlockedNullValueExchange(ppAllocatedBuffer));
        }
    }
}
