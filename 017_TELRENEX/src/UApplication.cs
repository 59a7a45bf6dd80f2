/*
 * Holds application-wide page state: a callback that yields the current page component, one-way
 * flags for page loading and shutdown, and the last navigation URI seen, which is used to detect
 * page changes. The Set methods only ever set their flags to true. Many other classes read
 * IsInShutdown and do nothing while it is set.
 */
using System;
using global::System.Net;
using global::System.Net.Http;
using global::Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using global::System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using CommonHelpers.WASM;

namespace TELRENEX
{
    public static partial class UApplication
    {
        public static UComponentBase GetCurrentPage()
        {
            // Returns null when no callback has been specified.
            return m_CurrentPageCurrentPageCallback?.Invoke();
        }

        public static void SpecifyGetCurrentPageCallback(Func<UComponentBase> callback)
        {
                m_CurrentPageCurrentPageCallback = callback;
        }

        public static bool WasAnyPageLoaded
        {
            get { return m_WasAnyPageLoaded; }
        }

        public static bool WasHomePageLoaded
        {
            get { return m_WasHomePageLoaded; }
        }

        public static bool IsInShutdown
        {
            get { return m_IsInShutdown; }
        }

        public static void SetAnyPageLoaded()
        {
            m_WasAnyPageLoaded = true;
        }

        public static void SetHomePageLoaded()
        {
            m_WasHomePageLoaded = true;
        }

        public static void SetInShutdown()
        {
            m_IsInShutdown = true;
        }

        public static bool PageStateHasChanged()
        {
            if(UApplication.IsInShutdown)
            { return false; }

            string currentPage = ServicesAFX.NavigationManager.Uri;

            // A null URI is treated as an empty string, so it compares like any other value.
            if (currentPage == null)
            {
                currentPage = string.Empty;
            }

            // Each call stores the URI it saw, so for /a, /a, /b in a row the second call returns
            // false and the third returns true.
            if (currentPage != m_CurrentPageURI)
            {
                m_CurrentPageURI = currentPage;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
