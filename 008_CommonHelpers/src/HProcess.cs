/*
 * Exposes handles of the current process: the process handle, the module handle of its main
 * executable, and its default heap. HUnsafeProcess gives the same values as void*. Each property
 * queries again on every access instead of caching. A zero result from a Win32 call becomes an
 * exception built from the last Win32 error. HMemory passes HeapHandle to every heap call, so all
 * of its blocks live on the default process heap.
 */
using System;
using System.Diagnostics;

namespace CommonHelpers {
    public static class HProcess {
        public static IntPtr Handle {
            get {
                return Process.GetCurrentProcess().Handle;
            }
        }

        public static IntPtr MainModuleHandle {
            get {
                // Passing zero to GetModuleHandle asks for the module of the executable that
                // created the process.
                var rc = Win32_PAccess.GetModuleHandle(IntPtr.Zero);
                if (IntPtr.Zero != rc)
                    return rc;

                throw HWin32Error.CreateExceptionFromLastError();
            }
        }

        public static IntPtr HeapHandle {
            get {
                var rc = Win32_PAccess.GetProcessHeap();
                if (IntPtr.Zero != rc)
                    return rc;

                throw HWin32Error.CreateExceptionFromLastError();
            }
        }

        static HProcess() {
            CommonHelpers_PAccess.Access(); // Have no any "automatic" initializations!..
        }
    }

    public static unsafe class HUnsafeProcess {
        public static void* Handle {
            get {
                return HProcess.Handle.ToPointer();
            }
        }

        public static void* MainModuleHandle {
            get {
                return HProcess.MainModuleHandle.ToPointer();
            }
        }

        public static void* HeapHandle {
            get {
                return HProcess.HeapHandle.ToPointer();
            }
        }

        static HUnsafeProcess() {
            CommonHelpers_PAccess.Access();
        }
    }
}
