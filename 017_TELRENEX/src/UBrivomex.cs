/*
 * Drives the main page frame from .NET. The page name, dropdown icon and dropdown menu are cached
 * in static fields and sent to the mainpageInterop script. A stack of modal popup records tracks
 * open dialogs and notifies subscribers on each push and pop. A failure reported through
 * SetOperationFailure switches the frame to its problem display, and while that problem indication
 * is set the setters only update their caches. ResetOperationFailure, called from LocationChanged
 * when the page URI changes, clears the indication and replays the cached values, so the cache
 * must always hold what callers last asked for. Most entry points do nothing once UApplication is
 * in shutdown.
 */
using CommonHelpers.WASM;

using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Forms;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::Microsoft.AspNetCore.Components.Routing;
using global::Microsoft.AspNetCore.Components.Web;
using global::Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace TELRENEX
{
    public static partial class UBrivomex
    {
        public static bool IsInitialized
        {
           get { return m_IsInitialized; }
        }

        public static ComponentBase CurrentPopup
        {
            get { return m_CurrentPopup; }
        }

        public static int ModalPopupLevel
        {
            // The level is the depth of the popup stack, which is 0 when no dialog is open.
            get { return UBrivomex.m_ModalPopupRecords.Count; }
        }


        public static event Action OnPushModalPopup
        {
            // Each Action is wrapped as a Func<Task> bound to that Action. Removal builds an equal
            // wrapper, because delegates for the same method and target compare equal.
            add
            {
                UBrivomex.OnPushModalPopupA.Add(value.InvokeAsTask);
            }
            remove
            {
                UBrivomex.OnPushModalPopupA.Remove(value.InvokeAsTask);
            }
        }

        public static event Action OnPopModalPopup
        {
            add
            {
                UBrivomex.OnPopModalPopupA.Add(value.InvokeAsTask);
            }
            remove
            {
                UBrivomex.OnPopModalPopupA.Remove(value.InvokeAsTask);
            }
        }


        /// <summary>
        /// Subscriber lists that PushModalPopup and PopModalPopup run in order, awaiting each one;
        /// the Action events above add to these lists too.
        /// </summary>
        public static readonly HListSet<Func<Task>> OnPushModalPopupA = new HListSet<Func<Task>>();
        public static readonly HListSet<Func<Task>> OnPopModalPopupA = new HListSet<Func<Task>>();

        /// <summary>
        /// Runs the action synchronously and reports completion at once, so Action subscribers fit
        /// into the awaited Func&lt;Task&gt; lists.
        /// </summary>
        private static Task InvokeAsTask(this Action action)
        {
            action();
            return Task.CompletedTask;
        }

        public static bool Initialize()
        {
            return UBrivomex.Initialize(null);
        }

        /// <summary>
        /// Returns false if already initialized or if the menu HTML is given but blank (null, from
        /// the parameterless form, means no menu); the first call that succeeds is final.
        /// </summary>
        public static bool Initialize(string dropDownMenuItemsHTML)
        {
            // Wrapped in ReturnVal so that UBreakdown records any exception; the resulting null
            // then makes V throw.
            return UBreakdown.ReturnVal(() =>
            {
                if (UBrivomex.m_IsInitialized)
                { return false; }

                if (dropDownMenuItemsHTML != null && string.IsNullOrWhiteSpace(dropDownMenuItemsHTML))
                { return false; }

                UBrivomex.m_CachedMenuItemsHTML = dropDownMenuItemsHTML;

                UBrivomex.m_IsInitialized = true;

                return true;
            }).V();
        }

        public static int GetPageContentWidthDiff()
        {
            return UBreakdown.ReturnVal(() =>
            {
                // A synchronous in-process call; on failure the error is recorded and V throws
                // instead of returning a number.
                return ServicesAFX.JSInProcessRuntime.InvokeJSINT("mainpageInterop.GetPageContentWidthDiff");
            }).V();
        }

        public static void SetDropDownMenuHtml(string itemsHTML)
        {
            // The cache is updated even while a problem is shown, so ResetOperationFailure can
            // replay the value later.
            UBrivomex.m_CachedMenuItemsHTML = itemsHTML;

            if(UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid("mainpageInterop.SetDropDownMenuHtml", itemsHTML);
        }

        public static void SetPageName(string verticalName)
        {
            // The name is converted from its backslash-escaped form to HTML before it is cached
            // and sent.
            UBrivomex.SetPageNameHTML(UText.ConvertEscBackslashStrToHtml(verticalName));
        }

        public static void SetPageNameHTML(string verticalNameHTML)
        {
            UBrivomex.m_CachedPageNameHTML = verticalNameHTML;

            if(UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid("mainpageInterop.SetPageNameHTML", verticalNameHTML);
        }

        /// <summary>
        /// The dropdown icon has four exclusive cached forms: class with path, class only, path
        /// only, and raw HTML. Each setter clears the fields of the other forms. Here a null path
        /// is cached as an empty string, and the replay then sends that empty string instead of
        /// null.
        /// </summary>
        public static void SetDropdownIcon(string iconClassName, string iconPath)
        {
            UBrivomex.m_CachedDropdownIconClassName = iconClassName;
            UBrivomex.m_CachedDropdownIconPath = iconPath ?? string.Empty;
            // Clearing the HTML makes ResetOperationFailure replay the class and path form
            // instead.
            UBrivomex.m_CachedDropdownIconHTML = null;

            if(UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid("mainpageInterop.SetDropdownIcon", iconClassName, iconPath);
        }

        public static void SetDropdownIconClass(string iconClassName)
        {
            UBrivomex.m_CachedDropdownIconClassName = iconClassName;
            UBrivomex.m_CachedDropdownIconPath = null;
            UBrivomex.m_CachedDropdownIconHTML = null;

            if (UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid("mainpageInterop.SetDropdownIconClass", iconClassName);
        }

        public static void SetDropdownIconPath(string iconPath)
        {
            UBrivomex.m_CachedDropdownIconClassName = null;
            UBrivomex.m_CachedDropdownIconPath = iconPath ?? string.Empty;
            UBrivomex.m_CachedDropdownIconHTML = null;

            if (UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid("mainpageInterop.SetDropdownIconPath", iconPath);
        }

        public static void SetDropdownIconHtml(string dwopDownIconHTML)
        {
            UBrivomex.m_CachedDropdownIconClassName = null;
            UBrivomex.m_CachedDropdownIconPath = null;
            // A null HTML is cached as an empty string, so the replay still chooses the HTML form.
            UBrivomex.m_CachedDropdownIconHTML = dwopDownIconHTML ?? string.Empty;

            if(UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid("mainpageInterop.SetDropdownIconHtml", dwopDownIconHTML);
        }

        public static void SetPageNameDropdownIcon(string verticalName, string iconClassName, string iconPath)
        {
            // The page name and icon are cached together, and the script receives them in one
            // call.
            UBrivomex.m_CachedPageNameHTML = UText.ConvertEscBackslashStrToHtml(verticalName);
            UBrivomex.m_CachedDropdownIconClassName = iconClassName;
            UBrivomex.m_CachedDropdownIconPath = iconPath ?? string.Empty;
            UBrivomex.m_CachedDropdownIconHTML = null;

            if(UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid(
                            "mainpageInterop.SetPageNameDropdownIcon",
                                    UText.ConvertEscBackslashStrToHtml(verticalName),
                                    iconClassName,
                                    iconPath
                            );
        }

        public static void SetPageNameIconClass(string verticalName, string iconClassName)
        {
            UBrivomex.m_CachedPageNameHTML = UText.ConvertEscBackslashStrToHtml(verticalName);
            UBrivomex.m_CachedDropdownIconClassName = iconClassName;
            UBrivomex.m_CachedDropdownIconPath = null;
            UBrivomex.m_CachedDropdownIconHTML = null;

            if (UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid(
                            "mainpageInterop.SetPageNameIconClass",
                                    UText.ConvertEscBackslashStrToHtml(verticalName),
                                    iconClassName
                            );
        }

        public static void SetPageNameIconPath(string verticalName, string iconPath)
        {
            UBrivomex.m_CachedPageNameHTML = UText.ConvertEscBackslashStrToHtml(verticalName);
            UBrivomex.m_CachedDropdownIconClassName = null;
            UBrivomex.m_CachedDropdownIconPath = iconPath ?? string.Empty;
            UBrivomex.m_CachedDropdownIconHTML = null;

            if (UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid(
                            "mainpageInterop.SetPageNameIconPath",
                                    UText.ConvertEscBackslashStrToHtml(verticalName),
                                    iconPath
                            );
        }

        public static void ResetPageNameDropdownIcon()
        {
            UBrivomex.m_CachedPageNameHTML = null;
            UBrivomex.m_CachedDropdownIconClassName = null;
            UBrivomex.m_CachedDropdownIconPath = null;
            UBrivomex.m_CachedDropdownIconHTML = null;

            if (UBrivomex.HasProblemIndication)
            { return; }

            UBrowserJS.InvokeVoid("mainpageInterop.ResetPageNameDropdownIcon");
        }

        /// <summary>
        /// Clears a shown problem only when the navigation URI has changed, so repeated
        /// notifications for the same page keep the problem display.
        /// </summary>
        public static void LocationChanged()
        {
            if(UApplication.IsInShutdown)
            { return; }

            // The lambda contains no await, so it runs to completion inside Do and Do records any
            // exception.
            UBreakdown.Do(async () =>
            {
                if(UApplication.PageStateHasChanged())
                {
                    UBrivomex.ResetOperationFailure();
                }

            });
        }

        public static bool InitiateReloadPage()
        {
            if(UApplication.IsInShutdown)
            { return false; }

            return ServicesAFX.JSRuntime.InvokeBool("location.reload");
        }

        public static bool DeferredInitiateReloadPage()
        {
            return UBrivomex.DeferredInitiateReloadPage(10);
        }

        public static bool DeferredInitiateReloadPage(int milliseconds)
        {
            if(UApplication.IsInShutdown)
            { return false; }

            // The reload is requested by method name with a delay, 10 ms in the parameterless
            // form; true only means the request was sent, not that the reload happened.
            UBackwardDeferredAFX.Invoke(milliseconds, "TELRENEX.UBrivomex.InitiateReloadPage");

            return true;
        }

        public static void ClearSelectionUnscrollEtc()
        {
            if(UApplication.IsInShutdown)
            { return; }

            //NOTE: ClearSelection internally checks HasProblemIndication.
            UBrowserJS.InvokeVoid("mainpageInterop.ClearSelection");
            UBrowserJS.InvokeVoid("mainpageInterop.MainPageTurnOffScrollbar");
            UBrowserJS.InvokeVoid("mainpageInterop.RestoreScrollingPosition");
            UBrowserJS.InvokeVoid("mainpageInterop.ResetFloatingParts");
        }

        /// <summary>
        /// Requests ClearSelectionUnscrollEtc by name with no delay, instead of running it now.
        /// </summary>
        public static void ClearSelectionDeferredUnscrollEtc()
        {
            if(UApplication.IsInShutdown)
            { return; }

            //NOTE: ClearSelection internally checks HasProblemIndication.
            UBackwardDeferredAFX.Invoke("TELRENEX.UBrivomex.ClearSelectionUnscrollEtc");
        }

        public static void SpecifyPageContent(ElementReference selectionContentRef)
        {
            if(UApplication.IsInShutdown)
            { return; }

            UBreakdown.Do(async () =>
            {
                if (UBrivomex.HasProblemIndication)
                { return; }

                // A reference equal to the cached one is not sent again, so repeated renders of
                // the same content make no script call.
                if(UBrivomex.m_ElementReferanceCache.HasValue && (selectionContentRef.Equals(UBrivomex.m_ElementReferanceCache.Value)))
                { return; }

                UBrivomex.m_ElementReferanceCache = selectionContentRef;

                if(UBrivomex.m_BrivomexModuleRef == null)
                {
                    // The script module is imported once on first use, and the reference is kept
                    // for later calls.
                    UBrivomex.m_BrivomexModuleRef = ServicesAFX.JSInProcessRuntime.InvokeJSWOWR("import", "./js/mainpageInterop.js");
                }

                UBrivomex.m_BrivomexModuleRef.InvokeVoid(
                    "SpecifyPageContent",
                            selectionContentRef
                        );
            });
        }

        public static void PushModalPopup(ComponentBase dialogComponent, ElementReference dialogContentRef)
        {
            if(UApplication.IsInShutdown)
            { return; }

            UBreakdown.Do(async () =>
            {
                // The new record goes on top of the stack and becomes the current popup; the
                // script is then told that a dialog is open.
                UBrivomex.m_ModalPopupRecords.Add(new ModalPopupRecord(dialogComponent, dialogContentRef));
                UBrivomex.m_CurrentPopup = dialogComponent;

                UBrowserJS.InvokeVoid("mainpageInterop.SetPopupDialogStatus", true);

                // Subscribers run in a nested Do, in list order, and each is awaited before the
                // next. The loop reads Count on each pass, so a subscriber added during the loop
                // also runs.
                if (UBrivomex.OnPushModalPopupA.Count > 0)
                {
                    UBreakdown.Do(async () =>
                    {
                        for (int i = 0; i < UBrivomex.OnPushModalPopupA.Count; ++i)
                        {
                            await UBrivomex.OnPushModalPopupA[i]();
                        }
                    });
                }
            });
        }

        public static void PopModalPopup(ComponentBase dialogComponent)
        {
            if(UApplication.IsInShutdown)
            { return; }

            UBreakdown.Do(async () =>
            {
                // Only the topmost dialog may be popped. A different component, or an empty stack
                // with a non-null component, throws, and Do records that exception.
                if (UBrivomex.m_ModalPopupRecords.LastOrDefault()?.DialogComponent != dialogComponent)
                {
                    throw new Exception();
                }

                UBrivomex.m_ModalPopupRecords.RemoveAt(UBrivomex.m_ModalPopupRecords.Count - 1);

                // The current popup falls back to the next record down, or to null when the stack
                // is empty.
                if(UBrivomex.m_ModalPopupRecords.Count > 0)
                {
                    UBrivomex.m_CurrentPopup = UBrivomex.m_ModalPopupRecords.Last().DialogComponent;
                }
                else
                {
                    UBrivomex.m_CurrentPopup = null;
                }

                // The script receives false on every pop, even when dialogs remain on the stack.
                UBrowserJS.InvokeVoid("mainpageInterop.SetPopupDialogStatus", false);

                if (UBrivomex.OnPopModalPopupA.Count > 0)
                {
                    UBreakdown.Do(async () =>
                    {
                        for (int i = 0; i < UBrivomex.OnPopModalPopupA.Count; ++i)
                        {
                            await UBrivomex.OnPopModalPopupA[i]();
                        }
                    });
                }
            });
        }

        public static void VerifyNotHasModalPopup()
        {
            if (UApplication.IsInShutdown)
            { return; }

            // Throws while any modal dialog is open; UBusyState.Activate calls this check before
            // it changes anything.
            if (UBrivomex.m_ModalPopupRecords.Count > 0)
            { throw new Exception(); }
        }

        public static string SetOperationFailure()
        {
            UBrivomex.m_HasProblemIndication = true;

            return UBrivomex.SetOperationFailure("Operation failed. Please try again, after reloading the page.");
        }

        public static string SetOperationFailure(string errorMessage)
        {
            UBrivomex.m_HasProblemIndication = true;

            // When an error or abandonment indication is already shown, only the flag changes and
            // the frame is left as it is.
            if (UBrivomex.m_HasErrorIndication || UBrivomex.m_HasAbandomentIndication)
            {
                return errorMessage;
            }

            UBrivomex.SetInnerHtml("ProblemText", errorMessage);
            // The warning icon is sent directly to the script, not through SetDropdownIcon, so the
            // cached icon is kept for the later replay.
            UBrowserJS.InvokeVoid("mainpageInterop.SetDropdownIcon", "fas fa-exclamation-triangle AFXRed", null);
            UBrivomex.SetVisible("Mainpage_Problem", true);
            UBrivomex.Enable("MainPageDropDownButton", false);
            UBrivomex.Collapse("MainPageDropDownMenu");
            UBrivomex.SetVisible("Popup_ExclamationMI", false);
            UBrivomex.SetVisible("Popup_ErrorMI", false);
            UBrivomex.SetVisible("Popup_AbandomentMI", false);

            // The message is returned so callers can pass it on.
            return errorMessage;
        }

        [HReturnsNull]
        public static string ResetOperationFailure()
        {
            // An error or abandonment indication blocks the reset, and the problem state stays as
            // it is.
            if (UBrivomex.m_HasErrorIndication || UBrivomex.m_HasAbandomentIndication)
            {
                return null;
            }

            if (UBrivomex.m_HasProblemIndication)
            {
                // The flag is cleared first because each Set call below returns early while it is
                // set; without this step the cached values would not reach the script.
                UBrivomex.m_HasProblemIndication = false;

                UBrivomex.SetVisible("Mainpage_Problem", false);
                UBrivomex.Enable("MainPageDropDownButton", true);

                // A non-empty cached menu gets the collapse class; with no menu, Collapse is used,
                // as in the failure display.
                if (UBrivomex.m_CachedMenuItemsHTML != null && UBrivomex.m_CachedMenuItemsHTML.Length > 0)
                {
                    UBrivomex.UseClass("MainPageDropDownMenu", "collapse");
                }
                else
                {
                    UBrivomex.Collapse("MainPageDropDownMenu");
                }

                UBrivomex.SetInnerHtml("ProblemText", null);
                UBrivomex.SetDropDownMenuHtml(UBrivomex.m_CachedMenuItemsHTML);
                UBrivomex.SetPageNameHTML(UBrivomex.m_CachedPageNameHTML);
                // A cached HTML icon takes priority over the class and path form; for example,
                // after SetDropdownIconHtml(null) the empty string cached there is replayed.
                if (UBrivomex.m_CachedDropdownIconHTML != null)
                {
                    UBrivomex.SetDropdownIconHtml(UBrivomex.m_CachedDropdownIconHTML);
                }
                else
                {
                    UBrivomex.SetDropdownIcon(UBrivomex.m_CachedDropdownIconClassName, UBrivomex.m_CachedDropdownIconPath);
                }

                // Only the exclamation menu item is shown again; the error and abandonment items
                // stay hidden.
                UBrivomex.SetVisible("Popup_ExclamationMI", true);
                UBrivomex.SetVisible("Popup_ErrorMI", false);
                UBrivomex.SetVisible("Popup_AbandomentMI", false);
            }

            // The result is null whichever branch ran.
            return null;
        }

        public static bool HasProblemIndication
        {
            get { return UBrivomex.m_HasProblemIndication; }
        }

        public static bool HasErrorIndication
        {
            get { return UBrivomex.m_HasErrorIndication; }
        }

        public static bool HasAbandomentIndication
        {
            get { return UBrivomex.m_HasAbandomentIndication; }
        }

        private partial class ModalPopupRecord
        {
            /// <summary>
            /// Set once per push; PopModalPopup compares this component with its argument to check
            /// the stack order.
            /// </summary>
            public readonly ComponentBase DialogComponent;
            public readonly ElementReference DialogContentRef;
        }
    }
}
