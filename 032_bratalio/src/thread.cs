/*
 * Creates threads that carry their creator's culture settings, and wraps Sleep, Join and Start
 * with memory barriers. Each Create overload fills in defaults and reaches CreateX. CreateX
 * captures the current thread's culture and UI culture, wraps the start delegate so the new thread
 * assigns them before running it, and sets the priority. The thread comes back unstarted; Start
 * adds a full fence before starting it, and Join adds one after a completed join.
 */
using System;
using System.Globalization;
using System.Threading;

namespace bratalio
{
    public static class thread
    {
        /// <summary>
        /// Milliseconds slept by PollDelay.
        /// </summary>
        public const int PollInterval = 100;

        public const int EnlargedPollInterval = 250;

        public static Thread Create(ThreadStart start) =>
        Create(start, null);

        /// <summary>
        /// When the culture flags are omitted, both cultures are inherited; a null priority later
        /// becomes Normal.
        /// </summary>
        public static Thread Create(ThreadStart start, ThreadPriority? priority) =>
        Create(start, priority, true);

        public static Thread Create(ThreadStart start, bool inheritCultures) =>
        Create(start, inheritCultures, inheritCultures);

        public static Thread Create(ThreadStart start, bool inheritCulture, bool inheritUICulture) =>
        Create(start, null, inheritCulture, inheritUICulture);

        public static Thread Create(ThreadStart start, ThreadPriority? priority, [def_true] bool inheritCultures) =>
        Create(start, priority, inheritCultures, inheritCultures);

        public static Thread Create(ThreadStart start, ThreadPriority? priority, [def_true] bool inheritCulture, [def_true] bool inheritUICulture) =>
        CreateX(start, priority, inheritCulture, inheritUICulture);

        public static Thread Create(ParameterizedThreadStart start) =>
        Create(start, null);

        public static Thread Create(ParameterizedThreadStart start, ThreadPriority? priority) =>
        Create(start, priority, true);

        public static Thread Create(ParameterizedThreadStart start, bool inheritCultures) =>
        Create(start, inheritCultures, inheritCultures);

        public static Thread Create(ParameterizedThreadStart start, [def_true] bool inheritCulture, [def_true] bool inheritUICulture) =>
        Create(start, null, inheritCulture, inheritUICulture);

        public static Thread Create(ParameterizedThreadStart start, ThreadPriority? priority, [def_true] bool inheritCultures) =>
        Create(start, priority, inheritCultures, inheritCultures);

        public static Thread Create(ParameterizedThreadStart start, ThreadPriority? priority, [def_true] bool inheritCulture, [def_true] bool inheritUICulture) =>
        CreateX(start, priority, inheritCulture, inheritUICulture);

        private static Thread CreateX(Delegate start, ThreadPriority? priority, bool inheritCulture, bool inheritUICulture)
        {
            // Captured now, on the creating thread; null leaves the new thread's own culture in
            // place.
            CultureInfo culture = inheritCulture ? Thread.CurrentThread.CurrentCulture : null;
            CultureInfo uiCulture = inheritUICulture ? Thread.CurrentThread.CurrentUICulture : null;

            // Runs first on the new thread, before the caller's start delegate.
            Action assignCulture = () =>
            {
                if (culture != null)
                    Thread.CurrentThread.CurrentCulture = culture;
                if (uiCulture != null)
                    Thread.CurrentThread.CurrentUICulture = uiCulture;
            };

            Thread result;

            // The public overloads pass only these two delegate types; anything else falls to
            // DEAD_BRANCH.
            if (start is ThreadStart threadStart)
                result = new Thread(new ThreadStart(() =>
                {
                    using (new MemoryBarrier())
                    {
                        assignCulture();
                        threadStart();
                    }
                }));
            else if (start is ParameterizedThreadStart parameterizedStart)
                result = new Thread(new ParameterizedThreadStart(parameter =>
                {
                    using (new MemoryBarrier())
                    {
                        assignCulture();
                        parameterizedStart(parameter);
                    }
                }));
            else
                throw assertion_fail.DEAD_BRANCH();

            // A null priority becomes Normal.
            result.Priority = priority ?? ThreadPriority.Normal;
            return result;
        }

        public static Thread CurrentThread
        {
            get { return Thread.CurrentThread; }
        }

        // forwarding of static methods of threading

        public static void Sleep(int milliseconds) => Thread.Sleep(milliseconds);

        public static void Sleep(TimeSpan timeSpan) => Thread.Sleep(timeSpan);

        public static void PollDelay() => Thread.Sleep(PollInterval);

        /// <summary>
        /// Never returns normally, because the sleep is infinite.
        /// </summary>
        public static EFake Hang()
        {
            Thread.Sleep(Timeout.Infinite);
            throw assertion_fail.DEAD_BRANCH(); // used to prevent code analysis warnings
        }

        // join

        [memory_barrier]
        public static void Join(Thread thread)
        {
            thread.Join();
            // The fence follows the join, so the caller's later reads are not moved before it.
            Thread.MemoryBarrier();
        }

        [memory_barrier]
        public static bool Join(Thread thread, int millisecondTimeout)
        {
            bool joined = thread.Join(millisecondTimeout);
            // A timed-out join returns false and skips the fence.
            if (joined)
                Thread.MemoryBarrier();
            return joined;
        }

        [memory_barrier]
        public static bool Join(Thread thread, TimeSpan timeout)
        {
            bool joined = thread.Join(timeout);
            if (joined)
                Thread.MemoryBarrier();
            return joined;
        }

        [memory_barrier]
        public static void SetNullAndJoin([interlocked_access] ref Thread thread)
        {
            // Rejects a null variable, then clears it through interlock.Reset and joins the thread
            // that Reset returned.
            arg_check.NN(thread, nameof(thread));
            Join(interlock.Reset(ref thread).NN());
        }

        [memory_barrier]
        public static bool SetNullAndJoin([interlocked_access] ref Thread thread, [not_negative] int millisecondTimeout)
        {
            arg_check.NN(thread, nameof(thread));
            arg_check.NotNegative(millisecondTimeout, nameof(millisecondTimeout));
            return Join(interlock.Reset(ref thread).NN(), millisecondTimeout);
        }

        [memory_barrier]
        public static bool SetNullAndJoin([interlocked_access] ref Thread thread, [not_negative] TimeSpan timeout)
        {
            arg_check.NN(thread, nameof(thread));
            arg_check.NotNegative(timeout, nameof(timeout));
            return Join(interlock.Reset(ref thread).NN(), timeout);
        }

        // start

        [memory_barrier]
        public static void Start(Thread thread)
        {
            // The fence comes before Start, so writes made before it are not moved past the start.
            Thread.MemoryBarrier();
            thread.Start();
        }

        [memory_barrier]
        public static void Start(Thread thread, object parameter)
        {
            Thread.MemoryBarrier();
            thread.Start(parameter);
        }
    }
}
