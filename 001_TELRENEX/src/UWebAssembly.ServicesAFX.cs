/*
 * Holds the service provider given to SpecifyProvider and resolves services from it. The JS
 * runtime, the in-process JS runtime and the navigation manager are cached in static fields on
 * their first read, so later reads skip the provider.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using CommonHelpers.WASM;

namespace TELRENEX {
    /// <summary>
    /// Static holder for the TELRENEX service provider; SpecifyProvider must run before any member
    /// below is read, or they throw.
    /// </summary>
    public static class ServicesAFX {
        static IServiceProvider _Provider_ = null;
        static IJSRuntime _JSRuntime_ = null;
        static IJSInProcessRuntime _JSInProcessRuntime_ = null;
        static NavigationManager _NavigationManager_ = null;
        
        [HStrictResult]
        public static IServiceProvider Provider => _Provider_ ?? throw new InvalidOperationException("Service provider for TELRENEX-module has not been specified.");


        /// <summary>
        /// Throws HAssertion.FAIL() when the resolved service is null. The cast to object lets the
        /// null check compile for any R.
        /// </summary>
        public static R GetService<R>() { var result = Provider.GetRequiredService<R>(); if ((object)result == null) throw HAssertion.FAIL(); return result; }
       
        public static IJSRuntime JSRuntime => RetreiveService(ref _JSRuntime_);
        
        
        public static IJSInProcessRuntime JSInProcessRuntime => RetreiveService(ref _JSInProcessRuntime_);
        
        public static NavigationManager NavigationManager => RetreiveService(ref _NavigationManager_);
        
        
        
        public static void SpecifyProvider(IServiceProvider provider) => _Provider_ = provider;

        /// <summary>
        /// Once a field holds a service it is returned as is, so a later SpecifyProvider call does
        /// not replace it.
        /// </summary>
        static T RetreiveService<T>(ref T fieldValue) where T : class => fieldValue ?? (fieldValue = GetService<T>());
    }
}
