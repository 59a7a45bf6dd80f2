/*
 * Waits on a WaitHandle and then closes it, treating a null handle as nothing to wait for. Results
 * have three states: null when no handle was given, true when the handle was signaled and closed,
 * and false when a timed wait ran out, in which case the handle is left open. The ref overloads
 * first take the handle out of a shared field with HInterlocked.NullExchange and then call the
 * plain overloads.
 */
using System;
using System.Threading;

namespace CommonHelpers
{
    #region Class HWaitHandle

    public static class HWaitHandle
    {
        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] WaitHandle waitHandle)
        {
            if (waitHandle != null)
            {
                // Without a timeout WaitOne blocks until the handle is signaled, so this overload
                // returns only true or null.
                waitHandle.WaitOne();
                waitHandle.Close();
                return true;
            }
            else
                return null;
        }

        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] WaitHandle waitHandle
            , Int32 millisecondsTimeout)
        {
            if (waitHandle != null)
            {
                Boolean result = waitHandle.WaitOne(millisecondsTimeout);
                // Example: with millisecondsTimeout 0 and an unsignaled handle, WaitOne returns
                // false at once, and the method returns false without closing the handle.
                if (result)
                    waitHandle.Close();
                return result;
            }
            else
                return null;
        }

        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] WaitHandle waitHandle
            , TimeSpan timeout)
        {
            if (waitHandle != null)
            {
                Boolean result = waitHandle.WaitOne(timeout);
                if (result)
                    waitHandle.Close();
                return result;
            }
            else
                return null;
        }

        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] WaitHandle waitHandle
            , Int32 millisecondsTimeout
            , Boolean exitContext)
        {
            if (waitHandle != null)
            {
                Boolean result = waitHandle.WaitOne(millisecondsTimeout, exitContext);
                if (result)
                    waitHandle.Close();
                return result;
            }
            else
                return null;
        }

        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] WaitHandle waitHandle
            , TimeSpan timeout
            , Boolean exitContext)
        {
            if (waitHandle != null)
            {
                Boolean result = waitHandle.WaitOne(timeout, exitContext);
                if (result)
                    waitHandle.Close();
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// The field is set to null before the wait starts, whatever the outcome of the wait, so a
        /// second caller racing on the same field receives null from the exchange and gets null
        /// back.
        /// </summary>
        [CLSCompliant(false)]
        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] [HInterlockedAccess] ref WaitHandle waitHandle) => WaitOneAndCloseIfNotNull(HInterlocked.NullExchange(ref waitHandle));

        [CLSCompliant(false)]
        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] [HInterlockedAccess] ref WaitHandle waitHandle
            , Int32 millisecondsTimeout)
        {
            return WaitOneAndCloseIfNotNull(HInterlocked.NullExchange(ref waitHandle), millisecondsTimeout);
        }

        [CLSCompliant(false)]
        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] [HInterlockedAccess] ref WaitHandle waitHandle
            , TimeSpan timeout)
        {
            return WaitOneAndCloseIfNotNull(HInterlocked.NullExchange(ref waitHandle), timeout);
        }

        [CLSCompliant(false)]
        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] [HInterlockedAccess] ref WaitHandle waitHandle
            , Int32 millisecondsTimeout
            , Boolean exitContext)
        {
            return WaitOneAndCloseIfNotNull(HInterlocked.NullExchange(ref waitHandle), millisecondsTimeout, exitContext);
        }

        [CLSCompliant(false)]
        public static Boolean? WaitOneAndCloseIfNotNull([HOptional] [HInterlockedAccess] ref WaitHandle waitHandle
            , TimeSpan timeout
            , Boolean exitContext)
        {
            return WaitOneAndCloseIfNotNull(HInterlocked.NullExchange(ref waitHandle), timeout, exitContext);
        }
    }

    #endregion
}
