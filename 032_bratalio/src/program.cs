/*
 * Keeps process-wide facts about the running program: its simple name, its main module name and
 * its main thread, each held in a volatile static field. Explicitly set names take precedence over
 * automatically found ones. The N-suffixed getters return null where the others return "???". The
 * main thread stays unknown until SetMainThreadValue is called, and the thread checks depend on
 * that call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Threading;

namespace bratalio;

public static class program
{
    private static readonly object SyncRoot = new();

    private static volatile string _simpleName;
    private static volatile string _mainModuleName;
    private static volatile string _mainModuleNameAuto;
    private static volatile Thread _mainThread;

    [volatile_access]
    public static string SimpleName => SimpleNameN ?? "???";

    [volatile_access]
    public static string SimpleNameN
    { get
        {
            if(_simpleName is {} result)  return result;

            // Without an explicit name, the simple name is the main module name without its
            // extension, e.g. "app.exe" gives "app".
            var moduleName = MainModuleNameN;

            return
            (
                (moduleName is not null) ? ops.Try(() => Path.GetFileNameWithoutExtension(moduleName)) : null
            );
        }
    }

    [volatile_access]
    public static string ExplicitSimpleName
    {
        get => _simpleName;
        set => _simpleName = value;
    }

    public static string MainModuleName => MainModuleNameN ?? "???";

    public static string MainModuleNameN
    { get
        {
            // An explicit name wins over the cached automatic one; if both are null, the name is
            // looked up again on each call.
            if((_mainModuleName ?? _mainModuleNameAuto) is {} result)  return result;

            lock(SyncRoot)
            {
                var mainModuleNameN = process.ModuleNameN;

                if(mainModuleNameN is not null)
                    _mainModuleNameAuto = mainModuleNameN;
                else
                {
                    // When the process gives no module name, the entry assembly's manifest module
                    // name is used; a null entry assembly leaves null.
                    var entryAssembly = Assembly.GetEntryAssembly();

                    var mainModuleNameOfEntryAssembly = entryAssembly?.ManifestModule.Name;

                    _mainModuleNameAuto = mainModuleNameOfEntryAssembly;
                }

                return _mainModuleNameAuto;
            }
        }
    }

    [volatile_access]
    public static string ExplicitMainModuleName
    {
        get => _mainModuleName;
        set => _mainModuleName = value;
    }

    [strict_result]
    [volatile_access]
    public static Thread MainThread => prop_check.Initialized(_mainThread, MethodBase.GetCurrentMethod());

    [volatile_access]
    public static Thread MainThreadValue => _mainThread;

    [volatile_access]
    public static Thread SetMainThreadValue() => SetMainThreadValue(Thread.CurrentThread);

    [volatile_access]
    public static Thread SetMainThreadValue(Thread value) => _mainThread = value;

    [volatile_access]
    public static void ClearMainThreadValue() => _mainThread = null;

    /// <summary>
    /// False while no main thread is set, since the current thread is never null.
    /// </summary>
    [thread_local]
    public static bool IsInMainThread => (Thread.CurrentThread == _mainThread);

    [thread_local]
    public static bool IsInSecondaryThread
    { get
        {
            // Reading the volatile field once keeps the null check and the comparison on the same
            // value.
            var mainThread = _mainThread;

            return (mainThread is not null) && (Thread.CurrentThread != mainThread);
        }
    }

    [thread_local]
    public static void VerifyInMainThread()
    {
        if(!IsInMainThread)
            throw new InvalidOperationException("Main thread was expected to execute the code.");
    }

    [thread_local]
    public static void VerifyNotInMainThread()
    {
        if(IsInMainThread)
            throw new InvalidOperationException("Main thread was not expected to execute the code.");
    }
}
