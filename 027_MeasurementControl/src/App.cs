/*
 * WPF application class that keeps program-wide state in static members: settings, configuration,
 * the database connector, the selected page and the click-request flags. The static constructor
 * sets up the library and the culture. Application_Startup then loads the settings, wires the busy
 * and waiting handlers and shows MainWindow. Initialize must run after that, because it reads the
 * stored settings, the command-line arguments and the connector. Navigation is checked on the
 * caller's thread and carried out later through XHDispatcher.BeginOrInvoke, while the database
 * paths refresh the main window's connection display through XHDispatcher.Synchronize.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using LorvoZo;

using System.Data.Linq;

using XH = LorvoZo.LorvoZoLibrary;

namespace MeasurementControl {

  public partial class App: Application {
    static App () {
      // The flags value is passed to LorvoZo as it stands; library setup runs before anything
      // else in the type touches LorvoZo.
      XH.Initialize (LorvoZoLibInitFlags.WpfApplicationDefaults_WindowsAssembly);
      // Passing false as useUserOverride takes the standard ru-RU culture data and ignores user
      // overrides in Windows regional settings. Only the thread running this static constructor is
      // changed.
      Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo ("ru-RU", false);
      XHDebug.PrintOperation ("Запуск приложения");
      AppDomain.CurrentDomain.ProcessExit += AppDomain_ProcessExit;
      }

    /// <summary>
    /// Exit code passed to Shutdown when the user-profile settings cannot be read at startup.
    /// </summary>
    public const int FailureExitCode = 1;

    public static string Title {
      get { return "Управление измерениями"; }
      }

    /// <summary>
    /// Typed cast of Application.Current that hides the base member; it throws InvalidCastException
    /// if the running application is not an App.
    /// </summary>
    public static new App Current {
      get { return (App) Application.Current;}
      }

    /// <summary>
    /// Casts the application's main window and yields null while none is set, which the message-box
    /// hook in Application_Startup checks for.
    /// </summary>
    public static MainWindow MainWindow {
      get { return (MainWindow) Application.Current.MainWindow; }
      }

    /// <summary>
    /// Throws ArgumentException when XHType.IsTypeOf&lt;CustomPage&gt; rejects the type, so the
    /// Navigate(Type…) overloads fail before any navigation preparation runs.
    /// </summary>
    static void VerifyPageType (Type pageType) {
      XHArgChecking.VerifyNotNull (pageType);
      if (! XHType.IsTypeOf<CustomPage> (pageType)) throw new ArgumentException ("Ожидался тип страницы \"CustomPage\".");
      }

    /// <summary>
    /// Called by every public Navigate overload before the navigation is queued, so these three
    /// calls take effect before DoNavigate runs.
    /// </summary>
    static void PrepareToNavigation () {
      XHCursor.SetWait ();
      XHBackgroundOperation.DetachAppWaitingSuppressBackOff ();
      XHAppWaiting.Activate (null);
      }

    /// <summary>
    /// Spreads a title out letter by letter. Example: "Open Log" becomes "O p e n   L o g". An
    /// empty or all-space title gives an empty string.
    /// </summary>
    static string PrepareBlankedTitle (string title) {
      title = title.Trim ();
      StringBuilder result = new StringBuilder ();
      {char? preChar = null;
       foreach (char c in title) {
         if (preChar != null) {
           if (c != ' ') {
             // Puts one space between the letters of a word, and three spaces where one or more
             // spaces came before the letter.
             result.Append (preChar == ' ' ? "   " : " ");
             result.Append (c);}
           }
         else
           result.Append (c);
         // preChar is updated for spaces too, which is how a run of spaces collapses into a single
         // three-space gap.
         preChar = c;}
       }
      return result.ToString ();
      }

    /// <summary>
    /// Only MonitoringPage gets a title here, from the OpenMonitoring command text; any other page
    /// passes a null title, which becomes an empty page title.
    /// </summary>
    static void DoNavigate (CustomPage page) {
      XHArgChecking.VerifyNotNull (page);
      RoutedUICommand title = null;
      if (page is MonitoringPage) title = AppCommands.OpenMonitoring;
      DoNavigate (page, title == null ? null : title.Text);
      }

    static void DoNavigate (CustomPage page, string title) {
      XHArgChecking.VerifyNotNull (page);
      MainWindow.ResetMainMenuContextItem ();
      // The same decorated string, "« " + spread title + ": »", is stored on page.Title and shown
      // by the main window.
      MainWindow.SetPageTitle (page.Title = title == null ? "" : "« " + PrepareBlankedTitle (title) + ": »");
      // _SelectedPage_ is assigned before MainWindow.Navigation.Navigate is called, so
      // SelectedPage already reports the new page if that call throws.
      MainWindow.Navigation.Navigate (_SelectedPage_ = page);
      }

    public static void Navigate (CustomPage page) {
      XHArgChecking.VerifyNotNull (page);
      PrepareToNavigation ();
      // Argument checks run at once, but DoNavigate is handed to XHDispatcher.BeginOrInvoke, so
      // the page may change after this method returns.
      XHDispatcher.BeginOrInvoke (delegate () { DoNavigate (page); });
      }

    public static void Navigate (CustomPage page, string title) {
      // Unlike the single-argument overloads, this one rejects a null title.
      XHArgChecking.VerifyNotNulls (page, title);
      PrepareToNavigation ();
      XHDispatcher.BeginOrInvoke (delegate () { DoNavigate (page, title); });
      }

    public static void Navigate (Type pageType) {
      XHArgChecking.VerifyNotNull (pageType);
      VerifyPageType (pageType);
      PrepareToNavigation ();
      // The page instance is created inside the delegate, so its constructor runs only when the
      // queued navigation executes.
      XHDispatcher.BeginOrInvoke (delegate () { DoNavigate ((CustomPage) XHType.CreateInstance (pageType)); });
      }

    public static void Navigate (Type pageType, string title) {
      XHArgChecking.VerifyNotNulls (pageType, title);
      VerifyPageType (pageType);
      PrepareToNavigation ();
      XHDispatcher.BeginOrInvoke (delegate () { DoNavigate ((CustomPage) XHType.CreateInstance (pageType), title); });
      }

    /// <summary>
    /// Beeps only when the settings enable beeper accompaniment, so Settings must already be
    /// loaded.
    /// </summary>
    public static void NavigationClick () {
      if (Settings.UseBeeperAccompaniment) XHBeeper.Beep (5, 1);
      }

    /// <summary>
    /// Same as NavigationClick with a different first Beep argument; CustomTabControl calls it when
    /// a tab selection replaces another.
    /// </summary>
    public static void OperationClick () {
      if (Settings.UseBeeperAccompaniment) XHBeeper.Beep (10, 1);
      }

    void MergeDictionary (string relativePath) { Resources.MergedDictionaries.Add ((ResourceDictionary) Application.LoadComponent (new Uri (relativePath, UriKind.Relative))); }

    void MergeDictionaries () {
      }

    /// <summary>
    /// Pushes the current settings into XHBeeper.IsMute. It runs at startup and each time
    /// ApplySettings replaces the settings.
    /// </summary>
    void SynchronizeSettings () {
      XHBeeper.IsMute = !Settings.UseBeeperAccompaniment;
      MergeDictionaries ();
      }

    private void CloseCommand_Executed (object sender, ExecutedRoutedEventArgs e) {
      MainWindow.Close ();
      }

    /// <summary>
    /// IsBusyChanged_Handler consumes this flag: once XHApplication.IsBusy reads false, it clears
    /// the flag and plays one navigation click.
    /// </summary>
    public static bool NewPageClickRequest {get; set;}
    public static bool NewPageClickSuppressionRequest {get; set;}
    public static bool IsNewPageClickFunctionalityEnabled {get; set;}

    static CustomPage _SelectedPage_;
    public static bool IsPageSelected {get {return _SelectedPage_ != null;}}
    /// <summary>
    /// Throws ApplicationException until the first DoNavigate has run; GetSelectedPage returns null
    /// instead.
    /// </summary>
    public static CustomPage SelectedPage {
      get {
        if (!IsPageSelected) throw new ApplicationException ("Страница навигации не выбрана.");
        return _SelectedPage_ ;
        }
      }
    public static CustomPage GetSelectedPage () {return IsPageSelected ? SelectedPage : null;}

    static void AppDomain_ProcessExit (object sender, EventArgs e) {
      XHDebug.PrintOperation ("Завершение процесса");
      }

    /// <summary>
    /// Runs on each busy-state notification. The pending click and the cursor reset happen only
    /// when IsBusy reads false.
    /// </summary>
    static void IsBusyChanged_Handler () {
      StartPage.UpdateApplicationBusy ();
      if (!XHApplication.IsBusy && NewPageClickRequest) {
        NewPageClickRequest = false;
        NavigationClick ();
        }
      if (!XHApplication.IsBusy) XHCursor.Reset ();
      }

    private void Application_Startup (object sender, StartupEventArgs e) {
      using (new XHDebug (System.Reflection.MethodBase.GetCurrentMethod ())) {
        XHApplication.SpecifyDispatcher ();
        XHApplication.SpecifyTitle ("Управление измерениями");
        XHMessageBox.CaptionFormatString = "Измерения — {0}";
        // Before any message box is shown, a minimized main window is restored.
        XHMessageBox.BeforeShowHandler += delegate () {if (MainWindow != null && MainWindow.WindowState == WindowState.Minimized) MainWindow.Restore ();};
        // The connector is created before the settings are read, so it exists even when startup
        // stops early.
        _DbConnector_ = new DbConnector ();
        try {
          _Settings_ = new AppSettings ();
          }
        catch (Exception exception) {
          // A failed settings read shows the error and shuts down with FailureExitCode, and
          // returns before any main window is created.
          XHMessageBox.ShowError (exception, "Чтение настроек приложения (пользовательский профиль)");
          Shutdown (FailureExitCode);
          return;
          }
        // SynchronizeSettings reads Settings, so it must follow the successful settings read.
        SynchronizeSettings ();
        XHApplication.IsBusyChangedHandler += IsBusyChanged_Handler;
        XHAppWaiting.DisplayAppWaitingStatusHandler += delegate (bool isActive, bool isSuspended, string caption, object data) {MainWindow.DisplayAppWaitingStatus_Handler (isActive, isSuspended, caption, data);};
        // Arguments are kept for Initialize, which picks the configuration file from them.
        _StartupArguments_ = e.Args;
        new MainWindow ().Show ();
        }
      }

    public static AppSettings Settings {get { return _Settings_; }}

    static AppSettings _Settings_;

    public static bool HasNonsavedSettings {get { return _HasNonSavedSettings_; }}
    static bool _HasNonSavedSettings_;

    /// <summary>
    /// Marks the settings as unsaved on every call, even if this object was saved before.
    /// </summary>
    public static void ApplySettings (AppSettings settings) {
      _Settings_ = settings;
      Current.SynchronizeSettings ();
      _HasNonSavedSettings_ = true;
      }

    /// <summary>
    /// With save set, the settings are saved first. If Save throws, the error is reported, false is
    /// returned and the current settings stay in place.
    /// </summary>
    public static bool ApplySettings (AppSettings settings, bool save) {
      if (!save) {
        ApplySettings (settings);
        return true;
        }
      try {
        settings.Save ();
        }
      catch (Exception exception) {
        XHAppWaiting.ReportError (exception);
        return false;
        }
      ApplySettings (settings);
      // Must follow ApplySettings, which sets the unsaved flag to true.
      _HasNonSavedSettings_ = false;
      return true;
      }

    static AppConfiguration _Configuration_;
    static string _ConfigurationFileName_;
    static string [] _StartupArguments_;
    static bool _IsInitialized_;
    public static AppConfiguration Configuration {get {return _Configuration_;}}
    public static string ConfigurationFileName {get {return _ConfigurationFileName_;}}
    public static bool IsInitialized {get {return _IsInitialized_;}}

    /// <summary>
    /// On any failure it reports the error, activates app waiting with the Close command text and
    /// returns false, leaving IsInitialized false. It needs Application_Startup to have run first.
    /// </summary>
    public static bool Initialize () {
        
      using (new XHAppWaiting ()) {
        try {
          XHAppWaiting.DisplayStatus("Проверка настроек приложения (пользовательский профиль)");
          // A settings object that recorded an exception while loading counts as an initialization
          // failure here.
          if (_Settings_.InitializationException != null) throw new OperationFailedException (XHException.ComposeChainedMessage (_Settings_.InitializationException));
          XHAppWaiting.DisplayStatus("Разбор параметров командной строки");
          // Example: with no arguments and a program simple name of Meter, the file is Meter.xml;
          // one argument is used as given; two or more fail.
          switch (_StartupArguments_.Length) {
            case 0:
              _ConfigurationFileName_ = XHProgram.SimpleName + ".xml";
              break;
            case 1:
              _ConfigurationFileName_ = _StartupArguments_ [0];
              break;
            default:
              throw new OperationFailedException ("Некорректные параметры коммандной строки.\r\nДопустим лишь один (необязательный) параметр — имя файла конфигурации.");
            }
          XHAppWaiting.DisplayStatus("Извлечение XSD из ресурсов");
          _Configuration_ = new AppConfiguration ();
          XHAppWaiting.DisplayStatus("Чтение конфигурации: \"{0}\"", _ConfigurationFileName_);
          Configuration.Load (_ConfigurationFileName_);
          // Only the connection parameters are copied here; no connection is opened.
          _DbConnector_.ServerName = _Configuration_.ServerName;
          _DbConnector_.DatabaseName = _Configuration_.DatabaseName;
          _DbConnector_.IntegratedSecutity = _Configuration_.SystemAuthentication;
          _DbConnector_.ApplicationName = XHProgram.SimpleName;
          }
        catch (Exception exception) {
          XHAppWaiting.ReportError (exception);
          XHAppWaiting.Activate (AppCommands.Close.Text);
          return false;
          }
        }
      // Arguments are dropped only after a successful pass.
      _StartupArguments_ = null;
      return _IsInitialized_ = true;
      }

    public static void SuppressNewPageClickRequest () { NewPageClickSuppressionRequest = true; }

    public static bool IsConnectedToDatabase {get { return _DbConnector_.IsConnected; }}
    public static MeasurementControlDataContext Database {get { return _DbConnector_.Database; }}
    public static DbConnector DbConnector {get { return _DbConnector_; }}

    static DbConnector _DbConnector_;

    /// <summary>
    /// Does nothing when not connected. Monitoring is shut down first, and a disconnect error is
    /// reported only if that shutdown succeeded. The connection display is refreshed either way.
    /// </summary>
    public static void DisconnectDatabase () {
      if (!IsConnectedToDatabase) return;
      bool isMonitoringFailed = !Monitoring.Shutdown ();
      using (new XHAppWaiting ("Отключение от базы данных")) {
        Exception e;
        if (!_DbConnector_.Disconnect (out e) && !isMonitoringFailed) XHAppWaiting.ReportError (e);
        XHDispatcher.Synchronize (delegate () {SetConnectionInfo ();});
        }
      }

    public static void SetConnectionInfo () {MainWindow.SetConnectionInfo ();}

    public static bool IsInAdminMode {get {return _DbConnector_.IsUserInSysadminRole;}}

    public static bool EstablishDbConnection () {return EstablishDbConnection (null);}

    /// <summary>
    /// A null connector means the current one. On failure it returns the result of
    /// XHAppWaiting.ReportError and keeps the app's connector; on success the given connector
    /// becomes the app's connector.
    /// </summary>
    public static bool EstablishDbConnection (DbConnector connector) {
      connector = connector ?? _DbConnector_;
      // The login name appears in the status text only when integrated security is off.
      using (new XHAppWaiting ("Подключение к базе данных: [{0}].[{1}]{2}", connector.ServerName, connector.DatabaseName, connector.IntegratedSecutity ? "" : " ("+connector.UserLogName+")")) {
        try {
          connector.Connect ();
          }
        catch (Exception exception) {
          return XHAppWaiting.ReportError (exception);
          }
        }
      _DbConnector_ = connector;
      XHDispatcher.Synchronize (delegate () {MainWindow.SetConnectionInfo ();});
      return true;
      }

    /// <summary>
    /// Reports the error, with a monitoring warning when Monitoring.IsOpen, then disconnects and
    /// suppresses the new-page click. All of this runs through XHDispatcher.Synchronize before
    /// navigation to StartPage is queued. It always returns false.
    /// </summary>
    public static bool CapitulateDbConnection (string errorMessage) {
      XHDispatcher.Synchronize (delegate () {
        XHAppWaiting.ReportError (errorMessage+
                                   "\n\n*** Соединение с SQL будет разорвано! ***"+
                                   (Monitoring.IsOpen ? "\n*** МОНИТОРИНГ БУДЕТ ОСТАНОВЛЕН! ***" : ""));
        XHAppWaiting.Activate ("Капитуляция");
        DisconnectDatabase ();
        SuppressNewPageClickRequest ();
        });
      Navigate (typeof (StartPage));
      return false;
      }

    public static bool CapitulateDbConnection (string errorMessageFmt, params object[] parameters) {return CapitulateDbConnection (string.Format (errorMessageFmt, parameters));}

    public static bool CapitulateDbConnection (Exception e) {return CapitulateDbConnection (XHException.GetErrorMessage (e));}

    }

  }
