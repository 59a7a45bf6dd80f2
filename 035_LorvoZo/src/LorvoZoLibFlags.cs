using System;


namespace LorvoZo
{
  /* -------------------------------------------------------------------------------------------------------------------- */


  // Перечислимый тип LorvoZoLibInitFlags хранит флаги инициализации библиотеки.
  // Параметры, кроме ProcessOwner, имеют техничкскую конфигурацию, отличную от состояния, по умолчанию.
  [Flags] [CLSCompliant(false)]
  public enum LorvoZoLibInitFlags: UInt64
  {
    /// <summary>
    /// The underlying type is UInt64 because bits reach position 32, beyond an Int32.
    /// </summary>
    None                                             = 0,

    // ***

    SpecifyMainThread                                = 1ul <<  0,  // Указать поточную модель главного потока.

    IsProcessOwner                                   = 1ul <<  1,  // Владелец процесса (хост) – если после указания данного параметра, тогда существуют особенности и ограничения режима работы библиотеки.

    InteractsWithDesktop                             = 1ul <<  2,  // Взаимодействует с рабочим столом – если после указания данного параметра, тогда существуют некоторые особенности.

    FullFunctionalMode                               = 1ul <<  3,  // Полнофункциональный режим работы – если после указания данного параметра, тогда существуют особенности и ограничения при инициализации, деинициализации и при самом режиме работы библиотеки.

    AvoidFatalErrorOnUnhandledException              = 1ul <<  4,  // Избегать фатальной ошибки для необработанной ошибки.
    AvoidFatalErrorOnUnhandledExceptionUnderDebugger = 1ul <<  5,  // Избегать фатальной ошибки для необработанной ошибки под отладчиком.
    AvoidFatalErrorOnAssertion                       = 1ul <<  6,  // Избегать фатальной ошибки для отказа. Это эффект для режима TRACE.

    /// <summary>
    /// Bits 8 and 9 are unused; the assembly bits start at 10.
    /// </summary>
    IgnoreFatalErrorRelatedInit                      = 1ul <<  7,  // Инициализация без ошибки связанной с фатальными ошибками используемыми для инициализации.

    PlusAssemblyUsage                                = 1ul << 10,  // Подключить использование сборки <LorvoZo.Plus.dll>.
    PAccessAssemblyUsage                             = 1ul << 11,  // Подключить использование сборки <LorvoZo.PAccess.dll>.
    SysUtilsAssemblyUsage                            = 1ul << 12,  // Подключить использование сборки <LorvoZo.SysUtils.dll>.

    DataAssemblyUsage                                = 1ul << 13,  // Подключить использование сборки <LorvoZo.Data.dll>.

    ConsoleAssemblyUsage                             = 1ul << 14,  // Подключить использование сборки <LorvoZo.Console.dll>.

    UserWinAssemblyUsage                             = 1ul << 15,  // Подключить использование сборки <LorvoZo.UserWin.dll>.
    WFXAssemblyUsage                                 = 1ul << 16,  // Подключить использование сборки <LorvoZo.WFX.dll>.
    WindowsAssemblyUsage                             = 1ul << 17,  // Подключить использование сборки <LorvoZo.Windows.dll>.

    /// <summary>
    /// The wrapper-usage bits start at 30 and run up to 32.
    /// </summary>
    StdAppConWrapperUsage                            = 1ul << 30,  // Использовать '.NET'-обёртку типа, >методы которого< реализуют <стандартные входные-выходные> потоки библиотеки.
    SoundClassUsage                                  = 1ul << 31,  // Использовать '.NET'-обёртку типа, >методы которого< реализуют <звуковые возможности> библиотеки.
    BeeperClassUsage                                 = 1ul << 32,  // Использовать '.NET'-обёртку типа, >методы которого< реализуют <звуковые сигналы> библиотеки.

    // ***

    Default                                          = None,
    /// <summary>
    /// This union sets all three avoid-fatal-error bits at once.
    /// </summary>
    AvoidImplicitFatalError                          = AvoidFatalErrorOnUnhandledException | AvoidFatalErrorOnUnhandledExceptionUnderDebugger | AvoidFatalErrorOnAssertion,
    /// <summary>
    /// The console preset includes IsProcessOwner, unlike the server-plugin presets.
    /// </summary>
    ConsoleApplicationDefaults                       = SpecifyMainThread | IsProcessOwner | PlusAssemblyUsage | ConsoleAssemblyUsage | StdAppConWrapperUsage,
    /// <summary>
    /// The interactive console preset adds desktop interaction and the sound and beeper wrappers to
    /// the console preset.
    /// </summary>
    InteractiveConsoleApplicationDefaults            = SpecifyMainThread | IsProcessOwner | InteractsWithDesktop | PlusAssemblyUsage | ConsoleAssemblyUsage | StdAppConWrapperUsage | SoundClassUsage | BeeperClassUsage,

    /// <summary>
    /// The GUI minimum adds no UI assembly; the presets below add one each.
    /// </summary>
    GuiApplicationMinDefaults                        = SpecifyMainThread | IsProcessOwner | InteractsWithDesktop | SoundClassUsage | BeeperClassUsage,

    StandaloneServiceMinDefaults                     = SpecifyMainThread | IsProcessOwner,
    /// <summary>
    /// A plugin does not own the process, so it avoids implicit fatal errors instead of setting
    /// IsProcessOwner.
    /// </summary>
    ServerPluginApplicationMinDefaults               = SpecifyMainThread | AvoidImplicitFatalError,

    WpfApplicationDefaults                           = GuiApplicationMinDefaults | PlusAssemblyUsage | UserWinAssemblyUsage,
    WinFormsApplicationDefaults                      = GuiApplicationMinDefaults | PlusAssemblyUsage | WFXAssemblyUsage,
    /// <summary>
    /// This preset differs from WpfApplicationDefaults only in using WindowsAssemblyUsage in place
    /// of UserWinAssemblyUsage.
    /// </summary>
    WpfApplicationDefaults_WindowsAssembly           = GuiApplicationMinDefaults | PlusAssemblyUsage | WindowsAssemblyUsage,

    StandaloneServiceDefaults                        = StandaloneServiceMinDefaults | PlusAssemblyUsage,
    /// <summary>
    /// The plugin preset keeps AvoidImplicitFatalError and only adds PlusAssemblyUsage.
    /// </summary>
    ServerPluginApplicationDefaults                  = ServerPluginApplicationMinDefaults | PlusAssemblyUsage,
  }


  // Перечислимый тип XHFatalErrorFlags хранит флаги для функции FatalError.
  // Параметры имеют техничкскую конфигурацию, отличную от состояния, по умолчанию.
  [Flags]
  public enum XHFatalErrorFlags
  {
    None                                               = 0,

    // ***

    ShowReport                                         = 1 <<  0,  // Не показывать текст отчёта, но если после указания данного параметра, тогда показать этот текст.
    TerminateEntireProcess                             = 1 <<  1,  // Не разрывать процесс целиком, но если после указания данного параметра, тогда вызвать политику принудительного завершения всего процесса.
    RaiseOnUnhandledException                          = 1 <<  2,  // Не генерировать необработанную ошибку, но если после указания данного параметра, тогда спровоцировать выполнение исключения для указанной ошибки, передаваемой в функцию FatalError.
    /// <summary>
    /// This bit has no effect unless RaiseOnUnhandledException is also set.
    /// </summary>
    AvoidRaiseOnUnhandledExceptionUnderDebugger        = 1 <<  3,  // Не провоцировать исключение для указанной ошибки под отладчиком; эффект только для параметра RaiseOnUnhandledException, без него влияний нет.
    UseFatalErrorException                             = 1 <<  4,   // Использовать для провоцируемого исключения тип исключения фатальной ошибки.

    // ***

    Default                                            = None,
    /// <summary>
    /// The process-owner preset shows the report, terminates the process and raises the exception.
    /// It neither skips raising under a debugger nor uses the fatal error exception type.
    /// </summary>
    ProcessOwnerDefaults                               = ShowReport | TerminateEntireProcess | RaiseOnUnhandledException,
  }
}
