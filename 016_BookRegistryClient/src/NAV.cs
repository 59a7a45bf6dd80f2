/*
 * Static access to the application's Blazor navigation manager: the current address, plus
 * navigation calls wrapped in ESCRetVoid.Invoke.
 */
using TELRENEX;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using System;

namespace BookRegistry.Client
{
   static class NAV
   {
      public static string CurrentUri => UOApplication.BlazorNavMgr.Uri;
      public static void NavigateTo( string url ) => ESCRetVoid.Invoke( () => UOApplication.BlazorNavMgr.NavigateTo( url ) );
      public static void NavigateTo( string url, bool forceLoad ) => ESCRetVoid.Invoke( () => UOApplication.BlazorNavMgr.NavigateTo( url, forceLoad ) );
   }
}
