/*
 * Razor view helpers, written as extension methods on IHtmlHelper, that return ready-made
 * HtmlString fragments for page header and footer areas and for text that is bolded only when a
 * condition holds.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;



namespace BookRegistry.Server
  {
  public static class HTMLHelpers
    {
    /// <summary>
    /// Returns null, so the header area gets no fragment from this helper.
    /// </summary>
    public static HtmlString CreatePageHeaderServiceRefs (this IHtmlHelper html)
      {
      return null;
      }



    public static HtmlString CreatePageFooterServiceRefs (this IHtmlHelper html)
      {
      // The link targets the site URI from Utility.InternetUri; the inline mouse handlers show the
      // hidden syncMessage span on hover and hide it again on leave.
      return new HtmlString
        (
        $@"
  <a href='{Utility.InternetUri.GetSiteUriWithoutProtodol()}'
     style='font-size:13px; color:blue;'
     onmouseover='return document.getElementById (""syncMessage"").style.display=""inline"";'
     onmouseout='document.getElementById (""syncMessage"").style.display=""none"";'>
      registry-portal.example
  </a>
  <span id='syncMessage' style='display: none; font-weight:bold; font-size:13px;'>|  Синхронизация</span>
        "
        );
      }



    public static HtmlString BoldIf (this IHtmlHelper html, bool condition, string text)
      {
      // The text is HTML-encoded in both branches, so only the <b> tags act as markup; for example
      // "a<b" is rendered as "a&lt;b".
      if (condition)
        return new HtmlString ("<b>" + html.Encode (text) + "</b>");

      return new HtmlString (html.Encode (text));
      }
    }
  }
