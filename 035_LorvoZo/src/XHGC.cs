/*
 * Forces full collection, then waits for queued finalizers to run.
 */
using System;

namespace LorvoZo
{
    public static class XHGC
    {
        public static void CollectAndWait()
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
    }
}
