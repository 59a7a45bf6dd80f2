/*
 * Keeps app-wide page state: flags that are set once and never cleared, and a callback that
 * supplies the current page for redraw requests.
 */
using System;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;

namespace TELRENEX {
    public static class UApplication {
        static Func<UComponentBase> _GetCurrentPageCallback_ = null;
        public static bool WasAnyPageLoaded { get; private set; }
        public static bool WasHomePageLoaded { get; private set; }
        public static bool IsInShutdown { get; private set; }



        /// <summary>
        /// Returns null until SpecifyGetCurrentPageCallback has been called, or when the callback
        /// itself returns null.
        /// </summary>
        public static UComponentBase GetCurrentPage() => _GetCurrentPageCallback_?.Invoke();

        
        public static void SpecifyGetCurrentPageCallback(Func<UComponentBase> callback) => _GetCurrentPageCallback_ = callback;
        public static void SetAnyPageLoaded() => WasAnyPageLoaded = true;
        public static void SetHomePageLoaded() => WasHomePageLoaded = true;
        public static void SetInShutdown() => IsInShutdown = true;
        
        
        /// <summary>
        /// Returns false without any action when there is no current page; otherwise asks that page
        /// to re-render and returns true.
        /// </summary>
        public static bool PageStateHasChanged() {
                var curPage = GetCurrentPage();
                if (curPage == null) return false;

                curPage.InvokeStateHasChanged();
                return true;
        }
    }
}
