/*
 * Helpers for a WPF user interface. They cover running and blocking routed commands, a
 * mouse-cursor override with a wait flag, and running work on the main UI thread through the
 * application dispatcher. There is also a panel that hosts bare visuals and hit-tests them, focus,
 * mouse-capture and input helpers, and a single active foreground operation tied to UXAppWaiting.
 * Each static class's static constructor calls UserWin_Library.Access() before any of its members
 * run. All Synchronize overloads end in the Action form of SynchronizeEx; the generic form wraps
 * its Func in an Action. UXCursor and UXForegroundOperation keep static state that is meant to be
 * touched from the main thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Threading;


namespace UserWin
{
    /// <summary>
    /// Turns a routed command's CanExecute/Execute pair into a single call that reports whether the
    /// command ran, and can block a command on one element.
    /// </summary>
    public static class UXCommand
    {
        /// <summary>
        /// The static constructor runs once, before the first use of any member; the other classes
        /// below follow the same rule.
        /// </summary>
        static UXCommand()
        {
            UserWin_Library.Access();
        }

        /// <summary>
        /// The binding has no Executed handler; its CanExecute handler always answers false. A
        /// CanExecute query that routes through this element therefore finds the command disabled.
        /// </summary>
        public static void Suppress(
            UIElement element,
            ICommand command)
        {
            element.CommandBindings.Add(
                new CommandBinding(
                    command,
                    (ExecutedRoutedEventHandler)null,
                    new CanExecuteRoutedEventHandler(SuppressCommand_Handler)));
        }

        /// <summary>
        /// The overloads without the flag pass false, and the ones without a parameter or target
        /// pass null; all of them end in the four-argument form below.
        /// </summary>
        public static bool TryExecute(
            RoutedCommand command)
        {
            return TryExecute(false, command);
        }

        public static bool TryExecute(
            RoutedCommand command,
            object parameter)
        {
            return TryExecute(false, command, parameter);
        }

        public static bool TryExecute(
            RoutedCommand command,
            object parameter,
            IInputElement target)
        {
            return TryExecute(false, command, parameter, target);
        }

        public static bool TryExecute(
            bool playDisabledSound,
            RoutedCommand command)
        {
            return TryExecute(playDisabledSound, command, null);
        }

        public static bool TryExecute(
            bool playDisabledSound,
            RoutedCommand command,
            object parameter)
        {
            return TryExecute(playDisabledSound, command, parameter, null);
        }

        public static bool TryExecute(
            bool playDisabledSound,
            RoutedCommand command,
            object parameter,
            IInputElement target)
        {
            // A null target lets WPF use the element with keyboard focus. Execute is called only
            // after CanExecute allows it with the same parameter and target, so a true result
            // means the command actually ran.
            if (command.CanExecute(parameter, target))
            {
                command.Execute(parameter, target);
                return true;
            }

            // The disabled sound plays only when the flag is true; the command is not run in
            // that case.
            if (playDisabledSound)
                CommonHelpers.HSound.PlayDisabled();

            return false;
        }

        /// <summary>
        /// Marking the event handled stops the CanExecute query from routing further, so no binding
        /// on an outer element can re-enable the command.
        /// </summary>
        public static void SuppressCommand_Handler(
            Object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            e.Handled = true;
        }
    }
}


namespace UserWin
{
    /// <summary>
    /// Keeps a wait flag next to Mouse.OverrideCursor, so the wait cursor can be reapplied or
    /// cleared from that flag.
    /// </summary>
    public static class UXCursor
    {
        static UXCursor()
        {
            UserWin_Library.Access();
        }

        /// <summary>
        /// Only SetWait and Reset change this flag; a direct Override call leaves it as it was.
        /// </summary>
        private static bool _IsWait_;

        public static bool IsWait
        {
            get { return _IsWait_; }
        }

        public static Cursor Current
        {
            // Gives the current override, or null when elements show their own cursors.
            get { return Mouse.OverrideCursor; }
        }

        /// <summary>
        /// Returns the override that was in place before, so the caller can restore it later with
        /// Reset(saved).
        /// </summary>
        public static Cursor SetWait()
        {
            _IsWait_ = true;
            return Override(Cursors.Wait);
        }

        public static Cursor Reset()
        {
            return Reset(null);
        }

        /// <summary>
        /// Clears the wait flag. A null cursor removes the override entirely.
        /// </summary>
        public static Cursor Reset(
            [CommonHelpers.HOptional]
            Cursor savedCursor)
        {
            _IsWait_ = false;
            return Override(savedCursor);
        }

        /// <summary>
        /// Reapplies the cursor from the flag alone. When the flag is false this sets the override
        /// to null, which also drops any cursor set earlier through Override.
        /// </summary>
        public static void UpdateWaitCursor()
        {
            if (IsWait)
                SetWait();
            else
                Reset();
        }

        /// <summary>
        /// Swaps the override and returns the old one. Calls can nest: old = Override(x); ...;
        /// Override(old).
        /// </summary>
        public static Cursor Override(
            [CommonHelpers.HOptional]
            Cursor cursor)
        {
            var oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
            return oldCursor;
        }

        /// <summary>
        /// The buffer must hold cursor file data that the WPF Cursor stream constructor can read.
        /// </summary>
        public static Cursor Create(
            byte[] buffer)
        {
            using (var stream = new MemoryStream(buffer))
            {
                return new Cursor(stream);
            }
        }
    }
}


namespace UserWin
{
    public static class UXDesignHelpers
    {
        static UXDesignHelpers()
        {
            UserWin_Library.Access();
        }

        /// <summary>
        /// True only when an Application exists, it has a main window, and that window is not in
        /// design mode. In a designer, or before a main window is set, this is false.
        /// </summary>
        public static bool UseActualStyles =>
            Application.Current?.MainWindow
                is Window window && !DesignerProperties.GetIsInDesignMode(window);
    }
}


namespace UserWin
{
    /// <summary>
    /// Runs delegates on the main UI thread. On that thread it runs them directly; from other
    /// threads it waits for them (Synchronize) or queues them (BeginOrInvoke).
    /// </summary>
    public static class UXDispatcher
    {
        static UXDispatcher()
        {
            UserWin_Library.Access();
        }

        /// <summary>
        /// A resource string keyed by this getter's MethodBase wins. Otherwise the built-in text
        /// for the UI language is used, and any other language value throws. The {0} slot receives
        /// the exception type.
        /// </summary>
        public static string RethrownExceptionMessageFmt =>
            CommonHelpers.HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod())
            ?? CommonHelpers.HInCodeSupportedLanguageSelector.UILanguage switch
            {
                CommonHelpers.HInCodeSupportedLanguage.ENGLISH =>
                    "Exception of type \"{0}\" was rethrown after its interception in main window thread.",
                CommonHelpers.HInCodeSupportedLanguage.RUSSIAN =>
                    "Исключение типа \"{0}\" было повторно сгенерировано после его перехвата в главном оконном потоке.",
                _ =>
                    throw CommonHelpers.HAssertionFailure.DEAD_BRANCH(),
            };

        /// <summary>
        /// Passing this one-element array intercepts every exception, since all exceptions derive
        /// from Exception. It is shared by every overload and must not be changed.
        /// </summary>
        private static readonly Type[] _TypeArrayWithMostBaseExceptionType_ =
            new[]
            {
                typeof(Exception),
            };

        /// <summary>
        /// Each overload records Assembly.GetCallingAssembly() here, which is the assembly of the
        /// code calling Synchronize. A null priority later becomes Normal, and a false interception
        /// flag maps to null, meaning no interception.
        /// </summary>
        [CommonHelpers.HMemoryBarrier]
        public static void Synchronize(
            Action operation)
        {
            SynchronizeEx(
                null,
                null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static T Synchronize<T>(
            Func<T> operation)
        {
            return SynchronizeEx(
                null,
                null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static void Synchronize(
            DispatcherPriority? priority,
            Action operation)
        {
            SynchronizeEx(
                priority,
                null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static T Synchronize<T>(
            DispatcherPriority? priority,
            Func<T> operation)
        {
            return SynchronizeEx(
                priority,
                null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static void Synchronize(
            bool interceptExceptions,
            Action operation)
        {
            SynchronizeEx(
                null,
                interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static T Synchronize<T>(
            bool interceptExceptions,
            Func<T> operation)
        {
            return SynchronizeEx(
                null,
                interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static void Synchronize(
            [CommonHelpers.HOptional]
            Type[] exceptionTypesForInterception,
            Action operation)
        {
            SynchronizeEx(
                null,
                exceptionTypesForInterception,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static T Synchronize<T>(
            [CommonHelpers.HOptional]
            Type[] exceptionTypesForInterception,
            Func<T> operation)
        {
            return SynchronizeEx(
                null,
                exceptionTypesForInterception,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static void Synchronize(
            DispatcherPriority? priority,
            bool interceptExceptions,
            Action operation)
        {
            SynchronizeEx(
                priority,
                interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static T Synchronize<T>(
            DispatcherPriority? priority,
            bool interceptExceptions,
            Func<T> operation)
        {
            return SynchronizeEx(
                priority,
                interceptExceptions ? _TypeArrayWithMostBaseExceptionType_ : null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static T Synchronize<T>(
            DispatcherPriority? priority,
            [CommonHelpers.HOptional]
            Type[] exceptionTypesForInterception,
            Func<T> operation)
        {
            return SynchronizeEx(
                priority,
                exceptionTypesForInterception,
                operation,
                Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Assembly.GetCallingAssembly() depends on the caller's stack frame, and NoInlining keeps
        /// this method's own frame present so the calling assembly is taken from its real caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommonHelpers.HMemoryBarrier]
        public static void Synchronize(
            DispatcherPriority? priority,
            [CommonHelpers.HOptional]
            Type[] exceptionTypesForInterception,
            [CommonHelpers.HOptional]
            Action operation)
        {
            SynchronizeEx(
                priority,
                exceptionTypesForInterception,
                operation,
                Assembly.GetCallingAssembly());
        }

        [CommonHelpers.HMemoryBarrier]
        public static void BeginOrInvoke(
            Action operation)
        {
            BeginOrInvokeEx(
                null,
                operation,
                Assembly.GetCallingAssembly());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommonHelpers.HMemoryBarrier]
        public static void BeginOrInvoke(
            DispatcherPriority? priority,
            Action operation)
        {
            BeginOrInvokeEx(
                priority,
                operation,
                Assembly.GetCallingAssembly());
        }

        /// <param name="assertionSkipFrames">
        /// Additional frames skipped for propagation of caller stack trace for
        /// inner <see cref="CommonHelpers.HAssertion"/>.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SynchronizeEx(
            DispatcherPriority? priority,
            [CommonHelpers.HOptional]
            Type[] exceptionTypesForInterception,
            [CommonHelpers.HOptional]
            Action operation,
            Assembly callingAssembly,
            int assertionSkipFrames = 0)
        {
            // A null operation becomes a no-op. The call then still waits for the dispatcher when
            // made from another thread.
            CommonHelpers.HOps.SubstituteIfNull(ref operation, CommonHelpers.HOps.Nop);

            // On the main thread the operation runs at once. Its exceptions propagate unchanged,
            // without interception or wrapping, and the type check below is skipped.
            if (CommonHelpers.HProgram.IsInMainThread)
            {
                operation();
                return;
            }

            // Every entry must be non-null and a type derived from Exception; otherwise an
            // exception is thrown before anything is dispatched.
            if (exceptionTypesForInterception != null)
            {
                CommonHelpers.HArgChecking.VerifyNotNulls(exceptionTypesForInterception);
                foreach (var type in exceptionTypesForInterception)
                    if (!CommonHelpers.HType.IsTypeOf<Exception>(type))
                        throw new ArgumentException();
            }

            // The caller's stack trace is taken on the calling thread, so assertions raised inside
            // the dispatched call can point back to it. The +2 skips this method and the public
            // overload; a call from the generic SynchronizeEx passes 1, giving 3 to also skip that
            // frame.
            var callerStackTrace =
                CommonHelpers.HAssertion.PrepareStackTraceForDispatcherCall(
                    callingAssembly,
                    checked(assertionSkipFrames + 2));

            // Set inside the lambda on the UI thread and read below. Dispatcher.Invoke returns
            // only after the lambda finishes, so the write comes before the read.
            Exception exception = null;

            using (new CommonHelpers.HMemoryBarrier())
            {
                // Dispatcher.Invoke blocks the calling thread until the lambda has run on the UI
                // thread. An exception the lambda lets escape is rethrown by Invoke on the calling
                // thread.
                UXApplication.Dispatcher.Invoke(
                    () =>
                    {
                        using (new CommonHelpers.HMemoryBarrier())
                        using (new CommonHelpers.HAssertion(callerStackTrace))
                        {
                            try
                            {
                                operation();
                            }
                            catch (Exception e)
                            {
                                // An exception whose type matches any listed type by
                                // HType.IsTypeOf is stored, and the lambda returns normally. Any
                                // other exception is rethrown with "throw;", which keeps its stack
                                // trace.
                                if (exceptionTypesForInterception != null)
                                {
                                    foreach (var exceptionType in exceptionTypesForInterception)
                                    {
                                        if (CommonHelpers.HType.IsTypeOf(
                                                e.GetType(),
                                                exceptionType))
                                        {
                                            exception = e;
                                            return;
                                        }
                                    }
                                }

                                throw;
                            }
                        }
                    },
                    priority ?? DispatcherPriority.Normal);
            }

            // An intercepted exception is thrown again on the calling thread as a new object of
            // the same type. HType.CreateInstance builds it from the formatted message and the
            // original exception. For example, an InvalidOperationException comes back with a
            // message naming System.InvalidOperationException and the original as the second
            // argument.
            if (exception != null)
            {
                var exceptionType = exception.GetType();
                var newException = null as Exception;

                try
                {
                    newException =
                        (Exception)
                        CommonHelpers.HType.CreateInstance(
                            exceptionType,
                            string.Format(RethrownExceptionMessageFmt, exceptionType),
                            exception);
                }
                catch
                {
                    // If building the new exception fails for any reason, the original intercepted
                    // exception is thrown instead.
                    throw exception;
                }

                throw newException;
            }
        }

        /// <param name="assertionSkipFrames">
        /// Additional frames skipped for propagation of caller stack trace for
        /// inner <see cref="CommonHelpers.HAssertion"/>.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T SynchronizeEx<T>(
            DispatcherPriority? priority,
            [CommonHelpers.HOptional]
            Type[] exceptionTypesForInterception,
            Func<T> operation,
            Assembly callingAssembly,
            int assertionSkipFrames = 0)
        {
            // Unlike the Action form, a null Func is rejected instead of being replaced with a
            // no-op.
            CommonHelpers.HArgChecking.VerifyNotNull(operation);

            if (CommonHelpers.HProgram.IsInMainThread)
                return operation();

            // The closure writes the result here. If an intercepted exception is rethrown, the
            // Action form throws and this return is never reached, so the default value is never
            // handed back after a failure.
            var value = default(T);

            SynchronizeEx(
                priority,
                exceptionTypesForInterception,
                () => { value = operation(); },
                callingAssembly,
                checked(assertionSkipFrames + 1));

            return value;
        }

        /// <param name="priority">
        /// If omitted, <see cref="DispatcherPriority.Normal"/> is used.
        /// </param>
        /// <param name="assertionSkipFrames">
        /// Additional frames skipped for propagation of caller stack trace for
        /// inner <see cref="CommonHelpers.HAssertion"/>.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BeginOrInvokeEx(
            DispatcherPriority? priority,
            Action operation,
            Assembly callingAssembly,
            int assertionSkipFrames = 0)
        {
            // A null operation is rejected here, unlike in the Action form of SynchronizeEx.
            CommonHelpers.HArgChecking.VerifyNotNull(operation);

            // On the main thread the operation runs synchronously before returning. From other
            // threads it is only queued, and the call returns without waiting.
            if (CommonHelpers.HProgram.IsInMainThread)
            {
                operation();
            }
            else
            {
                var callerStackTrace =
                    CommonHelpers.HAssertion.PrepareStackTraceForDispatcherCall(
                        callingAssembly,
                        checked(assertionSkipFrames + 2));

                // The full barrier makes writes done before queuing visible to the UI thread. An
                // exception from the queued operation is raised on the UI thread's dispatcher, not
                // in the caller.
                Thread.MemoryBarrier();
                UXApplication.Dispatcher.BeginInvoke(
                    (Action)
                    (() =>
                    {
                        using (new CommonHelpers.HMemoryBarrier())
                        using (new CommonHelpers.HAssertion(callerStackTrace))
                        {
                            operation();
                        }
                    }),
                    priority ?? DispatcherPriority.Normal);
            }
        }
    }
}


namespace UserWin
{
    /// <summary>
    /// A Panel that hosts Visual objects directly as both visual and logical children, and finds
    /// them by point or region hit tests.
    /// </summary>
    public class UXDrawingSurfice : Panel
    {
        static UXDrawingSurfice()
        {
            UserWin_Library.Access();
        }

        /// <summary>
        /// This list alone answers VisualChildrenCount and GetVisualChild. Its order is the child
        /// index order, and therefore the drawing order, with later entries on top.
        /// </summary>
        private List<Visual> _Visuals_;

        public List<Visual> Visuals
        {
            get { return _Visuals_; }
        }

        public UXDrawingSurfice()
        {
            _Visuals_ = new List<Visual>();
        }

        /// <summary>
        /// The list, the visual-child link and the logical-child link are kept in step;
        /// RemoveVisual undoes them in reverse order.
        /// </summary>
        public void AddVisual(
            Visual visual)
        {
            _Visuals_.Add(visual);
            AddVisualChild(visual);
            AddLogicalChild(visual);
        }

        public void RemoveVisual(
            Visual visual)
        {
            RemoveLogicalChild(visual);
            RemoveVisualChild(visual);
            _Visuals_.Remove(visual);
        }

        /// <summary>
        /// The point is in this panel's coordinates. The topmost hit is returned only when it is a
        /// DrawingVisual; any other hit, or none, gives null.
        /// </summary>
        public DrawingVisual GetVisual(Point point)
        {
            var result = VisualTreeHelper.HitTest(this, point);
            return result?.VisualHit as DrawingVisual;
        }

        /// <summary>
        /// Converts the mouse position to this panel's coordinates before hit-testing.
        /// </summary>
        public DrawingVisual GetVisual(
            MouseEventArgs e)
        {
            return GetVisual(e.GetPosition(this));
        }

        public List<DrawingVisual> GetVisuals(
            Geometry region)
        {
            return GetVisuals(region, IntersectionDetail.FullyInside);
        }

        /// <summary>
        /// Only hits whose IntersectionDetail equals the requested value are kept. For example,
        /// asking for Intersects leaves out shapes that lie fully inside the region.
        /// </summary>
        public List<DrawingVisual> GetVisuals(
            Geometry region,
            IntersectionDetail intersection)
        {
            var hits = new List<DrawingVisual>();
            var hitTestParameters = new GeometryHitTestParameters(region);
            HitTestResultCallback hitTestResultCallback =
                (hitResult) =>
                {
                    var geometryHit = (GeometryHitTestResult)hitResult;
                    var drawingVisual = hitResult.VisualHit as DrawingVisual;

                    // Only hits with exactly the requested detail are kept; with the default
                    // FullyInside, shapes partly inside the region are left out.
                    if (drawingVisual != null
                            && geometryHit.IntersectionDetail == intersection)
                    {
                        hits.Add(drawingVisual);
                    }

                    // Continue makes the hit test visit every hit, not just the first one.
                    return HitTestResultBehavior.Continue;
                };

            // With no filter callback, every visual under this panel is tested.
            VisualTreeHelper.HitTest(
                this,
                null,
                hitTestResultCallback,
                hitTestParameters);

            return hits;
        }

        protected override int VisualChildrenCount
        {
            get { return _Visuals_.Count; }
        }

        protected override Visual GetVisualChild(
            int index)
        {
            // Indexes outside 0..Count-1 throw, as WPF expects from GetVisualChild.
            if (index >= 0 && index < _Visuals_.Count)
                return _Visuals_[index];

            throw new ArgumentOutOfRangeException();
        }
    }
}


namespace UserWin
{
    /// <summary>
    /// Focus helpers that throw when WPF refuses to move keyboard focus, instead of returning
    /// false.
    /// </summary>
    public static class UXFocus
    {
        static UXFocus()
        {
            UserWin_Library.Access();
        }

        public static void StrictFocus(
            UIElement element)
        {
            StrictFocusEx(element);
        }

        /// <summary>
        /// Asks the element to move focus to the first focusable element in its traversal scope.
        /// Returns false when nothing could take focus.
        /// </summary>
        public static bool MoveToFirstElementOf(
            UIElement element)
        {
            CommonHelpers.HArgChecking.VerifyNotNull(element);

            return
                element.MoveFocus(
                    new TraversalRequest(FocusNavigationDirection.First));
        }

        public static void StrictMoveToFirstElementOf(
            UIElement element)
        {
            if (!MoveToFirstElementOf(element))
                throw new CommonHelpers.HOperationFailedException(
                    "Can not move keyboard focus.");
        }

        /// <summary>
        /// Accepts an object but casts it to UIElement, so any other type fails with an
        /// InvalidCastException. The failure message includes the element.
        /// </summary>
        public static void StrictFocusEx(
            object element)
        {
            CommonHelpers.HArgChecking.VerifyNotNull(element);

            if (!((UIElement)element).Focus())
            {
                throw CommonHelpers.HOpFailedExceptionCreator.Create(
                    "Can not set keyboard focus to element: \"{0}\".",
                    element);
            }
        }
    }
}


namespace UserWin
{
    /// <remarks>
    /// Должен вызываться только из контекста главного потока (из любых других мест
    /// выбрасывает исключение).
    /// </remarks>
    [CommonHelpers.HSyncOnlyDisposable]
    public class UXForegroundOperation : CommonHelpers.HDisposable
    {
        /// <summary>
        /// Only one instance can be active at a time, and it is held in _ActiveInstance_. Each
        /// public constructor activates UXAppWaiting with its own details, then registers itself
        /// through Initialize. Dispose deactivates UXAppWaiting and frees the slot.
        /// </summary>
        static UXForegroundOperation()
        {
            UserWin_Library.Access();
        }

        public static bool IsActive
        {
            get
            {
                CommonHelpers.HProgram.VerifyInMainThread();
                // Requires both a registered instance and that instance's flag. An instance that
                // has been detached therefore counts as inactive.
                return _ActiveInstance_ != null && _ActiveInstance_._IsActive_;
            }
        }

        public UXForegroundOperation(
            [CommonHelpers.HOptional]
            string title)
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            UXAppWaiting.Activate(title);
            Initialize();
        }

        public UXForegroundOperation(
            [CommonHelpers.HOptional]
            string title,
            [CommonHelpers.HOptional]
            string caption)
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            UXAppWaiting.Activate(title, caption);
            Initialize();
        }

        public UXForegroundOperation(
            [CommonHelpers.HOptional]
            string title,
            string captionFmt,
            params object[] parameters)
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            UXAppWaiting.Activate(title, captionFmt, parameters);
            Initialize();
        }

        public UXForegroundOperation(
            [CommonHelpers.HOptional]
            string title,
            UXAppWaitingStatus status)
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            UXAppWaiting.Activate(title, status);
            Initialize();
        }

        /// <summary>
        /// Activates UXAppWaiting with the data, then registers a new instance through the private
        /// constructor.
        /// </summary>
        public static UXForegroundOperation WithData(
            [CommonHelpers.HOptional]
            string title,
            [CommonHelpers.HOptional]
            object data)
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            UXAppWaiting.ActivateWithData(title, data);
            return new UXForegroundOperation();
        }

        public static UXForegroundOperation WithData(
            [CommonHelpers.HOptional]
            string title,
            [CommonHelpers.HOptional]
            string caption,
            [CommonHelpers.HOptional]
            object data)
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            UXAppWaiting.ActivateWithData(title, caption, data);
            return new UXForegroundOperation();
        }

        /// <remarks>
        /// Вызов не позволяет <see cref="UXAppWaiting"/> применять "эффект стекания" после
        /// <see cref="UXFgOpProgressor.Complete"/>.
        /// Вызов рекомендуется к применению, если очевидно, что в дальнейшем
        /// будет открыто модальное диалоговое окно.
        /// </remarks>
        public static void DetachAppWaitingSuppressBackOff()
        {
            DetachAppWaitingSuppressBackOff(false);
        }

        /// <remarks>
        /// Вызов не позволяет <see cref="UXAppWaiting"/> применять "эффект стекания" после
        /// <see cref="UXFgOpProgressor.Complete"/>.
        /// Вызов рекомендуется к применению, если очевидно, что в дальнейшем
        /// будет открыто модальное диалоговое окно.
        /// </remarks>
        public static void DetachAppWaitingSuppressBackOff(
            bool revertStatusToRoot)
        {
            // Frees the slot and clears the flag without calling UXAppWaiting.Deactivate. The
            // later Dispose of that instance then does nothing, because OnDispose checks the flag.
            if (revertStatusToRoot)
                UXAppWaiting.RevertStatus(true);

            if (_ActiveInstance_ != null)
            {
                _ActiveInstance_._IsActive_ = false;
                _ActiveInstance_ = null;
            }

            UXAppWaiting.SuppressBackOff();
        }

        /// <summary>
        /// Returns false when nothing is active. Otherwise it disposes the active instance, which
        /// clears the slot.
        /// </summary>
        public static bool CompleteActive()
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            if (!IsActive)
                return false;

            _ActiveInstance_.Dispose();
            return true;
        }

        /// <summary>
        /// Deactivates UXAppWaiting only for an instance still marked active. Instances detached
        /// earlier leave UXAppWaiting alone.
        /// </summary>
        protected override void OnDispose(
            bool synchronous)
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            if (_IsActive_)
            {
                UXAppWaiting.Deactivate();
                _ActiveInstance_ = null;
            }
        }

        private UXForegroundOperation()
        {
            Initialize();
        }

        /// <summary>
        /// Throws when another instance already holds the slot; the caller's UXAppWaiting
        /// activation has already run by then.
        /// </summary>
        private void Initialize()
        {
            CommonHelpers.HProgram.VerifyInMainThread();

            if (_ActiveInstance_ != null)
                throw new InvalidOperationException(
                    "Another foreground operation is active.");

            _IsActive_ = true;
            _ActiveInstance_ = this;

            ValidateDisposable();
        }

        /// <summary>
        /// True while this instance is the registered active operation; cleared only by
        /// DetachAppWaitingSuppressBackOff.
        /// </summary>
        private bool _IsActive_;
        /// <summary>
        /// The static slot that keeps more than one foreground operation from being active at once.
        /// </summary>
        private static UXForegroundOperation _ActiveInstance_;
    }
}


namespace UserWin
{
    public static class UHWndHelpers
    {
        static UHWndHelpers()
        {
            UserWin_Library.Access();
        }

        /// <summary>
        /// The Win32 GetCapture function reports only windows of the calling thread. A zero handle
        /// means no window of that thread holds the mouse capture.
        /// </summary>
        public static bool HasCapture
        {
            get
            {
                CommonHelpers.HProgram.VerifyInMainThread();
                return GetCapture() != IntPtr.Zero;
            }
        }

        public static IntPtr GetCapture()
        {
            CommonHelpers.HProgram.VerifyInMainThread();
            return Win32.GetCapture();
        }

        /// <summary>
        /// Unlike the two members above, this does not check for the main thread. It returns the
        /// Win32 ReleaseCapture result.
        /// </summary>
        public static bool TryReleaseCapture()
        {
            return Win32.ReleaseCapture();
        }
    }
}


namespace UserWin
{
    public static class UXInput
    {
        static UXInput()
        {
            UserWin_Library.Access();
        }

        #region Key

        /// <summary>
        /// Modifiers must be exactly None. For example, Shift+Enter is not a sole Enter key.
        /// </summary>
        public static bool IsSoleKey(
            KeyEventArgs e,
            Key key)
        {
            return e.Key == key && e.KeyboardDevice.Modifiers == ModifierKeys.None;
        }

        public static bool IsSoleEnterKey(
            KeyEventArgs e)
        {
            return IsSoleKey(e, Key.Enter);
        }

        public static bool IsSoleEscapeKey(
            KeyEventArgs e)
        {
            return IsSoleKey(e, Key.Escape);
        }

        #endregion

        #region MouseButton

        /// <summary>
        /// True only when all five buttons are released, as seen after a button has been let go.
        /// </summary>
        public static bool IsNoneMouseButton(
            MouseButtonEventArgs e)
        {
            return
                    e.LeftButton == MouseButtonState.Released
                && e.RightButton == MouseButtonState.Released
                && e.MiddleButton == MouseButtonState.Released
                && e.XButton1 == MouseButtonState.Released
                && e.XButton2 == MouseButtonState.Released;
        }

        /// <summary>
        /// The left button must be pressed and the other four released. IsSoleRightMouseButton
        /// mirrors this for the right button.
        /// </summary>
        public static bool IsSoleLeftMouseButton(
            MouseButtonEventArgs e)
        {
            return e.LeftButton == MouseButtonState.Pressed
                && e.RightButton == MouseButtonState.Released
                && e.MiddleButton == MouseButtonState.Released
                && e.XButton1 == MouseButtonState.Released
                && e.XButton2 == MouseButtonState.Released;
        }

        public static bool IsSoleRightMouseButton(
            MouseButtonEventArgs e)
        {
            return e.LeftButton == MouseButtonState.Released
                && e.RightButton == MouseButtonState.Pressed
                && e.MiddleButton == MouseButtonState.Released
                && e.XButton1 == MouseButtonState.Released
                && e.XButton2 == MouseButtonState.Released;
        }

        /// <summary>
        /// ClickCount 1 means a single click and 2 a double click. A third quick click (ClickCount
        /// 3) matches neither the single nor the double check.
        /// </summary>
        public static bool IsSoleLeftMouseButtonSingleClick(
            MouseButtonEventArgs e)
        {
            return IsSoleLeftMouseButton(e)
                && e.ChangedButton == MouseButton.Left
                && e.ClickCount == 1;
        }

        public static bool IsSoleRightMouseButtonSingleClick(
            MouseButtonEventArgs e)
        {
            return IsSoleRightMouseButton(e)
                && e.ChangedButton == MouseButton.Right
                && e.ClickCount == 1;
        }

        public static bool IsSoleLeftMouseButtonDoubleClick(
            MouseButtonEventArgs e)
        {
            return IsSoleLeftMouseButton(e)
                && e.ChangedButton == MouseButton.Left
                && e.ClickCount == 2;
        }

        /// <summary>
        /// Requires all buttons to be released, so it fits button-up events where the button that
        /// changed already reads as Released.
        /// </summary>
        public static bool IsSoleLeftMouseButtonUp(
            MouseButtonEventArgs e)
        {
            return IsNoneMouseButton(e)
                && e.ChangedButton == MouseButton.Left
                && e.ClickCount == 1;
        }

        public static bool IsSoleRightMouseButtonUp(
            MouseButtonEventArgs e)
        {
            return IsNoneMouseButton(e)
                && e.ChangedButton == MouseButton.Right
                && e.ClickCount == 1;
        }

        #endregion

        #region Modifiers

        /// <summary>
        /// The names always come out in the order Ctrl, Alt, Shift, Windows. For example,
        /// Shift|Control gives ["Ctrl", "Shift"], and None gives an empty array.
        /// </summary>
        public static string[] ModifierKeysToDisplayStrings(
            ModifierKeys modifiers)
        {
            var names = new List<string>();

            if ((modifiers & ModifierKeys.Control) != 0)
                names.Add("Ctrl");
            if ((modifiers & ModifierKeys.Alt) != 0)
                names.Add("Alt");
            if ((modifiers & ModifierKeys.Shift) != 0)
                names.Add("Shift");
            if ((modifiers & ModifierKeys.Windows) != 0)
                names.Add("Windows");

            return names.ToArray();
        }

        /// <summary>
        /// Joins the names with '+'. Shift|Control gives "Ctrl+Shift", and None gives an empty
        /// string.
        /// </summary>
        public static string ModifierKeysToDisplayString(
            ModifierKeys modifiers)
        {
            var builder = new StringBuilder();

            foreach (var name in ModifierKeysToDisplayStrings(modifiers))
            {
                if (builder.Length != 0)
                    builder.Append('+');
                builder.Append(name);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Uses the Key enum name. For example, Key.S with Control gives "Ctrl+S", and Key.F5 with
        /// None gives "F5".
        /// </summary>
        public static string ModifierKeysToDisplayString(
            Key key,
            ModifierKeys modifiers)
        {
            return
                modifiers == ModifierKeys.None
                    ? key.ToString()
                    : $"{ModifierKeysToDisplayString(modifiers)}+{key}";
        }

        #endregion

        #region Other

        public static InputGestureCollection CreateInputs(Key key)
        {
            return CreateInputs(key, ModifierKeys.None);
        }

        /// <summary>
        /// The display string is built by ModifierKeysToDisplayString. WPF's KeyGesture throws for
        /// some combinations, such as a plain letter key with no modifiers.
        /// </summary>
        public static InputGestureCollection CreateInputs(
            Key key,
            ModifierKeys modifiers)
        {
            var inputs = new InputGestureCollection();
            inputs.Add(
                new KeyGesture(
                    key,
                    modifiers,
                    ModifierKeysToDisplayString(key, modifiers)));
            return inputs;
        }

        /// <summary>
        /// Looks only at a ButtonBase whose command is a RoutedUICommand. It returns the
        /// DisplayString of the first input gesture when that gesture is a KeyGesture; in every
        /// other case it returns null.
        /// </summary>
        public static string ExtractGestureDisplayString(
            FrameworkElement element)
        {
            var buttonBase = element as ButtonBase;
            var command = buttonBase?.Command;
            var uiCommand = command as RoutedUICommand;
            var inputs = uiCommand?.InputGestures;

            KeyGesture keyGesture = null;
            if (inputs != null && inputs.Count > 0)
                keyGesture = inputs[0] as KeyGesture;

            return keyGesture?.DisplayString;
        }

        #endregion

        #region Processing of UI objects

        /// <summary>
        /// An existing tooltip is kept. The command text becomes the tooltip only when the command
        /// is a RoutedUICommand with non-null Text.
        /// </summary>
        public static bool ProvideMenuItemWithToolTip(
            MenuItem menuItem)
        {
            if (menuItem.ToolTip != null)
                return false;

            if (menuItem.Command is RoutedUICommand command && command.Text != null)
            {
                menuItem.ToolTip = command.Text;
                return true;
            }

            return false;
        }

        public static void ProvideMenuItemsWithToolTips(
            MenuItem menuItem)
        {
            ProvideMenuItemsWithToolTips(menuItem, true);
        }

        public static void ProvideMenuItemsWithToolTips(
            MenuItem menuItem,
            bool processRoot)
        {
            ProvideMenuItemsWithToolTips(menuItem, processRoot, true);
        }

        /// <summary>
        /// The callback skips any node that is not a MenuItem.
        /// </summary>
        public static void ProvideMenuItemsWithToolTips(
            MenuItem menuItem,
            bool processRoot,
            bool recursive)
        {
            UXLogicalTreeHelper.ProcessNodes(
                menuItem,
                processRoot,
                recursive,
                element =>
                {
                    if (element is MenuItem ownMenuItem)
                        ProvideMenuItemWithToolTip(ownMenuItem);
                });
        }

        public static void ProvideMenuItemsWithToolTips(
            Menu menu)
        {
            ProvideMenuItemsWithToolTips(menu, true);
        }

        /// <summary>
        /// The Menu itself is never passed as a node to process, because processRoot is always
        /// false here.
        /// </summary>
        public static void ProvideMenuItemsWithToolTips(
            Menu menu,
            bool recursive)
        {
            UXLogicalTreeHelper.ProcessNodes(
                menu,
                false,
                recursive,
                element =>
                {
                    if (element is MenuItem ownMenuItem)
                        ProvideMenuItemWithToolTip(ownMenuItem);
                });
        }

        /// <remarks>
        /// We use <b>Span</b> for avoiding wrapping break.
        /// </remarks>
        public static bool ProvideToolTipWithGesture(
            FrameworkElement element)
        {
            // Only string tooltips are handled. After conversion the tooltip is a TextBlock, so
            // calling this again on the same element returns false and changes nothing.
            if (!(element.ToolTip is string text))
                return false;

            var gesture = ExtractGestureDisplayString(element);
            if (gesture == null)
                return false;

            // For example, the text "Save" with the gesture "Ctrl+S" becomes Save (Ctrl+S), with
            // the gesture in bold.
            var span =
                new Span(
                    new Run(text));
            span.Inlines.Add(" (");
            span.Inlines.Add(new Bold(new Run(gesture)));
            span.Inlines.Add(")");

            element.ToolTip = new TextBlock(span);
            return true;
        }

        public static void ProvideToolTipsWithGestures(
            FrameworkElement root)
        {
            ProvideToolTipsWithGestures(root, true);
        }

        public static void ProvideToolTipsWithGestures(
            FrameworkElement root,
            bool processRoot)
        {
            // This ProcessNodes overload takes no recursive flag. Each node it passes gets a
            // gesture only if it has a string tooltip and a matching command.
            UXLogicalTreeHelper.ProcessNodes(
                root,
                processRoot,
                element =>
                {
                    ProvideToolTipWithGesture(element);
                });
        }

        #endregion
    }
}
