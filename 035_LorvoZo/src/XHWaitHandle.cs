/*
 * Waits on a WaitHandle and closes it once the wait succeeds. It reports null for a missing
 * handle, true after a completed wait and close, and false when a timed wait expired with the
 * handle still open. The ref overloads pull the handle out of a shared variable through
 * XHInterlocked.NullExchange and hand it to the value overload with the same timeout arguments.
 */
using System;
using System.Threading;

namespace LorvoZo
{
    public static class XHWaitHandle
    {
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]WaitHandle waitHandle)
        {
            if (waitHandle == null) return null;

            // The untimed WaitOne blocks until the handle is signalled, so the method reports true
            // only after that wait and the Close.
            waitHandle.WaitOne();
            waitHandle.Close();
            return true;
        }
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]WaitHandle waitHandle, int millisecondsTimeout)
        {
            if (waitHandle == null) return null;

            // Close is called only on success: for example, with 100 ms and a handle still
            // unsignalled after that time, status is false, nothing is closed, and the caller may
            // wait on the same handle again.
            var status = waitHandle.WaitOne(millisecondsTimeout);
            if (status) waitHandle.Close();
            return status;
        }
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]WaitHandle waitHandle, TimeSpan timeout)
        {
            if (waitHandle == null) return null;

            var status = waitHandle.WaitOne(timeout);
            if (status) waitHandle.Close();
            return status;
        }
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]WaitHandle waitHandle, int millisecondsTimeout, bool exitContext)
        {
            if (waitHandle == null) return null;

            // exitContext goes straight to WaitOne and does not affect whether the handle is
            // closed.
            var status = waitHandle.WaitOne(millisecondsTimeout, exitContext);
            if (status) waitHandle.Close();
            return status;
        }
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]WaitHandle waitHandle, TimeSpan timeout, bool exitContext)
        {
            if (waitHandle == null) return null;

            var status = waitHandle.WaitOne(timeout, exitContext);
            if (status) waitHandle.Close();
            return status;
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref WaitHandle waitHandle)
        {
            // The value returned by XHInterlocked.NullExchange is what gets waited on; if it is
            // null, the result is null.
            return XHWaitHandle.WaitOneAndCloseIfNotNull(
             XHInterlocked.NullExchange(ref waitHandle));
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref WaitHandle waitHandle, int millisecondsTimeout)
        {
            return XHWaitHandle.WaitOneAndCloseIfNotNull(
             XHInterlocked.NullExchange(ref waitHandle), millisecondsTimeout);
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref WaitHandle waitHandle, TimeSpan timeout)
        {
            return XHWaitHandle.WaitOneAndCloseIfNotNull(
             XHInterlocked.NullExchange(ref waitHandle), timeout);
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref WaitHandle waitHandle, int millisecondsTimeout, bool exitContext)
        {
            return XHWaitHandle.WaitOneAndCloseIfNotNull(
             XHInterlocked.NullExchange(ref waitHandle), millisecondsTimeout, exitContext);
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref WaitHandle waitHandle, TimeSpan timeout, bool exitContext)
        {
            return XHWaitHandle.WaitOneAndCloseIfNotNull(
             XHInterlocked.NullExchange(ref waitHandle), timeout, exitContext);
        }
    }
}
