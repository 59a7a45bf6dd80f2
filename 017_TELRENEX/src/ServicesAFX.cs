/*
 * Gives static access to the dependency-injection container. SpecifyProvider stores the provider,
 * and the properties resolve the JS runtime, its in-process form and the navigation manager on
 * first use, caching each one in a static field. SpecifyProvider must run before any getter,
 * because Provider throws through NN while no provider is set.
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
using Microsoft.Extensions.DependencyInjection;
using CommonHelpers.WASM;

namespace TELRENEX
{
    public static partial class ServicesAFX
    {
        [HStrictResult]
        public static IServiceProvider Provider
        {
            get { return m_Provider.NN(); }
        }

        public static R GetService<R>()
        {
            return ServicesAFX.Provider.GetService<R>();
        }

        public static IJSRuntime JSRuntime
        {
            // Resolved once and then cached; a later SpecifyProvider call does not replace a
            // runtime that is already cached.
            get { return ServicesAFX.m_IJSRuntime ?? (m_IJSRuntime = (ServicesAFX.Provider.GetService<IJSRuntime>()).NN()); }
        }

        public static IJSInProcessRuntime JSInProcessRuntime
        {
            get
            {
                if(ServicesAFX.m_IJSInProcessRuntime == null)
                {
                    // The direct cast throws InvalidCastException if the registered runtime is not
                    // in-process, before NN is reached.
                    m_IJSInProcessRuntime = ((IJSInProcessRuntime)(ServicesAFX.Provider.GetService<IJSRuntime>())).NN();
                }

                return ServicesAFX.m_IJSInProcessRuntime;
            }
        }

        public static NavigationManager NavigationManager
        {
            get { return ServicesAFX.m_NavigationManager ?? (m_NavigationManager = (ServicesAFX.Provider.GetService<NavigationManager>()).NN()); }
        }

        public static void SpecifyProvider(IServiceProvider provider)
        {
            ServicesAFX.m_Provider = provider;
        }
    }
}
