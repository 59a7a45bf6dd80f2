namespace UserWin {
	using System;
	using System.Windows;
	using System.Windows.Threading;
	using CommonHelpers;

	public static class UXApplication {
		private static volatile string _Title_;
		private static volatile Dispatcher _Dispatcher_;

		private static volatile bool _IsBusy_;
		private static volatile bool _IsClosing_;

		private static volatile Window _AnchorWindow_;

		public static event Action IsBusyChangedHandler;
		public static event UXApplicationBusyStateChangedCallback BusyStateChangedHandler;

		public static string Title {
			get {
				// Falls back to the program name while no title is set; TitleSpecification shows
				// whether one was set.
				return _Title_ ?? HProgram.SimpleName;
			} // end of get
		}

		public static string TitleSpecification {
			get {
				return _Title_;
			} // end of get
		}

		public static void SpecifyTitle ( [HOptional] string value ) {
			_Title_ = value;
		} // end of SpecifyTitle(...)::void

		public static bool IsDispatcherSpecified {
			get {
				return ! ( _Dispatcher_ is null );
			} // end of get
		}

		[HNotNull]
		public static Dispatcher Dispatcher {
			get {
				Dispatcher d = _Dispatcher_;
				if ( d is null ) {
					throw new InvalidOperationException("Application dispatcher was not specified.");
				} // end of if
				return d;
			} // end of get
		}

		[HSetInMainThreadOnly]
		public static bool IsBusy {
			get {
				return _IsBusy_;
			} // end of get
			set {
				HProgram.VerifyInMainThread();
				// The change flag is taken before the store so events fire only on a real
				// transition.
				Boolean changed = ! ( value == _IsBusy_ );
				_IsBusy_ = value;
				// Windows are refreshed even when the value is unchanged, so setting the same
				// value re-syncs windows that opted in later.
				UpdateWindowsBusy();
				if ( changed ) {
					Action handler = IsBusyChangedHandler;
					{if ( ! ( handler is null ) ) handler();};
					// Application-level changes are reported with isSuspensionOnlyChange false.
					BusyStateChanged_Handler(isSuspensionOnlyChange: false);
				} // end of if
			} // end of set
		}

		public static bool IsClosing {
			get {
				return _IsClosing_;
			} // end of get
			set {
				_IsClosing_ = value;
			} // end of set
		}

		public static Visibility IsBusyValueToOverlayVisibility {
			get {
				return UXBusyToOverlayVisibilityConverter.IsBusyValueAsVisibility(IsBusy);
			} // end of get
		}

		public static Dispatcher DispatcherSpecification {
			get {
				return _Dispatcher_;
			} // end of get
		}

		[HMainThreadOnly]
		public static void SpecifyDispatcher () {
			HProgram.VerifyInMainThread();
			// Throws if no Application exists yet.
			SpecifyDispatcher(Application.Current.Dispatcher);
		} // end of SpecifyDispatcher()::void

		public static void SpecifyDispatcher ( [HOptional] Dispatcher value ) {
			_Dispatcher_ = value;
		} // end of SpecifyDispatcher(...)::void

		[HMainThreadOnly]
		internal static void BusyStateChanged_Handler ( Boolean isSuspensionOnlyChange ) {
			HProgram.VerifyInMainThread();
			UXApplicationBusyStateChangedCallback handler = BusyStateChangedHandler;
			{if ( ! ( handler is null ) ) handler(isSuspensionOnlyChange);}
		} // end of BusyStateChanged_Handler(...)::void

		static UXApplication () {
			UserWin_Library.Access();
		}

		public static Window AnchorWindow {
			get {
				HProgram.VerifyInMainThread();
				return _AnchorWindow_;
			} // end of get
			set {
				HProgram.VerifyInMainThread();
				_AnchorWindow_ = value;
			} // end of set
		}

		public static event Action<Window> WindowActivated;

		public static Window MainWindow {
			get {
				HProgram.VerifyInMainThread();
				return Application.Current.MainWindow;
			} // end of get
		}

		/// <summary>
		/// Returns the first active window, or null when none is active.
		/// </summary>
		public static Window ActiveWindow {
			get {
				HProgram.VerifyInMainThread();
				foreach ( Window window in Application.Current.Windows ) {
					if ( window.IsActive ) return window;
				} // end of for each in Application.Current.Windows
				return null;
			} // end of get
		}

		[HThreadSafe]
		public static void Shutdown () {
			Shutdown(0);
		} // end of Shutdown()::void

		[HThreadSafe]
		public static void Shutdown ( Int32 exitCode ) {
			// Marks busy on the UI thread before shutdown so windows and commands are disabled
			// during teardown; Shutdown then runs through the dispatcher as well.
			UXDispatcher.Synchronize(new Action(() =>{
				IsBusy = true;
			}));
			UXDispatcher.Synchronize(new Action(() =>{ Application.Current.Shutdown(exitCode); }));
		} // end of Shutdown(...)::void

		public static void UpdateWindowsBusy () {
			HProgram.VerifyInMainThread();
			foreach ( Window window in Application.Current.Windows ) {
				// Only windows that opted in follow the application busy state; others keep their
				// own.
				if ( UXWindow.GetSynchronizeIsBusyWithApplication(window) ) {
					UXWindow.SetIsBusy(window, _IsBusy_);
				} // end of if
			} // end of for each in Application.Current.Windows
			// Forces commands to re-check CanExecute, since their availability can depend on the
			// busy state.
			System.Windows.Input.CommandManager.InvalidateRequerySuggested();
		} // end of UpdateWindowsBusy()::void

		public static void RaiseWindowActivated ( UXWindow window ) {
			HProgram.VerifyInMainThread();
			// Raised with the UXWindow, but handlers receive it as a plain Window.
			HArgChecking.VerifyNotNull(window);
			Action<Window> handler = WindowActivated;
			{if ( ! ( handler is null ) ) handler(window);};
		} // end of RaiseWindowActivated(...)::void

	} // end of class UXApplication

} // end of namespace UserWin
