/*
 * Thin wrappers that block the current thread for the given interval through Thread.Sleep.
 */
using System;
using System.Threading;


namespace CommonHelpers
{

public static class HThread
{
  public static void Sleep(int millisecondsTimeout)  { Thread.Sleep(millisecondsTimeout); }
  public static void Sleep(TimeSpan timeout)  { Thread.Sleep(timeout); }
}

}
