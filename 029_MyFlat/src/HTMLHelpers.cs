/*
 * Razor view helpers that write raw HTML: script tags for a fixed list of client-side helper
 * modules, navigation strips for the page header and footer, and text that is bolded on request.
 * The header and footer strips are built from three static snippets. Their titles are localized
 * through HLocal.TEXT once, when the static fields initialize, not on each call. Every method
 * wraps its output in HtmlString, so Razor writes it out without encoding.
 */
using CommonHelpers;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System;
using System.Linq.Expressions;
using System.Text;


namespace MyFlat
{
  public static class  HTMLHelpers
  {
    /// <summary>
    /// Emits one script tag per module name, in the listed order. The query string carries the
    /// current DateTime ticks, so each render produces a new URL and the browser fetches the files
    /// again instead of reusing a cached copy.
    /// </summary>
    public static HtmlString IncludeHelperScripts(this IHtmlHelper html)
    {
      StringBuilder sb = new();
      const string Path = "/ts/Helpers/";
      foreach (string b in new []{ "HOps", "HObject", "HArgChecking", "HDoc", "HElement", "HById", "HHttp", "HAjax" })
        sb.AppendLine($"<script src=\"{Path+b}.js?v=" +
                                $"{DateTime.Now.Ticks}\"></script>");
      return new HtmlString(sb.ToString());
    }
    public static HtmlString CreatePageHeaderServiceRefs(this IHtmlHelper html)
    {
      // The header strip puts the home link and the jump-to-bottom link side by side in one
      // serviceReferenceDIV container.
      StringBuilder sb = new("<div class='serviceReferenceDIV'>");
      sb.Append(ServiceHomeReferenceHTML);
      sb.Append(ServiceBottomReferenceHTML);
      sb.Append("</div>");
      return new HtmlString(sb.ToString());
    }
    public static HtmlString CreatePageFooterServiceRefs(this IHtmlHelper html)
    {
      // The footer strip holds only the jump-to-top link.
      StringBuilder sb = new("<div class='serviceReferenceDIV'>");
      sb.Append(ServiceTopReferenceHTML);
      sb.Append("</div>");
      return new HtmlString(sb.ToString());
    }
    public static HtmlString BoldIf(this IHtmlHelper html, bool condition, string text)
    {
      // VerifyNotNull rejects null text. When condition is false, the text comes back without b
      // tags.
      text.VerifyNotNull();
      StringBuilder sb = new();
      if (condition) sb.Append("<b>");
      sb.Append(text);
      if (condition) sb.Append("</b>");
      return new HtmlString(sb.ToString());
    }

    /// <summary>
    /// Each of the three snippets frames its link in faint square brackets and pads the symbol with
    /// non-breaking spaces. Here the title holds two localized lines, joined by the &amp;#xA;
    /// newline entity.
    /// </summary>
    private static readonly string ServiceHomeReferenceHTML = 
           string.Format("<span class=\"faint_text\">[</span>" +
                         "<a href=\"/\" class=\"normal_text\" title=\"{0}&#xA;({1})\">&nbsp;&nbsp;&nbsp;" +
                         "<span class=\"symbolic_bold_text\">&#x2302;</span>&nbsp;&nbsp;&nbsp;</a>" +
                         "<span class=\"faint_text\">]</span>", HLocal.TEXT("Home", "На лицевую"),
                                   HLocal.TEXT("Passage to main page", "Переход на основную страницу"));

    /// <summary>
    /// Targets the #top anchor and is used by the footer strip.
    /// </summary>
    private static readonly string ServiceTopReferenceHTML = 
           string.Format("<span class=\"faint_text\">[</span>" +
                         "<a href=\"#top\" class=\"normal_text\" " +
                         "title=\"{0}\">&nbsp;&nbsp;&nbsp;<span class=\"symbolic_bold_text\">&#x21D1;</span>&nbsp;&nbsp;&nbsp;</a>" +
                         "<span class=\"faint_text\">]</span>",
                         HLocal.TEXT("To page top (scroll up)", "Наверх (прокрутка)"));

    /// <summary>
    /// Targets the #bottom anchor and is used by the header strip.
    /// </summary>
    private static readonly string ServiceBottomReferenceHTML = 
           string.Format("<span class=\"faint_text\">[</span>" +
                         "<a href=\"#bottom\" class=\"normal_text\" " +
                         "title=\"{0}\">&nbsp;&nbsp;&nbsp;<span class=\"symbolic_bold_text\">&#x21D3;</span>&nbsp;&nbsp;&nbsp;</a>" +
                         "<span class=\"faint_text\">]</span>",
                         HLocal.TEXT("To page bottom (scroll down)", "Вниз (прокрутка)"));
  }
}
