/*
 * Code-behind for the main window. It shows database connection and busy status, a ticking clock,
 * a page title header and a menu slot whose item can be swapped, and it routes commands to App and
 * to the selected page. The constructor sets up the title, the status bar, the maximized state and
 * the timer, and Window_Loaded then navigates to the start page and starts the clock.
 * Disconnecting and closing run App.DisconnectDatabase as background operations before leaving the
 * connected state. Closing is cancelled first, and then finished by a second Close call once the
 * Closing handler has been removed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;

namespace MeasurementControl
{
  /// <summary>Interaction logic for MainWindow.xaml</summary>
  public partial class MainWindow: CustomWindow
  {
    /// <summary>Called by System.</summary>
    public MainWindow()
    {
      InitializeComponent();

      Title = App.Title;

      SetConnectionInfo();

      if (App.Settings.StartMaximized)
        WindowState=WindowState.Maximized;
      // Ticks every 500 ms, so the seconds digits lag the real time by at most half a second. The
      // timer is started only in Window_Loaded.
      _DispatcherTimer_.Interval=new TimeSpan(0, 0, 0, 0, 500);
      _DispatcherTimer_.Tick+=DispatcherTimer_Tick;
    }

    //-----------------------------------------------------------------------------------------------------
    /// <summary>Navigation service.</summary>
    public static NavigationService              Navigation
    { get { return App.MainWindow.framePageHost.NavigationService; } }
    /// <summary>Handler for Waiting state change.</summary>
    public void DisplayAppWaitingStatus_Handler
      (bool isActive, bool isSuspended, string caption, object data)
    {
      // While waiting is active, the title carries the waiting title. When waiting ends,
      // SetConnectionInfo restores the connection-based title.
      if (isActive)
        Title="Управление измерениями"+(LorvoZo.XHAppWaiting.Title!=null
          ? string.Format(" — {0}", LorvoZo.XHAppWaiting.Title)
          : "");
      else
        SetConnectionInfo();

      // When idle, shows the ready text plus a monitoring suffix. When busy, shows the caption
      // with " ..." appended, or nothing if the caption is null.
      textblockStatusCaption.Text=!IsBusy ? "Готово к работе"+(Monitoring.IsOpen ? " (мониторинг активен)" : "")
        : caption!=null ? string.Format("{0} ...", caption) : "";
      textblockStatusCaption.FontWeight=IsBusy ? FontWeights.Bold : FontWeights.Normal;
      // A suspended wait shows gray text. An active wait shows yellow text on a dim gray
      // background with the progress bar. ClearValue drops the local values so the style values
      // apply again.
      if (isActive)
        textblockStatusCaption.Foreground =
          isSuspended ? Brushes.DimGray : (Brush) Brushes.Yellow;
      else
        textblockStatusCaption.ClearValue(TextBlock.ForegroundProperty);
      if (isActive && !isSuspended)
        borderStatusCaption.Background=Brushes.DimGray;
      else
        borderStatusCaption.ClearValue(BackgroundProperty);
      // Hidden rather than Collapsed keeps the bar's layout space, so the status bar does not
      // shift when it appears.
      progressBar.Visibility = !isActive || isSuspended ? Visibility.Hidden : Visibility.Visible;
    }
    /// <summary>
    /// Sets window and connection status bar captions according to
    /// <see cref="App.IsConnectedToDatabase"/>.
    /// </summary>
    /// <remarks>Must not run in background thread.</remarks>
    public void    SetConnectionInfo()
    {
      if (App.IsConnectedToDatabase)
      {
        // The title is always reset, so a busy title or a stale monitoring suffix does not stay.
        Title = Monitoring.IsOpen
          ? string.Format("{0} ({1})", App.Title, "Мониторинг активен")
          : App.Title;
        // With integrated security the login name is left out: "server / db". Otherwise it is
        // appended: "server / db — login".
        DbConnector connector=App.DbConnector;
        textblockConnection.Text=string.Format
          ( "{0} / {1}{2}", connector.ServerName, connector.DatabaseName,
            connector.IntegratedSecutity ? "" : " — "+connector.UserLogName
          );
      }
      else
      {
        Title=App.Title;
        textblockConnection.Text="не подключено";
      }
      textblockConnection.FontWeight=App.IsConnectedToDatabase ? FontWeights.Bold : FontWeights.Normal;
    }

    //-----------------------------------------------------------------------------------------------------
    /// <summary>Sets title for the current page.</summary>
    public void SetPageTitle(string title)
    {
      // A null title is treated as empty. An empty title collapses the header, which also disables
      // ClosePage and the F12 shortcut, since both check the header's visibility.
      title=title??"";
      textblockPageTitle.Text=title;
      gridPageHeader.Visibility = title!="" ? Visibility.Visible : Visibility.Collapsed;
    }

    //-----------------------------------------------------------------------------------------------------
    /// <summary>Sets specific item into context menu item.</summary>
    /// <param name="menuItem">If null, context command is supressed.</param>
    public static void SetMainMenuContextItem(MenuItem menuItem)
    {
      MainWindow window=App.MainWindow;
      Menu menu=App.MainWindow.menu;

      MenuItem itemContext=window.menuitemContext;
      // Position of the current item, so the replacement goes into the same slot.
      int     index=App.MainWindow.menu.Items.IndexOf(itemContext);

      // The supplied item is bold and its descendants are set to normal weight, so only the top
      // entry stands out.
      if (menuItem!=null)
      {
        menuItem.FontWeight=FontWeights.Bold;
        LorvoZo.XHLogicalTreeHelper.SetChildrenValue(menuItem, Control.FontWeightProperty, FontWeights.Normal);
        LorvoZo.XHInput.ProvideMenuItemsWithToolTips(menuItem);
      }
      else
      {
        // With no item, a collapsed placeholder keeps the slot filled, so the next call still
        // finds an item and its index.
        menuItem=new MenuItem();
        menuItem.Visibility=Visibility.Collapsed;
      }
      // The replaced item's tooltip carries over to the new one.
      menuItem.ToolTip=itemContext.ToolTip;

      menu.Items.Remove(itemContext);
      menu.Items.Insert(index, menuItem);
      // Stored so the next call removes this item.
      window.menuitemContext=menuItem;
    }
    public static void ResetMainMenuContextItem()
    { SetMainMenuContextItem(null); }

    //-----------------------------------------------------------------------------------------------------
    readonly System.Windows.Threading.DispatcherTimer _DispatcherTimer_=
      new System.Windows.Threading.DispatcherTimer();
    void DispatcherTimer_Tick(object sender, EventArgs e)
    {
      DateTime dt=DateTime.Now;
      textblockTimeHH.Text=dt.ToString("HH");
      textblockTimeMM.Text=dt.ToString("mm");
      // Seconds are split into tens and units digits, for example 37 gives "3" and "7".
      textblockTimeS1.Text=(dt.Second/10).ToString();
      textblockTimeS2.Text=(dt.Second%10).ToString();
      textblockDate.Text=dt.ToString("D");
    }
    void   Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Unsubscribed so start-up navigation and timer start happen only once.
      Loaded-=Window_Loaded;

      App.Navigate(typeof(StartPage));

      LorvoZo.XHInput.ProvideToolTipsWithGestures(this);
      LorvoZo.XHInput.ProvideMenuItemsWithToolTips(menu);
      // Called directly so the clock shows the time at once instead of after the first 500 ms
      // tick.
      DispatcherTimer_Tick(this, null);
      _DispatcherTimer_.Start();
    }
    void   Window_LayoutUpdated(object sender, EventArgs e)
    {
      // On the first layout pass, each clock block's width is fixed to its measured width, so
      // later digit changes cannot resize the clock. The handler is removed so this runs once.
      LayoutUpdated-=Window_LayoutUpdated;
      textblockTimeHH.Width=textblockTimeHH.ActualWidth;
      textblockTimeMM.Width=textblockTimeMM.ActualWidth;
      textblockTimeS1.Width=textblockTimeS1.ActualWidth;
      textblockTimeS2.Width=textblockTimeS2.ActualWidth;
      DispatcherTimer_Tick(this, null);
    }

    //-----------------------------------------------------------------------------------------------------
    void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The close is always cancelled here. The window actually closes from the background
      // operation's Close call, which passes because this handler has been removed by then.
      e.Cancel=true;
      // Confirmation is asked only while connected. Declining keeps the window open, and the
      // handler stays attached.
      if (App.IsConnectedToDatabase && !LorvoZo.XHMessageBox
        .ConfirmationDialog(("Отключиться и выйти?"+(Monitoring.IsOpen ? "\n\n(Мониторинг будет остановлен!)" : "")).ToUpper())) return;
      Closing-=Window_Closing;
      // The disconnect runs off the UI thread, and Close is marshalled back through Synchronize.
      LorvoZo.XHBackgroundOperation.Start(AppCommands.Close.Text, ()=>
      {
        App.DisconnectDatabase();
        LorvoZo.XHDispatcher.Synchronize(Close);
      });
    }
    void    Window_KeyDown(object sender, KeyEventArgs e)
    {
      // F12 closes the page only while the page header is shown.
      if (LorvoZo.XHInput.IsSoleKey(e, Key.F12) && gridPageHeader.IsVisible)
      {
        LorvoZo.XHCommand.TryExecute(true, AppCommands.ClosePage);
      }
      else
        if (LorvoZo.XHInput.IsSoleEscapeKey(e) && !App.IsConnectedToDatabase &&
            LorvoZo.XHMessageBox.ConfirmationDialog("Подтвердите закрытие программы!".ToUpper()))
      { // .. application closing.
        Close();
      }
      else
      {
        // A lone F10 arrives as a system key. It is marked handled and re-wrapped with Key.F10 so
        // the page receives an ordinary F10.
        if (e.SystemKey==Key.F10)
        {
          e.Handled=true;
          e=new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, Key.F10);
        }
        // All other keys go to the selected page.
        App.SelectedPage.DoKeyDown(sender, e);
      }
    }

    void  CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    { Close(); }

    void   ClosePageCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    { App.Navigate(typeof(MainPage)); }
    void ClosePageCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    { e.CanExecute=gridPageHeader.Visibility==Visibility.Visible; }

    void    ConnectDatabaseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // The wait cursor is set before the login dialog. After a successful login it is set again
      // for navigation, and otherwise it is reset.
      LorvoZo.XHCursor.SetWait();

      if (LoginWindow.PerformDialog())
      {
        LorvoZo.XHCursor.SetWait();
        App.Navigate(typeof(MainPage));
      }
      else
        LorvoZo.XHCursor.Reset();
    }
    void  ConnectDatabaseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    { e.CanExecute = !App.IsConnectedToDatabase; }

    void DisconnectDatabaseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Confirmation is needed only when monitoring is open. Declining stops the disconnect.
      if (Monitoring.IsOpen && !LorvoZo.XHMessageBox.ConfirmationDialog
        ("Подтвердите выключение мониторинга!".ToUpper(), "Отключение от базы данных")) return;

      LorvoZo.XHBackgroundOperation.Start(Monitoring.IsOpen
        ? AppCommands.DisconnectDatabase.Text : "Закрытие сессии мониторинга", ()=>
      {
        App.DisconnectDatabase();
        // The context menu item is reset on the UI thread after disconnecting, before returning to
        // the start page.
        LorvoZo.XHDispatcher.Synchronize(ResetMainMenuContextItem);
        App.Navigate(typeof(StartPage));
      });
    }
    void DisconnectDatabaseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    { e.CanExecute=App.IsConnectedToDatabase; }

    void   OpenMonitoringCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    { Monitoring.InitiateOpening(); }
    /// <summary>
    /// Monitoring can be opened only while connected, in admin mode, and not already on the
    /// monitoring page.
    /// </summary>
    void OpenMonitoringCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    { e.CanExecute = App.IsConnectedToDatabase && App.IsInAdminMode && !(App.SelectedPage is MonitoringPage); }

    void  OptionsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    { OptionsWindow.PerformDialog(); }
    /// <summary>
    /// Options stay disabled if the settings failed to initialize.
    /// </summary>
    void OptionsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    { e.CanExecute = App.Settings.InitializationException==null; }
    void   AboutCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    { AboutWindow.PerformDialog(); }

    /// <summary>
    /// Page-specific commands are delegated entirely to the selected page, for both execution and
    /// availability.
    /// </summary>
    void   PageSpecificCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    { App.SelectedPage.DoCommandExecuted(sender, e); }
    void PageSpecificCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    { App.SelectedPage.DoCommandCanExecute(sender, e); }

    void Window_StateChanged(object sender, EventArgs e)
    {
      // When maximized, the grip placeholder is collapsed and the clock gets a 7-unit right
      // margin. Otherwise the placeholder is hidden but still takes space, and the clock has no
      // margin.
      borderResizeGripPlaceholder.Visibility =
        WindowState==WindowState.Maximized ? Visibility.Collapsed : Visibility.Hidden;
      contentControlClock.Margin =
        WindowState==WindowState.Maximized ? new Thickness(0, 0, 7, 0) : new Thickness();
    }
  }
}
