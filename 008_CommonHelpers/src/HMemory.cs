/*
 * Manages raw blocks on the default process heap: allocating, resizing, querying size, freeing,
 * zero-filling and copying, with every size kept as a non-negative int. The byte-level methods
 * check their arguments, then call the Win32 heap functions with HProcess.HeapHandle, or the
 * native helper in PAccessHlp.Impl for clearing and copying. The generic overloads turn element
 * counts into byte sizes with ElementSize<T>. Where they look at an existing block, they require
 * its heap size to be a whole, non-zero number of elements. A block from Allocate or ReAllocate
 * belongs to the caller until it is passed to Free.
 */
using System;
using System.Threading;

namespace CommonHelpers {
    public static class HMemory {
        /// <summary>
        /// Only negative sizes fail here; zero passes, so a zero-byte block can be allocated or
        /// reallocated to.
        /// </summary>
        private static void VerifyAllocationSize(int sizeInBytes) {
            if (sizeInBytes < 0)
                throw new ArgumentException("Incorrect size of memory allocation block.");
        }

        [HFullFunctionalModeRequired]
        public static unsafe IntPtr Clear([HOut] IntPtr ptrDestinationBlock, int? lengthInBytes) {
            HPointerArgChecking.VerifyNotNull(ptrDestinationBlock);

            // A null length compares as false, so it passes this check. It is then replaced by the
            // block's whole heap size, which makes a null length valid only for a pointer that
            // came from this heap.
            if (lengthInBytes < 0)
                throw new ArgumentException("Negative length for memory cleanup operation.", "lengthInBytes");
            lengthInBytes = lengthInBytes ?? GetAllocatedSize(ptrDestinationBlock);

            // A zero length returns the destination without calling the native helper; otherwise
            // the helper's return value is passed back.
            return 0 == lengthInBytes ? ptrDestinationBlock
                : (IntPtr) PAccessHlp.Impl.ClearMemoryBlock((void*) ptrDestinationBlock, checked((UIntPtr) (ulong) lengthInBytes.Value));
        }

        [HFullFunctionalModeRequired]
        public static unsafe IntPtr Copy([HIn] IntPtr ptrSourceBlock, [HOut] IntPtr ptrDestinationBlock, int lengthInBytes) {
            HPointerArgChecking.VerifyNotNulls(ptrSourceBlock, ptrDestinationBlock);
            if (lengthInBytes < 0)
                throw new ArgumentException("Negative length for memory copy operation.", "lengthInBytes");
            // A zero length returns here, before the overlap test, so even identical pointers pass
            // when nothing is copied.
            if (0 == lengthInBytes)
                return ptrDestinationBlock;

            // Addresses are compared as unsigned numbers, and the checked sums below throw
            // OverflowException if adding the length wraps past the top of the address range.
            var uintptr_Source = checked((ulong) (long) ptrSourceBlock);
            var uintptr_Dest = checked((ulong) (long) ptrDestinationBlock);
            var ulength = checked((ulong) lengthInBytes);
            // Rejects any pair where the range that starts at the lower address reaches the other
            // start. Source 100, destination 110 and length 16 give 116 >= 110 and throw, while
            // destination 120 gives 116 < 120 and passes; equal pointers always throw.
            if (!(uintptr_Source > uintptr_Dest || checked(uintptr_Source + ulength) < uintptr_Dest) ||
                (uintptr_Source > uintptr_Dest && !(checked(uintptr_Dest + ulength) < uintptr_Source)))
                throw new ArgumentException("Input and output buffers for memory copy operation are overlapped.");

            return (IntPtr) PAccessHlp.Impl.CopyMemoryBlock((void*) ptrSourceBlock, (void*) ptrDestinationBlock, checked((UIntPtr) (ulong) lengthInBytes));
        }

        public static IntPtr Allocate(int sizeInBytes) {
            VerifyAllocationSize(sizeInBytes);

            // HEAP_ZERO_MEMORY makes the new block start zero-filled, and a null result is
            // reported as HOperationFailedException rather than as a Win32 error.
            var rc = Win32_PAccess.HeapAlloc(HProcess.HeapHandle, Win32_PAccess.HEAP_ZERO_MEMORY, checked((UIntPtr) (ulong) sizeInBytes));
            if (IntPtr.Zero == rc)
                throw new HOperationFailedException("Can not allocate memory block.");
            return rc;
        }

        public static IntPtr ReAllocate([HIn] IntPtr ptrAllocatedBlock, int newSizeInBytes) {
            HPointerArgChecking.VerifyNotNull(ptrAllocatedBlock);
            VerifyAllocationSize(newSizeInBytes);

            // When the size is unchanged, the same pointer comes back without touching the heap.
            if (GetAllocatedSize(ptrAllocatedBlock) == newSizeInBytes)
                return ptrAllocatedBlock;

            // The block may move, so after success only the returned pointer is valid;
            // HEAP_ZERO_MEMORY zero-fills any bytes added when the block grows.
            var rc = Win32_PAccess.HeapReAlloc(HProcess.HeapHandle, Win32_PAccess.HEAP_ZERO_MEMORY, ptrAllocatedBlock, checked((UIntPtr) (ulong) newSizeInBytes));
            if (IntPtr.Zero == rc)
                throw new HOperationFailedException("Can not allocate memory block.");
            return rc;
        }

        public static IntPtr ReAllocate([HIn] [HVolatileAccess] ref IntPtr ptrAllocatedBlock, int newSizeInBytes) {
            // Reads the variable with a volatile read, resizes the block, then stores the new
            // pointer back; the read and the store are separate steps, not one atomic operation.
            return HVolatile.Write(ref ptrAllocatedBlock, ReAllocate(Thread.VolatileRead(ref ptrAllocatedBlock), newSizeInBytes));
        }

        public static IntPtr Duplicate([HIn] IntPtr ptrAllocatedBlock) {
            // The copy has the source's full heap size, not a count of bytes in use, and the
            // caller must free it separately.
            var sizeInBytes = GetAllocatedSize(ptrAllocatedBlock);
            return Copy(ptrAllocatedBlock, Allocate(sizeInBytes), sizeInBytes);
        }

        public static int GetAllocatedSize(IntPtr ptrAllocatedBlock) {
            HPointerArgChecking.VerifyNotNull(ptrAllocatedBlock);

            var rc = Win32_PAccess.HeapSize(HProcess.HeapHandle, 0, ptrAllocatedBlock);
            // HeapSize reports failure as all ones, and keeping the low 32 bits turns that into
            // -1. A size of 2^31 bytes or more, such as 0x80000000, becomes negative and is
            // rejected as too large.
            var irc = unchecked((int) (uint) rc);
            if (-1 == irc)
                throw new HOperationFailedException("Can not determine size of previously allocated memory block.");
            if (0 > irc)
                throw new HOperationFailedException("Previously allocated memory block is too large (for signed integer value).");

            return irc;
        }

        public static bool Free([HOptional] IntPtr ptrAllocatedBlock) {
            if (IntPtr.Zero == ptrAllocatedBlock)
                return false; // Nothing to do... (deal with "complex free" nomenclature)

            // A failed HeapFree becomes an exception built from the thread's last Win32 error;
            // true means the block was released.
            if (!Win32_PAccess.HeapFree(HProcess.HeapHandle, 0, ptrAllocatedBlock))
                throw HWin32Error.CreateExceptionFromLastError();

            return true;
        }

        public static bool Free([HOptional] [HInterlockedAccess] ref IntPtr ptrAllocatedBlock) {
            // The variable is set to zero atomically before the block is freed. When several
            // threads free the same variable, only one gets the pointer and frees it; the others
            // see zero and get false.
            return Free(HPointer.InterlockedNullValueExchange(ref ptrAllocatedBlock));
        }

        static HMemory() {
            CommonHelpers_PAccess.Access();
        }

        /// <summary>
        /// Every typed overload scales element counts by this value from HMarshal.SizeOf.
        /// </summary>
        public static int ElementSize<T>() where T: struct {
            return HMarshal.SizeOf(typeof(T));
        }

        /// <summary>
        /// A negative count throws ArgumentOutOfRangeException, and the checked multiply throws
        /// OverflowException beyond int range; an 8-byte T with count 3 gives 24.
        /// </summary>
        public static int CountToSize<T>(int count) where T : struct {
            if (count < 0)
                throw new ArgumentOutOfRangeException(null, "Incorrect memory elements count.");
            return checked(ElementSize<T>() * count);
        }

        public static IntPtr Clear<T>([HOut] IntPtr ptrDestinationElements) where T : struct {
            return Clear<T>(ptrDestinationElements, 1);
        }

        public static IntPtr Clear<T>([HOut] IntPtr ptrDestinationElements, int? count) where T : struct {
            // A null count means the block's whole capacity, which also checks that its size is a
            // whole number of elements. A negative count bypasses CountToSize and yields a
            // negative length, which the byte-level Clear rejects.
            return Clear(ptrDestinationElements, checked(ElementSize<T>() * (count ?? GetAllocatedCapacity<T>(ptrDestinationElements))));
        }

        public static IntPtr Copy<T>([HIn] IntPtr ptrSourceElements, [HOut] IntPtr ptrDestinationElements, int count) where T : struct {
            return Copy(ptrSourceElements, ptrDestinationElements, CountToSize<T>(count));
        }

        public static unsafe T[] ToArray<T>([HIn] IntPtr ptrSourceElements, int count) where T : struct {
            return HUnsafeMemory.ToArray<T>((void*) ptrSourceElements, count);
        }

        public static IntPtr Allocate<T>() where T : struct {
            return Allocate<T>(1);
        }

        public static IntPtr Allocate<T>(int capacity) where T : struct {
            return Allocate(CountToSize<T>(capacity));
        }

        public static IntPtr ReAllocate<T>([HIn] IntPtr ptrAllocatedBuffer, int newCapacity) where T : struct {
            return ReAllocate(ptrAllocatedBuffer, CountToSize<T>(newCapacity));
        }

        public static IntPtr ReAllocate<T>([HIn] [HVolatileAccess] ref IntPtr ptrAllocatedBuffer, int newCapacity) where T : struct {
            return ReAllocate(ref ptrAllocatedBuffer, CountToSize<T>(newCapacity));
        }

        public static IntPtr Duplicate<T>([HIn] IntPtr ptrAllocatedBuffer) where T : struct {
            VerifyAllocatedBufferSize<T>(ptrAllocatedBuffer);
            return Duplicate(ptrAllocatedBuffer);
        }

        /// <summary>
        /// A 24-byte block with an 8-byte T gives 3; a 20-byte or empty block throws instead of
        /// rounding down.
        /// </summary>
        public static int GetAllocatedCapacity<T>(IntPtr ptrAllocatedBuffer) where T : struct {
            var rc = GetAllocatedSize(ptrAllocatedBuffer);
            VerifyAllocatedBufferSize<T>(rc);
            return rc / ElementSize<T>();
        }

        public static bool Free<T>([HOptional] IntPtr ptrAllocatedBuffer) where T : struct {
            if (IntPtr.Zero == ptrAllocatedBuffer)
                return false; // Nothing to do... (deal with "complex free" nomenclature)

            // A block whose size does not fit T throws here and stays allocated.
            VerifyAllocatedBufferSize<T>(ptrAllocatedBuffer);
            return Free(ptrAllocatedBuffer);
        }

        public static bool Free<T>([HOptional] [HInterlockedAccess] ref IntPtr ptrAllocatedBuffer) where T : struct {
            // Unlike the non-ref overload, this goes straight to the untyped Free after the atomic
            // swap, so the block's size is not checked against T.
            return Free(HPointer.InterlockedNullValueExchange(ref ptrAllocatedBuffer));
        }

        private static void VerifyAllocatedBufferSize<T>(int sizeInBytes) where T : struct {
            if (sizeInBytes < ElementSize<T>() || 0 != sizeInBytes % ElementSize<T>())
                throw new ArgumentException("Incorrect size of previously allocated structured memory buffer.");
        }

        private static void VerifyAllocatedBufferSize<T>(IntPtr ptrAllocatedBuffer) where T : struct {
            VerifyAllocatedBufferSize<T>(GetAllocatedSize(ptrAllocatedBuffer));
        }
    }
}
