/*
 * Helpers for the request path. IsPage matches by prefix and ignores case, so page name "Books"
 * matches both "/books/list" and "/Bookshelf".
 */
using Microsoft.AspNetCore.Http;
using System;



namespace BookRegistry.Server
  {
  public static class PageHlp
    {
    public static string GetPath (HttpContext context)
      {
      return context.Request.Path.ToString();
      }



    public static bool IsPage (HttpContext context, string pageName)
      {
      return PageHlp.GetPath (context).StartsWith ($"/{pageName}", StringComparison.OrdinalIgnoreCase);
      }
    }
  }
