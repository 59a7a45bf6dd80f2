/*
 * Works with zero-terminated strings of char held in unmanaged memory. It measures them, turns
 * them into managed strings and copies them, and it allocates, resizes, duplicates and frees
 * buffers through HMemory's char overloads. A buffer's capacity counts chars including the
 * terminator, so a string of length n needs capacity n + 1. Allocate and ReAllocate always leave a
 * terminator in place, so a fresh or resized buffer is a valid string. Copy without a capacity
 * trusts the destination to be large enough, while the bounded overload checks the length first.
 */
using System;

namespace CommonHelpers {
    public static unsafe class HSZ {
        public static string FromPointer(IntPtr ipString) {
            HPointerArgChecking.VerifyNotNull(ipString);
            // Reads up to the first zero char; a zero pointer throws instead of producing a
            // string.
            return new string((char*)(void*)ipString);
        }

        public static void VerifyCapacity(int capacity) {
            // A capacity below one leaves no room for the terminator.
            if (1 > capacity)
                throw HArgumentOutOfRangeExceptionCreator.Create("Incorrect capacity for zero terminated string.");
        }

        public static string ToString([HOptional] IntPtr ptrSZ) {
            // There is no null check here: a zero pointer yields an empty string, as the string
            // constructor does for a null char pointer.
            return new string((char*) (void*) ptrSZ);
        }

        public static int Length([HIn] IntPtr ptrSZ) {
            HPointerArgChecking.VerifyNotNull(ptrSZ);

            var psz = (char*) (void*) ptrSZ;
            while (true) {
                // The length is the byte distance to the zero char divided by sizeof(char). For
                // "ab" the walk stops two chars in, 4 bytes, which gives 2.
                if (0 == *psz)
                    return checked((int) (((ulong) psz - (ulong) (void*) ptrSZ) / sizeof(char)));
                // Steps one char at a time; the checked add throws if the address would wrap.
                psz = (char*) checked(unchecked((ulong) psz) + sizeof(char));
            }
        }

        public static bool IsEmpty([HIn] IntPtr ptrSZ) {
            return 0 == Length(ptrSZ);
        }

        public static bool IsNullOrEmpty([HIn] IntPtr ptrSZ) {
            // A zero pointer short-circuits here, because Length would throw on it.
            return IntPtr.Zero == ptrSZ || IsEmpty(ptrSZ);
        }

        public static IntPtr Copy([HIn] IntPtr ptrSourceSZ, [HOut] IntPtr ptrDestinationSZ) {
            HPointerArgChecking.VerifyNotNull(ptrSourceSZ);
            HPointerArgChecking.VerifyNotNull(ptrDestinationSZ);

            var pszSourceSz = (char*) (void*) ptrSourceSZ;
            var pszDestSz = (char*) (void*) ptrDestinationSZ;
            while (true) {
                // The assignment copies each char, terminator included, and the loop ends once a
                // zero has been written.
                if (0 == (*pszDestSz = *pszSourceSz))
                    return ptrDestinationSZ; // Zero char was copied... Job is done...
                pszSourceSz = (char*) checked(unchecked((ulong) pszSourceSz) + sizeof(char));
                pszDestSz = (char*) checked(unchecked((ulong) pszDestSz) + sizeof(char));
            }
        }

        public static IntPtr Copy([HIn] IntPtr ptrSourceSZ, [HOut] IntPtr ptrDestinationSzBuffer, int destBuffCapacity) {
            HPointerArgChecking.VerifyNotNull(ptrSourceSZ);
            HPointerArgChecking.VerifyNotNull(ptrDestinationSzBuffer);
            // Capacity must be greater than one and the length must be below it. "abc" needs at
            // least 4, and then length + 1 = 4 chars go through HMemory.Copy<char>, which also
            // rejects overlapping buffers.
            if (!(destBuffCapacity > 1))
                throw new ArgumentException("Wrong destination capacity for zero-terminated string.");

            var length = Length(ptrSourceSZ);
            if (!(length < destBuffCapacity))
                throw new HOperationFailedException("Insufficient buffer for zero-terminated string.");

            return HMemory.Copy<char>(ptrSourceSZ, ptrDestinationSzBuffer, checked(length + 1));
        }

        public static IntPtr Allocate(int capacity) {
            VerifyCapacity(capacity);
            // The heap already zero-fills the block, but the first char is set to zero so the
            // buffer reads as an empty string.
            var rc = HMemory.Allocate<char>(capacity);
            *(short*) (void*) rc = 0;
            return rc;
        }

        public static IntPtr ReAllocate([HIn] IntPtr ptrAllocatedBuffer, int newCapacity) {
            VerifyCapacity(newCapacity);
            // After resizing, the last slot, at byte offset (newCapacity - 1) * 2, is set to zero.
            // Shrinking therefore cuts the string: capacity 3 keeps at most two chars.
            var rc = HMemory.ReAllocate<char>(ptrAllocatedBuffer, newCapacity);
            *(short*) ((byte*) (void*) rc + checked((newCapacity - 1) * sizeof(short))) = 0;
            return rc;
        }

        public static IntPtr ReAllocate([HIn] [HVolatileAccess] ref IntPtr ptrAllocatedBuffer, int newCapacity) {
            VerifyCapacity(newCapacity);
            return HVolatile.Write(ref ptrAllocatedBuffer, 
                ReAllocate(System.Threading.Thread.VolatileRead(ref ptrAllocatedBuffer), newCapacity));
        }

        public static IntPtr ReAllocateByLength([HIn] IntPtr ptrAllocatedSzBuffer) {
            // Resizes to exactly length + 1, so a 10-char buffer holding "abc" becomes 4 chars; an
            // exact fit returns the same pointer.
            return ReAllocate(ptrAllocatedSzBuffer, checked(Length(ptrAllocatedSzBuffer) + 1));
        }

        public static IntPtr ReAllocateByLength([HIn] ref IntPtr ptrAllocatedSzBuffer) {
            return HVolatile.Write(ref ptrAllocatedSzBuffer,
                ReAllocateByLength(System.Threading.Thread.VolatileRead(ref ptrAllocatedSzBuffer)));
        }

        public static IntPtr Duplicate([HIn] IntPtr ptrSZ) {
            return Copy(ptrSZ, Allocate(checked(Length(ptrSZ) + 1)));
        }

        public static IntPtr Duplicate([HIn] string str) {
            HArgChecking.VerifyNotNull(str);

            // The chars are written one by one, and the terminator follows them at byte offset
            // str.Length * 2.
            var rc = HUnsafeCharBuffer.Allocate(checked(str.Length + 1));
            for (int i = 0; i < str.Length; ++i)
                *(char*) ((byte*) rc + checked(i * sizeof(char))) = str[i];
            *(short*) ((byte*) rc + checked(str.Length * sizeof(char))) = 0;

            return new IntPtr(rc);
        }

        public static IntPtr Duplicate([HIn] char* psz) {
            return Duplicate(new IntPtr(psz));
        }

        public static IntPtr DuplicateAllocatedBuffer([HIn] IntPtr ptrAllocatedBuffer) {
            // Copies the whole allocated capacity, including anything after the terminator, not
            // just the string.
            return HMemory.Duplicate<char>(ptrAllocatedBuffer);
        }

        public static int GetAllocatedCapacity(IntPtr ptrAllocatedBuffer) {
            return HMemory.GetAllocatedCapacity<char>(ptrAllocatedBuffer);
        }

        public static bool Free([HOptional] IntPtr ptrAllocatedBuffer) {
            return HMemory.Free<char>(ptrAllocatedBuffer);
        }

        public static bool Free([HOptional] [HInterlockedAccess] ref IntPtr ptrAllocatedBuffer) {
            // Goes to the untyped HMemory.Free after the atomic swap, so unlike the non-ref
            // overload the size is not checked against char.
            return HMemory.Free(ref ptrAllocatedBuffer);
        }

        static HSZ() {
            CommonHelpers_PAccess.Access(); // Have no any "automatic" initializations!..
        }
    }
}
