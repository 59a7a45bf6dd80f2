/*
 * Request path helpers. IsPage compares against the lowercased path, so "/About" matches only
 * pageName "about".
 */
using System;
using Microsoft.AspNetCore.Http;

namespace MyFlat
{
   public static class PageHlp
   {
      public static string GetPath(HttpContext context) => context.Request.Path.ToString().ToLower();
      public static bool IsPage(HttpContext context, string pageName) => GetPath(context) == $"/{pageName}";
   }
}
