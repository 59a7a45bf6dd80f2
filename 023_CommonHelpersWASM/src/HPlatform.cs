/*
 * Derives the pointer width from IntPtr.Size, 4 bytes giving 32 and 8 giving 64, and builds the
 * NotSupportedException that other helpers throw for unsupported widths.
 */
using System;

namespace CommonHelpers.WASM {
    public static partial class HPlatform {
        public static int Bitness { get { return IntPtr.Size * 8; } }
        public static bool Is32BitPlatform { get { return (IntPtr.Size == 4); } }
        public static bool Is64BitPlatform { get { return (IntPtr.Size == 8); } }
        public static bool Is128BitPlatform { get { return (IntPtr.Size == 16); } }

        public static NotSupportedException CreateNotSupportedOperationException() {
            return new NotSupportedException("Operation in this platform is not supported");
        }
    }
}
