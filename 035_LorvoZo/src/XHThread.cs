/*
 * Creates, starts and joins threads with memory fences, so writes made on one side are visible to
 * the other. Each Create overload fills in defaults and ends in CreateEx, which wraps the
 * delegate, sets the priority and copies the creating thread's cultures. Start fences before
 * starting, Join fences after a successful join, and SetNullAndJoin first takes the thread from a
 * shared variable through XHInterlocked.NullExchange.
 */
using System;
using System.Threading;

namespace LorvoZo
{
    public static class XHThread
    {
        public static Thread Create(ThreadStart start)
        {
            // Defaults run down the chain: a missing priority becomes null here, and the next
            // overload turns that into inheriting both cultures.
            return XHThread.Create(start, null);
        }
        public static Thread Create(ThreadStart start, [XHOptional]ThreadPriority?
         priority)
        {
            return XHThread.Create(start, priority, true);
        }
        public static Thread Create(ThreadStart start, bool inheritCultures)
        {
            // One flag is applied to both CurrentCulture and CurrentUICulture.
            return XHThread.Create(start, inheritCultures, inheritCultures);
        }
        public static Thread Create(ThreadStart start, bool inheritCulture, bool inheritUICulture)
        {
            return XHThread.Create(start, null, inheritCulture, inheritUICulture);
        }
        public static Thread Create(ThreadStart start, [XHOptional]ThreadPriority?
         priority, bool inheritCultures)
        {
            return XHThread.Create(start, priority, inheritCultures, inheritCultures);
        }
        public static Thread Create(ThreadStart start, [XHOptional]ThreadPriority?
         priority, bool inheritCulture, bool inheritUICulture)
        {
            return XHThread.CreateEx(start, priority, inheritCulture, inheritUICulture);
        }

        public static Thread Create(ParameterizedThreadStart start)
        {
            return XHThread.Create(start, null);
        }
        public static Thread Create(ParameterizedThreadStart start, [XHOptional]ThreadPriority?
         priority)
        {
            return XHThread.Create(start, priority, true);
        }
        public static Thread Create(ParameterizedThreadStart start, bool inheritCultures)
        {
            return XHThread.Create(start, inheritCultures, inheritCultures);
        }
        public static Thread Create(ParameterizedThreadStart start, bool inheritCulture, bool inheritUICulture)
        {
            return XHThread.Create(start, null, inheritCulture, inheritUICulture);
        }
        public static Thread Create(ParameterizedThreadStart start, [XHOptional]ThreadPriority?
         priority, bool inheritCultures)
        {
            return XHThread.Create(start, priority, inheritCultures, inheritCultures);
        }
        public static Thread Create(ParameterizedThreadStart start, [XHOptional]ThreadPriority?
         priority, bool inheritCulture, bool inheritUICulture)
        {
            return XHThread.CreateEx(start, priority, inheritCulture, inheritUICulture);
        }

        /// <summary>
        /// start is typed as Delegate so both delegate kinds share one path; the type test below
        /// picks which Thread constructor is used.
        /// </summary>
        private static Thread CreateEx(Delegate start, ThreadPriority?
         priority, bool inheritCulture, bool inheritUICulture)
        {
            XHArgChecking.VerifyNotNull(start);

            Thread thread;
            if (start is ThreadStart)
                thread = new Thread(() =>
                {
                    // The delegate runs inside a using block on an XHMemoryBarrier, which is
                    // disposed when the delegate returns or throws.
                    using (new XHMemoryBarrier())
                        ((ThreadStart)start)();
                });
            else
                if (start is ParameterizedThreadStart)
                    thread = new Thread((parameter) =>
                    {
                        using (new XHMemoryBarrier())
                            ((ParameterizedThreadStart)start)(parameter);
                    });
                else throw new XHArgumentTypeException();

            // A null priority becomes ThreadPriority.Normal, so every thread made here has its
            // priority set explicitly.
            thread.Priority = priority ?? ThreadPriority.Normal;

            // Cultures are read from the thread calling Create at creation time; a later culture
            // switch on that thread is not copied.
            XHThread.InheritCultures(thread, inheritCulture, inheritUICulture);

            return thread;
        }

        public static void Sleep(TimeSpan timeSpan)
        {
            Thread.Sleep(timeSpan);
        }
        public static void Sleep(int durationInMilliseconds)
        {
            Thread.Sleep(durationInMilliseconds);
        }
        public static void Hang()
        {
            // Timeout.Infinite means Hang never returns normally; the sleep can end only by an
            // exception, such as one raised through Thread.Interrupt.
            Thread.Sleep(Timeout.Infinite);
        }

        [XHMemoryBarrierAttribute]
        public static void Join(Thread thread)
        {
            XHArgChecking.VerifyNotNull(thread);

            thread.Join();
            // The fence after Join keeps later reads on this thread from moving before the join,
            // so they see what the joined thread wrote.
            Thread.MemoryBarrier();
        }
        [XHMemoryBarrierAttribute]
        public static bool Join(Thread thread, int millisecondsTimeout)
        {
            XHArgChecking.VerifyNotNull(thread);

            var result = thread.Join(millisecondsTimeout);
            // On timeout no fence is issued and false is returned, since the thread may still be
            // writing; for example, Join(t, 0) on a running thread returns false at once.
            if (result) Thread.MemoryBarrier();
            return result;
        }
        [XHMemoryBarrierAttribute]
        public static bool Join(Thread thread, TimeSpan timeout)
        {
            XHArgChecking.VerifyNotNull(thread);

            var result = thread.Join(timeout);
            if (result) Thread.MemoryBarrier();
            return result;
        }

        [XHMemoryBarrierAttribute]
        public static void SetNullAndJoin([XHVolatileAccess]ref Thread thread)
        {
            // The thread is taken from the variable through XHInterlocked.NullExchange, and the
            // returned reference is joined, with Join's null check applied to it.
            XHThread.Join(XHInterlocked.NullExchange(ref thread));
        }
        [XHMemoryBarrierAttribute]
        public static bool SetNullAndJoin([XHVolatileAccess]ref Thread thread, int millisecondsTimeout)
        {
            return XHThread.Join(XHInterlocked.NullExchange(ref thread), millisecondsTimeout);
        }
        [XHMemoryBarrierAttribute]
        public static bool SetNullAndJoin([XHVolatileAccess]ref Thread thread, TimeSpan timeout)
        {
            return XHThread.Join(XHInterlocked.NullExchange(ref thread), timeout);
        }

        [XHMemoryBarrierAttribute]
        public static void Start(Thread thread)
        {
            XHArgChecking.VerifyNotNull(thread);

            // The fence before Start keeps the caller's earlier writes, such as data the new
            // thread will read, from being moved past the start.
            Thread.MemoryBarrier();
            thread.Start();
        }
        [XHMemoryBarrierAttribute]
        public static void Start(Thread thread, object parameter)
        {
            XHArgChecking.VerifyNotNull(thread);

            Thread.MemoryBarrier();
            thread.Start(parameter);
        }

        public static Thread InheritCultures()
        {
            return XHThread.InheritCultures(Thread.CurrentThread);
        }
        public static Thread InheritCultures(bool inheritCulture, bool inheritUICulture)
        {
            return XHThread.InheritCultures(Thread.CurrentThread, inheritCulture, inheritUICulture);
        }
        public static Thread InheritCultures(Thread thread)
        {
            return XHThread.InheritCultures(thread, true, true);
        }
        /// <summary>
        /// Copies the calling thread's cultures onto the given thread and returns it, so it can be
        /// chained after Create.
        /// </summary>
        public static Thread InheritCultures(Thread thread, bool inheritCulture, bool inheritUICulture)
        {
            XHArgChecking.VerifyNotNull(thread);

            if (inheritCulture) thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            if (inheritUICulture) thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

            return thread;
        }

        static XHThread()
        {
            LorvoZo_Core.Access();
        }
    }
}
