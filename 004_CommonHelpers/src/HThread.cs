/*
 * Creates, starts and joins threads so that culture settings and memory ordering carry across the
 * thread boundary. All Create overloads narrow down to CreateEx, which captures the creating
 * thread's culture and UI culture. The new thread applies them before running the caller's
 * delegate inside an HMemoryBarrier scope. Start issues a full fence before starting and Join
 * issues one after a successful join, ordering writes made before the start and reads made after
 * the join. SetNullAndJoin clears a shared field atomically, so only one caller obtains the thread
 * to join.
 */
using System;
using System.Globalization;
using System.Threading;

namespace CommonHelpers
{
    #region Class HThread

    public static class HThread
    {
        #region Static constructor

        static HThread()
        {
            CommonHelpers_Core.Access();
        }

        #endregion

        #region Methods

        #region Create

        public static Thread Create(ThreadStart start)
        {
            // With no priority and no culture flags given, the thread gets Normal priority and
            // inherits both cultures.
            return Create(start, null);
        }

        public static Thread Create(ThreadStart start
            , [HOptional] ThreadPriority? priority)
        {
            return Create(start, priority, true);
        }

        public static Thread Create(ThreadStart start
            , bool inheritCultures)
        {
            // The single flag controls both the culture and the UI culture.
            return Create(start, inheritCultures, inheritCultures);
        }

        public static Thread Create(ThreadStart start
            , bool inheritCulture
            , bool inheritUICulture)
        {
            return Create(start, null, inheritCulture, inheritUICulture);
        }

        public static Thread Create(ThreadStart start
            , [HOptional] ThreadPriority? priority
            , bool inheritCultures)
        {
            return Create(start, priority, inheritCultures, inheritCultures);
        }

        public static Thread Create(ThreadStart start
            , [HOptional] ThreadPriority? priority
            , bool inheritCulture
            , bool inheritUICulture)
        {
            return CreateEx(start, priority, inheritCulture, inheritUICulture);
        }

        public static Thread Create(ParameterizedThreadStart start)
        {
            return Create(start, null);
        }

        public static Thread Create(ParameterizedThreadStart start
            , [HOptional] ThreadPriority? priority)
        {
            return Create(start, priority, true);
        }

        public static Thread Create(ParameterizedThreadStart start
            , bool inheritCultures)
        {
            return Create(start, inheritCultures, inheritCultures);
        }

        public static Thread Create(ParameterizedThreadStart start
            , bool inheritCulture
            , bool inheritUICulture)
        {
            return Create(start, null, inheritCulture, inheritUICulture);
        }

        public static Thread Create(ParameterizedThreadStart start
            , [HOptional] ThreadPriority? priority
            , bool inheritCultures)
        {
            return Create(start, priority, inheritCultures, inheritCultures);
        }

        public static Thread Create(ParameterizedThreadStart start
            , [HOptional] ThreadPriority? priority
            , bool inheritCulture
            , bool inheritUICulture)
        {
            return CreateEx(start, priority, inheritCulture, inheritUICulture);
        }

        private static Thread CreateEx(Delegate start
            , ThreadPriority? priority
            , bool inheritCulture
            , bool inheritUICulture)
        {
            HArgChecking.VerifyNotNull(start);
            // Cultures are read when the thread is created, not when it starts, so a culture
            // change between Create and Start is not carried over.
            CultureInfo culture = inheritCulture ? Thread.CurrentThread.CurrentCulture : null;
            CultureInfo uiCulture = inheritUICulture ? Thread.CurrentThread.CurrentUICulture : null;
            // The delegate is wrapped according to its concrete type; the public overloads pass
            // only ThreadStart or ParameterizedThreadStart, so the throw branch covers any other
            // Delegate.
            var result = start is ThreadStart ? new Thread
            (
                () =>
                    {
                        using (new HMemoryBarrier())
                        {
                            // A null culture means inheritance was turned off, and the new
                            // thread's culture is left as the runtime sets it.
                            if (culture != null) Thread.CurrentThread.CurrentCulture = culture;
                            if (uiCulture != null) Thread.CurrentThread.CurrentUICulture = uiCulture;
                            (start as ThreadStart)();
                        }
                    }
            ) : start is ParameterizedThreadStart ? new Thread
            (
                (parameter) =>
                    {
                        using (new HMemoryBarrier())
                        {
                            if (culture != null) Thread.CurrentThread.CurrentCulture = culture;
                            if (uiCulture != null) Thread.CurrentThread.CurrentUICulture = uiCulture;
                            (start as ParameterizedThreadStart)(parameter);
                        }
                    }
            ) : throw new HArgumentTypeException();
            // A null priority becomes Normal, so the property is set on every created thread.
            result.Priority = priority ?? ThreadPriority.Normal;
            return result;
        }

        #endregion

        #region Sleep

        public static void Sleep(TimeSpan timeSpan) => Thread.Sleep(timeSpan);

        public static void Sleep(int durationInMilliseconds) => Thread.Sleep(durationInMilliseconds);

        public static HFakeException Hang()
        {
            // Sleeping with Timeout.Infinite never returns; the throw below lets the method end
            // without producing an HFakeException value.
            Thread.Sleep(Timeout.Infinite);
            throw HAssertionFailure.DEAD_BRANCH();
        }

        #endregion

        #region CurrentThread

        public static Thread CurrentThread { get { return Thread.CurrentThread; } }

        #endregion

        #region Join

        [HMemoryBarrier]
        public static void Join(Thread thread)
        {
            HArgChecking.VerifyNotNull(thread);
            thread.Join();
            // The fence follows Join so that reads of data written by the finished thread come
            // after it.
            Thread.MemoryBarrier();
        }

        [HMemoryBarrier]
        public static bool Join(Thread thread
            , int millisecondsTimeout)
        {
            HArgChecking.VerifyNotNull(thread);
            bool result = thread.Join(millisecondsTimeout);
            // On timeout the thread may still be running, so no fence is issued and false is
            // returned.
            if (result)
                Thread.MemoryBarrier();
            return result;
        }

        [HMemoryBarrier]
        public static bool Join(Thread thread
            , TimeSpan timeout)
        {
            HArgChecking.VerifyNotNull(thread);
            bool result = thread.Join(timeout);
            if (result)
                Thread.MemoryBarrier();
            return result;
        }

        #endregion

        #region Join and nullify

        /// <summary>
        /// The field is swapped to null first, so with two callers racing on it one gets the thread
        /// and the other passes null on to Join's null check.
        /// </summary>
        [HMemoryBarrier]
        public static void SetNullAndJoin([HInterlockedAccess] ref Thread thread) => Join(HInterlocked.NullExchange(ref thread));

        [HMemoryBarrier]
        public static bool SetNullAndJoin([HInterlockedAccess] ref Thread thread
            , int millisecondsTimeout)
        {
            return Join(HInterlocked.NullExchange(ref thread), millisecondsTimeout);
        }

        [HMemoryBarrier] 
        public static bool SetNullAndJoin([HInterlockedAccess] ref Thread thread
            , TimeSpan timeout)
        {
            return Join(HInterlocked.NullExchange(ref thread), timeout);
        }

        #endregion

        #region Start

        [HMemoryBarrier]
        public static void Start(Thread thread)
        {
            HArgChecking.VerifyNotNull(thread);
            // The fence comes before Start so that writes made while preparing the thread are
            // ordered before it begins running.
            Thread.MemoryBarrier();
            thread.Start();
        }

        [HMemoryBarrier]
        public static void Start(Thread thread
            , object parameter)
        {
            HArgChecking.VerifyNotNull(thread);
            Thread.MemoryBarrier();
            thread.Start(parameter);
        }

        #endregion

        #endregion
    }

    #endregion
}
