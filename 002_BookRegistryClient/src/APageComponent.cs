/*
 * Base for routed pages that coordinates page switching through the static CurrentPage and
 * PageCount, which all pages share. OnInitialized makes the new page current, blocks input and
 * requests escape. On first render, OnAfterRenderAsync waits until any exclusive operation ends
 * and the previous page is gone, then clears the reset and escape flags and runs the load hooks.
 * If the page is still in vigour after that, CompletePageLoadingUnlock lifts the block unless
 * UnlockOnLoad is false, and OnDispose lowers the count. Page_ methods call functions through UJS
 * named after the concrete page type.
 */
using TELRENEX;
using TELRENEX.ComponentModel.DataAnnotations;
using TELRENEX.Fore;
using TELRENEX.Json;
using BookRegistry.Client.Layout;
using BookRegistry.Client.Pages;
using BookRegistry.Client.Shared;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
	public abstract class APageComponent : AComponent
	{
        #region Initialization

        /// <summary>
        /// Shared by all pages: it holds the page whose OnInitialized ran last and is cleared to
        /// null by ResetCurrentPage.
        /// </summary>
        public static APageComponent CurrentPage { get; private set; }
        /// <summary>
        /// Raised in OnInitialized and lowered in OnDispose, so during a switch it reads 2 while
        /// the outgoing page is still alive.
        /// </summary>
        public static int PageCount { get; private set; }

        protected override bool GetIsCurrentPage() => (this == CurrentPage);

        public bool IsInitialized { get; private set; }
        public bool IsCurrentPage => GetIsCurrentPage();

        /// <summary>
        /// Indicates whether the page is still in vigour rather than it has moved to the background
        /// (because of open actual fore operation for example). It suits for long-acting handlers
        /// to react only to foreground events.
        /// <para>Note 1: this property states more than an auxiliary property <see cref="UWindowEventsBus.IsActive"/>
        /// , which reflects whether the object is active in the meaning of <see cref="UWindowEventsBus.OnActivated"/>
        /// and <see cref="UWindowEventsBus.OnDeactivated"/>).</para>
        /// <para>Note 2: The <see cref="WasDisposed"/> property was added to the condition on 2021-02-18.</para>
        /// </summary>
        public virtual bool IsInVigour => IsCurrentPage && !WasDisposed && !UComponentBase.IsEscapeRequested;

        /// <summary>
        /// Runs before rendering: the new page takes CurrentPage and sets the exclusive lock, the
        /// input block, the reset state and the escape request, which keeps IsInVigour false until
        /// OnAfterRenderAsync clears the escape.
        /// </summary>
        protected override void OnInitialized() => go_nt(()=> {
            PageCount++;
            DebugConsole.Print($"(++) Page count = {PageCount} (\"{GetType()}\")");

            CurrentPage = this;
            ExclusiveLock.SetExplicit();
            ExclusiveLock.NeutralizeInstances();
            UInputBlocking.Block(true);
            UInputBlocking.NeutralizeInstances();
            ForeOperation.SetIsInReset(true);
            UComponentBase.SetEscapeRequested();

            // IsInitialized becomes true only after the base initialization returns.
            base.OnInitialized(); IsInitialized = true;
            MainLayout.Update(); // After updating the page name.
        }, "OnInitialized");

        /// <summary>
        /// Reasonable to use for "hands-on" switching off the instance in OnDisposeCore() in derived classes.
        /// </summary>
        public bool IsLocked { get; private set; } = true;

        /// <summary>
        /// Default is true.
        /// </summary>
        [DefaultValue(true)]
        protected bool UnlockOnLoad { get; set; } = true;


        public APageComponent() : base(true) { }

        protected bool DeferredFocusBackground { get; set; }


        //------------ Unlock ------------
        protected bool CompletePageLoadingUnlock()
        {
            // A page that is not current, was disposed or has escape requested stays locked and
            // reports false.
            if (!this.IsInVigour) return false;
            UInputBlocking.Unblock(true);
            IsLocked = false;
            ExclusiveLock.ResetExplicit();
            return true;
        }

        // This method must be overridden to call ExecReset() in derivatives. Do NOT call it here.
        protected virtual void On_AutoFocus() { }

        /// <summary>
        /// Synchronous counterpart of the async load path: later renders, and renders of a page
        /// that is no longer current, go straight to the original handler.
        /// </summary>
        protected override void OnAfterRender(bool firstRender) => go_nt(() => {
            try
            {
                if (!firstRender || !IsCurrentPage)
                {
                    OnAfterRender_Original(firstRender);
                    return;
                }

                // IsInVigour needs the escape request cleared, so it is cleared for the load hooks
                // and set again in finally whatever they do.
                UComponentBase.ResetEscapeRequested();
                try
                {
                    On_Load();
                    OnAfterRender_Original(true);
                    if (IsInVigour) On_AfterLoad();
                }
                finally
                {
                    UComponentBase.SetEscapeRequested();
                }
            }
            catch(UEscapeException e) { throw ProhibitedEscapeException(e, nameof(OnAfterRender)); }
        }, nameof(OnAfterRender));

        /// <summary>
        /// True once this page has lost current status or is the only page left.
        /// </summary>
        private bool WaitPages() => !IsCurrentPage || PageCount == 1;

        protected override Task OnAfterRenderAsync(bool firstRender) => go_nt(async () => {
            try
            {
                if (!firstRender || !IsCurrentPage)
                {
                    await OnAfterRenderAsync_Original(firstRender);
                    return;
                }

                // Repeats until this page is the only one, e.g. after a switch from page A to page
                // B, B sees PageCount 2 and waits until A's OnDispose brings it to 1.
                for(;;)
                {
                    UComponentBase.SetEscapeRequested();

                    bool waiting = false;
                    if(Exclusive.HasOperation)
                    {
                        waiting = true;
                        DebugConsole.PrintOperation("Waiting for exclusive operation");
                        await Exclusive.WaitOperation_A();
                    }
                    if (!WaitPages())
                    {
                        waiting = true;
                        DebugConsole.PrintOperation(ForeOperation.IsOpen ? "Waiting for other pages and foreground operation" : "Waiting for other pages");
                        await UCircuit.WaitFor_A(()=>WaitPages());
                    }

                    // Waiting must not end with a foreground operation still open; that case goes
                    // to UFatalBreakdown and loading is abandoned.
                    if (ForeOperation.IsOpen) 
                    {
                        UFatalBreakdown.ProcessError("Fore operation is unexpectedly open (\"APageComponent\" wait pages routine).");
                        return;
                    }

                    if (waiting) DebugConsole.Print("Waiting has completed.");
                    // A newer page took over while this one waited, so only the original handler
                    // runs.
                    if (!IsCurrentPage)
                    {
                        await OnAfterRenderAsync_Original(firstRender);
                        return;
                    }
                    if (PageCount <= 1) break;
                }

                // From here the page loads: reset ends, the location change is reported and escape
                // is cleared so the load hooks run in vigour.
                ForeOperation.SetIsInReset(false);

                UBrivomex.LocationChanged();


                UComponentBase.ResetEscapeRequested();

                await On_Load_A();
                await OnAfterRenderAsync_Original(true);
                // Each check stops the remaining steps, leaving the page locked, if the page fell
                // out of vigour during the awaited step.
                if (!IsInVigour) return;
                await On_AfterLoad_A();
                if (!IsInVigour) return;
                if (UnlockOnLoad) CompletePageLoadingUnlock();

                // An escape request while this is still the sole current page means a load hook
                // asked to escape, which is treated as an error.
                if (IsCurrentPage && !WasDisposed && UComponentBase.IsEscapeRequested && PageCount == 1)
                    throw new ApplicationException("Prohibited escape reques during page-loading (the only page in vigour) was encountered in " +
                        $"\"{GetType()}.OnAfterRenderAsync\".");

                // Final steps: optional background deferred focus, the derived page's auto-focus,
                // then the application-wide loaded flags, the home-page one only for HomePage.
                if (DeferredFocusBackground) UPage.DeferredFocusBackground();

                On_AutoFocus();

                UApplication.SetAnyPageLoaded();
                if (this is HomePage) UApplication.SetHomePageLoaded();

            }
            catch (UEscapeException e) { throw ProhibitedEscapeException(e, nameof(OnAfterRenderAsync)); }
        }, nameof(OnAfterRenderAsync));


        /// <summary>
        /// Wraps an escape thrown during loading, so it surfaces as an ApplicationException naming
        /// the page type and method.
        /// </summary>
        private ApplicationException ProhibitedEscapeException(UEscapeException e, string methodName) => new ApplicationException("Prohibited escape exception during " +
            $"page-loading was caught by \"{GetType()}.{methodName}\".", e);
        #endregion

        #region Services

        #region MessageBox-related

        protected virtual BookRegistry.Client.Shared.MessageBox MessageBoxInstance => throw new NotImplementedException("\"MessageBoxInstance\"-property (getter) " +
            "needs to be overridden (\"APageComponent\").");

        #endregion

        #region Dispose

        /// <summary>
        /// Each disposed page lowers PageCount, which is what lets a waiting newer page in
        /// OnAfterRenderAsync go on.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            UPage.ResetCurrentPage();
            PageCount--;
            DebugConsole.Print($"(--) Page count = {PageCount} (\"{GetType()}\")");
            UBrivomex.ResetPageNameDropdownIcon();
        }
        internal static void ResetCurrentPage() => CurrentPage = null;

        /// <summary>
        /// Registers a callback, so UApplication reads CurrentPage at the time of asking.
        /// </summary>
        static APageComponent() => UApplication.SpecifyGetCurrentPageCallback(()=>CurrentPage);

        #endregion

        #region Page-JS interface

        public bool Page_WasPrepared { get; private set; }
        /// <summary>
        /// Calls "&lt;TypeName&gt;_Prepare", e.g. "HomePage_Prepare"; the flag is set only after
        /// the call returns, so a throwing call leaves it false.
        /// </summary>
        public void Page_Prepare()
        {
            Page_Invoke("Prepare");
            Page_WasPrepared = true;
        }
        public void Page_Prepare(params object[] args)
        {
            Page_Invoke("Prepare", args);
            Page_WasPrepared = true;
        }

        /// <summary>
        /// All four forms prefix the identifier with the concrete type's short name, without
        /// namespace.
        /// </summary>
        public void Page_Invoke(string identifier, params object[] args) => UJS.Invoke(PageMethodIdentifierJS(identifier), args);
        public TResult Page_Invoke<TResult>(string identifier, params object[] args) => UJS.Invoke<TResult>(PageMethodIdentifierJS(identifier), args);
        public ValueTask Page_Invoke_A(string identifier, params object[] args) => UJS.Invoke_A(PageMethodIdentifierJS(identifier), args);
        public ValueTask<TResult> Page_Invoke_A<TResult>(string identifier, params object[] args) => UJS.Invoke_A<TResult>(PageMethodIdentifierJS(identifier), args);


        /// <summary>
        /// control must not be null, because its MainElement is read directly.
        /// </summary>
        public bool SaveFocus(AComponent control, bool withSelectRestoring = false) => UPage.SaveFocus(control.MainElement, withSelectRestoring);

        private string PageMethodIdentifierJS(string identifier) => $"{GetType().Name}_{identifier}";

        #endregion

        #endregion
    }
}
