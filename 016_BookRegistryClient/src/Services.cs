/*
 * Static service locator. Its typed properties resolve the HTTP client, navigation manager,
 * authorization service and the two client services on every access through the shared
 * Abstractions instance. Provider returns the service provider set by SpecifyProvider.
 */
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace BookRegistry.Client
{
    #region Header: Service_Locator

        internal static class Services
        {
            [HStrictResult] public static IServiceProvider Provider => _provider!;
            /// <summary>
            /// Resolution goes through _abstactions, not _provider, so it does not depend on
            /// SpecifyProvider having run.
            /// </summary>
            public static R GetService<R>() => _abstactions.Get<R>();
            public static HttpClient HttpClient => GetService<HttpClient>();
            public static NavigationManager NavigationManager => GetService<NavigationManager>();
            public static IAuthorizationService AuthorizationService => GetService<IAuthorizationService>();
            public static HomeService HomeService => GetService<HomeService>();
            public static UserAuthorizationService UserAuthorizationService => GetService<UserAuthorizationService>();
            public static void SpecifyProvider(IServiceProvider provider) => _provider = provider;
            #region Fields

            private static IServiceProvider? _provider = null;
            private static readonly Abstractions _abstactions = new Abstractions();

            #endregion // Fields
        }

        #endregion // Header: Service_Locator
}
