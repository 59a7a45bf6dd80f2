using System;

namespace CommonHelpers
{
  /// <summary>
  /// Initialization flags of CommonHelpersLibrary.Initialize.
  /// </summary>
  [Flags]
  [CLSCompliant(false)]
  public enum CommonHelpersInitFlags : uint
  {
    None                                             = 0,

    SpecifyMainThread                                = 1u << 0,
    IsProcessOwner                                   = 1u << 1,
    InteractsWithDesktop                             = 1u << 2,
    FullFunctionalMode                               = 1u << 3,

    AvoidFatalErrorOnUnhandledException              = 1u << 4,
    AvoidFatalErrorOnUnhandledExceptionUnderDebugger = 1u << 5,
    AvoidFatalErrorOnAssertion                       = 1u << 6,
    IgnoreFatalErrorRelatedInit                      = 1u << 7,

    SecondAssemblyUsage                              = 1u << 8,   // CommonHelpers.2
    ThirdAssemblyUsage                               = 1u << 9,   // CommonHelpers.3
    SystemAssemblyUsage                              = 1u << 10,  // CommonHelpers.Sys
    UserWinAssemblyUsage                             = 1u << 11,  // UserWin

    StdAppConWrapperUsage                            = 1u << 12,  // HConsole (CommonHelpers.2)
    SoundClassUsage                                  = 1u << 13,  // HSound (CommonHelpers.2)
    BeeperClassUsage                                 = 1u << 14,  // HBeeper (CommonHelpers.2)

    WFXAssemblyUsage                                 = 1u << 16,  // WFX

    /// <summary>
    /// Asked for by programs that use random numbers; this library holds no generator to set up,
    /// so Initialize accepts the bit and has nothing more to do for it.
    /// </summary>
    InitRandom                                       = 1u << 20,

    // Presets.

    /// <summary>
    /// Console wrapper with the second assembly that holds it.
    /// </summary>
    InitConsole      = SecondAssemblyUsage | StdAppConWrapperUsage,
    /// <summary>
    /// Console wrapper with the sound and beeper classes it plays its signals through.
    /// </summary>
    LOAD_CONSOLE     = InitConsole | SoundClassUsage | BeeperClassUsage,
    /// <summary>
    /// The usual settings of a program that owns its process (desktop interaction is added by
    /// the programs that have it).
    /// </summary>
    Standard          = SpecifyMainThread | IsProcessOwner | InitRandom,
    STANDARD_SETTINGS = Standard,
  }

  [Flags]
  public enum HFatalErrorFlags
  {
    None                    = 0,
    ShowMessage             = 1 << 0,
    ShowCallStack           = 1 << 1,
    FatalExit               = 1 << 2,
    /// <summary>
    /// Under a debugger, the fatal error is not raised.
    /// </summary>
    DoNotUseFatalErrorUnDbg = 1 << 3,
  }
}
