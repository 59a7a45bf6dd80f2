using System;
using System.Threading;

namespace bratalio
{
  /// <summary>
  /// A fatal error ("aborting") configuration.
  /// </summary>
  public class FatalCfg
  {
    /// <summary>
    /// Used when no routine supplies a code; -1 is passed to TerminateProcess as a uint, giving
    /// 0xFFFFFFFF.
    /// </summary>
    public const int DefaultTerminationCodeValue = -1;

    public FatalRoutine_0 FatalRoutine_0 { get; set; } = null;
    public FatalRoutine FatalRoutine { get; set; } = null;
    public EmergencyCallback_0 EmergencyCallback_0 = null;
    public EmergencyCallback EmergencyCallback = null;

    /// <summary>
    /// False by default, so RaiseError throws EFatalError instead of ending the process until a
    /// caller opts in.
    /// </summary>
    public bool AllowProcessTermination { get; set; } = false;

    /// <summary>
    /// Main module name. If 'null' (value is got via
    /// "entry assembly manifest" or "current process module").
    /// </summary>
    public string MainModuleName { get; set; } = null;

    /// <summary>
    /// Application simple (short) name.
    /// If 'null' then 'MainModuleName' name without an extension is used.
    /// </summary>
    public string AppSimpleName { get; set; } = null;

    /// <summary>
    /// The main application thread (e.g., WinForms UI thread).
    /// </summary>
    public Thread MainThread { get; set; } = null;

    /// <summary>
    /// Call this on the main thread itself; FatalAttributes compares the current thread against
    /// this value.
    /// </summary>
    public void SetMainThreadValue() =>
      MainThread = Thread.CurrentThread;

    /// <summary>
    /// Fatal error report root folder path.
    /// </summary>
    public string ReportRootFolder { get; set; } = null;

    /// <summary>
    /// Fatal error report path maker.
    /// </summary>
    public Func<string> ReportPathMaker { get; set; } = null;

    [def_true]
    public bool AddDateSubfolder { get; set; } = true;

    /// <summary>
    /// If true then after fatal error a message dialog box is shown.
    /// </summary>
    public bool UseMessageDialog { get; set; } = false;

    [def_true]
    public bool ShowHtmlReport { get; set; } = true;

    [def_true]
    public bool ReportToConsole { get; set; } = true;

    /// <summary>
    /// Nullable, so null means no default code is set.
    /// </summary>
    [def (DefaultTerminationCodeValue)]
    public int? DefaultTerminationCode { get; set; } = DefaultTerminationCodeValue;
  }
}
