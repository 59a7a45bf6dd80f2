/*
 * Runs the monitoring session: startup on a background operation, an emulated device feeding a
 * watch thread, and shutdown. StartAgent starts the watch thread and waits on _SyncRoot_ until
 * that thread's XHMonitor.LockPulseAndWait call releases it. It then creates the table, sets
 * IsOpen on the dispatcher, and navigates to the page. The page calls GO, which sets
 * _ActivityFlag_ and pulses the watch thread into its loop. Every 500 ms the loop builds an input
 * and runs ForegroundAgent on the dispatcher, under _SyncRoot_, to store it and raise events.
 * DoShutdown clears the state under the same lock, then stops and joins the thread.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using LorvoZo;

using Application=System.Windows.Application;
using MessageBox=LorvoZo.XHMessageBox;

namespace MeasurementControl
{
 #region Monitoring

 internal static class Monitoring
 {
 #region Interface

  public static event Action DeviceInputHandler;

  public static event Action MeasurementHandler;

  public static bool IsOpen { get; private set; }

  /// <summary>
  /// LastInput, LastMeasurementRecord and MeasurementTable throw while monitoring is not open.
  /// </summary>
  public static MeasurementInput LastInput { get {if(!IsOpen) throw new InvalidOperationException("Попытка получить ввод устройства при неактивном состоянии мониторинга."); return _LastInput_; } }

  public static MeasurementRecord LastMeasurementRecord { get {if(!IsOpen) throw new InvalidOperationException("Попытка обращения к записи измерений при неактивном состоянии мониторинга."); return _LastMeasurementRecord_; } }

  public static ObservableCollection<MeasurementRecord> MeasurementTable { get { if(!IsOpen) throw new InvalidOperationException("Попытка обращения к таблице измерений при неактивном состоянии мониторинга."); return _MeasurementTable_; } }

  public static int MeasurementTableMaxRecords { get; set; }

  public static void InitiateOpening()
  {
   // When monitoring is already open, this only returns to the page that GO stored.
   if(IsOpen) App.Navigate(_MonitoringPage_);
   else
   {
    if(!MessageBox.ConfirmationDialog("Подтвердите запуск мониторинга!".ToUpper(),_MonitoringStartCaption_)) return;
    XHBackgroundOperation.Start(_MonitoringStartCaption_,StartAgent);
   }
  }

  public static bool Shutdown() { return DoShutdown(false); }

  #region Implementation — Instruments

  /// <summary>
  /// Called by the monitoring page. The flag is set before the pulse, so the released watch thread
  /// sees it and enters its loop.
  /// </summary>
  public static void GO(CustomPage monitoringPage) { _MonitoringPage_=monitoringPage; _ActivityFlag_=true; XHMonitor.LockAndPulse(_SyncRoot_); }
  #endregion // Implementation — Instruments

  #endregion // Interface

  #region Implementation

  static Thread _Thread_;
  static volatile bool _ActivityFlag_;
  static MeasurementInput _LastInput_;
  static MeasurementRecord _LastMeasurementRecord_;
  static ObservableCollection<MeasurementRecord> _MeasurementTable_;
  static CustomPage _MonitoringPage_;
  static readonly object _SyncRoot_=new object();

  const string _MonitoringStartCaption_="Запуск мониторинга";
  const string _MonitoringShutdownCaption_="Останов мониторинга";

  static Monitoring()
  {
   // With 100, ForegroundAgent drops the oldest record before adding the 101st.
   MeasurementTableMaxRecords=100;
  }

  #region Emulation

  static readonly string[] _InputSamples_=
  {
   "12.5 56.1 108.7 78.4 5.1 15.1 14.8 14.5514 14.0",
   "14.0 54.2 111.3 75.4 2.4 19.5 19.4 19.3548 19.024",
   "14.5 52.3 109.5 76.1 -1.4 21.4 15.4 16.007 16.35",
   "13.8 50.7 108.4! 70.4 -3.1 18.2 12.7 12.487 12.42",
   "12.6 48.5 109.8 78.5 1.7 17.4 10.4 13.67 14.002",
   "12.8 55.6 110.2 82.8648! 2.4 16.8 9.1 16.6421 16.001",
   "13.0 57.4 111.4 78.1 4.31! 17.9 5.2 4.227 5.17",
   "12.4 57.2 112.5 75.2 2.0 23.8 4.7 54.154 15.154",
  };
  #endregion

  static void StartAgent()
  {
   try
   {
    // Any failure while loading data goes to App.CapitulateDbConnection. For OpenDevice, only
    // OperationFailedException is reported here.
    LoadData();
   }
   catch(Exception error)
   {
    App.CapitulateDbConnection(error);
    return;
   }

   try
   {
    OpenDevice();
   }
   catch(OperationFailedException error)
   {
    XHAppWaiting.ReportError(error);
    return;
   }

   XHAppWaiting.DisplayStatus("Подготовка к наблюдению");
   // Kept false until GO runs, so the watch loop cannot start before the page exists.
   _ActivityFlag_=false;
   _Thread_=XHThread.Create(new ThreadStart(WatchThreadRoutine));
   lock(_SyncRoot_)
   {
    XHThread.Start(_Thread_);
    Monitor.Wait(_SyncRoot_);
   }
   XHAppWaiting.RevertStatus();

   // The table and IsOpen are set on the dispatcher thread, where ForegroundAgent also runs.
   XHDispatcher.Synchronize(()=>
   {
    _MeasurementTable_=new ObservableCollection<MeasurementRecord>();
    IsOpen=true;
    App.SetConnectionInfo();
   });

   App.Navigate(typeof(MonitoringPage));
  }

  static void LoadData()
  {
   XHAppWaiting.DisplayStatus("Загрузка данных мониторинга");
   Thread.Sleep(200);
  }

  static void OpenDevice()
  {
   XHAppWaiting.DisplayStatus("Открытие устройства");
   Thread.Sleep(200);
   XHAppWaiting.DisplayStatus("Проверка датчиков");
   Thread.Sleep(200);
  }

  static bool DoShutdown(bool ignoreErrorReporting)
  {
   // Clearing state under the lock means a ForegroundAgent call still queued sees IsOpen false and
   // does nothing. Clearing the events drops every subscriber.
   lock(_SyncRoot_)
   {
    if(!IsOpen) return true;
    IsOpen=false;
    _LastInput_=null;
    _LastMeasurementRecord_=null;
    _MeasurementTable_=null;
    _MonitoringPage_=null;
    DeviceInputHandler=null;
    MeasurementHandler=null;
   }

   using(new XHAppWaiting(_MonitoringShutdownCaption_))
   {
    if(_Thread_!=null)
    {
     XHAppWaiting.DisplayStatus("Останов наблюдения");
     _ActivityFlag_=false;
     // Joins the thread after its flag is cleared, so the loop ends after its current sleep and
     // dispatch.
     XHThread.SetNullAndJoin(ref _Thread_);
    }

    try
    {
     XHAppWaiting.DisplayStatus("Закрытие устройства");
     Thread.Sleep(200);
    }
    catch(OperationFailedException error)
    {
     if(!ignoreErrorReporting) XHAppWaiting.ReportError(error);
     XHAppWaiting.DisplayStatus("Закрытие устройства в режиме \"escape\".");
     CloseDeviceInEscapeMode();
     // Returns false only when closing the device fails and the escape-mode close was used.
     return false;
    }
   }
   return true;
  }

  static void CloseDeviceInEscapeMode()
  {
   try
   {
    Thread.Sleep(500);
   }
   catch(OperationFailedException)
   {
   }
  }

  static void ForegroundAgent(MeasurementInput input)
  {
   lock(_SyncRoot_)
   {
    if(IsOpen)
    {
     // Stores a copy because the watch thread resets and reuses the same input object on its next
     // pass.
     _LastInput_=input.Duplicate();
     // Failed inputs update LastInput only. LastMeasurementRecord keeps the previous record, and
     // both events still fire.
     if(!input.HasError) 
     {
      while(_MeasurementTable_.Count>=MeasurementTableMaxRecords) _MeasurementTable_.RemoveAt(0);
      _MeasurementTable_.Add(_LastMeasurementRecord_=new MeasurementRecord(input));
     }
     if(DeviceInputHandler!=null) DeviceInputHandler();
     if(MeasurementHandler!=null) MeasurementHandler();
    }
   }
  }

  static void WatchThreadRoutine()
  {
   XHThread.Sleep(1000); // wait 'til upper window opens out
   XHMonitor.LockPulseAndWait(_SyncRoot_);

   MeasurementInput input=new MeasurementInput();
   int iSample=0;
   int errorPeriod=0;
   while(_ActivityFlag_)
   {
    XHThread.Sleep(500);

    input.Reset();
    // errorPeriod counts full passes over the 8 samples. Passes 0–8 parse samples, and on pass 9
    // every input is an error. After that pass it wraps to 0, so 8 of every 80 readings fail.
    if(errorPeriod>=9) input.ErrorMessage="Ошибка ввода с устройства.";
    else
    {
     input.RawInput=_InputSamples_[iSample];
     input.Parse();
    }

    XHDispatcher.Synchronize(()=>{ ForegroundAgent(input); });

    if(++iSample==_InputSamples_.Length) { iSample=0; if(++errorPeriod==10) errorPeriod=0; }
   }
  }
   #endregion // Implementation
 }

 #endregion
}
