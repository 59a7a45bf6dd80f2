/*
 * Exposes the current URI and navigation through the NavigationManager read from Services on each
 * access.
 */
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client
{
  static class NAV
  {
    static NavigationManager NavManager => Services.NavigationManager;


    public static string CurrentUri => NavManager.Uri;


    /// <summary>
    /// Passing false for forceLoad keeps client-side routing instead of a full page reload.
    /// </summary>
    public static void NavigateTo(string url) => NavManager.NavigateTo(url, false);
    public static void NavigateTo(string url, bool forceLoad) => NavManager.NavigateTo(url, forceLoad);
  }
}
