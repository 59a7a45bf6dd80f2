using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace LorvoZo
{
    /// <summary>
    /// Представляет коллекцию хелперов windows-приложения.
    /// </summary>
    public static class XHApplication
    {

        static XHApplication()
        {
            // Forces the Windows package's static setup before any helper here is used.
            LorvoZo_Windows.Access();
        }

        private static volatile string _Title_;

        private static volatile Dispatcher _Dispatcher_;

        private static volatile bool _IsBusy_;

        private static volatile bool _IsClosing_;

        /// <summary>
        /// Действие по событию перехода состояния 
        /// </summary>
        public static event Action IsBusyChangedHandler;

        /// <summary>
        /// Обработчик действия над приложением при его переходе в свободное или занятое состояние.
        /// </summary>
        public static event XHApplicationBusyStateChangedCallback BusyStateChangedHandler;

        /// <summary>
        /// Название приложения.
        /// </summary>
        public static string Title
        {
            get
            {
                // Falls back to XHProgram.SimpleName while no title is specified, and again after
                // SpecifyTitle(null) clears it.
                return _Title_ ?? XHProgram.SimpleName;
            }
        }

        /// <summary>
        /// Явно специфицированное (без подстановки умолчаний) название приложения.
        /// </summary>
        public static string TitleSpecification
        {
            get
            {
                return _Title_;
            }
        }

        /// <summary>
        /// Спецификация названия программы.
        /// </summary>
        /// <param name="value">Само название.</param>
        public static void SpecifyTitle([XHOptional] string value)
        {
            _Title_ = value;
        }



        /// <summary>
        /// Указывает, специфицирован ли диспетчер приложения.
        /// </summary>
        public static bool IsDispatcherSpecified
        {
            get
            {
                return _Dispatcher_ != null;
            }
        }

        /// <summary>
        /// Диспетчер задач приложения
        /// </summary>
        [XHNotNull]
        public static Dispatcher Dispatcher
        {
            get
            {
                var result = _Dispatcher_;
                // Throws rather than returning null; callers that can run before SpecifyDispatcher
                // should check IsDispatcherSpecified first.
                if (result == null)
                    throw new InvalidOperationException("Application dispatcher was not specified.");
                return result;
            }
        }

        /// <summary>
        /// Аккумулирует состояние занятости приложение/невынужденной приостановки.
        /// </summary>
        [XHSetInMainThreadOnly]
        public static bool IsBusy
        {
            get
            {
                return _IsBusy_;
            }
            set
            {
                XHProgram.VerifyInMainThread();
                // The change is measured before the write. Windows are resynced even when the
                // value is unchanged, but the events only fire on a real transition, so setting
                // true twice raises them once.
                var changed = value != _IsBusy_;
                _IsBusy_ = value;
                // Windows are updated before handlers run, so a handler already sees every
                // synchronized window in the new state.
                UpdateWindowsBusy();
                if (changed)
                {
                    var handler = IsBusyChangedHandler;
                    if (handler != null)
                        handler();
                    // The false argument marks a real busy change rather than a suspension-only
                    // one.
                    BusyStateChanged_Handler(false);
                }
            }
        }

        /// <summary>
        /// Признак закрытия приложения.
        /// </summary>
        public static bool IsClosing
        {
            get
            {
                return _IsClosing_;
            }
            set
            {
                _IsClosing_ = value;
            }
        }

        /// <summary>
        /// Преобразует 'IsBusy' в 'IsOverlay Visibility: IsBusy == Visible'.
        /// </summary>
        public static Visibility IsBusyValueToOverlayVisibility
        {
            get
            {
                return XHBusyToOverlayVisibilityConverter.IsBusyValueAsVisibility(IsBusy);
            }
        }


        /// <summary>
        /// Надо для перенастройки Dispatcher, если с изначального создания главного окна поток поменялся. Нужна явная отмена.
        /// </summary>
        public static Dispatcher DispatcherSpecification
        {
            get
            {
                return _Dispatcher_;
            }
        }

        /// <summary>
        /// Спецификация диспетчера. Только в главном потоке.
        /// </summary>
        [XHMainThreadOnly]
        public static void SpecifyDispatcher()
        {
            XHProgram.VerifyInMainThread();
            // Goes through the overload, so it replaces any dispatcher set before, including one
            // for another thread.
            SpecifyDispatcher(Application.Current.Dispatcher);
        }

        /// <summary>
        /// Спецификация диспетчера.
        /// </summary>
        /// <param name="value">Диспетчер или окончательно отменяет её.</param>
        public static void SpecifyDispatcher([XHOptional] Dispatcher value)
        {
            // Null is accepted and makes IsDispatcherSpecified false again, after which the
            // Dispatcher getter throws.
            _Dispatcher_ = value;
        }

        [XHMainThreadOnly]
        internal static void BusyStateChanged_Handler(bool isSuspensionOnlyChange)
        {
            XHProgram.VerifyInMainThread();
            // The delegate is copied to a local first, so a subscriber leaving between the null
            // check and the call cannot cause a null invocation.
            var handler = BusyStateChangedHandler;
            if (handler != null)
                handler(isSuspensionOnlyChange);
        }

        public static Window AnchorWindow
        {
            get
            {
                return _AnchorWindow_;
            }
            set
            {
                _AnchorWindow_ = value;
            }
        }

        private static volatile Window _AnchorWindow_;

        /// <summary>
        /// Событие "активировано окно".
        /// </summary>
        public static event Action<Window> WindowActivated;


        /// <summary>
        /// Основное окно приложения.
        /// </summary>
        [XHMainThreadOnly]
        public static Window MainWindow
        {
            get
            {
                XHProgram.VerifyInMainThread();
                return Application.Current.MainWindow;
            }
        }

        /// <summary>
        /// Активное окно программы или null.
        /// </summary>
        [XHMainThreadOnly]
        public static Window ActiveWindow
        {
            get
            {
                XHProgram.VerifyInMainThread();
                // Returns the first window in Application.Current.Windows that is active, or null
                // when no window of this application has focus.
                foreach (Window window in Application.Current.Windows)
                    if (window.IsActive)
                        return window;
                return null;
            }
        }

        /// <summary>
        /// Закрывает все окна программы и её саму. Доступно из любого потока. Перед закрытием приводит приложение в занятое состояние в диспетчере.
        /// </summary>
        public static void Shutdown()
        {
            Shutdown(0);
        }

        /// <summary>
        /// Закрывает все окна программы и её саму. Доступно из любого потока. Перед закрытием приводит приложение в занятое состояние в диспетчере.
        /// </summary>
        /// <param name="exitCode">Код выхода для 'Process.ExitCode'.</param>
        public static void Shutdown(int exitCode)
        {
            // Busy is set through the dispatcher, since the IsBusy setter only accepts the main
            // thread; shutdown then runs through the dispatcher as well.
            XHDispatcher.Synchronize(() => { IsBusy = true; });
            XHDispatcher.Synchronize(() => { Application.Current.Shutdown(exitCode); });
        }


        /// <summary>
        /// Пересчитывает занятости всех окон.
        /// </summary>
        [XHMainThreadOnly]
        public static void UpdateWindowsBusy()
        {
            XHProgram.VerifyInMainThread();
            // Only windows whose SynchronizeIsBusyWithApplication flag is set follow the
            // application state; the rest keep their own IsBusy.
            foreach (Window window in Application.Current.Windows)
                if (XHWindow.GetSynchronizeIsBusyWithApplication(window))
                    XHWindow.SetIsBusy(window, _IsBusy_);
            // Makes WPF re-query CanExecute, so command-bound controls pick up the new busy state
            // without waiting for input.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Вызывает событие <see cref="WindowActivated"/>.
        /// </summary>
        /// <param name="window">Окно, вызвавшее событие.</param>
        [XHMainThreadOnly]
        public static void RaiseWindowActivated(XHWindow window)
        {
            XHArgChecking.VerifyNotNull(window);
            XHProgram.VerifyInMainThread();
            var handler = WindowActivated;
            // The local copy is only null-checked; the event field itself is what gets invoked.
            if (handler != null)
                WindowActivated(window);
        }

    }
}
