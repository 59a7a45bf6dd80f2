/*
 * Thin wrappers that block the current thread through Thread.Sleep, by milliseconds or by
 * TimeSpan.
 */
using System;
using System.Threading;
namespace CommonHelpers
{
    public static class HThread
    {
        public static void Sleep(int millisecondsTimeout) { Thread.Sleep(millisecondsTimeout); }
        public static void Sleep(TimeSpan timeout) { Thread.Sleep(timeout); }
    }
}
