/*
 * Captures a read-only snapshot of fatal.Settings and of the current process and thread at the
 * moment a fatal error is handled, and fills any gaps with fallbacks. The constructor reads
 * Settings once, so replacing the settings object later does not change an instance that is
 * already built. After construction only ReportText and ReportFilePath can change, and only from
 * inside this assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace bratalio
{
  public class FatalAttributes
  {
    public FatalAttributes()
    {
      // The time is taken first, so it reflects the start of construction and not the slower
      // process and module lookups below.
      ErrorTime = DateTime.Now;

      var s = fatal.Settings;

      FatalRoutine_0 = s.FatalRoutine_0;
      FatalRoutine = s.FatalRoutine;
      EmergencyCallback_0 = s.EmergencyCallback_0;
      EmergencyCallback = s.EmergencyCallback;

      AllowProcessTermination = s.AllowProcessTermination;

      Process process = null;
      // If the process lookup fails, the error is swallowed: ProcessId stays null and the module
      // name falls through to the entry assembly.
      try { process = Process.GetCurrentProcess(); } catch {}
      if (process != null)
        ProcessId = process.Id;

      if (s.MainModuleName != null)
        MainModuleName = s.MainModuleName;
      else
      {
        // The fallback order is the settings value, then the process main module, then the entry
        // assembly's manifest module, then "???".
        var mn = process?.MainModule?.ModuleName;
        if (mn != null) MainModuleName = mn;
        else
        {
          var a = Assembly.GetEntryAssembly();
          MainModuleName = (a != null) ? a.ManifestModule.Name : "???";
        }
      }

      // Example: a MainModuleName of "app.exe" gives "app".
      AppSimpleName = s.AppSimpleName ?? Path.GetFileNameWithoutExtension(MainModuleName);

      ReportRootFolder = s.ReportRootFolder;
      ReportPathMaker = s.ReportPathMaker;

      AddDateSubfolder = s.AddDateSubfolder;
      // The dialog stays off unless fatal_impl.IsWin32 holds, whatever the settings say.
      UseMessageDialog = s.UseMessageDialog && fatal_impl.IsWin32;
      ShowHtmlReport = s.ShowHtmlReport;
      ReportToConsole = s.ReportToConsole;

      ManagedThreadId = Thread.CurrentThread.ManagedThreadId;
      IsInMainThread = (Thread.CurrentThread == s.MainThread);
      // With no MainThread configured, both this flag and IsInMainThread are false, because the
      // current thread never equals null.
      IsInSecondaryThread = s.MainThread != null && Thread.CurrentThread != s.MainThread;

      DefaultTerminationCode = s.DefaultTerminationCode;

      // FAIL-OUT... Ignore unavailability of console on WIN32
      if (ReportToConsole && fatal_impl.IsWin32)
        if (w32_core.GetStdHandle(w32_core.STD_OUTPUT_HANDLE) == w32_core.INVALID_HANDLE_VALUE)
          ReportToConsole = false;
    }

    public FatalRoutine_0 FatalRoutine_0 { get; }
    public FatalRoutine FatalRoutine { get; }
    public EmergencyCallback_0 EmergencyCallback_0 = null;
    public EmergencyCallback EmergencyCallback = null;

    public bool AllowProcessTermination { get; }

    public string MainModuleName { get; }

    public string AppSimpleName { get; }

    public int? ProcessId { get; }

    public string ReportRootFolder { get; }

    public bool AddDateSubfolder { get; }

    /// <summary>
    /// Report current root. May be 'null'.
    /// </summary>
    public Func<string> ReportPathMaker { get; }

    public bool UseMessageDialog { get; }

    public bool ShowHtmlReport { get; }

    public bool ReportToConsole { get; }

    public int ManagedThreadId { get; }

    public bool IsInMainThread { get; }

    public bool IsInSecondaryThread { get; }

    public int? DefaultTerminationCode { get; }

    public DateTime ErrorTime { get; }

    public String ReportText { get; internal set; }

    public String ReportFilePath { get; internal set; }
  }
}
