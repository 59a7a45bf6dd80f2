/*
 * Waits for an asynchronous operation's wait handle to be signalled and then closes that handle.
 * The result is a nullable flag: null when no result was given, true once the wait succeeded and
 * the handle was closed, and false when a timed wait ran out. The ref overloads take the result
 * from a shared variable through XHInterlocked.NullExchange and then defer to the matching value
 * overload.
 */
using System;

namespace LorvoZo
{
    public static class XHAsyncResult
    {
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]IAsyncResult asyncResult)
        {
            if (asyncResult == null) return null;

            // WaitOne without a timeout blocks until the handle is signalled, so its return value
            // is not needed and the method can report true once the handle is closed.
            asyncResult.AsyncWaitHandle.WaitOne();
            asyncResult.AsyncWaitHandle.Close();
            return true;
        }
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]IAsyncResult asyncResult, int millisecondsTimeout)
        {
            if (asyncResult == null) return null;

            // On timeout the handle stays open and false comes back, so the caller may wait again;
            // for example, a timeout of 0 polls, yielding false and leaving the handle open if the
            // operation has not finished.
            var status = asyncResult.AsyncWaitHandle.WaitOne(millisecondsTimeout);
            if (status) asyncResult.AsyncWaitHandle.Close();
            return status;
        }
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]IAsyncResult asyncResult, TimeSpan timeout)
        {
            if (asyncResult == null) return null;

            var status = asyncResult.AsyncWaitHandle.WaitOne(timeout);
            if (status) asyncResult.AsyncWaitHandle.Close();
            return status;
        }
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]IAsyncResult asyncResult, int millisecondsTimeout, bool exitContext)
        {
            if (asyncResult == null) return null;

            // exitContext is forwarded unchanged to WaitOne; closing still depends only on whether
            // the wait succeeded.
            var status = asyncResult.AsyncWaitHandle.WaitOne(millisecondsTimeout, exitContext);
            if (status) asyncResult.AsyncWaitHandle.Close();
            return status;
        }
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]IAsyncResult asyncResult, TimeSpan timeout, bool exitContext)
        {
            if (asyncResult == null) return null;

            var status = asyncResult.AsyncWaitHandle.WaitOne(timeout, exitContext);
            if (status) asyncResult.AsyncWaitHandle.Close();
            return status;
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref IAsyncResult asyncResult)
        {
            // The variable is passed through XHInterlocked.NullExchange, and the result it returns
            // is what gets waited on and closed; if that is null, the answer is null.
            return XHAsyncResult.WaitOneAndCloseHandleIfNotNull(
             XHInterlocked.NullExchange(ref asyncResult));
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref IAsyncResult asyncResult, int millisecondsTimeout)
        {
            return XHAsyncResult.WaitOneAndCloseHandleIfNotNull(
             XHInterlocked.NullExchange(ref asyncResult), millisecondsTimeout);
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref IAsyncResult asyncResult, TimeSpan timeout)
        {
            return XHAsyncResult.WaitOneAndCloseHandleIfNotNull(
             XHInterlocked.NullExchange(ref asyncResult), timeout);
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref IAsyncResult asyncResult, int millisecondsTimeout, bool exitContext)
        {
            return XHAsyncResult.WaitOneAndCloseHandleIfNotNull(
             XHInterlocked.NullExchange(ref asyncResult), millisecondsTimeout, exitContext);
        }
        [CLSCompliant(false)]
        public static bool? WaitOneAndCloseHandleIfNotNull([XHOptional]
         [XHVolatileAccess]
         ref IAsyncResult asyncResult, TimeSpan timeout, bool exitContext)
        {
            return XHAsyncResult.WaitOneAndCloseHandleIfNotNull(
             XHInterlocked.NullExchange(ref asyncResult), timeout, exitContext);
        }
    }
}
