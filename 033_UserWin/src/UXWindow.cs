/*
 * A WPF Window subclass that adds busy and closing policies as dependency properties, each with
 * static Get/Set helpers that also work on a plain Window. Setting IsBusy fires
 * Window_IsBusyChanged. For a UXWindow this goes through OnIsBusyChanged, which raises
 * IsBusyChanged and may apply a wait cursor, and the instance handler then greys or re-enables the
 * system menu Close item. While busy, input is blocked twice: the preview overrides mark WPF input
 * handled, and an HwndSource hook installed in OnSourceInitialized swallows Win32 client input and
 * SC_CLOSE. OnClosing cancels unless DetectCanClose passes or CloseDemand was set first by Close
 * or SetDialogResult. Further static helpers wrap Win32 calls for position, size, restore and
 * foreground, converting units through UXVideo.
 */
using System.Runtime.CompilerServices;
using CommonHelpers;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System.Security.Permissions;

namespace UserWin
{
	[SecurityPermission(SecurityAction.LinkDemand, Unrestricted = true)]
	public class UXWindow : Window
	{
		/// <summary>
		/// These defaults feed both the DefaultValue attributes and the property metadata below, so
		/// designers and the runtime report the same value.
		/// </summary>
		private const bool _SynchronizeIsBusyWithApplicationDefault_ = true;
		private const bool _CanCloseBusyDefault_ = false;
		private const bool _CanCloseDisabledDefault_ = false;
		private const bool _BlockKeyboardInputWhenBusyDefault_ = true;
		private const bool _BlockMouseInputWhenBusyDefault_ = true;
		private const bool _FilterMainClientWMInputWhenBusyDefault_ = true;
		private const bool _ApplyWaitCursorWhenBusyDefault_ = false;
		private const bool _DragMoveBehaviourDefault_ = false;
		private const bool _SetsAnchorWindowOnActivationDefault_ = true;

		/// <summary>
		/// Each policy property is registered with Window as its owner type, and the static helpers
		/// read and write it on any Window.
		/// </summary>
		[DefaultValue(_SynchronizeIsBusyWithApplicationDefault_)]
		public static readonly DependencyProperty SynchronizeIsBusyWithApplicationProperty = DependencyProperty.Register(nameof(SynchronizeIsBusyWithApplication), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_SynchronizeIsBusyWithApplicationDefault_));

		[DefaultValue(_CanCloseBusyDefault_)]
		public static readonly DependencyProperty CanCloseBusyProperty = DependencyProperty.Register(nameof(CanCloseBusy), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_CanCloseBusyDefault_));

		[DefaultValue(_CanCloseDisabledDefault_)]
		public static readonly DependencyProperty CanCloseDisabledProperty = DependencyProperty.Register(nameof(CanCloseDisabled), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_CanCloseDisabledDefault_));

		[DefaultValue(_BlockKeyboardInputWhenBusyDefault_)]
		public static readonly DependencyProperty BlockKeyboardInputWhenBusyProperty = DependencyProperty.Register(nameof(BlockKeyboardInputWhenBusy), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_BlockKeyboardInputWhenBusyDefault_));

		[DefaultValue(_BlockMouseInputWhenBusyDefault_)]
		public static readonly DependencyProperty BlockMouseInputWhenBusyProperty = DependencyProperty.Register(nameof(BlockMouseInputWhenBusy), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_BlockMouseInputWhenBusyDefault_));

		[DefaultValue(_FilterMainClientWMInputWhenBusyDefault_)]
		public static readonly DependencyProperty FilterMainClientWMInputWhenBusyProperty = DependencyProperty.Register(nameof(FilterMainClientWMInputWhenBusy), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_FilterMainClientWMInputWhenBusyDefault_));

		/// <summary>
		/// Setting the property to true shows the wait cursor only if UXApplication.IsBusy is
		/// already true. Setting it to false clears the cursor to null, even in the middle of a
		/// busy period.
		/// </summary>
		[DefaultValue(_ApplyWaitCursorWhenBusyDefault_)]
		public static readonly DependencyProperty ApplyWaitCursorWhenBusyProperty = DependencyProperty.Register("ShowWaitCursorWhenBusy", typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_ApplyWaitCursorWhenBusyDefault_, (d, e) =>
		{
			((Window)d).Cursor = (bool)e.NewValue && UXApplication.IsBusy ? Cursors.Wait : null;
		}));

		[DefaultValue(_DragMoveBehaviourDefault_)]
		public static readonly DependencyProperty DragMoveBehaviourProperty = DependencyProperty.Register(nameof(DragMoveBehaviour), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_DragMoveBehaviourDefault_));

		[DefaultValue(_SetsAnchorWindowOnActivationDefault_)]
		public static readonly DependencyProperty SetsAnchorWindowOnActivationProperty = DependencyProperty.Register(nameof(SetsAnchorWindowOnActivation), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_SetsAnchorWindowOnActivationDefault_));

		/// <summary>
		/// The callback turns each change into an IsBusyChanged routed event. AffectsRender causes
		/// a re-render on every change.
		/// </summary>
		public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(Window), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, Window_IsBusyChanged));
		/// <summary>
		/// No metadata is given, so the default is false. Close and SetDialogResult set it to true,
		/// and nothing here resets it.
		/// </summary>
		public static readonly DependencyProperty CloseDemandProperty = DependencyProperty.Register(nameof(CloseDemand), typeof(bool), typeof(Window));

		/// <summary>
		/// Direct routing means only handlers attached to the window itself receive the event.
		/// </summary>
		public static readonly RoutedEvent IsBusyChangedEvent = EventManager.RegisterRoutedEvent(nameof(IsBusyChanged), RoutingStrategy.Direct, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(Window));

		static UXWindow()
		{
			// Runs before any static member of the class is used, including the property
			// registrations that handlers depend on.
			UserWin_Library.Access();
		}

		/// <summary>
		/// A UXWindow routes the change through the virtual OnIsBusyChanged, so the wait cursor
		/// logic runs and subclasses can intercept it. Any other Window only raises the event.
		/// </summary>
		private static void Window_IsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var window = (Window)d;
			var args = new RoutedPropertyChangedEventArgs<bool>((bool)e.OldValue, (bool)e.NewValue, IsBusyChangedEvent);
			if (window is UXWindow)
				((UXWindow)window).OnIsBusyChanged(args);
			else
				window.RaiseEvent(args);
		}

		#region preview methods

		/// <summary>
		/// The window is the root of the tunnel, so marking the preview event handled here keeps it
		/// from child elements and suppresses its bubbling pair. The base call is skipped in that
		/// case.
		/// </summary>
		protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			if (IsBusy && BlockKeyboardInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewKeyDown(e);
		}

		protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
		{
			if (IsBusy && BlockKeyboardInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewKeyUp(e);
		}

		/// <summary>
		/// The same rule is applied to every mouse preview event below, gated by
		/// BlockMouseInputWhenBusy instead of the keyboard flag.
		/// </summary>
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseLeftButtonDown(e);
		}

		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseLeftButtonUp(e);
		}

		protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseRightButtonDown(e);
		}

		protected override void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseRightButtonUp(e);
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseDown(e);
		}

		protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseUp(e);
		}

		protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseDoubleClick(e);
		}

		/// <summary>
		/// Mouse moves are blocked at the WPF level, even though the Win32 hook lets WM_MOUSEMOVE
		/// through.
		/// </summary>
		protected override void OnPreviewMouseMove(MouseEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseMove(e);
		}

		protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseWheel(e);
		}
		#endregion

		/// <summary>
		/// When closing is cancelled, base.OnClosing is not called, so Closing event handlers never
		/// see the attempt.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (CancelClosing(this))
				e.Cancel = true;
			else
				base.OnClosing(e);
		}

		#region system events handlers

		/// <summary>
		/// Keeps the greyed state of the system menu Close item in step with DetectCanClose.
		/// Window_IsEnabledChanged below does the same when IsEnabled changes.
		/// </summary>
		private void Window_IsBusyChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
		{
			UpdateSystemMenuCloseItem(this);
		}

		private void Window_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			UpdateSystemMenuCloseItem(this);
		}
		#endregion

		#region accessors and events
		/// <summary>
		/// Right and Bottom are computed in WPF units from Left/Top plus the actual size.
		/// </summary>
		public double Right
		{
			get { return GetRight(this); }
		}

		public double Bottom
		{
			get { return GetBottom(this); }
		}

		/// <summary>
		/// Read from the Win32 window rectangle and converted from pixels to units, so it throws if
		/// the window has no handle yet.
		/// </summary>
		public Rect WindowRect
		{
			get { return GetWindowRect(this); }
		}

		public IntPtr Handle
		{
			get { return GetHandle(this); }
		}

		/// <summary>
		/// This hides Window.DialogResult only when called through a UXWindow reference. The setter
		/// marks CloseDemand, so the close it triggers is not cancelled while busy or disabled.
		/// </summary>
		[TypeConverter(typeof(DialogResultConverter))]
		public new bool? DialogResult
		{
			get { return GetDialogResult(this); }
			set { SetDialogResult(this, value); }
		}

		[DefaultValue(_SynchronizeIsBusyWithApplicationDefault_)]
		public bool SynchronizeIsBusyWithApplication
		{
			get { return GetSynchronizeIsBusyWithApplication(this); }
			set { SetSynchronizeIsBusyWithApplication(this, value); }
		}

		[DefaultValue(_CanCloseBusyDefault_)]
		public bool CanCloseBusy
		{
			get { return GetCanCloseBusy(this); }
			set { SetCanCloseBusy(this, value); }
		}

		[DefaultValue(_CanCloseDisabledDefault_)]
		public bool CanCloseDisabled
		{
			get { return GetCanCloseDisabled(this); }
			set { SetCanCloseDisabled(this, value); }
		}

		[DefaultValue(_BlockKeyboardInputWhenBusyDefault_)]
		public bool BlockKeyboardInputWhenBusy
		{
			get { return GetBlockKeyboardInputWhenBusy(this); }
			set { SetBlockKeyboardInputWhenBusy(this, value); }
		}

		[DefaultValue(_BlockMouseInputWhenBusyDefault_)]
		public bool BlockMouseInputWhenBusy
		{
			get { return GetBlockMouseInputWhenBusy(this); }
			set { SetBlockMouseInputWhenBusy(this, value); }
		}

		[DefaultValue(_FilterMainClientWMInputWhenBusyDefault_)]
		public bool FilterMainClientWMInputWhenBusy
		{
			get { return GetFilterMainClientWMInputWhenBusy(this); }
			set { SetFilterMainClientWMInputWhenBusy(this, value); }
		}

		[DefaultValue(_ApplyWaitCursorWhenBusyDefault_)]
		public bool ApplyWaitCursorWhenBusy
		{
			get { return GetApplyWaitCursorWhenBusy(this); }
			set { SetApplyWaitCursorWhenBusy(this, value); }
		}

		[DefaultValue(_DragMoveBehaviourDefault_)]
		public bool DragMoveBehaviour
		{
			get { return GetDragMoveBehaviour(this); }
			set { SetDragMoveBehaviour(this, value); }
		}

		[DefaultValue(_SetsAnchorWindowOnActivationDefault_)]
		public bool SetsAnchorWindowOnActivation
		{
			get { return GetSetsAnchorWindowOnActivation(this); }
			set { SetSetsAnchorWindowOnActivation(this, value); }
		}

		/// <summary>
		/// Window_Loaded copies UXApplication.IsBusy into this property once when
		/// SynchronizeIsBusyWithApplication is set. After that, changes come only from setters.
		/// </summary>
		public bool IsBusy
		{
			get { return GetIsBusy(this); }
			set { SetIsBusy(this, value); }
		}

		/// <summary>
		/// Read-only here; it becomes true through Close or a non-null DialogResult.
		/// </summary>
		public bool CloseDemand
		{
			get { return GetCloseDemand(this); }
		}

		public bool CanClose
		{
			get { return DetectCanClose(this); }
		}

		/// <summary>
		/// Adding and removing go straight to the routed-event store, so handlers also receive
		/// events raised through the static callback.
		/// </summary>
		public event RoutedPropertyChangedEventHandler<bool> IsBusyChanged
		{
			add { this.AddHandler(IsBusyChangedEvent, value); }
			remove { this.RemoveHandler(IsBusyChangedEvent, value); }
		}
		#endregion

		#region own methods

		/// <summary>
		/// Passing null centres the window on the primary work area.
		/// </summary>
		public void Center()
		{
			CenterBy(null);
		}

		/// <summary>
		/// The element's screen position is converted from device pixels to WPF units, and the
		/// element must be connected to a PresentationSource. Example with no element: a work area
		/// 1920 wide at Left 0 and a window 800 wide give left = (1920 - 800) / 2 = 560.
		/// </summary>
		public void CenterBy(UIElement centerByElement)
		{
			double left, top, parentWidth, parentHeight;
			if (centerByElement != null)
			{
				Point centerElementPosition = PresentationSource.FromVisual(centerByElement).CompositionTarget.TransformFromDevice.Transform(centerByElement.PointToScreen(default(Point)));
				parentWidth = (double)centerByElement.GetValue(FrameworkElement.ActualWidthProperty);
				parentHeight = (double)centerByElement.GetValue(FrameworkElement.ActualHeightProperty);
				left = centerElementPosition.X + (parentWidth - ActualWidth) / 2;
				top = centerElementPosition.Y + (parentHeight - ActualHeight) / 2;
			}
			else
			{
				Rect workArea = SystemParameters.WorkArea;
				left = workArea.Left + (workArea.Width - ActualWidth) / 2;
				top = workArea.Top + (workArea.Height - ActualHeight) / 2;
				parentWidth = workArea.Width;
				parentHeight = workArea.Height;
			}
			// Each coordinate is clamped to the work area; Max is applied last, so a window larger
			// than the work area is pinned to its left or top edge. Example: left 1500, width 800,
			// work area right 1920 gives min(1500, 1120) = 1120.
			Left = Math.Max(Math.Min(left, SystemParameters.WorkArea.Right - ActualWidth), SystemParameters.WorkArea.Left);
			Top = Math.Max(Math.Min(top, SystemParameters.WorkArea.Bottom - ActualHeight), SystemParameters.WorkArea.Top);
		}

		public void SetPosition(double left, double top)
		{
			SetPosition(this, left, top);
		}

		public void SetPositionAndSize(double left, double top, double width, double height)
		{
			SetPositionAndSize(this, left, top, width, height);
		}

		/// <summary>
		/// Calls the static Close, which sets CloseDemand before closing, so OnClosing lets the
		/// close through even when busy or disabled.
		/// </summary>
		public new void Close()
		{
			Close(this);
		}

		/// <summary>
		/// The owner is UXApplication.AnchorWindow, the window that last set itself as anchor on
		/// activation.
		/// </summary>
		public new bool? ShowDialog()
		{
			return ShowDialog(this);
		}

		public bool? ShowDialog(bool saveCursor)
		{
			return ShowDialog(this, saveCursor);
		}

		public bool? ShowDialogWithOwner([HOptional] Window owner)
		{
			return ShowDialogWithOwner(this, owner);
		}

		public bool? ShowDialogWithOwner([HOptional] Window owner, bool saveCursor)
		{
			return ShowDialogWithOwner(this, owner, saveCursor);
		}

		public bool? ShowDialogByMainForm()
		{
			return ShowDialogByMainForm(this);
		}

		public bool? ShowDialogByMainForm(bool saveCursor)
		{
			return ShowDialogByMainForm(this, saveCursor);
		}

		public void Restore()
		{
			Restore(this);
		}

		public void TryFitIntoWorkArea()
		{
			TryFitIntoWorkArea(this);
		}

		public bool BringToForeground()
		{
			return BringToForeground(this);
		}

		public bool BringToForeground(out HOperationFailedException error)
		{
			return BringToForeground(this, out error);
		}
		#endregion

		#region overrides
		/// <summary>
		/// Handlers are attached only at run time, so the designer never runs the load or busy
		/// logic.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				Loaded += Window_Loaded;
				IsEnabledChanged += Window_IsEnabledChanged;
				IsBusyChanged += Window_IsBusyChanged;
			}
		}

		/// <summary>
		/// The hook needs an HWND, and the HWND only exists once the source is initialized.
		/// GetHwndSource can return null, hence the check.
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			var hwndSource = GetHwndSource(this);
			if (hwndSource != null)
				hwndSource.AddHook(HwndSourceHookRoutine);
		}

		/// <summary>
		/// The event is raised first; a handler that sets Handled prevents the cursor change. This
		/// path uses args.NewValue, while the property callback uses UXApplication.IsBusy.
		/// </summary>
		protected virtual void OnIsBusyChanged(RoutedPropertyChangedEventArgs<bool> args)
		{
			RaiseEvent(args);
			if (!args.Handled && ApplyWaitCursorWhenBusy)
				Cursor = args.NewValue ? Cursors.Wait : null;
		}

		/// <summary>
		/// The anchor is updated before base raises Activated, so Activated handlers already see
		/// this window as the anchor.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			if (SetsAnchorWindowOnActivation)
				UXApplication.AnchorWindow = this;
			base.OnActivated(e);
			UXApplication.RaiseWindowActivated(this);
		}

		/// <summary>
		/// Dragging starts only when the press lands on the window itself, not on a child element,
		/// and nothing has handled it.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			if (!e.Handled && DragMoveBehaviour && e.Source == this)
				DragMove();
		}
		#endregion

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// The handler removes itself, so the busy state is synchronized only on the first
			// Loaded event.
			Loaded -= Window_Loaded;
			if (SynchronizeIsBusyWithApplication)
				IsBusy = UXApplication.IsBusy;
		}

		private IntPtr HwndSourceHookRoutine(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// The checked cast throws OverflowException for a negative msg.
			var messageCode = checked((uint)msg);
			// System-menu Close, Alt+F4 and the caption close button arrive as
			// WM_SYSCOMMAND/SC_CLOSE. The command is swallowed with a sound while the window is
			// busy or disabled, unless CanCloseBusy or CanCloseDisabled allows the close.
			if (msg == Win32.WM_SYSCOMMAND && checked((uint)(int)wParam) == Win32.SC_CLOSE)
			{
				// When the window can close, handled stays false and default processing closes the
				// window, after which OnClosing also passes.
				if (!DetectCanClose(this))
				{
					HSound.PlayDisabled();
					handled = true;
				}
				return IntPtr.Zero;
			}
			else if (IsBusy && FilterMainClientWMInputWhenBusy && UXWMInputHelpers.IsClientInputMessage(messageCode) && messageCode != Win32.WM_MOUSEMOVE)
			{
				// Client input messages are swallowed while busy, except WM_MOUSEMOVE, which is
				// passed on.
				handled = true;
				return IntPtr.Zero;
			}
			return IntPtr.Zero;
		}

		#region static methods

		/// <summary>
		/// Each static helper reads or writes the matching dependency property on any Window. The
		/// instance properties above delegate to them.
		/// </summary>
		public static bool GetSynchronizeIsBusyWithApplication(Window window)
		{
			return (bool)window.GetValue(SynchronizeIsBusyWithApplicationProperty);
		}

		public static void SetSynchronizeIsBusyWithApplication(Window window, bool value)
		{
			window.SetValue(SynchronizeIsBusyWithApplicationProperty, value);
		}

		public static bool GetCanCloseBusy(Window window)
		{
			return (bool)window.GetValue(CanCloseBusyProperty);
		}

		public static void SetCanCloseBusy(Window window, bool value)
		{
			window.SetValue(CanCloseBusyProperty, value);
		}

		public static bool GetCanCloseDisabled(Window window)
		{
			return (bool)window.GetValue(CanCloseDisabledProperty);
		}

		public static void SetCanCloseDisabled(Window window, bool value)
		{
			window.SetValue(CanCloseDisabledProperty, value);
		}

		public static bool GetBlockKeyboardInputWhenBusy(Window window)
		{
			return (bool)window.GetValue(BlockKeyboardInputWhenBusyProperty);
		}

		public static void SetBlockKeyboardInputWhenBusy(Window window, bool value)
		{
			window.SetValue(BlockKeyboardInputWhenBusyProperty, value);
		}

		public static bool GetBlockMouseInputWhenBusy(Window window)
		{
			return (bool)window.GetValue(BlockMouseInputWhenBusyProperty);
		}

		public static void SetBlockMouseInputWhenBusy(Window window, bool value)
		{
			window.SetValue(BlockMouseInputWhenBusyProperty, value);
		}

		public static bool GetFilterMainClientWMInputWhenBusy(Window window)
		{
			return (bool)window.GetValue(FilterMainClientWMInputWhenBusyProperty);
		}

		public static void SetFilterMainClientWMInputWhenBusy(Window window, bool value)
		{
			window.SetValue(FilterMainClientWMInputWhenBusyProperty, value);
		}

		public static bool GetApplyWaitCursorWhenBusy(Window window)
		{
			return (bool)window.GetValue(ApplyWaitCursorWhenBusyProperty);
		}

		public static void SetApplyWaitCursorWhenBusy(Window window, bool value)
		{
			window.SetValue(ApplyWaitCursorWhenBusyProperty, value);
			// The cursor is cleared here even if the value did not change, in which case the
			// property callback would not run.
			if (!value)
				window.Cursor = null;
		}

		public static bool GetDragMoveBehaviour(Window window)
		{
			return (bool)window.GetValue(DragMoveBehaviourProperty);
		}

		public static void SetDragMoveBehaviour(Window window, bool value)
		{
			window.SetValue(DragMoveBehaviourProperty, value);
		}

		public static bool GetSetsAnchorWindowOnActivation(Window window)
		{
			return (bool)window.GetValue(SetsAnchorWindowOnActivationProperty);
		}

		public static void SetSetsAnchorWindowOnActivation(Window window, bool value)
		{
			window.SetValue(SetsAnchorWindowOnActivationProperty, value);
		}

		public static bool GetIsBusy(Window window)
		{
			return (bool)window.GetValue(IsBusyProperty);
		}

		public static void SetIsBusy(Window window, bool value)
		{
			window.SetValue(IsBusyProperty, value);
		}

		public static bool GetCloseDemand(Window window)
		{
			return (bool)window.GetValue(CloseDemandProperty);
		}

		/// <summary>
		/// Closing is allowed when (not busy or CanCloseBusy) and (enabled or CanCloseDisabled).
		/// Example: busy, CanCloseBusy false and enabled gives false.
		/// </summary>
		public static bool DetectCanClose(Window window)
		{
			return (!GetIsBusy(window) || GetCanCloseBusy(window)) && (window.IsEnabled || GetCanCloseDisabled(window));
		}

		/// <summary>
		/// Returns IntPtr.Zero before the window's HWND has been created.
		/// </summary>
		public static IntPtr GetHandle(Window window)
		{
			HArgChecking.VerifyNotNull(window);
			return new WindowInteropHelper(window).Handle;
		}

		/// <summary>
		/// Only windows of the current Application are searched. A zero handle throws
		/// ArgumentNullException, and no match throws HOperationFailedException.
		/// </summary>
		public static Window FromHandle(IntPtr hWnd)
		{
			if (hWnd == IntPtr.Zero)
				throw new ArgumentNullException(nameof(hWnd), "Window handle must not be null.");
			foreach (var window in Application.Current.Windows.OfType<Window>())
				if (GetHandle(window) == hWnd)
					return window;
			throw new HOperationFailedException("Can not find window by its handle.");
		}

		/// <summary>
		/// May return null when no HwndSource exists for the handle, for example before the window
		/// is shown.
		/// </summary>
		public static HwndSource GetHwndSource(Window window)
		{
			HArgChecking.VerifyNotNull(window);
			return HwndSource.FromHwnd(GetHandle(window));
		}

		/// <summary>
		/// CloseDemand must be set before Close, because Close runs OnClosing synchronously and
		/// CancelClosing reads it.
		/// </summary>
		public static void Close(Window window)
		{
			HProgram.VerifyInMainThread();
			window.SetValue(CloseDemandProperty, true);
			window.Close();
		}

		public static bool? GetDialogResult(Window window)
		{
			HProgram.VerifyInMainThread();
			return window.DialogResult;
		}

		/// <summary>
		/// Only a non-null value closes a modal window, so only then is CloseDemand set. Assigning
		/// null leaves it untouched.
		/// </summary>
		public static void SetDialogResult(Window window, bool? value)
		{
			HProgram.VerifyInMainThread();
			if (value.HasValue)
				window.SetValue(CloseDemandProperty, true);
			window.DialogResult = value;
		}

		public static bool? ShowDialog(Window window)
		{
			return ShowDialog(window, false);
		}

		public static bool? ShowDialog(Window window, bool saveCursor)
		{
			return ShowDialogWithOwner(window, UXApplication.AnchorWindow, saveCursor);
		}

		public static bool? ShowDialogWithOwner(Window window, [HOptional] Window owner)
		{
			return ShowDialogWithOwner(window, owner, false);
		}

		/// <summary>
		/// With saveCursor, the cursor current before the modal loop is re-applied through
		/// UXCursor.Override once ShowDialog returns. The owner may be null.
		/// </summary>
		public static bool? ShowDialogWithOwner(Window window, [HOptional] Window owner, bool saveCursor)
		{
			Cursor cursor = null;
			if (saveCursor)
				cursor = UXCursor.Current;
			window.Owner = owner;
			var dialogResult = window.ShowDialog();
			if (saveCursor)
				UXCursor.Override(cursor);
			return dialogResult;
		}

		/// <summary>
		/// The owner is UXApplication.MainWindow. These two overloads are instance methods, unlike
		/// the other ShowDialog helpers.
		/// </summary>
		public bool? ShowDialogByMainForm(Window window)
		{
			return ShowDialogByMainForm(window, false);
		}

		public bool? ShowDialogByMainForm(Window window, bool saveCursor)
		{
			return ShowDialogWithOwner(window, UXApplication.MainWindow, saveCursor);
		}

		public static bool EnableSystemMenuCloseItem(Window window)
		{
			return EnableSystemMenuCloseItem(window, true);
		}

		/// <summary>
		/// EnableMenuItem returns the previous state, or uint.MaxValue when the item does not
		/// exist. The method returns false then, and also when there is no system menu.
		/// </summary>
		public static bool EnableSystemMenuCloseItem(Window window, bool enable)
		{
			HArgChecking.VerifyNotNull(window);
			var windowHandle = GetHandle(window);
			var systemMenu = Win32.GetSystemMenu(windowHandle, false);
			return systemMenu != IntPtr.Zero && Win32.EnableMenuItem(systemMenu, Win32.SC_CLOSE, Win32.MF_BYCOMMAND | (enable ? Win32.MF_ENABLED : Win32.MF_GRAYED)) != uint.MaxValue;
		}

		public static bool DisableSystemMenuCloseItem(Window window)
		{
			return EnableSystemMenuCloseItem(window, false);
		}

		/// <summary>
		/// Greys the Close item whenever DetectCanClose is false, matching the hook that swallows
		/// SC_CLOSE in the same cases.
		/// </summary>
		public static void UpdateSystemMenuCloseItem(Window window)
		{
			EnableSystemMenuCloseItem(window, DetectCanClose(window));
		}

		/// <summary>
		/// Example: busy and not CanCloseBusy without a CloseDemand returns true, and OnClosing
		/// cancels. After Close(window) it returns false.
		/// </summary>
		public static bool CancelClosing(Window window)
		{
			return !DetectCanClose(window) && !GetCloseDemand(window);
		}

		public static double GetRight(Window window)
		{
			return window.Left + window.ActualWidth;
		}

		public static double GetBottom(Window window)
		{
			return window.Top + window.ActualHeight;
		}

		/// <summary>
		/// The Win32 rectangle is in pixels; width and height are right - left and bottom - top,
		/// converted to units separately for X and Y. On failure it throws from the last Win32
		/// error.
		/// </summary>
		public static Rect GetWindowRect(Window window)
		{
			Win32_RECT outRect;
			if (!Win32.GetWindowRect(GetHandle(window), out outRect))
				throw HWin32Error.CreateExceptionFromLastError();
			return new Rect(UXVideo.PixelsToUnitsX(outRect.left), UXVideo.PixelsToUnitsY(outRect.top), UXVideo.PixelsToUnitsX(outRect.right - outRect.left), UXVideo.PixelsToUnitsY(outRect.bottom - outRect.top));
		}

		/// <summary>
		/// Keeps the current actual size. SWP_NOZORDER leaves the window's z-order unchanged.
		/// </summary>
		public static void SetPosition(Window window, double left, double top)
		{
			SetPositionAndSize(window, left, top, window.ActualWidth, window.ActualHeight);
		}

		public static void SetPositionAndSize(Window window, double left, double top, double width, double height)
		{
			if (!Win32.SetWindowPos(GetHandle(window), IntPtr.Zero, UXVideo.UnitsToPixelsX(left), UXVideo.UnitsToPixelsY(top), UXVideo.UnitsToPixelsX(width), UXVideo.UnitsToPixelsY(height), Win32.SWP_NOZORDER))
				throw new Win32Exception();
		}

		/// <summary>
		/// SW_RESTORE brings a minimized or maximized window back to its normal size and position.
		/// </summary>
		public static void Restore(Window window)
		{
			Win32.ShowWindow(GetHandle(window), Win32.SW_RESTORE);
		}

		/// <summary>
		/// Moves the window inside the work area, then reports whether it fits entirely. Example:
		/// work area 0..1920, width 2000, Left 100 gives max(0, min(100, -80)) = 0; Right 2000 &gt;
		/// 1920 returns false.
		/// </summary>
		public static bool TryFitIntoWorkArea(Window window)
		{
			var workArea = SystemParameters.WorkArea;
			SetPosition(window, Math.Max(workArea.Left, Math.Min(window.Left, workArea.Right - window.ActualWidth)), Math.Max(workArea.Top, Math.Min(window.Top, workArea.Bottom - window.ActualHeight)));
			return window.Left >= workArea.Left && GetRight(window) <= workArea.Right && window.Top >= workArea.Top && GetBottom(window) <= workArea.Bottom;
		}
		
		public static bool BringToForeground(Window window)
		{
			HOperationFailedException error;
			return BringToForeground(window, out error);
		}
		
		/// <summary>
		/// On failure, the last Win32 error is wrapped into an HOperationFailedException returned
		/// through error instead of being thrown. On success, error is null.
		/// </summary>
		public static bool BringToForeground(Window window, out HOperationFailedException error)
		{
			if (!Win32.SetForegroundWindow(GetHandle(window)))
			{
				error = HOpFailedExceptionCreator.Create(HWin32Error.CreateExceptionFromLastError());
				return false;
			}
			error = null;
			return true;
		}
		#endregion
	}
}
