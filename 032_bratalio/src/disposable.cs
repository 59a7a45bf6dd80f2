/*
 * Null-tolerant helpers that dispose an instance directly, through a reference, by type test or
 * around an action.
 */
using System;
using System.Threading.Tasks;

namespace bratalio
{
public static class disposable
{
    public static void Dispose ([opt] IDisposable instance)
        { if ( instance != null ) instance.Dispose(); }

    public static void Free <T> ([opt] ref T instance)
        where T: class, IDisposable
    {
        // The reference is cleared before Dispose runs, so it is already null if Dispose throws.
        if ( instance != null )
          { T disposable = instance; instance = null; disposable.Dispose(); }
    }

    public static bool DisposeIfDisposable (object instance)
    {
        IDisposable disposable = instance as IDisposable;
        if ( disposable != null ) disposable.Dispose();
        // False when instance is null or not IDisposable.
        return disposable != null;
    }

    public static bool TryDispose ([opt] IDisposable instance)
        { return instance == null || ops.Try(() => Dispose(instance)); }

    /// <summary>
    /// Null counts as success; otherwise TryDispose receives the value ops.NullExchange takes from
    /// instance.
    /// </summary>
    public static bool TryFree <T> ([opt] ref T instance)
        where T: class, IDisposable
        { return instance == null || TryDispose(ops.NullExchange(ref instance)); }

    public static bool Using ([opt] IDisposable instance, Action action)
    {
        if ( instance == null ) return false;
        // Dispose runs even when action throws, and the exception still propagates; a null
        // instance skips action and returns false.
        try { action(); } finally { instance.Dispose(); }
        return true;
    }

    public static async Task<bool> Using_A ([opt] IDisposable instance, Func<Task> actionA)
    {
        if ( instance == null ) return false;
        try { await actionA(); } finally { instance.Dispose(); }
        return true;
    }
}
}
