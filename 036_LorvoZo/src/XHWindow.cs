/*
 * Extends the WPF Window with a busy state that blocks input, shows a wait cursor and refuses
 * closing, plus helpers for placement, modal display, DWM glass and the system menu's Close item.
 * Each setting is a dependency property registered on Window, with a static Get/Set pair usable on
 * any Window that the instance properties wrap. Setting IsBusy raises IsBusyChanged, whose handler
 * greys or enables the Close item through DetectCanClose. The same check guards the window hook
 * and OnClosing, and Close and SetDialogResult set CloseDemand first so programmatic closes pass.
 * Win32 work needs the handle, which exists from OnSourceInitialized on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using JetBrains.Annotations;
using DialogResultConverter = System.Windows.DialogResultConverter;

#pragma warning disable 108

namespace LorvoZo
{
	[SecurityPermission(SecurityAction.LinkDemand, Unrestricted = true)]
	public class XHWindow : Window
	{
		/// <summary>
		/// Defaults shared by the DefaultValue attributes below and the registrations in the static
		/// constructor.
		/// </summary>
		const bool _SynchronizeIsBusyWithApplicationDefault_ = true,
				   _CanCloseBusyDefault_ = false,
				   _CanCloseDisabledDefault_ = false,
				   _BlockKeyboardInputWhenBusyDefault_ = true,
				   _BlockMouseInputWhenBusyDefault_ = true,
				   _ApplyWaitCursorWhenBusyDefault_ = true,
				   _GlassEffectDefault_ = false,
				   _DragMoveBehaviourDefault_ = false,
				   _SetsAnchorWindowOnActivationDefault_ = true;

		[DefaultValue(_SynchronizeIsBusyWithApplicationDefault_)]
		public static readonly DependencyProperty SynchronizeIsBusyWithApplicationProperty;

		[DefaultValue(_CanCloseBusyDefault_)]
		public static readonly DependencyProperty CanCloseBusyProperty;

		[DefaultValue(_CanCloseDisabledDefault_)]
		public static readonly DependencyProperty CanCloseDisabledProperty;

		[DefaultValue(_BlockKeyboardInputWhenBusyDefault_)]
		public static readonly DependencyProperty BlockKeyboardInputWhenBusyProperty;

		[DefaultValue(_BlockMouseInputWhenBusyDefault_)]
		public static readonly DependencyProperty BlockMouseInputWhenBusyProperty;

		[DefaultValue(_ApplyWaitCursorWhenBusyDefault_)]
		public static readonly DependencyProperty ApplyWaitCursorWhenBusyProperty;

		[DefaultValue(_GlassEffectDefault_)]
		public static readonly DependencyProperty GlassEffectProperty;

		public static readonly DependencyProperty IsGlassEffectActiveProperty;

		public static readonly DependencyProperty PreGlassEffectBackgroundProperty;

		[DefaultValue(_DragMoveBehaviourDefault_)]
		public static readonly DependencyProperty DragMoveBehaviourProperty;

		[DefaultValue(_SetsAnchorWindowOnActivationDefault_)]
		public static readonly DependencyProperty SetsAnchorWindowOnActivationProperty;

		public static readonly DependencyProperty IsBusyProperty;

		public static readonly DependencyProperty CloseDemandProperty;

		public static readonly RoutedEvent IsBusyChangedEvent;

		public static readonly RoutedEvent IsGlassEffectChangedEvent;

		/// <summary>
		/// Left plus ActualWidth in device-independent units, for example Left 100 and ActualWidth
		/// 800 give 900.
		/// </summary>
		public double Right
		{
			get
			{
				return GetRight ( this );
			}
		}

		public double Bottom
		{
			get
			{
				return GetBottom ( this );
			}
		}

		/// <summary>
		/// Unlike Left and Right, this is read from Win32 in pixels and converted to units, so it
		/// reflects the actual native window.
		/// </summary>
		public Rect WindowRect
		{
			get
			{
				return GetWindowRect ( this );
			}
		}

		/// <summary>
		/// Every property and event is registered with Window as owner, so the static accessors
		/// work on any Window, not only on an XHWindow.
		/// </summary>
		static XHWindow()
		{
			LorvoZo_Windows.Access ( );

			SynchronizeIsBusyWithApplicationProperty =
				DependencyProperty.Register("SynchronizeIsBusyWithApplication",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_SynchronizeIsBusyWithApplicationDefault_));

			CanCloseBusyProperty =
				DependencyProperty.Register("CanCloseBusy",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_CanCloseBusyDefault_));

			CanCloseDisabledProperty =
				DependencyProperty.Register("CanCloseDisabled",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_CanCloseDisabledDefault_));

			BlockKeyboardInputWhenBusyProperty =
				DependencyProperty.Register("BlockKeyboardInputWhenBusy",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_BlockKeyboardInputWhenBusyDefault_));

			BlockMouseInputWhenBusyProperty =
				DependencyProperty.Register("BlockMouseInputWhenBusy",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_BlockMouseInputWhenBusyDefault_));

			// Changing this property sets the cursor at once: Wait only when the new value is true
			// and XHApplication.IsBusy is true, otherwise the cursor is cleared to null.
			ApplyWaitCursorWhenBusyProperty =
				DependencyProperty.Register("ShowWaitCursorWhenBusy",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_ApplyWaitCursorWhenBusyDefault_,
																										delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
																										{
																											((Window)d).Cursor = ( (bool)e.NewValue && XHApplication.IsBusy ) ? Cursors.Wait : null;
																										}));

			GlassEffectProperty =
				DependencyProperty.Register("GlassEffect",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_GlassEffectDefault_));

			// Registered without metadata, so IsGlassEffectActive, PreGlassEffectBackground and
			// CloseDemand start at false or null until ApplyGlassEffect, the hook or a close call
			// sets them.
			IsGlassEffectActiveProperty =
				DependencyProperty.Register("IsGlassEffectActive",
											typeof(bool), typeof(Window));

			PreGlassEffectBackgroundProperty =
				DependencyProperty.Register("PreGlassEffectBackground",
											typeof(Brush), typeof(Window));

			DragMoveBehaviourProperty =
				DependencyProperty.Register("DragMoveBehaviour",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_DragMoveBehaviourDefault_));

			SetsAnchorWindowOnActivationProperty =
				DependencyProperty.Register("SetsAnchorWindowOnActivation",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(_SetsAnchorWindowOnActivationDefault_));

			// Window_IsBusyChanged turns every change of IsBusy into an IsBusyChanged routed
			// event; AffectsRender invalidates rendering so busy visuals can update.
			IsBusyProperty =
				DependencyProperty.Register("IsBusy",
											typeof(bool), typeof(Window), new FrameworkPropertyMetadata(false,
																										FrameworkPropertyMetadataOptions.AffectsRender,
																										Window_IsBusyChanged));

			CloseDemandProperty =
				DependencyProperty.Register("CloseDemand",
											typeof(bool), typeof(Window));

			// Direct routing means only handlers on the window itself receive IsBusyChanged; it
			// does not tunnel or bubble through children.
			IsBusyChangedEvent =
				EventManager.RegisterRoutedEvent("IsBusyChanged",
												 RoutingStrategy.Direct,
												 typeof(RoutedPropertyChangedEventHandler<bool>),
												 typeof(Window));

			IsGlassEffectChangedEvent =
				EventManager.RegisterRoutedEvent("IsGlassEffectChanged",
												 RoutingStrategy.Direct,
												 typeof(RoutedPropertyChangedEventHandler<bool>),
												 typeof(Window));
		}

		public XHWindow()
		{ }

		public IntPtr Handle
		{
			get
			{
				return GetHandle ( this );
			}
		}

		/// <summary>
		/// Declared without new or override, this hides Window.DialogResult, so code holding a
		/// plain Window reference bypasses the CloseDemand handling in SetDialogResult.
		/// </summary>
		[TypeConverter ( typeof ( DialogResultConverter ) )]
		public bool? DialogResult
		{
			get
			{
				return GetDialogResult ( this );
			}
			set
			{
				SetDialogResult ( this, value );
			}
		}

		[DefaultValue(_SynchronizeIsBusyWithApplicationDefault_)]
		public bool SynchronizeIsBusyWithApplication
		{
			get
			{
				return GetSynchronizeIsBusyWithApplication ( this );
			}
			set
			{
				SetSynchronizeIsBusyWithApplication ( this, value );
			}
		}

		[DefaultValue(_CanCloseBusyDefault_)]
		public bool CanCloseBusy
		{
			get
			{
				return GetCanCloseBusy ( this );
			}
			set
			{
				SetCanCloseBusy ( this, value );
			}
		}

		[DefaultValue(_CanCloseDisabledDefault_)]
		public bool CanCloseDisabled
		{
			get
			{
				return GetCanCloseDisabled ( this );
			}
			set
			{
				SetCanCloseDisabled ( this, value );
			}
		}

		[DefaultValue(_BlockKeyboardInputWhenBusyDefault_)]
		public bool BlockKeyboardInputWhenBusy
		{
			get
			{
				return GetBlockKeyboardInputWhenBusy ( this );
			}
			set
			{
				SetBlockKeyboardInputWhenBusy ( this, value );
			}
		}

		[DefaultValue(_BlockMouseInputWhenBusyDefault_)]
		public bool BlockMouseInputWhenBusy
		{
			get
			{
				return GetBlockMouseInputWhenBusy ( this );
			}
			set
			{
				SetBlockMouseInputWhenBusy ( this, value );
			}
		}

		[DefaultValue(_ApplyWaitCursorWhenBusyDefault_)]
		public bool ApplyWaitCursorWhenBusy
		{
			get
			{
				return GetApplyWaitCursorWhenBusy ( this );
			}
			set
			{
				SetApplyWaitCursorWhenBusy ( this, value );
			}
		}

		[DefaultValue(_GlassEffectDefault_)]
		public bool GlassEffect
		{
			get
			{
				return GetGlassEffect ( this );
			}
			set
			{
				SetGlassEffect ( this, value );
			}
		}

		public bool IsGlassEffectActive
		{
			get
			{
				return GetIsGlassEffectActive ( this );
			}
			set
			{
				SetIsGlassEffectActive ( this, value );
			}
		}

		[DefaultValue(_DragMoveBehaviourDefault_)]
		public bool DragMoveBehaviour
		{
			get
			{
				return GetDragMoveBehaviour ( this );
			}
			set
			{
				SetDragMoveBehaviour ( this, value );
			}
		}

		[DefaultValue(_SetsAnchorWindowOnActivationDefault_)]
		public bool SetsAnchorWindowOnActivation
		{
			get
			{
				return GetSetsAnchorWindowOnActivation ( this );
			}
			set
			{
				SetSetsAnchorWindowOnActivation ( this, value );
			}
		}

		public bool IsBusy
		{
			get
			{
				return GetIsBusy ( this );
			}
			set
			{
				SetIsBusy ( this, value );
			}
		}

		/// <summary>
		/// Read-only here; only Close and SetDialogResult set it, and this class only ever sets it
		/// to true.
		/// </summary>
		public bool CloseDemand
		{
			get
			{
				return GetCloseDemand ( this );
			}
		}

		/// <summary>
		/// True only when the window is either not busy or allows closing while busy, and either
		/// enabled or allows closing while disabled.
		/// </summary>
		public bool CanClose
		{
			get
			{
				return DetectCanClose ( this );
			}
		}

		public event RoutedPropertyChangedEventHandler<bool> IsBusyChanged
		{
			add
			{
				AddHandler ( IsBusyChangedEvent, value );
			}
			remove
			{
				RemoveHandler ( IsBusyChangedEvent, value );
			}
		}

		public void Center()
		{
			Center ( null );
		}

		/// <summary>
		/// With an element, the window is centred over that element on screen; with null, over the
		/// primary work area. Either result is then clamped to the work area.
		/// </summary>
		public void Center(UIElement centerByElement)
		{
			double left;
			double top;
			double width;
			double height;

			if (centerByElement != null)
			{
				// The element's top-left corner in screen coordinates, converted from pixels into
				// device-independent units; its actual size comes from the dependency properties so
				// any element type works.
				Point position = PresentationSource.FromVisual ( centerByElement ).CompositionTarget.TransformFromDevice.Transform ( centerByElement.PointToScreen ( new Point ( ) ) );
				width = (double)centerByElement.GetValue ( ActualWidthProperty );
				height = (double)centerByElement.GetValue ( ActualHeightProperty );

				left = position.X + ( width - ActualWidth ) / 2;
				top = position.Y + ( height - ActualHeight ) / 2;
			}
			else
			{
				// Example: a 1920x1040 work area at 0,0 and an 800x600 window give left
				// (1920-800)/2 = 560 and top (1040-600)/2 = 220.
				Rect wa = SystemParameters.WorkArea;

				width = wa.Width;
				height = wa.Height;
				left = wa.Left + ( width - ActualWidth ) / 2;
				top = wa.Top + ( height - ActualHeight ) / 2;
			}

			// The clamp keeps the window within SystemParameters.WorkArea; when the window is
			// larger than the work area, Max wins and the window's edge lines up with the work
			// area's left or top edge.
			Left = Math.Max ( Math.Min ( left, SystemParameters.WorkArea.Right - ActualWidth ), SystemParameters.WorkArea.Left );
			Top = Math.Max ( Math.Min ( top, SystemParameters.WorkArea.Bottom - ActualHeight ), SystemParameters.WorkArea.Top );
		}

		public void SetPosition(double left, double top)
		{
			SetPosition ( this, left, top );
		}

		public void SetPositionAndSize(double left, double top, double width, double height)
		{
			SetPositionAndSize ( this, left, top, width, height );
		}

		/// <summary>
		/// Hides Window.Close rather than overriding it, so only calls through an XHWindow
		/// reference set CloseDemand before closing.
		/// </summary>
		public void Close()
		{
			Close ( this );
		}

		public bool? ShowDialog()
		{
			return ShowDialog ( this );
		}

		public bool? ShowDialog(bool saveCursor)
		{
			return ShowDialog ( this, saveCursor );
		}

		public bool? ShowDialogWithOwner([XHOptional] Window owner)
		{
			return ShowDialogWithOwner ( this, owner );
		}

		public bool? ShowDialogWithOwner([XHOptional] Window owner, bool saveCursor)
		{
			return ShowDialogWithOwner ( this, owner, saveCursor );
		}

		public bool? ShowDialogByMainForm()
		{
			return ShowDialogByMainForm ( this );
		}

		public bool? ShowDialogByMainForm(bool saveCursor)
		{
			return ShowDialogByMainForm ( this, saveCursor );
		}

		/// <summary>
		/// Restores the native window through ShowWindow with SW_RESTORE, using the handle, so it
		/// needs the window to have been created.
		/// </summary>
		public void Restore()
		{
			Win32.ShowWindow ( Handle, Win32.SW_RESTORE );
		}

		public void TryFitIntoWorkArea()
		{
			TryFitIntoWorkArea ( this );
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized ( e );

			// In the designer none of these handlers are attached, so busy syncing and Close-item
			// updates happen only at run time.
			if (! DesignerProperties.GetIsInDesignMode ( this ))
			{
				Loaded += Window_Loaded;
				IsEnabledChanged += Window_IsEnabledChanged;
				// The window's own handler is attached through the routed event, so it runs when
				// OnIsBusyChanged raises it.
				IsBusyChanged += Window_IsBusyChanged;
			}
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized ( e );

			// Glass is applied only here, once the handle exists; a GlassEffect set after this
			// point takes effect only when a composition-change message reaches the hook.
			if (GlassEffect)
				ApplyGlassEffect ( this );

			HwndSource source = GetHwndSource ( this );
			// The hook intercepts system close commands and DWM composition changes for this
			// window; see HwndSourceHookRoutine.
			if (source != null)
				source.AddHook ( HwndSourceHookRoutine );
		}

		protected virtual void OnIsBusyChanged(RoutedPropertyChangedEventArgs<bool> args)
		{
			// The event is raised first; if any handler marks it handled, the cursor below is left
			// unchanged.
			RaiseEvent ( args );

			if (! args.Handled && ApplyWaitCursorWhenBusy)
				Cursor = args.NewValue ? Cursors.Wait : null;
		}

		protected virtual void OnIsGlassEffectChanged(RoutedPropertyChangedEventArgs<bool> args)
		{
			if (IsInitialized)
				throw new XHOperationFailedException ( "\"GlassEffect\" property can not be changed after initialization of window." );
		}

		protected override void OnActivated(EventArgs e)
		{
			// Setting the anchor before base.OnActivated means Activated handlers already see this
			// window as XHApplication.AnchorWindow, which ShowDialog later uses as the default
			// owner.
			if (SetsAnchorWindowOnActivation)
				XHApplication.AnchorWindow = this;

			base.OnActivated ( e );

			XHApplication.RaiseWindowActivated ( this );
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown ( e );

			// Dragging starts only when the press lands on the window itself (e.Source == this),
			// not on a child, and no earlier handler took it.
			if (! e.Handled && DragMoveBehaviour && e.Source == this)
				DragMove ( );
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Unsubscribing makes the sync run once, on the first Loaded, so later reloads do not
			// overwrite IsBusy.
			Loaded -= Window_Loaded;

			if (SynchronizeIsBusyWithApplication)
				IsBusy = XHApplication.IsBusy;
		}

		/// <summary>
		/// Handles two messages: it swallows a close from the system menu or title bar while busy
		/// or disabled (unless CanCloseBusy or CanCloseDisabled allows it), and it reapplies or removes
		/// glass when desktop composition is toggled.
		/// </summary>
		IntPtr HwndSourceHookRoutine(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// SC_CLOSE arrives through WM_SYSCOMMAND from the system menu, the title-bar button or
			// Alt+F4; marking it handled stops the default close and calls XHSound.PlayDisabled
			// instead.
			if (msg == Win32.WM_SYSCOMMAND && checked ( (uint)(int)wParam ) == Win32.SC_CLOSE)
			{
				if (! DetectCanClose ( this ))
				{
					XHSound.PlayDisabled ( );
					handled = true;
				}
			}
			// Handled is set for every composition change, whether or not the window uses glass.
			if (msg == Win32.WM_DWMCOMPOSITIONCHANGED)
			{
				Window window = FromHandle ( hwnd );

				// When composition returns, glass is applied again; when it goes away, the saved
				// background comes back, or the system window brush if none was saved, and the
				// active flag is cleared so a later ApplyGlassEffect will run again.
				if (GetGlassEffect ( window ))
					if (IsCompositionEnabled)
						ApplyGlassEffect ( window );
					else
					{
						window.Background = GetPreGlassEffectBackground ( window ) ?? SystemColors.WindowBrush;
						SetIsGlassEffectActive ( window, false );
					}

				handled = true;
			}

			return IntPtr.Zero;
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			// Preview events tunnel from the window down, so marking them handled here hides them
			// from instance handlers on the window and its children and from the matching bubbling
			// events, unless those listen for handled events too.
			if (IsBusy && BlockKeyboardInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewKeyDown ( e );
		}

		protected override void OnPreviewKeyUp(KeyEventArgs e)
		{
			if (IsBusy && BlockKeyboardInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewKeyUp ( e );
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseLeftButtonDown ( e );
		}

		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseLeftButtonUp ( e );
		}

		protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseRightButtonDown ( e );
		}

		protected override void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseRightButtonUp ( e );
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			// This covers every mouse button, including the middle one, in addition to the left
			// and right overrides above.
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseDown ( e );
		}

		protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseUp ( e );
		}

		protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseDoubleClick ( e );
		}

		protected override void OnPreviewMouseMove(MouseEventArgs e)
		{
			// Moves are blocked too, so hover effects in child controls do not react while busy.
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseMove ( e );
		}

		protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
		{
			if (IsBusy && BlockMouseInputWhenBusy)
				e.Handled = true;
			else
				base.OnPreviewMouseWheel ( e );
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancels only when DetectCanClose fails and no CloseDemand was set; a demanded close
			// or an allowed state falls through to base.OnClosing and its Closing handlers.
			if (CancelClosing ( this ))
				e.Cancel = true;
			else
				base.OnClosing ( e );
		}

		/// <summary>
		/// Keeps the system menu's Close item in step with DetectCanClose whenever the busy state
		/// or IsEnabled changes.
		/// </summary>
		private void Window_IsBusyChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
		{
			UpdateSystemMenuCloseItem ( this );
		}

		private void Window_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			UpdateSystemMenuCloseItem ( this );
		}

		public static bool IsCompositionEnabled
		{
			get
			{
				// Before Vista there is no DWM, so the result is false without calling into it.
				if (! XHOperatingSystem.IsWindowsVistaOrLater)
					return false;

				int value;
				// A negative HRESULT from DwmIsCompositionEnabled becomes an exception; otherwise
				// any non-zero value means composition is on.
				if (Win32.DwmIsCompositionEnabled ( out value ) < 0)
					throw XHWin32Error.CreateOpFailedException ( "DwmIsCompositionEnabled" );

				return value != 0;
			}
		}

		public static bool GetSynchronizeIsBusyWithApplication(Window window)
		{
			return (bool)window.GetValue ( SynchronizeIsBusyWithApplicationProperty );
		}

		public static void SetSynchronizeIsBusyWithApplication(Window window, bool value)
		{
			window.SetValue ( SynchronizeIsBusyWithApplicationProperty, value );
		}

		public static bool GetCanCloseBusy(Window window)
		{
			return (bool)window.GetValue ( CanCloseBusyProperty );
		}

		public static void SetCanCloseBusy(Window window, bool value)
		{
			window.SetValue ( CanCloseBusyProperty, value );
		}

		public static bool GetCanCloseDisabled(Window window)
		{
			return (bool)window.GetValue ( CanCloseDisabledProperty );
		}

		public static void SetCanCloseDisabled(Window window, bool value)
		{
			window.SetValue ( CanCloseDisabledProperty, value );
		}

		public static bool GetBlockKeyboardInputWhenBusy(Window window)
		{
			return (bool)window.GetValue ( BlockKeyboardInputWhenBusyProperty );
		}

		public static void SetBlockKeyboardInputWhenBusy(Window window, bool value)
		{
			window.SetValue ( BlockKeyboardInputWhenBusyProperty, value );
		}

		public static bool GetBlockMouseInputWhenBusy(Window window)
		{
			return (bool)window.GetValue ( BlockMouseInputWhenBusyProperty );
		}

		public static void SetBlockMouseInputWhenBusy(Window window, bool value)
		{
			window.SetValue ( BlockMouseInputWhenBusyProperty, value );
		}

		public static bool GetApplyWaitCursorWhenBusy(Window window)
		{
			return (bool)window.GetValue ( ApplyWaitCursorWhenBusyProperty );
		}

		/// <summary>
		/// Clearing the cursor here on false matches the property's change callback, which also
		/// sets null when the new value is false.
		/// </summary>
		public static void SetApplyWaitCursorWhenBusy(Window window, bool value)
		{
			window.SetValue ( ApplyWaitCursorWhenBusyProperty, value );

			if (! value)
				window.Cursor = null;
		}

		public static bool GetGlassEffect(Window window)
		{
			return (bool)window.GetValue ( GlassEffectProperty );
		}

		public static void SetGlassEffect(Window window, bool value)
		{
			window.SetValue ( GlassEffectProperty, value );
		}

		public static bool GetIsGlassEffectActive(Window window)
		{
			return (bool)window.GetValue ( IsGlassEffectActiveProperty );
		}

		public static void SetIsGlassEffectActive(Window window, bool value)
		{
			window.SetValue ( IsGlassEffectActiveProperty, value );
		}

		public static Brush GetPreGlassEffectBackground(Window window)
		{
			return (Brush)window.GetValue ( PreGlassEffectBackgroundProperty );
		}

		public static void SetPreGlassEffectBackground(Window window, Brush value)
		{
			window.SetValue ( PreGlassEffectBackgroundProperty, value );
		}

		public static bool GetDragMoveBehaviour(Window window)
		{
			return (bool)window.GetValue ( DragMoveBehaviourProperty );
		}

		public static void SetDragMoveBehaviour(Window window, bool value)
		{
			window.SetValue ( DragMoveBehaviourProperty, value );
		}

		public static bool GetSetsAnchorWindowOnActivation(Window window)
		{
			return (bool)window.GetValue ( SetsAnchorWindowOnActivationProperty );
		}

		public static void SetSetsAnchorWindowOnActivation(Window window, bool value)
		{
			window.SetValue ( SetsAnchorWindowOnActivationProperty, value );
		}

		public static bool GetIsBusy(Window window)
		{
			return (bool)window.GetValue ( IsBusyProperty );
		}

		public static void SetIsBusy(Window window, bool value)
		{
			window.SetValue ( IsBusyProperty, value );
		}

		public static bool GetCloseDemand(Window window)
		{
			return (bool)window.GetValue ( CloseDemandProperty );
		}

		/// <summary>
		/// Property-changed callback for IsBusy: an XHWindow goes through its virtual
		/// OnIsBusyChanged so it can also set the cursor, while any other Window only raises the
		/// routed event.
		/// </summary>
		static void Window_IsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Window window = (Window)d;
			RoutedPropertyChangedEventArgs<bool> args = new RoutedPropertyChangedEventArgs<bool> ( (bool)e.OldValue, (bool)e.NewValue, IsBusyChangedEvent );

			if (window is XHWindow)
				( (XHWindow)window ).OnIsBusyChanged ( args );
			else
				window.RaiseEvent ( args );
		}

		public static bool DetectCanClose(Window window)
		{
			// Example: busy with CanCloseBusy false gives false regardless of IsEnabled; not busy
			// and disabled gives true only if CanCloseDisabled is true.
			return ( GetIsBusy ( window ) == false || GetCanCloseBusy ( window ) ) && ( window.IsEnabled || GetCanCloseDisabled ( window ) );
		}

		public static IntPtr GetHandle(Window window)
		{
			XHArgChecking.VerifyNotNull ( window );

			// WindowInteropHelper.Handle is IntPtr.Zero until the native window has been created,
			// so handle-based helpers need the window to be shown or its source initialized.
			return new WindowInteropHelper ( window ).Handle;
		}

		[SuppressMessage ( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )]
		public static Window FromHandle(IntPtr hWnd)
		{
			XHPointerArgChecking.VerifyNotNull ( hWnd );

			// Linear scan of the application's open windows; a handle that belongs to none of them
			// causes the exception below.
			foreach (Window window in Application.Current.Windows)
				if (GetHandle ( window ) == hWnd)
					return window;

			throw new XHOperationFailedException ( "Can not find window by its handle." );
		}

		public static HwndSource GetHwndSource(Window window)
		{
			XHArgChecking.VerifyNotNull ( window );

			return HwndSource.FromHwnd ( GetHandle ( window ) );
		}

		public static void Close(Window window)
		{
			// CloseDemand is set before Close so OnClosing's CancelClosing lets this close through
			// even while busy or disabled.
			XHDispatcher.Synchronize ( delegate
									   {
										   window.SetValue ( CloseDemandProperty, true );
										   window.Close ( );
									   } );
		}

		public static bool? GetDialogResult(Window window)
		{
			return XHDispatcher.Synchronize ( delegate
											  {
												  return window.DialogResult;
											  } );
		}

		public static void SetDialogResult(Window window, bool? value)
		{
			XHDispatcher.Synchronize ( delegate
									   {
										   // Only a non-null result closes a modal window, so only
										   // then is CloseDemand set; null leaves the window open
										   // and the busy checks in force.
										   if (value != null)
											   window.SetValue ( CloseDemandProperty, true );

										   window.DialogResult = value;
									   } );
		}

		public static bool? ShowDialog(Window window)
		{
			return ShowDialog ( window, false );
		}

		public static bool? ShowDialog(Window window, bool saveCursor)
		{
			// The owner defaults to XHApplication.AnchorWindow, which OnActivated keeps at the
			// last activated window that allows it.
			return ShowDialogWithOwner ( window, XHApplication.AnchorWindow, saveCursor );
		}

		public static bool? ShowDialogWithOwner(Window window, [XHOptional] Window owner)
		{
			return ShowDialogWithOwner ( window, owner, false );
		}

		[SuppressMessage ( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1" )]
		public static bool? ShowDialogWithOwner(Window window, [XHOptional] Window owner, bool saveCursor)
		{
			Cursor oldCursor = null;

			// When requested, the current XHCursor is captured before the modal loop and restored
			// through XHCursor.Override once ShowDialog returns.
			if (saveCursor)
				oldCursor = XHCursor.Current;

			// The owner is assigned before ShowDialog; an owner of null shows the dialog without
			// one.
			window.Owner = owner;
			bool? result = window.ShowDialog ( );

			if (saveCursor)
				XHCursor.Override ( oldCursor );

			return result;
		}

		public bool? ShowDialogByMainForm(Window window)
		{
			return ShowDialogByMainForm ( window, false );
		}

		public bool? ShowDialogByMainForm(Window window, bool saveCursor)
		{
			return ShowDialogWithOwner ( window, XHApplication.MainWindow, saveCursor );
		}

		public static bool EnableSystemMenuCloseItem(Window window)
		{
			return EnableSystemMenuCloseItem ( window, true );
		}

		public static bool EnableSystemMenuCloseItem(Window window, bool enable)
		{
			XHArgChecking.VerifyNotNull ( window );

			// GetSystemMenu with false returns the window's existing menu; zero means there is no
			// menu, and EnableMenuItem's 0xFFFFFFFF means the SC_CLOSE item does not exist, both
			// reported as false.
			IntPtr menu = Win32.GetSystemMenu ( GetHandle ( window ), false );
			return menu != IntPtr.Zero && Win32.EnableMenuItem ( menu, Win32.SC_CLOSE, Win32.MF_BYCOMMAND | ( enable ? Win32.MF_ENABLED : Win32.MF_GRAYED ) ) != uint.MaxValue;
		}

		public static bool DisableSystemMenuCloseItem(Window window)
		{
			return EnableSystemMenuCloseItem ( window, false );
		}

		public static void UpdateSystemMenuCloseItem(Window window)
		{
			EnableSystemMenuCloseItem ( window, DetectCanClose ( window ) );
		}

		public static bool CancelClosing(Window window)
		{
			// True only when closing is not allowed and no programmatic close was demanded;
			// OnClosing cancels in exactly that case.
			return ! DetectCanClose ( window ) && ! GetCloseDemand ( window );
		}

		public static double GetRight(Window window)
		{
			return window.Left + window.ActualWidth;
		}

		public static double GetBottom(Window window)
		{
			return window.Top + window.ActualHeight;
		}

		public static Rect GetWindowRect(Window window)
		{
			Win32.RECT rect;
			// Win32 gives pixel edges; the Rect is built from left and top plus width = right -
			// left and height = bottom - top, each converted to device-independent units.
			if (! Win32.GetWindowRect ( GetHandle ( window ), out rect ))
				throw XHWin32Error.CreateExceptionFromLastError ( );

			return new Rect ( XHVideo.PixelsToUnitsX ( rect.left ), XHVideo.PixelsToUnitsY ( rect.top ),
							  XHVideo.PixelsToUnitsX ( rect.right - rect.left ), XHVideo.PixelsToUnitsY ( rect.bottom - rect.top ) );
		}

		public static void SetPosition(Window window, double left, double top)
		{
			// Keeps the current ActualWidth and ActualHeight, so only the position changes.
			SetPositionAndSize ( window, left, top, window.ActualWidth, window.ActualHeight );
		}

		public static void SetPositionAndSize(Window window, double left, double top, double width, double height)
		{
			// Units are converted to pixels for SetWindowPos; SWP_NOZORDER keeps the z-order,
			// which is why the insert-after handle can be zero. On failure, Win32Exception takes
			// the last Win32 error.
			if (! Win32.SetWindowPos ( GetHandle ( window ), IntPtr.Zero, XHVideo.UnitsToPixelsX ( left ), XHVideo.UnitsToPixelsY ( top ),
									   XHVideo.UnitsToPixelsX ( width ), XHVideo.UnitsToPixelsY ( height ), Win32.SWP_NOZORDER ))
				throw new Win32Exception ( );
		}

		public static bool TryFitIntoWorkArea(Window window)
		{
			Rect workArea = SystemParameters.WorkArea;
			// Same clamp as Center, applied to the current position. Example: a 1920-wide work
			// area and a 2000-wide window give Min(left, -80) = -80, then Max(0, -80) = 0.
			SetPosition ( window, Math.Max ( workArea.Left, Math.Min ( window.Left, workArea.Right - window.ActualWidth ) ),
						  Math.Max ( workArea.Top, Math.Min ( window.Top, workArea.Bottom - window.ActualHeight ) ) );

			// Reports whether the whole window now fits; in the 2000-wide example Right is 2000 >
			// 1920, so the result is false.
			return window.Left >= workArea.Left && GetRight ( window ) <= workArea.Right &&
				   window.Top >= workArea.Top && GetBottom ( window ) <= workArea.Bottom;
		}

		public static void ExtendFrameIntoClientArea(Window window, double leftWidth, double topHeight, double rightWidth, double bottomHeight)
		{
			// Converts each margin from device-independent units to pixels before the DWM call.
			ExtendFrameIntoClientArea ( window, XHVideo.UnitsToPixelsX ( leftWidth ), XHVideo.UnitsToPixelsY ( topHeight ),
										XHVideo.UnitsToPixelsX ( rightWidth ), XHVideo.UnitsToPixelsY ( bottomHeight ) );
		}

		public static void ExtendFrameIntoClientArea(Window window, int leftWidth, int topHeight, int rightWidth, int bottomHeight)
		{
			XHOperatingSystem.VerifyWindowsVistaOrLater ( );

			Win32.MARGINS margins = new Win32.MARGINS
								    {
									    cxLeftWidth = leftWidth,
									    cyTopHeight = topHeight,
									    cxRightWidth = rightWidth,
									    cyBottomHeight = bottomHeight
								    };

			// A negative HRESULT from the DWM call is turned into an exception.
			if (Win32.DwmExtendFrameIntoClientArea ( GetHandle ( window ), ref margins ) < 0)
				throw XHWin32Error.CreateOpFailedException ( "DwmExtendFrameIntoClientArea" );
		}

		public static bool ApplyGlassEffect(Window window)
		{
			// Already active means nothing to redo; this also keeps PreGlassEffectBackground from
			// being overwritten by the transparent brush.
			if (GetIsGlassEffectActive ( window ))
				return true;

			if (! IsCompositionEnabled)
				return false;

			// The background is saved first so the hook can restore it when composition is turned
			// off.
			SetPreGlassEffectBackground ( window, window.Background );
			// Both the composition target and the window background must be transparent, or the
			// extended frame would be painted over.
			GetHwndSource ( window ).CompositionTarget.BackgroundColor = Colors.Transparent;
			window.Background = Brushes.Transparent;
			// Margins of -1 extend the frame over the entire client area, making the whole window
			// glass.
			ExtendFrameIntoClientArea ( window, -1, -1, -1, -1 );
			SetIsGlassEffectActive ( window, true );

			return true;
		}
	}
}
