/*
 * Decides whether the current request path refers to a given page under the Home controller.
 */
using CommonHelpers;
using Microsoft.AspNetCore.Http;
using System;


namespace MyFlat
{
  public static class PageHlp
  {
    public static string GetPath(HttpContext context) => (string)context.Request.Path;

    public static bool IsPage(HttpContext context, string pageName)
    {
      string path = GetPath(context);
      // An empty pageName also matches "/" and "/Home". "About" matches "/Home/About" and, through
      // the case-insensitive prefix test, "/home/about/5", but not "/Home/AboutUs".
      return ((pageName == "") && (path == "/" || path.Equals("/Home", true))) ||
              path.Equals("/Home/" + pageName, true) ||
              path.StartsWith("/Home/" + pageName + "/", StringComparison.OrdinalIgnoreCase);
    }
  }
}
